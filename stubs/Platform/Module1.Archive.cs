// Stand-in for MFC's CArchive over a .NET stream, and the exceptions that AfxThrowArchiveException
// and AfxThrowInvalidArgException raise.
using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>An archive error; m_iCause 3 is endOfFile.</summary>
internal class CArchiveException : Exception
{
	internal readonly int m_iCause;

	internal CArchiveException(int iCause) : base("archive error " + iCause)
	{
		m_iCause = iCause;
	}
}

internal class CInvalidArgException : ArgumentException
{
}

internal partial class Module1
{
	// CArchive (28 bytes): +0 a GC handle to its stream, +24 its mode (bit 0 = loading).
	internal unsafe static CArchive* ArchiveConstruct(CArchive* ar, Stream pStream, int nMode)
	{
		*(int*)ar = (int)((IntPtr)GCHandle.Alloc(pStream)).ToPointer();
		*(int*)((byte*)ar + 24) = nMode;
		return ar;
	}

	internal unsafe static void ArchiveDestroy(CArchive* ar)
	{
		((GCHandle)new IntPtr(*(int*)ar)).Free();
		*(int*)ar = 0;
	}

	// Reads until nMax bytes are in or the stream ends; returns the count read.
	internal unsafe static uint ArchiveRead(CArchive* ar, void* lpBuf, uint nMax)
	{
		Stream pStream = (Stream)((GCHandle)new IntPtr(*(int*)ar)).Target;
		byte[] array = new byte[nMax];
		int num = 0;
		int num2;
		while (num < array.Length && (num2 = pStream.Read(array, num, array.Length - num)) > 0)
		{
			num += num2;
		}
		Marshal.Copy(array, 0, (IntPtr)lpBuf, num);
		return (uint)num;
	}

	internal unsafe static void ArchiveWrite(CArchive* ar, void* lpBuf, uint nMax)
	{
		byte[] array = new byte[nMax];
		Marshal.Copy((IntPtr)lpBuf, array, 0, array.Length);
		((Stream)((GCHandle)new IntPtr(*(int*)ar)).Target).Write(array, 0, array.Length);
	}

	internal static void AfxThrowInvalidArgException()
	{
		throw new CInvalidArgException();
	}

	internal static void AfxThrowArchiveException(int cause, int lpszArchiveName)
	{
		throw new CArchiveException(cause);
	}
}
