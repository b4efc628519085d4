// Stand-in for the Windows platform that the job program was written for: MFC, ATL, Win32 and
// the C++ runtime, as the calls Module1 makes to them. This file: the records, Sleep and the
// base-class calls; see the other files here for memory, kernel objects, archives and
// messages. No windows are drawn.
using System;

internal struct CObject { }
internal struct CRuntimeClass { }
internal struct CWnd { }
internal struct CDialog { }
internal struct CWinThread { }
internal struct CWinApp { }
internal struct AFX_MSGMAP { }
internal struct CDataExchange { }
internal struct CArchive { }       // mode at +24 (bit 0 = loading)
internal struct CEvent { }         // event handle at +4
internal struct CSyncObject { }
internal struct CMultiLock { }
internal struct HWND__ { }
internal struct HICON__ { }
internal struct tagWINDOWPOS { }   // flags at +24
internal struct tagCOPYDATASTRUCT { } // dwData +0, cbData +4, lpData +8

internal static class ATL
{
	internal struct CStringT { }
}

internal partial class Module1
{
	private unsafe static CRuntimeClass* s_pCWinThreadClass;

	internal static void Sleep(uint dwMilliseconds) => System.Threading.Thread.Sleep((int)dwMilliseconds);
	internal static void Sleep(int iMilliseconds) => Sleep((uint)iMilliseconds);

	// The app's CWinApp part holds nothing here that needs releasing.
	internal unsafe static void CWinAppRelease(CWinApp* pApp)
	{
	}

	internal unsafe static int CWinAppExitInstance(CWinApp* pApp)
	{
		return Module1.CWinThreadExitInstance((CWinThread*)pApp);
	}

	// The exit code: that of the quit posted on this thread.
	internal unsafe static int CWinThreadExitInstance(CWinThread* pThread)
	{
		return t_iExitCode;
	}

	// CWinThread's runtime class record: nothing reads its fields.
	internal unsafe static CRuntimeClass* GetCWinThreadRuntimeClass()
	{
		if (s_pCWinThreadClass == null)
		{
			s_pCWinThreadClass = (CRuntimeClass*)Module1.@new(4U);
		}
		return s_pCWinThreadClass;
	}
}
