using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

/// <summary>
/// The job program's own functions (Module1) over its records in low memory, and its start.
/// </summary>
[Collection("Module1 globals")]
public unsafe class Module1Tests
{
    /// <summary>
    /// Record offsets assume 4-byte pointer fields, since every pointer is stored and read as an
    /// int.
    /// </summary>
    private static byte* New(uint cb) => (byte*)Module1.@new(cb);

    private static int Slot(void* p, int iOffset) => *(int*)((byte*)p + iOffset);

    private static void SetString(byte* p, int iOffset, String str)
    {
        // Each char takes 2 bytes, and the buffer has room for one more char than the text.
        char* ptr = (char*)Module1.@new((uint)(str.Length + 1) * 2);
        for (int i = 0; i < str.Length; i++)
        {
            ptr[i] = str[i];
        }
        *(int*)(p + iOffset) = (int)ptr;
    }

    private static CJobMBExportDlg* NewJobDialog()
    {
        CJobMBExportDlg* pDlg = (CJobMBExportDlg*)New(180);
        // The message map is passed in so that WindowProc can dispatch messages to the dialog's
        // handlers.
        Module1.CWndConstruct((CWnd*)pDlg, (void*)(delegate*<CJobMBExportDlg*, AFX_MSGMAP*>)&Module1.JobMBExportDlgGetMessageMap);
        return pDlg;
    }

    /// <summary>Sends the dialog WM_COPYDATA with a job block holding iStatus; returns the running status.</summary>
    private static uint SendJob(CJobMBExportDlg* pDlg, int* pCds, uint uId, int iStatus)
    {
        *(int*)((byte*)pCds[2] + 4096) = iStatus;
        // The layout is id in the first int and the data pointer in the third. The status sits at
        // byte 4096 of the 4100-byte block. 74 is WM_COPYDATA.
        pCds[0] = (int)uId;
        Module1.WindowProc((CWnd*)pDlg, 74U, 0, (int)pCds);
        return Module1.g_dwJobRunningStatus;
    }

    /// <summary>
    /// Slot pointers start at offset 8 and are 4 bytes apart. Offset 4 holds the worker count.
    /// </summary>
    private static ST_MULTI_PROCESS* PoolSlot(byte* pPool, int iIndex) => (ST_MULTI_PROCESS*)Slot(pPool, 8 + iIndex * 4);

    /// <summary>A worker takes its slot: the slot's event is reset while it works.</summary>
    private static void MakeBusy(ST_MULTI_PROCESS* pSlot) => Module1.ResetEvent(Slot((void*)Slot(pSlot, 144), 4));

    /// <summary>
    /// Standard input is closed after writing, so the program sees end of input and exits.
    /// </summary>
    private static (int iExitCode, String strOut, String strErr) RunProgram(String strInput)
    {
        ProcessStartInfo pInfo = new ProcessStartInfo("mono", "\"" + typeof(Module1).Assembly.Location + "\"")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        using (Process pProcess = Process.Start(pInfo))
        {
            pProcess.StandardInput.Write(strInput);
            pProcess.StandardInput.Close();
            String strOut = pProcess.StandardOutput.ReadToEnd();
            String strErr = pProcess.StandardError.ReadToEnd();
            pProcess.WaitForExit();
            return (pProcess.ExitCode, strOut, strErr);
        }
    }

    [Fact]
    public void CopyDataRecordsOrActsAndUnknownIdsLeaveTheStatus()
    {
        CJobMBExportDlg* pDlg = NewJobDialog();
        int* pCds = (int*)New(12);
        pCds[2] = (int)New(4100);
        Module1.g_dwJobRunningStatus = 0;
        // 1287 records the status.
        Assert.Equal(1U, SendJob(pDlg, pCds, 1287, 1));
        Assert.Equal(pCds[2], Slot(pDlg, 172));
        Assert.Equal(3U, SendJob(pDlg, pCds, 1287, 3));
        Assert.Equal(0U, SendJob(pDlg, pCds, 1287, 4));
        Assert.Equal(0U, SendJob(pDlg, pCds, 1287, 7));
        // 1286 acts: 3 pauses, 4 stops.
        Assert.Equal(0U, SendJob(pDlg, pCds, 1286, 1));
        Assert.Equal(3U, SendJob(pDlg, pCds, 1286, 3));
        Assert.Equal(2U, SendJob(pDlg, pCds, 1286, 4));
        // An unknown id (1288) leaves the status alone, and a null lParam returns 0.
        Assert.Equal(2U, SendJob(pDlg, pCds, 1288, 1));
        Assert.Equal(0, Module1.WindowProc((CWnd*)pDlg, 74U, 0, 0));
        Module1.CDialogRelease((CDialog*)pDlg);
    }

