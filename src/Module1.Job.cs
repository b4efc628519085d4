using System;

internal partial class Module1
{
	internal static class ENUM_RUNNING_STATUS
	{
		internal const uint STOP_RUNNING = 2U;
	}

	// 0 idle, 1 running, 2 stopped, 3 paused.
	internal static uint g_dwJobRunningStatus;
	internal static int g_iBackOffMilliseconds;
	internal static int g_iEWSBusyBackOffMillisecondsRunningCount;
	internal unsafe static ST_JOB_NAME* g_pST_JOB_NAME;
	internal unsafe static ST_O365_TO_GSUIT_MIGRATION_JOB* g_pST_O365_TO_GSUIT_MIGRATION_JOB;
	internal unsafe static ST_GSUIT_PROJECT_DETAILS* g_pST_GSUIT_PROJECT_DETAILS;
	internal unsafe static ST_O365_PROJECT_DETAILS* g_pST_O365_PROJECT_DETAILS;
	internal unsafe static CSCSingleThreadLock* g_pEventUpdateJobInstance;
	private unsafe static AFX_MSGMAP* s_pJobMBExportDlgMessageMap;
	private unsafe static AFX_MSGMAP* s_pJobMBExportAppMessageMap;
	private unsafe static AFX_MSGMAP* s_pDlgThreadExportMailboxMessageMap;

	internal unsafe static int Main(string[] args)
	{
		CJobMBExportApp* ptr = (CJobMBExportApp*)Module1.@new(176U);
		CSingleInstanceApp* ptr2 = Module1.SingleInstanceAppConstruct((CSingleInstanceApp*)Module1.@new(8U));
		if (Module1.SingleInstanceAppIsAlreadyRunning(ptr2) != 0)
		{
			Console.Error.WriteLine("JobMBExport is already running; this copy ends.");
			return 1;
		}
		Module1.g_pEventUpdateJobInstance = Module1.SingleThreadLockConstruct((CSCSingleThreadLock*)Module1.@new(28U));
		CJobMBExportDlg* ptr3 = (CJobMBExportDlg*)Module1.@new(180U);
		Module1.CWndConstruct((CWnd*)ptr3, (void*)(delegate*<CJobMBExportDlg*, AFX_MSGMAP*>)(&Module1.JobMBExportDlgGetMessageMap));
		Module1.DialogDoModal((CDialog*)ptr3, Console.In);
		Module1.CDialogRelease((CDialog*)ptr3);
		Module1.delete(ptr3, 180U);
		int result = Module1.JobMBExportAppExitInstance(ptr);
		Module1.JobMBExportAppFreeGlobals(ptr);
		Module1.JobMBExportAppRelease(ptr);
		Module1.delete(ptr, 176U);
		Module1.SingleInstanceAppRelease(ptr2);
		return result;
	}

	// CSingleInstanceApp (8 bytes): +0 the last error from creating the instance mutex, +4 its handle.
	internal unsafe static CSingleInstanceApp* SingleInstanceAppConstruct(CSingleInstanceApp* pThis)
	{
		*(int*)((byte*)pThis + 4) = Module1.CreateMutex("JobMBExport");
		*(int*)pThis = Module1.GetLastError();
		return pThis;
	}

	internal unsafe static void SingleInstanceAppRelease(CSingleInstanceApp* pThis)
	{
		Module1.CloseHandle(*(int*)((byte*)pThis + 4));
		*(int*)((byte*)pThis + 4) = 0;
	}

	internal unsafe static void JobMBExportDlgStopJob(CJobMBExportDlg* self)
	{
		Module1.g_dwJobRunningStatus = ENUM_RUNNING_STATUS.STOP_RUNNING;
	}

	internal unsafe static void JobMBExportDlgPauseJob(CJobMBExportDlg* self)
	{
		Module1.g_dwJobRunningStatus = 3U;
	}

