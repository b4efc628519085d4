// The native records of the job program. Their fields are reached by offset from Module1's code,
// so each is declared opaque; the sizes given are those of their allocations.

internal struct CJobMBExportApp { }                 // 176 bytes; restart-manager flags at +172
internal struct CJobMBExportDlg { }                 // 180 bytes; job block at +172, icon at +176
internal struct CAboutDlg { }
internal struct CDlgThreadExportMailboxInO365 { }   // 25336 bytes; single-thread lock +448, worker pool +552
internal struct CThreadExportLiveMailboxes { }      // 72 bytes; main window +32, dialog +68
internal struct CThreadExportSingleLiveMailbox { }  // 72 bytes; main window +32, dialog +68
internal struct CSCExportMultiItemThread { }        // 332 bytes; see MultiItemThreadConstruct
internal struct ST_MULTI_PROCESS { }                // 152 bytes; index +0, its CEvent (CSyncObject*) +144
internal struct CSCSingleThreadLock { }             // 28 bytes; its CEvent* +0, CMultiLock* +16, poll ms +24
internal struct CSingleInstanceApp { }              // 8 bytes; last error at +0, mutex handle +4
internal struct ST_LIVE_MAIL_DATA { }               // 80 bytes
internal struct ST_FOLDER_DUP_MAP { }
internal struct ST_JOB_START_STOP_PASH { }          // status word at +4096
internal struct ST_JOB_NAME { }                     // 88 bytes
internal struct ST_O365_TO_GSUIT_MIGRATION_JOB { }  // 792 bytes
internal struct ST_GSUIT_PROJECT_DETAILS { }        // 112 bytes
internal struct ST_O365_PROJECT_DETAILS { }         // 120 bytes

internal struct CMIPL
{
	internal struct CNode { }
}

// Managed-object roots: one 4-byte GC handle slot each.
internal struct LabelGcRoot { }
internal struct CalendarListEntryGcRoot { }
internal struct ObjectGcRootA { }
internal struct ObjectGcRootB { }
internal struct ObjectGcRootC { }
internal struct EwsManagerGcRoot { }
internal struct Office365ManagerGcRoot { }
internal struct GSuiteManagerGcRoot { }
internal struct ExchangeMessageInfoGcRoot { }
internal struct MapiMessageGcRoot { }