    [Fact]
    public void WindowPositionChangesNeverShowTheWindow()
    {
        CJobMBExportDlg* pDlg = NewJobDialog();
        byte* pPos = New(28);
        *(int*)(pPos + 24) = 0x47;
        // 70 is WM_WINDOWPOSCHANGING. The flags sit at offset 24, and 0x40 (SWP_SHOWWINDOW) is
        // cleared: 0x47 becomes 0x07 and 0x6F becomes 0x2F.
        Module1.WindowProc((CWnd*)pDlg, 70U, 0, (int)pPos);
        Assert.Equal(0x07, Slot(pPos, 24));
        Module1.JobMBExportDlgOnWindowPosChanging(pDlg, null);
        Module1.CDialogRelease((CDialog*)pDlg);
        CDlgThreadExportMailboxInO365* pExport = Module1.DlgThreadExportMailboxInO365Construct((CDlgThreadExportMailboxInO365*)New(25336), null);
        *(int*)(pPos + 24) = 0x6F;
        Module1.WindowProc((CWnd*)pExport, 70U, 0, (int)pPos);
        Assert.Equal(0x2F, Slot(pPos, 24));
        Module1.MultiItemThreadDestroy((CSCExportMultiItemThread*)Slot(pExport, 552));
        Module1.CDialogRelease((CDialog*)pExport);
    }

    [Fact]
    public void WorkerPoolClampsAcquiresWaitsAndDestroys()
    {
        byte* pPool = New(332);
        Module1.MultiItemThreadConstruct((CSCExportMultiItemThread*)pPool, 0);
        // The worker count is clamped to 1..40, so 0 becomes 1 and 41 becomes 40.
        Assert.Equal(1, Slot(pPool, 4));
        Module1.MultiItemThreadDestroy((CSCExportMultiItemThread*)pPool);
        Module1.MultiItemThreadConstruct((CSCExportMultiItemThread*)pPool, 41);
        Assert.Equal(40, Slot(pPool, 4));
        MakeBusy(PoolSlot(pPool, 0));
        // Acquire skips the busy slot 0. Wait fails while any slot is busy and succeeds once it is
        // released.
        Assert.True(Module1.MultiItemThreadAcquire((CSCExportMultiItemThread*)pPool, 10) == PoolSlot(pPool, 1));
        Assert.False(Module1.MultiItemThreadWait((CSCExportMultiItemThread*)pPool, 10, true));
        Module1.MultiProcessRelease(PoolSlot(pPool, 0));
        Assert.True(Module1.MultiItemThreadWait((CSCExportMultiItemThread*)pPool, 10, true));
        Module1.MultiItemThreadDestroy((CSCExportMultiItemThread*)pPool);
        // Destroy zeroes the words at offsets 8 and 328.
        Assert.Equal(0, Slot(pPool, 8));
        Assert.Equal(0, Slot(pPool, 328));
    }

