// Stand-in for Win32/MFC windows and messages: message maps, a window's dispatch, each window's
// queue of messages sent from other threads, the modal loop, and the controller program that sends
// the job dialog its WM_COPYDATA commands (here read from standard input). No windows are drawn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// A message sent to a window from another thread: it waits in the window's queue until the
/// window's thread dispatches it.
/// </summary>
internal sealed class CSentMessage
{
	internal uint m_uMessage;
	internal int m_iWParam;
	internal int m_iLParam;
	internal int m_iResult;
	internal readonly ManualResetEventSlim m_pDone = new ManualResetEventSlim();
}

internal partial class Module1
{
	// Function pointers do not fit a 32-bit slot: records keep a number into this table (index + 1).
	private static readonly List<IntPtr> s_rgFunctions = new List<IntPtr>();
	private static readonly Dictionary<int, BlockingCollection<CSentMessage>> s_mapWindowQueues = new Dictionary<int, BlockingCollection<CSentMessage>>();
	// The message being dispatched on this thread (MFC's current message), for CWndDefault.
	[ThreadStatic]
	private static uint t_uMessage;
	[ThreadStatic]
	private static bool t_bQuit;
	[ThreadStatic]
	private static int t_iExitCode;

	private unsafe static int FunctionAdd(void* pfn)
	{
		lock (s_rgFunctions)
		{
			int num = s_rgFunctions.IndexOf((IntPtr)pfn);
			if (num < 0)
			{
				num = s_rgFunctions.Count;
				s_rgFunctions.Add((IntPtr)pfn);
			}
			return num + 1;
		}
	}

	private unsafe static void* FunctionGet(int iFunction)
	{
		lock (s_rgFunctions)
		{
			return (void*)s_rgFunctions[iFunction - 1];
		}
	}

	// AFX_MSGMAP: +0 the entry count, then 8-byte entries (message id, handler's function number).
	// A handler's arguments follow from its message, as with MFC's ON_WM_ entries.
	internal unsafe static AFX_MSGMAP* MessageMapCreate(uint[] rgMessages, void*[] rgHandlers)
	{
		int* ptr = (int*)Module1.@new((uint)(4 + rgMessages.Length * 8));
		*ptr = rgMessages.Length;
		for (int i = 0; i < rgMessages.Length; i++)
		{
			ptr[1 + i * 2] = (int)rgMessages[i];
			ptr[2 + i * 2] = Module1.FunctionAdd(rgHandlers[i]);
		}
		return (AFX_MSGMAP*)ptr;
	}

	// The CWnd part of a window: +0 (its vtable's place) holds the function number of its class's
	// GetMessageMap, 0 for none; the window gets its message queue.
	internal unsafe static void CWndConstruct(CWnd* pWnd, void* pfnGetMessageMap)
	{
		*(int*)pWnd = pfnGetMessageMap != null ? Module1.FunctionAdd(pfnGetMessageMap) : 0;
		lock (s_mapWindowQueues)
		{
			s_mapWindowQueues.Add((int)pWnd, new BlockingCollection<CSentMessage>());
		}
	}

	internal unsafe static void CDialogRelease(CDialog* pDlg)
	{
		lock (s_mapWindowQueues)
		{
			s_mapWindowQueues[(int)pDlg].Dispose();
			s_mapWindowQueues.Remove((int)pDlg);
		}
	}

	private unsafe static BlockingCollection<CSentMessage> WindowQueue(CWnd* pWnd)
	{
		lock (s_mapWindowQueues)
		{
			return s_mapWindowQueues[(int)pWnd];
		}
	}

	// The window procedure: the handler comes from the window's message map, else default handling.
	internal unsafe static int WindowProc(CWnd* pWnd, uint message, int wParam, int lParam)
	{
		uint num = t_uMessage;
		t_uMessage = message;
		try
		{
			if (*(int*)pWnd != 0)
			{
				int* ptr = (int*)((delegate*<CWnd*, AFX_MSGMAP*>)Module1.FunctionGet(*(int*)pWnd))(pWnd);
				for (int i = 0; i < *ptr; i++)
				{
					if (ptr[1 + i * 2] != (int)message)
					{
						continue;
					}
					void* pfn = Module1.FunctionGet(ptr[2 + i * 2]);
					switch (message)
					{
					case 74U:
						// WM_COPYDATA: the sending window and the COPYDATASTRUCT.
						return ((delegate*<CWnd*, CWnd*, tagCOPYDATASTRUCT*, int>)pfn)(pWnd, (CWnd*)wParam, (tagCOPYDATASTRUCT*)lParam);
					case 70U:
						// WM_WINDOWPOSCHANGING: the WINDOWPOS.
						((delegate*<CWnd*, tagWINDOWPOS*, void>)pfn)(pWnd, (tagWINDOWPOS*)lParam);
						return 0;
					case 55U:
						// WM_QUERYDRAGICON: the handler returns the icon.
						return (int)((delegate*<CWnd*, HICON__*>)pfn)(pWnd);
					}
				}
			}
			return Module1.CWndDefault(pWnd);
		}
		finally
		{
			t_uMessage = num;
		}
	}

