/*
 * Glue for a mailbox export job that works on MFC-style native structures through raw byte
 * offsets. Managed objects such as Gmail labels, calendar entries, EWS, Office 365 and G Suite
 * managers and MAPI messages are kept alive from native structs through GC handles stored in a
 * 32-bit word, with an Init, Assign, Get, Free lifecycle. A pool of up to 40 worker slots is
 * waited on through one shared multi-lock: construction fills all 40 slots, and waits and acquires
 * map the lock's result back to a slot index. The export dialog polls that pool while pumping
 * messages, and the main dialog takes start, pause and stop requests from copy-data messages and
 * records them in g_dwJobRunningStatus. The remaining code copies live-mail records, serializes
 * folder maps and tears down application globals.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using VelmeRio;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;
using Google.Apis.Calendar.v3.Data;

internal partial class Module1
{
	/// <summary>
	/// Blocks until the worker pool whose pointer sits at dialog offset 552 reports done. It waits
	/// with a lock time of 200 and releases every slot, and pumps the dialog's message loop between
	/// waits so the window keeps responding. It then waits, in unlock mode, on the single-thread
	/// lock stored at offset 448.
	/// </summary>
	internal unsafe static void DlgThreadExportMailboxWaitForThreads(CDlgThreadExportMailboxInO365* pDlg)
	{
		// The first wait runs before any message pumping, so a pool that has already finished
		// returns without entering the loop.
		if (Module1.MultiItemThreadWait((CSCExportMultiItemThread*)(*(int*)((byte*)pDlg + 552)), 200, true) != true)
		{
			do
			{
				Module1.SingleGSuitMBExportInPSTMessageLoop(pDlg);
			}
			while (Module1.MultiItemThreadWait((CSCExportMultiItemThread*)(*(int*)((byte*)pDlg + 552)), 200, true) != true);
		}
		uint num = (uint)(*(int*)((byte*)pDlg + 448));
		// A zero word means no single-thread lock is attached, so that wait is skipped.
		if (num != 0U)
		{
			Module1.SingleThreadLockWait((CSCSingleThreadLock*)num, false);
		}
	}

	/// <summary>
	/// Runs default handling first, then clears bit 64 (SWP_SHOWWINDOW) in the WINDOWPOS flags at
	/// offset 24, so this position change cannot show the window. A null pointer gets only the
	/// default handling.
	/// </summary>
	internal unsafe static void DlgThreadExportMailboxOnWindowPosChanging(CDlgThreadExportMailboxInO365* pDlg, tagWINDOWPOS* lpwndpos)
	{
		Module1.CWndDefault((CWnd*)pDlg);
		if (lpwndpos != null)
		{
			*(int*)((byte*)lpwndpos + 24) &= -65;
		}
	}

	/// <summary>
	/// Reads the GCHandle kept as a 32-bit value in the root's first word and returns its target
	/// cast to a Gmail label. A null target returns null, a target of another type makes the cast
	/// throw, and the root must have gone through LabelGcRootInit and not yet through
	/// LabelGcRootFree.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Google.Apis.Gmail.v1.Data.Label LabelGcRootGet(LabelGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (Google.Apis.Gmail.v1.Data.Label)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Same steps as LabelGcRootGet; both return the handle's current target.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Google.Apis.Gmail.v1.Data.Label LabelGcRootGetTarget(LabelGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (Google.Apis.Gmail.v1.Data.Label)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Changes the target of the existing handle in place, so the root keeps the same handle word
	/// and the new label stays reachable until it is replaced or freed. It returns g so calls can
	/// be chained.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static LabelGcRoot* LabelGcRootAssign(LabelGcRoot* g, Google.Apis.Gmail.v1.Data.Label target)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = target;
		return g;
	}

	/// <summary>
	/// Frees the handle and then zeroes the word, so the root holds no handle afterwards and needs
	/// Init again before any reuse.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void LabelGcRootFree(LabelGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Allocates a normal handle with a null target and stores it in the first word. Assign later
	/// sets the target, so Init must come before Assign or Get.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static LabelGcRoot* LabelGcRootInit(LabelGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Calendar-entry form of LabelGcRootGet, with the same preconditions.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CalendarListEntry CalendarListEntryGcRootGet(CalendarListEntryGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (CalendarListEntry)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Identical to CalendarListEntryGcRootGet.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CalendarListEntry CalendarListEntryGcRootGetTarget(CalendarListEntryGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (CalendarListEntry)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Retargets the existing handle to the calendar entry and returns g.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static CalendarListEntryGcRoot* CalendarListEntryGcRootAssign(CalendarListEntryGcRoot* g, CalendarListEntry target)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = target;
		return g;
	}

	/// <summary>
	/// Frees the handle and zeroes the word, as LabelGcRootFree does.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void CalendarListEntryGcRootFree(CalendarListEntryGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Creates the empty handle that CalendarListEntryGcRootAssign later fills.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static CalendarListEntryGcRoot* CalendarListEntryGcRootInit(CalendarListEntryGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// This root has only Free and Init here; Free releases its handle and clears the word.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void ObjectGcRootAFree(ObjectGcRootA* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Allocates a handle whose target starts null.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ObjectGcRootA* ObjectGcRootAInit(ObjectGcRootA* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Frees the handle and zeroes the word.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void ObjectGcRootBFree(ObjectGcRootB* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Allocates a handle whose target starts null.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ObjectGcRootB* ObjectGcRootBInit(ObjectGcRootB* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Frees the handle and zeroes the word.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void ObjectGcRootCFree(ObjectGcRootC* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Allocates a handle whose target starts null.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ObjectGcRootC* ObjectGcRootCInit(ObjectGcRootC* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Returns the EWS manager held by the root; the cast throws if the target is of another type.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CDravilixEWSManager EwsManagerGcRootGet(EwsManagerGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (CDravilixEWSManager)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Points the existing handle at the EWS manager and returns g.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static EwsManagerGcRoot* EwsManagerGcRootAssign(EwsManagerGcRoot* g, CDravilixEWSManager target)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = target;
		return g;
	}

	/// <summary>
	/// Releases the EWS manager handle; the zeroed word marks the root as freed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void EwsManagerGcRootFree(EwsManagerGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Creates the empty handle that EwsManagerGcRootAssign fills.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static EwsManagerGcRoot* EwsManagerGcRootInit(EwsManagerGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Points the existing handle at the Office 365 login manager and returns g.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static Office365ManagerGcRoot* Office365ManagerGcRootAssign(Office365ManagerGcRoot* g, CDravilixOffice365ProjectLoginManager target)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = target;
		return g;
	}

	/// <summary>
	/// Frees the Office 365 manager handle and zeroes the word.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void Office365ManagerGcRootFree(Office365ManagerGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Creates the empty handle for the Office 365 manager root.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static Office365ManagerGcRoot* Office365ManagerGcRootInit(Office365ManagerGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Returns the G Suite mailbox manager held by the root.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CDravilixGSuiteMailboxManager GSuiteManagerGcRootGet(GSuiteManagerGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (CDravilixGSuiteMailboxManager)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Points the existing handle at the G Suite manager and returns g.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static GSuiteManagerGcRoot* GSuiteManagerGcRootAssign(GSuiteManagerGcRoot* g, CDravilixGSuiteMailboxManager target)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = target;
		return g;
	}

	/// <summary>
	/// Frees the G Suite manager handle and zeroes the word.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void GSuiteManagerGcRootFree(GSuiteManagerGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	/// <summary>
	/// Creates the empty handle for the G Suite manager root.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static GSuiteManagerGcRoot* GSuiteManagerGcRootInit(GSuiteManagerGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Returns the Exchange message info held by the root, with the same preconditions as the other
	/// Get helpers.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ExchangeMessageInfo ExchangeMessageInfoGcRootGet(ExchangeMessageInfoGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		return (ExchangeMessageInfo)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Copies a live-mail record field by field into an existing destination. The string slots at
	/// offsets 8, 12, 16, 20, 24, 28, 40 and 48 go through AssignString. The bytes at 32 and 44,
	/// the ints at 4 and 36 and the doubles at 56, 64 and 72 are copied directly, and the word at
	/// offset 0 is left as it is.
	/// </summary>
	internal unsafe static void CopyLiveMailData(ST_LIVE_MAIL_DATA* pST_LIVE_MAIL_DATADest, ST_LIVE_MAIL_DATA* pST_LIVE_MAIL_DATASrc)
	{
		*(sbyte*)((byte*)pST_LIVE_MAIL_DATADest + 44) = *(sbyte*)((byte*)pST_LIVE_MAIL_DATASrc + 44);
		*(int*)((byte*)pST_LIVE_MAIL_DATADest + 4) = *(int*)((byte*)pST_LIVE_MAIL_DATASrc + 4);
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 8), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 8));
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 12), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 12));
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 24), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 24));
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 28), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 28));
		*(sbyte*)((byte*)pST_LIVE_MAIL_DATADest + 32) = *(sbyte*)((byte*)pST_LIVE_MAIL_DATASrc + 32);
		*(int*)((byte*)pST_LIVE_MAIL_DATADest + 36) = *(int*)((byte*)pST_LIVE_MAIL_DATASrc + 36);
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 16), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 16));
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 20), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 20));
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 40), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 40));
		*(double*)((byte*)pST_LIVE_MAIL_DATADest + 64) = *(double*)((byte*)pST_LIVE_MAIL_DATASrc + 64);
		*(double*)((byte*)pST_LIVE_MAIL_DATADest + 56) = *(double*)((byte*)pST_LIVE_MAIL_DATASrc + 56);
		*(double*)((byte*)pST_LIVE_MAIL_DATADest + 72) = *(double*)((byte*)pST_LIVE_MAIL_DATASrc + 72);
		Module1.AssignString((ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATADest + 48), (ATL.CStringT*)((byte*)pST_LIVE_MAIL_DATASrc + 48));
	}

	/// <summary>
	/// Empties the list by zeroing its head, tail and counters at offsets 4, 8, 12 and 16 and by
	/// deleting the chain of node blocks at offset 20.
	/// </summary>
	internal unsafe static void CMIPLRemoveAll(CMIPL* pMIPL)
	{
		CMIPL.CNode* ptr = (CMIPL.CNode*)(*(int*)((byte*)pMIPL + 4));
		if (ptr != null)
		{
			for (;;)
			{
				ptr = (CMIPL.CNode*)(*(int*)ptr);
				if (ptr == null)
				{
					break;
				}
			}
		}
		*(int*)((byte*)pMIPL + 12) = 0;
		*(int*)((byte*)pMIPL + 16) = 0;
		*(int*)((byte*)pMIPL + 8) = 0;
		*(int*)((byte*)pMIPL + 4) = 0;
		// The node blocks at offset 20 are a chain linked through each block's first word. They are
		// freed, and the slot is zeroed afterwards so a second call does not free them again.
		int* ptr2 = (int*)(*(int*)((byte*)pMIPL + 20));
		while (ptr2 != null)
		{
			// The next link is read before the delete because it lives inside the block being
			// freed.
			int* ptr3 = (int*)(*ptr2);
			Module1.delete(ptr2, 0U);
			ptr2 = ptr3;
		}
		*(int*)((byte*)pMIPL + 20) = 0;
	}

	/// <summary>
	/// Writes or reads nCount 4-byte element pointers in one pass, depending on the archive's mode
	/// bit. A nonzero count with a null array throws before any I/O, while a zero count does
	/// nothing.
	/// </summary>
	internal unsafe static void SerializeFolderDupMapElements(CArchive* ar, ST_FOLDER_DUP_MAP** pElements, int nCount)
	{
		if (nCount != 0)
		{
			if (pElements == null)
			{
				AfxThrowInvalidArgException();
			}
		}
		// Bit 1 clear takes the write path and bit 1 set takes the read path.
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			uint num = (uint)nCount;
			ST_FOLDER_DUP_MAP** ptr = pElements;
			if ((uint)nCount > 0U)
			{
				do
				{
					uint num2;
					// Chunks are capped at 536870911 elements so that num2 * 4 (at most 2147483644
					// bytes) fits in the 32-bit size. For example, 3 elements give a single
					// transfer of 12 bytes.
					if (num >= 536870911U)
					{
						num2 = 536870911U;
					}
					else
					{
						num2 = num;
					}
					Module1.ArchiveWrite(ar, ptr, num2 * 4U);
					num -= num2;
					ptr = (ST_FOLDER_DUP_MAP**)((byte*)ptr + num2 * 4U);
				}
				while (num > 0U);
			}
		}
		else
		{
			uint num = (uint)nCount;
			ST_FOLDER_DUP_MAP** ptr = pElements;
			if ((uint)nCount > 0U)
			{
				do
				{
					uint num2;
					if (num >= 536870911U)
					{
						num2 = 536870911U;
					}
					else
					{
						num2 = num;
					}
					// A short read throws an archive exception, so a truncated stream never leaves
					// a partly filled array silently.
					if (Module1.ArchiveRead(ar, ptr, num2 * 4U) != num2 * 4U)
					{
						AfxThrowArchiveException(3, 0);
						break;
					}
					num -= num2;
					ptr = (ST_FOLDER_DUP_MAP**)((byte*)ptr + num2 * 4U);
				}
				while (num > 0U);
			}
		}
	}

	/// <summary>
	/// Signals the event whose handle is stored at offset 4 and returns the SetEvent result.
	/// </summary>
	internal unsafe static int CEventSetEvent(CEvent* pEvent)
	{
		return Module1.SetEvent(*(int*)((byte*)pEvent + 4));
	}

	/// <summary>
	/// Supplies the app's message map to MFC message routing.
	/// </summary>
	internal unsafe static AFX_MSGMAP* JobMBExportAppGetMessageMap(CJobMBExportApp* self)
	{
		return Module1.GetJobMBExportAppThisMessageMap();
	}

	/// <summary>
	/// Hands release to the CWinApp base.
	/// </summary>
	internal unsafe static void JobMBExportAppRelease(CJobMBExportApp* self)
	{
		Module1.CWinAppRelease((CWinApp*)self);
	}

	/// <summary>
	/// Destroys and deletes each global job structure that exists, using its own destroy routine
	/// and allocation size, and nulls the pointer afterwards, so a repeated call skips anything
	/// already freed.
	/// </summary>
	internal unsafe static void JobMBExportAppFreeGlobals(CJobMBExportApp* self)
	{
		if (Module1.g_pST_JOB_NAME != null)
		{
			Module1.DestroyJobName(Module1.g_pST_JOB_NAME);
			Module1.delete(Module1.g_pST_JOB_NAME, 88U);
			Module1.g_pST_JOB_NAME = null;
		}
		if (Module1.g_pST_O365_TO_GSUIT_MIGRATION_JOB != null)
		{
			Module1.DestroyMigrationJob(Module1.g_pST_O365_TO_GSUIT_MIGRATION_JOB);
			Module1.delete(Module1.g_pST_O365_TO_GSUIT_MIGRATION_JOB, 792U);
			Module1.g_pST_O365_TO_GSUIT_MIGRATION_JOB = null;
		}
		if (Module1.g_pST_GSUIT_PROJECT_DETAILS != null)
		{
			Module1.DestroyGSuitProjectDetails(Module1.g_pST_GSUIT_PROJECT_DETAILS);
			Module1.delete(Module1.g_pST_GSUIT_PROJECT_DETAILS, 112U);
			Module1.g_pST_GSUIT_PROJECT_DETAILS = null;
		}
		if (Module1.g_pST_O365_PROJECT_DETAILS != null)
		{
			Module1.DestroyO365ProjectDetails(Module1.g_pST_O365_PROJECT_DETAILS);
			Module1.delete(Module1.g_pST_O365_PROJECT_DETAILS, 120U);
			Module1.g_pST_O365_PROJECT_DETAILS = null;
		}
	}

	/// <summary>
	/// Tears down the update-event lock before the base ExitInstance runs, and returns the base
	/// result as the exit code.
	/// </summary>
	internal unsafe static int JobMBExportAppExitInstance(CJobMBExportApp* self)
	{
		if (Module1.g_pEventUpdateJobInstance != null)
		{
			Module1.SingleThreadLockDestroy(Module1.g_pEventUpdateJobInstance);
			Module1.delete(Module1.g_pEventUpdateJobInstance, 28U);
			Module1.g_pEventUpdateJobInstance = null;
		}
		return Module1.CWinAppExitInstance((CWinApp*)self);
	}

	/// <summary>
	/// Fixed value of 5000 for the recovery ping interval.
	/// </summary>
	internal unsafe static uint WinAppGetApplicationRecoveryPingInterval(CWinApp* self)
	{
		return 5000U;
	}

	/// <summary>
	/// No recovery parameter is passed.
	/// </summary>
	internal unsafe static void* WinAppGetApplicationRecoveryParameter(CWinApp* self)
	{
		return null;
	}

	/// <summary>
	/// No restart flags are requested.
	/// </summary>
	internal unsafe static uint WinAppGetApplicationRestartFlags(CWinApp* self)
	{
		return 0U;
	}

	/// <summary>
	/// Each of the following six queries tests one bit of the flag word at offset 172 and returns
	/// the masked bit itself rather than 1. Here, flags 0x24 return 32, so callers must test for
	/// nonzero.
	/// </summary>
	internal unsafe static int WinAppRestoreAutosavedFilesAtRestart(CWinApp* self)
	{
		return *(int*)((byte*)self + 172) & 32;
	}

	/// <summary>
	/// Bit 16 of the same flag word.
	/// </summary>
	internal unsafe static int WinAppReopenPreviousFilesAtRestart(CWinApp* self)
	{
		return *(int*)((byte*)self + 172) & 16;
	}

	/// <summary>
	/// Bit 8 of the same flag word.
	/// </summary>
	internal unsafe static int WinAppSupportsAutosaveAtInterval(CWinApp* self)
	{
		return *(int*)((byte*)self + 172) & 8;
	}

	/// <summary>
	/// Bit 4; with flags 0x24 this returns 4.
	/// </summary>
	internal unsafe static int WinAppSupportsAutosaveAtRestart(CWinApp* self)
	{
		return *(int*)((byte*)self + 172) & 4;
	}

	/// <summary>
	/// Bit 2 of the same flag word.
	/// </summary>
	internal unsafe static int WinAppSupportsApplicationRecovery(CWinApp* self)
	{
		return *(int*)((byte*)self + 172) & 2;
	}

	/// <summary>
	/// Bit 1 of the same flag word.
	/// </summary>
	internal unsafe static int WinAppSupportsRestartManager(CWinApp* self)
	{
		return *(int*)((byte*)self + 172) & 1;
	}

	/// <summary>
	/// Delegates release to the CDialog base.
	/// </summary>
	internal unsafe static void AboutDlgRelease(CAboutDlg* self)
	{
		Module1.CDialogRelease((CDialog*)self);
	}

	/// <summary>
	/// The about box binds no controls.
	/// </summary>
	internal unsafe static void AboutDlgDoDataExchange(CAboutDlg* self, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// The main dialog binds no controls through DDX.
	/// </summary>
	internal unsafe static void JobMBExportDlgDoDataExchange(CJobMBExportDlg* self, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Supplies the dialog's message map to MFC routing.
	/// </summary>
	internal unsafe static AFX_MSGMAP* JobMBExportDlgGetMessageMap(CJobMBExportDlg* self)
	{
		return Module1.GetJobMBExportDlgThisMessageMap();
	}

	/// <summary>
	/// Returns the icon handle kept at offset 176 for the drag image.
	/// </summary>
	internal unsafe static HICON__* JobMBExportDlgOnQueryDragIcon(CJobMBExportDlg* self)
	{
		return (HICON__*)(*(int*)((byte*)self + 176));
	}

	/// <summary>
	/// Handles job commands sent by another process. It reads dwData from the first word and the
	/// payload pointer from offset 8, stores the payload pointer at offset 172, and acts on the
	/// status code at payload offset 4096. Every path ends in default handling and returns its
	/// result.
	/// </summary>
	internal unsafe static int JobMBExportDlgOnCopyData(CJobMBExportDlg* self, CWnd* pWnd, tagCOPYDATASTRUCT* pCopyDataStruct)
	{
		if (pCopyDataStruct == null)
		{
			return Module1.CWndDefault((CWnd*)self);
		}
		// Only codes 1287 and 1286 are acted on; other codes and a null payload go straight to
		// default handling.
		uint num = (uint)(*(int*)pCopyDataStruct);
		ST_JOB_START_STOP_PASH* ptr;
		if (num == 1287U || num == 1286U)
		{
			ptr = (ST_JOB_START_STOP_PASH*)(*(int*)((byte*)pCopyDataStruct + 8));
			if (ptr != null)
			{
				if (num == 1287U)
				{
					*(int*)((byte*)self + 172) = (int)ptr;
					// For code 1287 the status only mirrors the request: 1 sets running (1), 3
					// sets paused (3), 4 sets idle (0), and any other value leaves the status
					// unchanged.
					uint num2 = (uint)(*(int*)((byte*)ptr + 4096));
					if (num2 != 1U)
					{
						if (num2 != 3U)
						{
							if (num2 == 4U)
							{
								Module1.g_dwJobRunningStatus = 0U;
							}
						}
						else
						{
							Module1.g_dwJobRunningStatus = 3U;
						}
					}
					else
					{
						Module1.g_dwJobRunningStatus = 1U;
					}
				}
				else if (num == 1286U)
				{
					*(int*)((byte*)self + 172) = (int)ptr;
					// For code 1286 the request is carried out: 3 pauses the job and 4 stops it,
					// while other values do nothing.
					uint num3 = (uint)(*(int*)((byte*)ptr + 4096));
					if (num3 != 3U)
					{
						if (num3 == 4U)
						{
							Module1.JobMBExportDlgStopJob(self);
						}
					}
					else
					{
						Module1.JobMBExportDlgPauseJob(self);
					}
				}
			}
		}
		return Module1.CWndDefault((CWnd*)self);
	}

	/// <summary>
	/// The status values 0, 1 and 3 match those that OnCopyData writes.
	/// </summary>
	internal unsafe static void JobMBExportDlgSetStatusIdle(CJobMBExportDlg* self)
	{
		Module1.g_dwJobRunningStatus = 0U;
	}

	internal unsafe static void JobMBExportDlgSetStatusRunning(CJobMBExportDlg* self)
	{
		Module1.g_dwJobRunningStatus = 1U;
	}

	internal unsafe static void JobMBExportDlgSetStatusPaused(CJobMBExportDlg* self)
	{
		Module1.g_dwJobRunningStatus = 3U;
	}

	/// <summary>
	/// Has the same effect as SetStatusIdle.
	/// </summary>
	internal unsafe static void JobMBExportDlgResetStatus(CJobMBExportDlg* self)
	{
		Module1.g_dwJobRunningStatus = 0U;
	}

	/// <summary>
	/// Intentionally empty handler.
	/// </summary>
	internal unsafe static void JobMBExportDlgNoOpFirst(CJobMBExportDlg* self)
	{
	}

	/// <summary>
	/// Intentionally empty handler.
	/// </summary>
	internal unsafe static void JobMBExportDlgNoOpSecond(CJobMBExportDlg* self)
	{
	}

	/// <summary>
	/// Same show-suppression as the export dialog: default handling runs, then SWP_SHOWWINDOW (bit
	/// 64) is cleared.
	/// </summary>
	internal unsafe static void JobMBExportDlgOnWindowPosChanging(CJobMBExportDlg* self, tagWINDOWPOS* lpwndpos)
	{
		Module1.CWndDefault((CWnd*)self);
		if (lpwndpos != null)
		{
			*(int*)((byte*)lpwndpos + 24) &= -65;
		}
	}

	/// <summary>
	/// Builds the worker pool. It clamps the count at offset 4, creates all 40 process slots at
	/// offset 8 whatever the count, and mirrors each slot's sync object into the array at offset
	/// 168. It then builds the multi-lock at offset 328 over only the first count of those objects
	/// and sets the retry sleep at offset 0 to 200.
	/// </summary>
	internal unsafe static CSCExportMultiItemThread* MultiItemThreadConstruct(CSCExportMultiItemThread* pThis, int iMaxCount)
	{
		*(int*)((byte*)pThis + 4) = iMaxCount;
		int num;
		// A count of 0 becomes 1, and anything above 40 becomes 40. For example, 55 gives 40 and
		// 12 stays 12.
		if (iMaxCount == 0)
		{
			num = 1;
		}
		else
		{
			num = *(int*)((byte*)pThis + 4);
		}
		*(int*)((byte*)pThis + 4) = num;
		int num2;
		if (*(int*)((byte*)pThis + 4) <= 40)
		{
			num2 = *(int*)((byte*)pThis + 4);
		}
		else
		{
			num2 = 40;
		}
		*(int*)((byte*)pThis + 4) = num2;
		int num3 = 0;
		CSCExportMultiItemThread* ptr3 = (CSCExportMultiItemThread*)((byte*)pThis + 8);
		do
		{
			// If construction throws, the 152-byte block is deleted and the exception is rethrown.
			ST_MULTI_PROCESS* ptr4 = (ST_MULTI_PROCESS*)Module1.@new(152U);
			ST_MULTI_PROCESS* pProcess;
			try
			{
				if (ptr4 != null)
				{
					pProcess = Module1.MultiProcessConstruct(ptr4);
				}
				else
				{
					pProcess = null;
				}
			}
			catch
			{
				Module1.delete(ptr4, 152U);
				throw;
			}
			*(int*)((byte*)ptr3 + 160) = *(int*)((byte*)pProcess + 144);
			*(int*)pProcess = num3;
			*(int*)ptr3 = (int)pProcess;
			num3++;
			ptr3 = (CSCExportMultiItemThread*)((byte*)ptr3 + 4);
		}
		while (num3 < 40);
		// The 80-byte multi-lock gets the same delete-and-rethrow handling as the slots.
		CMultiLock* ptr6 = (CMultiLock*)Module1.@new(80U);
		CMultiLock* pMultiLock;
		try
		{
			if (ptr6 != null)
			{
				pMultiLock = Module1.MultiLockConstruct(ptr6, (CSyncObject**)((byte*)pThis + 168), (uint)(*(int*)((byte*)pThis + 4)), 0);
			}
			else
			{
				pMultiLock = null;
			}
		}
		catch
		{
			Module1.delete(ptr6, 80U);
			throw;
		}
		*(int*)((byte*)pThis + 328) = (int)pMultiLock;
		*(int*)pThis = 200;
		return pThis;
	}

	/// <summary>
	/// Tears down in a fixed order. It first waits on and releases all active slots, then destroys
	/// the multi-lock so it no longer refers to the sync objects, and finally destroys all 40
	/// process objects and zeroes their slots.
	/// </summary>
	internal unsafe static void MultiItemThreadDestroy(CSCExportMultiItemThread* pThis)
	{
		Module1.MultiItemThreadRelease(pThis, null);
		uint num = (uint)(*(int*)((byte*)pThis + 328));
		if (num != 0U)
		{
			CMultiLock* pMultiLock = (CMultiLock*)num;
			Module1.MultiLockDestroy(pMultiLock);
			Module1.delete(pMultiLock, 80U);
			*(int*)((byte*)pThis + 328) = 0;
		}
		CSCExportMultiItemThread* ptr = (CSCExportMultiItemThread*)((byte*)pThis + 8);
		uint num2 = 40U;
		do
		{
			ST_MULTI_PROCESS* ptr2 = (ST_MULTI_PROCESS*)(*(int*)ptr);
			if (ptr2 != null)
			{
				Module1.MultiProcessDestroy(ptr2);
				Module1.delete(ptr2, 152U);
			}
			*(int*)ptr = 0;
			ptr = (CSCExportMultiItemThread*)((byte*)ptr + 4);
			num2 -= 1U;
		}
		while (num2 != 0U);
	}

	/// <summary>
	/// Waits on the pool's lock with the given lock time. It returns false when the adjusted result
	/// is 258 and true otherwise, and with bReleaseAll it releases every active slot before
	/// returning true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MultiItemThreadWait(CSCExportMultiItemThread* pThis, int iLockTime, [MarshalAs(UnmanagedType.U1)] bool bReleaseAll)
	{
		uint num = Module1.MultiLockLock((CMultiLock*)(*(int*)((byte*)pThis + 328)), (uint)iLockTime, 1, 0U);
		// Results of 128 or more are mapped out of slot range. A value below count + 128 becomes
		// count, so with 5 slots 130 becomes 5, while larger values such as 258 pass through
		// unchanged.
		if (num >= 128U)
		{
			uint num2 = (uint)(*(int*)((byte*)pThis + 4));
			uint num3;
			if (num >= num2 + 128U)
			{
				num3 = num;
			}
			else
			{
				num3 = num2;
			}
			num = num3;
		}
		bool result;
		if (num != 128U)
		{
			if (num == 258U)
			{
				result = false;
			}
			else
			{
				// When bReleaseAll is set, every active worker slot is released once the wait
				// completes.
				if (bReleaseAll)
				{
					int num4 = 0;
					if (0 < *(int*)((byte*)pThis + 4))
					{
						CSCExportMultiItemThread* ptr = (CSCExportMultiItemThread*)((byte*)pThis + 8);
						do
						{
							Module1.MultiProcessRelease((ST_MULTI_PROCESS*)(*(int*)ptr));
							num4++;
							ptr = (CSCExportMultiItemThread*)((byte*)ptr + 4);
						}
						while (num4 < *(int*)((byte*)pThis + 4));
					}
				}
				result = true;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// With a window handle it waits 1000 per attempt until the lock yields a valid slot index,
	/// sleeping the interval at offset 0 between failed attempts, and then releases that one slot.
	/// With a null handle it waits indefinitely and releases every active slot.
	/// </summary>
	internal unsafe static void MultiItemThreadRelease(CSCExportMultiItemThread* pThis, HWND__* hWnd)
	{
		if (hWnd != null)
		{
			CSCExportMultiItemThread* ptr = (CSCExportMultiItemThread*)((byte*)pThis + 328);
			uint num;
			for (;;)
			{
				num = Module1.MultiLockLock((CMultiLock*)(*(int*)ptr), 1000U, 1, 0U);
				if (num >= 128U)
				{
					uint num2 = (uint)(*(int*)((byte*)pThis + 4));
					uint num3;
					if (num >= num2 + 128U)
					{
						num3 = num;
					}
					else
					{
						num3 = num2;
					}
					num = num3;
				}
				// Only an index below the active count stops the retry loop; mapped wait results
				// equal the count or exceed it and so keep looping.
				if (num < (uint)(*(int*)((byte*)pThis + 4)))
				{
					break;
				}
				Module1.Sleep((uint)(*(int*)pThis));
			}
			// Slot i's process pointer is at offset 8 + 4i.
			Module1.MultiProcessRelease((ST_MULTI_PROCESS*)(*(int*)((byte*)pThis + num * 4U + 8)));
		}
		else
		{
			Module1.MultiLockLock((CMultiLock*)(*(int*)((byte*)pThis + 328)), uint.MaxValue, 1, 0U);
			int num4 = 0;
			if (0 < *(int*)((byte*)pThis + 4))
			{
				CSCExportMultiItemThread* ptr2 = (CSCExportMultiItemThread*)((byte*)pThis + 8);
				do
				{
					Module1.MultiProcessRelease((ST_MULTI_PROCESS*)(*(int*)ptr2));
					num4++;
					ptr2 = (CSCExportMultiItemThread*)((byte*)ptr2 + 4);
				}
				while (num4 < *(int*)((byte*)pThis + 4));
			}
		}
	}

	/// <summary>
	/// Returns the process whose slot the lock signalled within the lock time, after releasing it
	/// for reuse. Any result that maps to the count or above returns null.
	/// </summary>
	internal unsafe static ST_MULTI_PROCESS* MultiItemThreadAcquire(CSCExportMultiItemThread* pThis, int iLockTime)
	{
		uint num = Module1.MultiLockLock((CMultiLock*)(*(int*)((byte*)pThis + 328)), (uint)iLockTime, 0, 0U);
		if (num >= 128U)
		{
			uint num2 = (uint)(*(int*)((byte*)pThis + 4));
			uint num3;
			if (num >= num2 + 128U)
			{
				num3 = num;
			}
			else
			{
				num3 = num2;
			}
			num = num3;
		}
		if (num < (uint)(*(int*)((byte*)pThis + 4)))
		{
			Module1.MultiProcessRelease((ST_MULTI_PROCESS*)(*(int*)((byte*)pThis + num * 4U + 8)));
			return (ST_MULTI_PROCESS*)(*(int*)((byte*)pThis + num * 4U + 8));
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static MapiMessageGcRoot* MapiMessageGcRootAssign(MapiMessageGcRoot* g, MapiMessage target)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = target;
		return g;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void MapiMessageGcRootFree(MapiMessageGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static MapiMessageGcRoot* MapiMessageGcRootInit(MapiMessageGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void ExchangeMessageInfoGcRootFree(ExchangeMessageInfoGcRoot* g)
	{
		IntPtr intPtr = new IntPtr(*(int*)g);
		((GCHandle)intPtr).Free();
		*(int*)g = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ExchangeMessageInfoGcRoot* ExchangeMessageInfoGcRootInit(ExchangeMessageInfoGcRoot* g)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)g = (int)value.ToPointer();
		return g;
	}

	/// <summary>
	/// Polls the multi-lock at offset 16 in 1000-length waits while it returns 258, sleeping the
	/// interval at offset 24 after each such wait. In lock mode a result of 128 sets and then
	/// resets the lock, and returns at once.
	/// </summary>
	internal unsafe static void SingleThreadLockWait(CSCSingleThreadLock* pThis, [MarshalAs(UnmanagedType.U1)] bool bIsLock)
	{
		CSCSingleThreadLock* ptr = (CSCSingleThreadLock*)((byte*)pThis + 16);
		uint num;
		for (;;)
		{
			num = Module1.MultiLockLock((CMultiLock*)(*(int*)ptr), 1000U, 0, 0U);
			if (bIsLock && num == 128U)
			{
				Module1.SingleThreadLockSet(pThis);
				Module1.SingleThreadLockReset(pThis);
				return;
			}
			// Any result other than 258 leaves the loop. Lock mode then resets the lock and unlock
			// mode sets it.
			if (num != 258U)
			{
				break;
			}
			Module1.Sleep((uint)(*(int*)((byte*)pThis + 24)));
		}
		if (bIsLock)
		{
			Module1.SingleThreadLockReset(pThis);
		}
		else
		{
			Module1.SingleThreadLockSet(pThis);
		}
	}

	/// <summary>
	/// Unlocking is just setting the lock.
	/// </summary>
	internal unsafe static void SingleThreadUnlock(CSCSingleThreadLock* pThis)
	{
		Module1.SingleThreadLockSet(pThis);
	}

	/// <summary>
	/// Returns 1 only when the first word equals 183, and 0 otherwise.
	/// </summary>
	internal unsafe static int SingleInstanceAppIsAlreadyRunning(CSingleInstanceApp* pThis)
	{
		int result;
		if (*(int*)pThis == 183)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Dynamic-creation factory: allocates and constructs a 72-byte thread object, and if
	/// construction throws, the partly built object is deleted through DeleteCObject.
	/// </summary>
	internal unsafe static CObject* ThreadExportLiveMailboxesCreateObject()
	{
		CThreadExportLiveMailboxes* ptr = (CThreadExportLiveMailboxes*)Module1.@new(72U);
		CThreadExportLiveMailboxes* result;
		try
		{
			if (ptr != null)
			{
				result = Module1.ThreadExportLiveMailboxesConstruct(ptr);
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			Module1.___CxxCallUnwindDelDtor(&Module1.DeleteCObject, ptr);
			throw;
		}
		return (CObject*)result;
	}

	/// <summary>
	/// Reports the CWinThread runtime class, not a class of its own.
	/// </summary>
	internal unsafe static CRuntimeClass* ThreadExportLiveMailboxesGetRuntimeClass()
	{
		return Module1.GetCWinThreadRuntimeClass();
	}

	/// <summary>
	/// Returning 1 lets the thread continue into its run loop.
	/// </summary>
	internal unsafe static int ThreadExportLiveMailboxesInitInstance(CThreadExportLiveMailboxes* pThis)
	{
		return 1;
	}

	/// <summary>
	/// Cleans up first, then posts a quit message with code 0, then leaves through the base
	/// ExitInstance, whose result is returned.
	/// </summary>
	internal unsafe static int ThreadExportLiveMailboxesExitInstance(CThreadExportLiveMailboxes* pThis)
	{
		Module1.ThreadExportLiveMailboxesCleanup(pThis);
		Module1.PostQuitMessage(0);
		return Module1.CWinThreadExitInstance((CWinThread*)pThis);
	}

	/// <summary>
	/// Same factory pattern as ThreadExportLiveMailboxesCreateObject.
	/// </summary>
	internal unsafe static CObject* ThreadExportSingleLiveMailboxCreateObject()
	{
		CThreadExportSingleLiveMailbox* ptr = (CThreadExportSingleLiveMailbox*)Module1.@new(72U);
		CThreadExportSingleLiveMailbox* result;
		try
		{
			if (ptr != null)
			{
				result = Module1.ThreadExportSingleLiveMailboxConstruct(ptr);
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			Module1.___CxxCallUnwindDelDtor(&Module1.DeleteCObject, ptr);
			throw;
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* ThreadExportSingleLiveMailboxGetRuntimeClass()
	{
		return Module1.GetCWinThreadRuntimeClass();
	}

	/// <summary>
	/// Creates the 25336-byte export dialog with no parent and stores it at offsets 68 and 32 of
	/// the thread. It returns 0 in every case, including when the result is null.
	/// </summary>
	internal unsafe static int ThreadExportSingleLiveMailboxCreateMainDialog(CThreadExportSingleLiveMailbox* pThis)
	{
		CDlgThreadExportMailboxInO365* ptr = (CDlgThreadExportMailboxInO365*)Module1.@new(25336U);
		CDlgThreadExportMailboxInO365* result;
		try
		{
			if (ptr != null)
			{
				result = Module1.DlgThreadExportMailboxInO365Construct(ptr, null);
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			Module1.___CxxCallUnwindDelDtor(&Module1.DeleteCObject, ptr);
			throw;
		}
		*(int*)((byte*)pThis + 68) = (int)result;
		*(int*)((byte*)pThis + 32) = (int)result;
		return 0;
	}

	/// <summary>
	/// Returning 1 lets the thread continue.
	/// </summary>
	internal unsafe static int ThreadExportSingleLiveMailboxInitInstance(CThreadExportSingleLiveMailbox* pThis)
	{
		return 1;
	}
}