    [Fact]
    public void ExportThreadBuildsItsDialogWaitsForItsWorkersAndExits()
    {
        CThreadExportSingleLiveMailbox* pThread = (CThreadExportSingleLiveMailbox*)Module1.ThreadExportSingleLiveMailboxCreateObject();
        Module1.ThreadExportSingleLiveMailboxCreateMainDialog(pThread);
        byte* pDlg = (byte*)Slot(pThread, 68);
        // The dialog pointer is held at both offset 68 and offset 32, and its pool at dialog
        // offset 552.
        Assert.Equal((int)pDlg, Slot(pThread, 32));
        byte* pPool = (byte*)Slot(pDlg, 552);
        Assert.Equal(40, Slot(pPool, 4));
        // A busy worker that finishes only once its message to the dialog is handled: the wait
        // pumps the dialog's messages, then returns once the worker is idle (the lock is unlocked).
        ST_MULTI_PROCESS* pSlot = PoolSlot(pPool, 5);
        MakeBusy(pSlot);
        CSCSingleThreadLock* pLock = Module1.SingleThreadLockConstruct((CSCSingleThreadLock*)New(28));
        *(int*)(pDlg + 448) = (int)pLock;
        // SendMessage blocks until the dialog handles the message. A wait that did not pump
        // messages would leave Join failing.
        Thread pWorker = new Thread(() => { Module1.SendMessage((CWnd*)pDlg, 0U, 0, 0); Module1.MultiProcessRelease(pSlot); });
        pWorker.Start();
        Module1.DlgThreadExportMailboxWaitForThreads((CDlgThreadExportMailboxInO365*)pDlg);
        Assert.True(pWorker.Join(5000));
        Assert.True(Module1.MultiItemThreadWait((CSCExportMultiItemThread*)pPool, 0, true));
        Module1.SingleThreadLockDestroy(pLock);
        // ExitInstance returns 0 and clears both dialog pointers.
        Assert.Equal(0, Module1.ThreadExportLiveMailboxesExitInstance((CThreadExportLiveMailboxes*)pThread));
        Assert.Equal(0, Slot(pThread, 68));
        Assert.Equal(0, Slot(pThread, 32));
    }

    [Fact]
    public void SingleThreadLockLetsOneThreadInAtATime()
    {
        // Six threads lock the free lock at once, three times each, staying inside a while.
        CSCSingleThreadLock* pLock = Module1.SingleThreadLockConstruct((CSCSingleThreadLock*)New(28));
        // The barrier makes all six threads contend together. The 10 ms stay widens the window in
        // which an overlap would be counted.
        Barrier pStart = new Barrier(6);
        int iInside = 0, iOverlaps = 0;
        Thread[] rgThreads = new Thread[6];
        for (int i = 0; i < rgThreads.Length; i++)
        {
            rgThreads[i] = new Thread(() =>
            {
                pStart.SignalAndWait();
                for (int j = 0; j < 3; j++)
                {
                    Module1.SingleThreadLockWait(pLock, true);
                    if (Interlocked.Increment(ref iInside) > 1)
                    {
                        Interlocked.Increment(ref iOverlaps);
                    }
                    Thread.Sleep(10);
                    Interlocked.Decrement(ref iInside);
                    Module1.SingleThreadUnlock(pLock);
                }
            });
            rgThreads[i].Start();
        }
        foreach (Thread pThread in rgThreads)
        {
            Assert.True(pThread.Join(10000));
        }
        Assert.Equal(0, iOverlaps);
        Module1.SingleThreadLockDestroy(pLock);
    }

