using System;

internal partial class Module1
{
	internal static class ENUM_RUNNIG_STATUS
	{
		internal const uint STOP_RUNNING = 2U;
	}

	// 0 idle, 1 running, 2 stopped, 3 paused.
	internal static uint g_dwJobRunningStatus;
	internal static int g_iBackOfMiliSecond;
	internal static int g_iEWSBusyBackOfMiliSecondRunningCount;
	internal unsafe static ST_JOB_NAME* g_pST_JOB_NAME;
	internal unsafe static ST_O365_TO_GSUIT_MIGRATION_JOB* g_pST_O365_TO_GSUIT_MIGRATION_JOB;
	internal unsafe static ST_GSUIT_PROJECT_DETAILS* g_pST_GSUIT_PROJECT_DETAILS;
	internal unsafe static ST_O365_PROJECT_DETAILS* g_pST_O365_PROJECT_DETAILS;
	internal unsafe static CSCSingleThreadLock* g_pEvetnUpdateJobInstance;

	internal static int Main(string[] args) => throw new NotImplementedException("issue 3");

	internal unsafe static void JobMBExportDlgStopJob(CJobMBExportDlg* self) => throw new NotImplementedException("issue 3");
	internal unsafe static void JobMBExportDlgPauseJob(CJobMBExportDlg* self) => throw new NotImplementedException("issue 3");
	internal unsafe static AFX_MSGMAP* GetJobMBExportDlgThisMessageMap() => throw new NotImplementedException("issue 3");
	internal unsafe static AFX_MSGMAP* GetJobMBExportAppThisMessageMap() => throw new NotImplementedException("issue 3");
	internal unsafe static void SingleGSuitMBExportInPSTMessageLoop(void* pDlg) => throw new NotImplementedException("issue 3");
	internal unsafe static ST_MULTI_PROCESS* MultiProcessConstruct(ST_MULTI_PROCESS* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void MultiProcessRelease(ST_MULTI_PROCESS* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void MultiProcessDestroy(ST_MULTI_PROCESS* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void SingleThreadLockSet(CSCSingleThreadLock* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void SingleThreadLockReset(CSCSingleThreadLock* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void SingleThreadLockDestroy(CSCSingleThreadLock* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void DestroyJobName(ST_JOB_NAME* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void DestroyMigrationJob(ST_O365_TO_GSUIT_MIGRATION_JOB* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void DestroyGSuitProjectDetails(ST_GSUIT_PROJECT_DETAILS* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void DestroyO365ProjectDetails(ST_O365_PROJECT_DETAILS* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static CThreadExportLiveMailboxes* ThreadExportLiveMailboxesConstruct(CThreadExportLiveMailboxes* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static void ThreadExportLiveMailboxesCleanup(CThreadExportLiveMailboxes* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static CThreadExportSingleLiveMailbox* ThreadExportSingleLiveMailboxConstruct(CThreadExportSingleLiveMailbox* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static CDlgThreadExportMailboxInO365* DlgThreadExportMailboxInO365Construct(CDlgThreadExportMailboxInO365* pThis, CWnd* pParent) => throw new NotImplementedException("issue 3");
}
