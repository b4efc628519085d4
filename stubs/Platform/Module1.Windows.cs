// Stand-in for the Windows platform that the job program was written for: MFC, ATL, Win32 and
// the C++ runtime, as the calls Module1 makes to them. This file: the records, Sleep, libraries
// and the base-class calls; see the other files here for memory, kernel objects, archives and
// messages. No windows are drawn.
using System;
using System.Collections.Generic;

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
	internal struct CStringHolder { }
}

internal partial class Module1
{
	// Libraries by handle (index + 1) with their reference counts. Nothing is mapped: the count is
	// what AfxFreeLibrary acts on.
	private static readonly List<string> s_rgLibraryNames = new List<string>();
	private static readonly List<int> s_rgLibraryRefs = new List<int>();
	private unsafe static CRuntimeClass* s_pCWinThreadClass;

	internal static void Sleep(uint dwMilliseconds) => System.Threading.Thread.Sleep((int)dwMilliseconds);
	internal static void Sleep(int iMilliseconds) => Sleep((uint)iMilliseconds);

	internal static int AfxLoadLibrary(string lpszModuleName)
	{
		lock (s_rgLibraryNames)
		{
			int num = s_rgLibraryNames.IndexOf(lpszModuleName);
			if (num < 0)
			{
				num = s_rgLibraryNames.Count;
				s_rgLibraryNames.Add(lpszModuleName);
				s_rgLibraryRefs.Add(0);
			}
			s_rgLibraryRefs[num]++;
			return num + 1;
		}
	}

	// As FreeLibrary: 0 (failure) for a handle that is not loaded.
	internal static int AfxFreeLibrary(int hInstLib)
	{
		lock (s_rgLibraryNames)
		{
			if (hInstLib < 1 || hInstLib > s_rgLibraryRefs.Count || s_rgLibraryRefs[hInstLib - 1] == 0)
			{
				return 0;
			}
			s_rgLibraryRefs[hInstLib - 1]--;
			return 1;
		}
	}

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