	internal unsafe static AFX_MSGMAP* GetJobMBExportDlgThisMessageMap()
	{
		if (Module1.s_pJobMBExportDlgMessageMap == null)
		{
			// WM_COPYDATA, WM_WINDOWPOSCHANGING, WM_QUERYDRAGICON.
			Module1.s_pJobMBExportDlgMessageMap = Module1.MessageMapCreate(new uint[] { 74U, 70U, 55U }, new void*[]
			{
				(void*)(delegate*<CJobMBExportDlg*, CWnd*, tagCOPYDATASTRUCT*, int>)(&Module1.JobMBExportDlgOnCopyData),
				(void*)(delegate*<CJobMBExportDlg*, tagWINDOWPOS*, void>)(&Module1.JobMBExportDlgOnWindowPosChanging),
				(void*)(delegate*<CJobMBExportDlg*, HICON__*>)(&Module1.JobMBExportDlgOnQueryDragIcon)
			});
		}
		return Module1.s_pJobMBExportDlgMessageMap;
	}

	// The app routes no messages of its own.
	internal unsafe static AFX_MSGMAP* GetJobMBExportAppThisMessageMap()
	{
		if (Module1.s_pJobMBExportAppMessageMap == null)
		{
			Module1.s_pJobMBExportAppMessageMap = Module1.MessageMapCreate(new uint[0], new void*[0]);
		}
		return Module1.s_pJobMBExportAppMessageMap;
	}

	internal unsafe static void SingleGSuitMBExportInPSTMessageLoop(void* pDlg)
	{
		Module1.PumpMessages((CWnd*)pDlg, false);
	}