	// Default handling of the message being dispatched: closing the window ends its thread's
	// message loop (every window closed here is its program's main window); otherwise 0.
	internal unsafe static int CWndDefault(CWnd* pWnd)
	{
		if (t_uMessage == 16U)
		{
			Module1.PostQuitMessage(0);
		}
		return 0;
	}

	internal static void PostQuitMessage(int nExitCode)
	{
		t_bQuit = true;
		t_iExitCode = nExitCode;
	}

	// From another thread: the message waits in the window's queue until its thread dispatches it.
	internal unsafe static int SendMessage(CWnd* pWnd, uint message, int wParam, int lParam)
	{
		CSentMessage pMessage = new CSentMessage { m_uMessage = message, m_iWParam = wParam, m_iLParam = lParam };
		Module1.WindowQueue(pWnd).Add(pMessage);
		pMessage.m_pDone.Wait();
		return pMessage.m_iResult;
	}

	// Dispatches the messages waiting for the window, stopping when a quit is posted on this thread.
	// Without bWait it also stops at an empty queue and leaves the quit for the outer loop; with it,
	// it waits for messages and takes the quit, as GetMessage does.
	internal unsafe static void PumpMessages(CWnd* pWnd, bool bWait)
	{
		BlockingCollection<CSentMessage> queue = Module1.WindowQueue(pWnd);
		CSentMessage pMessage;
		while (!t_bQuit && (bWait ? queue.TryTake(out pMessage, -1) : queue.TryTake(out pMessage)))
		{
			pMessage.m_iResult = Module1.WindowProc(pWnd, pMessage.m_uMessage, pMessage.m_iWParam, pMessage.m_iLParam);
			pMessage.m_pDone.Set();
		}
		if (bWait)
		{
			t_bQuit = false;
		}
	}

	// CDialog::DoModal: the controller program runs beside the dialog and sends it its commands;
	// the loop ends when closing the dialog posts the quit.
	internal unsafe static void DialogDoModal(CDialog* pDlg, TextReader pInput)
	{
		int num = (int)pDlg;
		Thread pController = new Thread(() => Module1.ControllerRun((CWnd*)num, pInput));
		pController.Start();
		Module1.PumpMessages((CWnd*)pDlg, true);
		pController.Join();
	}

	// The controller program: each line "<message id> <status>" goes to the dialog as WM_COPYDATA
	// with a job block holding the status at +4096, then the running status is printed. End of input
	// closes the dialog.
	private unsafe static void ControllerRun(CWnd* pDlg, TextReader pInput)
	{
		byte* ptr = (byte*)Module1.@new(4100U);
		int* ptr2 = (int*)Module1.@new(12U);
		string str;
		while ((str = pInput.ReadLine()) != null)
		{
			string[] array = str.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			uint num;
			int num2;
			if (array.Length != 2 || !uint.TryParse(array[0], out num) || !int.TryParse(array[1], out num2))
			{
				Console.Error.WriteLine("skipped, not \"<message id> <status>\": " + str);
				continue;
			}
			*(int*)(ptr + 4096) = num2;
			// COPYDATASTRUCT: dwData (the message id), cbData, lpData.
			*ptr2 = (int)num;
			ptr2[1] = 4100;
			ptr2[2] = (int)ptr;
			Module1.SendMessage(pDlg, 74U, 0, (int)ptr2);
			Console.WriteLine("running status " + Module1.g_dwJobRunningStatus);
		}
		Module1.SendMessage(pDlg, 16U, 0, 0);
		Module1.delete(ptr2, 12U);
		Module1.delete(ptr, 4100U);
	}
}
