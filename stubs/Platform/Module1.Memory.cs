// Stand-in for the C++ runtime's operator new/delete and ATL's string assignment. The job program
// keeps record addresses in 32-bit slots, so every block comes from one region mapped below 2 GB.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[DllImport("libc")]
	private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	private const uint REGION_SIZE = 64U << 20;
	private static readonly object s_pHeapLock = new object();
	private unsafe static byte* s_pRegionNext;
	private unsafe static byte* s_pRegionEnd;
	// Live blocks by address (their rounded size), and given-back blocks by rounded size.
	private static readonly Dictionary<int, uint> s_mapBlocks = new Dictionary<int, uint>();
	private static readonly Dictionary<uint, Stack<int>> s_mapFreeBlocks = new Dictionary<uint, Stack<int>>();

	internal unsafe static void* @new(uint cb)
	{
		uint num = (cb + 7U) & ~7U;
		if (num == 0U)
		{
			num = 8U;
		}
		lock (s_pHeapLock)
		{
			if (s_pRegionNext == null)
			{
				// PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS (the same values on Linux x86-64 and
				// arm64); the address is only a hint, so the result is checked.
				byte* ptr = (byte*)mmap((IntPtr)0x10000000, (UIntPtr)REGION_SIZE, 3, 0x22, -1, IntPtr.Zero);
				if ((long)ptr == -1L || (ulong)ptr + REGION_SIZE > 0x80000000UL)
				{
					throw new OutOfMemoryException("no memory region below 2 GB");
				}
				s_pRegionNext = ptr;
				s_pRegionEnd = ptr + REGION_SIZE;
			}
			Stack<int> stack;
			int num2;
			if (s_mapFreeBlocks.TryGetValue(num, out stack) && stack.Count > 0)
			{
				num2 = stack.Pop();
			}
			else
			{
				if (s_pRegionEnd - s_pRegionNext < num)
				{
					throw new OutOfMemoryException("the low memory region is used up");
				}
				num2 = (int)s_pRegionNext;
				s_pRegionNext += num;
			}
			s_mapBlocks.Add(num2, num);
			return (void*)num2;
		}
	}

	// The block's size comes from the block table, so DeleteCObject frees without one. A block is
	// zeroed when given back, so every block handed out starts zeroed.
	internal unsafe static void delete(void* p, uint cb)
	{
		if (p == null)
		{
			return;
		}
		lock (s_pHeapLock)
		{
			uint num = s_mapBlocks[(int)p];
			s_mapBlocks.Remove((int)p);
			for (uint num2 = 0U; num2 < num; num2 += 8U)
			{
				*(long*)((byte*)p + num2) = 0L;
			}
			Stack<int> stack;
			if (!s_mapFreeBlocks.TryGetValue(num, out stack))
			{
				stack = new Stack<int>();
				s_mapFreeBlocks.Add(num, stack);
			}
			stack.Push((int)p);
		}
	}

	internal unsafe static void DeleteCObject(void* p)
	{
		Module1.delete(p, 0U);
	}

	internal unsafe static void ___CxxCallUnwindDelDtor(delegate*<void*, void> pDeleter, void* p)
	{
		pDeleter(p);
	}

	// A string slot holds the 32-bit address of a zero-terminated UTF-16 copy (0 = empty). The new
	// copy is made before the old one is freed, so a slot may be assigned from itself.
	internal unsafe static void AssignString(ATL.CStringT* pDest, ATL.CStringT* pSrc)
	{
		char* ptr = (char*)(*(int*)pSrc);
		char* ptr2 = null;
		if (ptr != null)
		{
			int num = 0;
			while (ptr[num] != '\0')
			{
				num++;
			}
			ptr2 = (char*)Module1.@new((uint)(num + 1) * 2U);
			for (int i = 0; i < num; i++)
			{
				ptr2[i] = ptr[i];
			}
		}
		void* ptr3 = (void*)(*(int*)pDest);
		*(int*)pDest = (int)ptr2;
		Module1.delete(ptr3, 0U);
	}
}
