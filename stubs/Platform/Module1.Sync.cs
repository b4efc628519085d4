// Stand-in for Win32 kernel objects (events, the named instance mutex, handles) and MFC's CEvent and
// CMultiLock, over .NET wait handles. A handle is a small number into a handle table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal partial class Module1
{
	// Kernel objects by handle (the index plus 1); a closed handle's entry is null.
	private static readonly List<IDisposable> s_rgHandles = new List<IDisposable>();
	[ThreadStatic]
	private static int t_iLastError;

	private static int HandleAdd(IDisposable pObject)
	{
		lock (s_rgHandles)
		{
			int num = s_rgHandles.IndexOf(null);
			if (num < 0)
			{
				num = s_rgHandles.Count;
				s_rgHandles.Add(null);
			}
			s_rgHandles[num] = pObject;
			return num + 1;
		}
	}

	private static IDisposable HandleGet(int hObject)
	{
		lock (s_rgHandles)
		{
			return s_rgHandles[hObject - 1];
		}
	}

	internal static int CloseHandle(int hObject)
	{
		IDisposable pObject = Module1.HandleGet(hObject);
		lock (s_rgHandles)
		{
			s_rgHandles[hObject - 1] = null;
		}
		pObject.Dispose();
		return 1;
	}

	internal static int SetEvent(int hEvent)
	{
		return ((EventWaitHandle)Module1.HandleGet(hEvent)).Set() ? 1 : 0;
	}

	internal static int ResetEvent(int hEvent)
	{
		return ((EventWaitHandle)Module1.HandleGet(hEvent)).Reset() ? 1 : 0;
	}

	internal static int GetLastError()
	{
		return t_iLastError;
	}

	// A named mutex that other processes see: an exclusive lock on a file in the temp directory
	// (Mono's named mutexes are process-local). As with Win32, when another process holds it the
	// handle is still returned and the last error is 183 (ERROR_ALREADY_EXISTS).
	internal static int CreateMutex(string lpName)
	{
		FileStream pFile = new FileStream(Path.Combine(Path.GetTempPath(), lpName + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
		try
		{
			pFile.Lock(0L, 1L);
			t_iLastError = 0;
		}
		catch (IOException)
		{
			t_iLastError = 183;
		}
		return Module1.HandleAdd(pFile);
	}

	// CEvent: an auto-reset event, as MFC's default, its handle at +4 (8 bytes).
	internal unsafe static CEvent* CEventConstruct(CEvent* pThis, int bSignalled)
	{
		*(int*)((byte*)pThis + 4) = Module1.HandleAdd(new AutoResetEvent(bSignalled != 0));
		return pThis;
	}

	internal unsafe static void CEventDestroy(CEvent* pThis)
	{
		Module1.CloseHandle(*(int*)((byte*)pThis + 4));
		*(int*)((byte*)pThis + 4) = 0;
	}

	// CMultiLock (80 bytes): +0 the address of its array of 32-bit CSyncObject* slots, +4 their
	// count. Every caller passes bInitialLock = 0, so no lock is taken here.
	internal unsafe static CMultiLock* MultiLockConstruct(CMultiLock* pThis, CSyncObject** ppObjects, uint dwCount, int bInitialLock)
	{
		*(int*)pThis = (int)ppObjects;
		*(int*)((byte*)pThis + 4) = (int)dwCount;
		return pThis;
	}

	internal unsafe static void MultiLockDestroy(CMultiLock* pThis)
	{
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 4) = 0;
	}

	// As WaitForMultipleObjects: the index of the signalled object (0 when all are, with
	// bWaitForAll), or 258 (WAIT_TIMEOUT); INFINITE (uint.MaxValue) becomes -1. Events are auto-reset,
	// so a wait takes the signal of what it returns for (of all of them, with bWaitForAll).
	internal unsafe static uint MultiLockLock(CMultiLock* pThis, uint dwTimeOut, int bWaitForAll, uint dwWakeMask)
	{
		int* ptr = (int*)(*(int*)pThis);
		WaitHandle[] array = new WaitHandle[*(int*)((byte*)pThis + 4)];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (WaitHandle)Module1.HandleGet(*(int*)((byte*)ptr[i] + 4));
		}
		if (bWaitForAll != 0)
		{
			return WaitHandle.WaitAll(array, (int)dwTimeOut) ? 0U : 258U;
		}
		return (uint)WaitHandle.WaitAny(array, (int)dwTimeOut);
	}
}
