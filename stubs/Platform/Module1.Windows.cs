// Stand-in for the Windows platform that the job program was written for: MFC, ATL, Win32 and
// the C++ runtime, as the calls Module1 makes to them. No windows are drawn.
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
	internal struct CStringHolder { }
}

internal partial class Module1
{
	internal unsafe static void* @new(uint cb) => throw new NotImplementedException("issue 3");
	internal unsafe static void delete(void* p, uint cb) => throw new NotImplementedException("issue 3");
	internal unsafe static void DeleteCObject(void* p) => throw new NotImplementedException("issue 3");
	internal unsafe static void ___CxxCallUnwindDelDtor(delegate*<void*, void> pDeleter, void* p) => throw new NotImplementedException("issue 3");
	internal unsafe static uint ArchiveRead(CArchive* ar, void* lpBuf, uint nMax) => throw new NotImplementedException("issue 3");
	internal unsafe static void ArchiveWrite(CArchive* ar, void* lpBuf, uint nMax) => throw new NotImplementedException("issue 3");
	internal static void AfxThrowInvalidArgException() => throw new NotImplementedException("issue 3");
	internal static void AfxThrowArchiveException(int cause, int lpszArchiveName) => throw new NotImplementedException("issue 3");
	internal static int AfxFreeLibrary(int hInstLib) => throw new NotImplementedException("issue 3");
	internal static int SetEvent(int hEvent) => throw new NotImplementedException("issue 3");
	internal static void Sleep(uint dwMilliseconds) => System.Threading.Thread.Sleep((int)dwMilliseconds);
	internal static void Sleep(int iMilliseconds) => Sleep((uint)iMilliseconds);
	internal static void PostQuitMessage(int nExitCode) => throw new NotImplementedException("issue 3");
	internal unsafe static void AssignString(ATL.CStringHolder* pDest, ATL.CStringHolder* pSrc) => throw new NotImplementedException("issue 3");
	internal unsafe static int CWndDefault(CWnd* pWnd) => throw new NotImplementedException("issue 3");
	internal unsafe static void CDialogRelease(CDialog* pDlg) => throw new NotImplementedException("issue 3");
	internal unsafe static void CWinAppRelease(CWinApp* pApp) => throw new NotImplementedException("issue 3");
	internal unsafe static int CWinAppExitInstance(CWinApp* pApp) => throw new NotImplementedException("issue 3");
	internal unsafe static int CWinThreadExitInstance(CWinThread* pThread) => throw new NotImplementedException("issue 3");
	internal unsafe static CRuntimeClass* GetCWinThreadRuntimeClass() => throw new NotImplementedException("issue 3");
	internal unsafe static CMultiLock* MultiLockConstruct(CMultiLock* pThis, CSyncObject** ppObjects, uint dwCount, int bInitialLock) => throw new NotImplementedException("issue 3");
	internal unsafe static void MultiLockDestroy(CMultiLock* pThis) => throw new NotImplementedException("issue 3");
	internal unsafe static uint MultiLockLock(CMultiLock* pThis, uint dwTimeOut, int bWaitForAll, uint dwWakeMask) => throw new NotImplementedException("issue 3");
}