	// A worker slot owns an auto-reset event (CEvent* at +144), signalled while the slot is idle.
	internal unsafe static ST_MULTI_PROCESS* MultiProcessConstruct(ST_MULTI_PROCESS* pThis)
	{
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 144) = (int)Module1.CEventConstruct((CEvent*)Module1.@new(8U), 1);
		return pThis;
	}

	internal unsafe static void MultiProcessRelease(ST_MULTI_PROCESS* pThis)
	{
		Module1.CEventSetEvent((CEvent*)(*(int*)((byte*)pThis + 144)));
	}

	internal unsafe static void MultiProcessDestroy(ST_MULTI_PROCESS* pThis)
	{
		CEvent* ptr = (CEvent*)(*(int*)((byte*)pThis + 144));
		Module1.CEventDestroy(ptr);
		Module1.delete(ptr, 8U);
		*(int*)((byte*)pThis + 144) = 0;
	}

	// CSCSingleThreadLock (28 bytes): +0 its CEvent*, signalled while unlocked (also the one-entry
	// array its CMultiLock waits on), +16 the CMultiLock*, +24 the poll interval in ms.
	internal unsafe static CSCSingleThreadLock* SingleThreadLockConstruct(CSCSingleThreadLock* pThis)
	{
		*(int*)pThis = (int)Module1.CEventConstruct((CEvent*)Module1.@new(8U), 1);
		*(int*)((byte*)pThis + 16) = (int)Module1.MultiLockConstruct((CMultiLock*)Module1.@new(80U), (CSyncObject**)pThis, 1U, 0);
		*(int*)((byte*)pThis + 24) = 200;
		return pThis;
	}

	internal unsafe static void SingleThreadLockSet(CSCSingleThreadLock* pThis)
	{
		Module1.CEventSetEvent((CEvent*)(*(int*)pThis));
	}

	internal unsafe static void SingleThreadLockReset(CSCSingleThreadLock* pThis)
	{
		Module1.ResetEvent(*(int*)((byte*)(*(int*)pThis) + 4));
	}

	internal unsafe static void SingleThreadLockDestroy(CSCSingleThreadLock* pThis)
	{
		CMultiLock* ptr = (CMultiLock*)(*(int*)((byte*)pThis + 16));
		Module1.MultiLockDestroy(ptr);
		Module1.delete(ptr, 80U);
		CEvent* ptr2 = (CEvent*)(*(int*)pThis);
		Module1.CEventDestroy(ptr2);
		Module1.delete(ptr2, 8U);
		*(int*)((byte*)pThis + 16) = 0;
		*(int*)pThis = 0;
	}

	// These records own nothing: their callers free their memory.
	internal unsafe static void DestroyJobName(ST_JOB_NAME* pThis)
	{
	}

	internal unsafe static void DestroyMigrationJob(ST_O365_TO_GSUIT_MIGRATION_JOB* pThis)
	{
	}

	internal unsafe static void DestroyGSuitProjectDetails(ST_GSUIT_PROJECT_DETAILS* pThis)
	{
	}

	internal unsafe static void DestroyO365ProjectDetails(ST_O365_PROJECT_DETAILS* pThis)
	{
	}

	// An export thread (72 bytes): the CWinThread part with its main window at +32, then its export
	// dialog at +68.
	internal unsafe static CThreadExportLiveMailboxes* ThreadExportLiveMailboxesConstruct(CThreadExportLiveMailboxes* pThis)
	{
		*(int*)((byte*)pThis + 32) = 0;
		*(int*)((byte*)pThis + 68) = 0;
		return pThis;
	}

	// Frees the thread's export dialog: its worker pool (once every worker is idle), then the dialog.
	internal unsafe static void ThreadExportLiveMailboxesCleanup(CThreadExportLiveMailboxes* pThis)
	{
		CDlgThreadExportMailboxInO365* ptr = (CDlgThreadExportMailboxInO365*)(*(int*)((byte*)pThis + 68));
		if (ptr != null)
		{
			CSCExportMultiItemThread* ptr2 = (CSCExportMultiItemThread*)(*(int*)((byte*)ptr + 552));
			Module1.MultiItemThreadDestroy(ptr2);
			Module1.delete(ptr2, 332U);
			Module1.CDialogRelease((CDialog*)ptr);
			Module1.delete(ptr, 25336U);
			*(int*)((byte*)pThis + 68) = 0;
			*(int*)((byte*)pThis + 32) = 0;
		}
	}

	// The single-mailbox thread is an export thread with nothing added.
	internal unsafe static CThreadExportSingleLiveMailbox* ThreadExportSingleLiveMailboxConstruct(CThreadExportSingleLiveMailbox* pThis)
	{
		return (CThreadExportSingleLiveMailbox*)Module1.ThreadExportLiveMailboxesConstruct((CThreadExportLiveMailboxes*)pThis);
	}

	internal unsafe static AFX_MSGMAP* DlgThreadExportMailboxGetMessageMap(CDlgThreadExportMailboxInO365* self)
	{
		if (Module1.s_pDlgThreadExportMailboxMessageMap == null)
		{
			// WM_WINDOWPOSCHANGING.
			Module1.s_pDlgThreadExportMailboxMessageMap = Module1.MessageMapCreate(new uint[] { 70U }, new void*[]
			{
				(void*)(delegate*<CDlgThreadExportMailboxInO365*, tagWINDOWPOS*, void>)(&Module1.DlgThreadExportMailboxOnWindowPosChanging)
			});
		}
		return Module1.s_pDlgThreadExportMailboxMessageMap;
	}

	// The dialog has no single-thread lock (+448) and owns a pool of 40 workers (+552).
	internal unsafe static CDlgThreadExportMailboxInO365* DlgThreadExportMailboxInO365Construct(CDlgThreadExportMailboxInO365* pThis, CWnd* pParent)
	{
		Module1.CWndConstruct((CWnd*)pThis, (void*)(delegate*<CDlgThreadExportMailboxInO365*, AFX_MSGMAP*>)(&Module1.DlgThreadExportMailboxGetMessageMap));
		*(int*)((byte*)pThis + 448) = 0;
		*(int*)((byte*)pThis + 552) = (int)Module1.MultiItemThreadConstruct((CSCExportMultiItemThread*)Module1.@new(332U), 40);
		return pThis;
	}
}
