using System;

/// <summary>
/// The error record that a native caller hands to the login manager by pointer: the reason for
/// the last failure as zero-terminated UTF-16 text.
/// </summary>
internal unsafe struct ST_ErrorInfo
{
    public fixed char strErrorMessage[1024];

    /// <summary>Stores the text, cut to fit the record with its terminating zero.</summary>
    public void SetErrorMessage(String strMessage)
    {
        Int32 iLength = Math.Min(strMessage.Length, 1023);
        for (Int32 iIndex = 0; iIndex < iLength; iIndex++)
        {
            strErrorMessage[iIndex] = strMessage[iIndex];
        }
        strErrorMessage[iLength] = '\0';
    }
}