    [Fact]
    public void StartRunsTheControllerAndRefusesASecondCopy()
    {
        CSingleInstanceApp* pFirst = Module1.SingleInstanceAppConstruct((CSingleInstanceApp*)New(8));
        // While this process holds the instance, a second copy exits with 1, writes to stderr and
        // prints nothing to stdout.
        Assert.Equal(0, Module1.SingleInstanceAppIsAlreadyRunning(pFirst));
        var pRefused = RunProgram("1287 1\n");
        Assert.Equal(1, pRefused.iExitCode);
        Assert.Contains("already running", pRefused.strErr);
        Assert.Equal("", pRefused.strOut);
        Module1.SingleInstanceAppRelease(pFirst);

        // Each command line prints the resulting status, matching the WM_COPYDATA rules. A bad
        // line goes to stderr and is skipped.
        var pRun = RunProgram("1287 1\n1286 3\nnot a command\n1286 4\n");
        Assert.Equal(0, pRun.iExitCode);
        Assert.Equal(new[] { "running status 1", "running status 3", "running status 2" }, pRun.strOut.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        Assert.Contains("not a command", pRun.strErr);
    }

    [Fact]
    public void GcRootHoldsItsTargetFromAssignUntilFree()
    {
        EwsManagerGcRoot* pRoot = Module1.EwsManagerGcRootInit((EwsManagerGcRoot*)New(4));
        Assert.Null(Module1.EwsManagerGcRootGet(pRoot));
        VelmeRio.CDravilixEWSManager pManager = new VelmeRio.CDravilixEWSManager();
        Module1.EwsManagerGcRootAssign(pRoot, pManager);
        // The collection between Assign and Get shows that the root keeps its target reachable.
        // Free zeroes the slot.
        GC.Collect();
        Assert.Same(pManager, Module1.EwsManagerGcRootGet(pRoot));
        Module1.EwsManagerGcRootFree(pRoot);
        Assert.Equal(0, Slot(pRoot, 0));
    }

    [Fact]
    public void CopyLiveMailDataGivesTheCopyItsOwnStrings()
    {
        byte* pSrc = New(80);
        byte* pDest = New(80);
        int[] rgStrings = { 8, 12, 16, 20, 24, 28, 40 };
        foreach (int i in rgStrings)
        {
            SetString(pSrc, i, "s" + i);
        }
        SetString(pDest, 48, "old");
        *(int*)(pSrc + 4) = 7;
        pSrc[32] = 1;
        *(int*)(pSrc + 36) = 9;
        pSrc[44] = 2;
        *(double*)(pSrc + 56) = 1.5;
        *(double*)(pSrc + 64) = 2.5;
        *(double*)(pSrc + 72) = 3.5;
        // The strings at offsets 8–28 and 40 are copied into new buffers with the same text. The
        // destination's offset 48 ends at zero. Scalars are copied by value.
        Module1.CopyLiveMailData((ST_LIVE_MAIL_DATA*)pDest, (ST_LIVE_MAIL_DATA*)pSrc);
        foreach (int i in rgStrings)
        {
            Assert.Equal("s" + i, new String((char*)Slot(pDest, i)));
            Assert.NotEqual(Slot(pSrc, i), Slot(pDest, i));
        }
        Assert.Equal(0, Slot(pDest, 48));
        Assert.Equal(7, Slot(pDest, 4));
        Assert.Equal(1, pDest[32]);
        Assert.Equal(9, Slot(pDest, 36));
        Assert.Equal(2, pDest[44]);
        Assert.Equal(new[] { 1.5, 2.5, 3.5 }, new[] { *(double*)(pDest + 56), *(double*)(pDest + 64), *(double*)(pDest + 72) });
    }

    [Fact]
    public void FolderDupMapElementsRoundTripAndAShortArchiveThrows()
    {
        int* pOut = (int*)New(12);
        int* pIn = (int*)New(12);
        pOut[0] = 11;
        pOut[1] = 22;
        pOut[2] = 33;
        MemoryStream pStream = new MemoryStream();
        // Mode 0 stores and mode 1 loads.
        CArchive* ar = Module1.ArchiveConstruct((CArchive*)New(28), pStream, 0);
        Module1.SerializeFolderDupMapElements(ar, (ST_FOLDER_DUP_MAP**)pOut, 3);
        Module1.ArchiveDestroy(ar);
        Module1.ArchiveConstruct(ar, new MemoryStream(pStream.ToArray()), 1);
        Module1.SerializeFolderDupMapElements(ar, (ST_FOLDER_DUP_MAP**)pIn, 3);
        Assert.Equal(new[] { 11, 22, 33 }, new[] { pIn[0], pIn[1], pIn[2] });
        Module1.ArchiveDestroy(ar);

        Module1.ArchiveConstruct(ar, new MemoryStream(new byte[8]), 1);
        // Three elements from 8 bytes throw with cause 3. A null array throws for count 1 but is
        // accepted for count 0.
        Assert.Equal(3, Assert.Throws<CArchiveException>(() => Module1.SerializeFolderDupMapElements(ar, (ST_FOLDER_DUP_MAP**)pIn, 3)).m_iCause);
        Assert.Throws<CInvalidArgException>(() => Module1.SerializeFolderDupMapElements(ar, null, 1));
        Module1.SerializeFolderDupMapElements(ar, null, 0);
        Module1.ArchiveDestroy(ar);
    }

    [Fact]
    public void CMIPLRemoveAllFreesItsNodeBlocksOnceAndEmptiesTheList()
    {
        byte* pList = New(24);
        // Two node blocks, chained through their first word; the list's nodes lie in them.
        int* pBlock = (int*)New(40);
        int* pBlock2 = (int*)New(40);
        *pBlock = (int)pBlock2;
        int* pNode = pBlock + 1;
        *pNode = (int)(pBlock2 + 1);
        *(int*)(pList + 4) = (int)pNode;
        *(int*)(pList + 8) = *pNode;
        *(int*)(pList + 12) = 2;
        *(int*)(pList + 20) = (int)pBlock;
        Module1.CMIPLRemoveAll((CMIPL*)pList);
        // A second RemoveAll on the empty list must free nothing.
        Module1.CMIPLRemoveAll((CMIPL*)pList);
        for (int i = 4; i <= 20; i += 4)
        {
            Assert.Equal(0, Slot(pList, i));
        }
        // Both blocks were given back, so neither is known to delete any more.
        Assert.Throws<KeyNotFoundException>(() => Module1.delete(pBlock, 0U));
        Assert.Throws<KeyNotFoundException>(() => Module1.delete(pBlock2, 0U));
    }

    [Fact]
    public void RestartFlagsAreReadOneBitEach()
    {
        CWinApp* pApp = (CWinApp*)New(176);
        *(int*)((byte*)pApp + 172) = 2 | 8 | 32;
        Assert.Equal(0, Module1.WinAppSupportsRestartManager(pApp));
        Assert.Equal(2, Module1.WinAppSupportsApplicationRecovery(pApp));
        Assert.Equal(0, Module1.WinAppSupportsAutosaveAtRestart(pApp));
        Assert.Equal(8, Module1.WinAppSupportsAutosaveAtInterval(pApp));
        Assert.Equal(0, Module1.WinAppReopenPreviousFilesAtRestart(pApp));
        Assert.Equal(32, Module1.WinAppRestoreAutosavedFilesAtRestart(pApp));
    }

    [Fact]
    public void AppExitFreesTheJobLockAndTheGlobals()
    {
        CJobMBExportApp* pApp = (CJobMBExportApp*)New(176);
        Module1.g_pEventUpdateJobInstance = Module1.SingleThreadLockConstruct((CSCSingleThreadLock*)New(28));
        Module1.g_pST_JOB_NAME = (ST_JOB_NAME*)New(88);
        Module1.g_pST_O365_TO_GSUIT_MIGRATION_JOB = (ST_O365_TO_GSUIT_MIGRATION_JOB*)New(792);
        Module1.g_pST_GSUIT_PROJECT_DETAILS = (ST_GSUIT_PROJECT_DETAILS*)New(112);
        Module1.g_pST_O365_PROJECT_DETAILS = (ST_O365_PROJECT_DETAILS*)New(120);
        // ExitInstance frees the job lock and nulls its global.
        Module1.JobMBExportAppExitInstance(pApp);
        Assert.True(Module1.g_pEventUpdateJobInstance == null);
        Module1.JobMBExportAppFreeGlobals(pApp);
        // The second call finds only nulls and must leave them as they are.
        Module1.JobMBExportAppFreeGlobals(pApp);
        Assert.True(Module1.g_pST_JOB_NAME == null && Module1.g_pST_O365_TO_GSUIT_MIGRATION_JOB == null);
        Assert.True(Module1.g_pST_GSUIT_PROJECT_DETAILS == null && Module1.g_pST_O365_PROJECT_DETAILS == null);
        Module1.JobMBExportAppRelease(pApp);
    }
}
