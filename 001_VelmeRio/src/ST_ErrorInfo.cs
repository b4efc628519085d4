using System;

/// <summary>
/// The error record that a native caller hands to the login manager by pointer.
/// </summary>
internal unsafe struct ST_ErrorInfo
{
    public Int32 iErrorCode;
    public fixed char strErrorMessage[1024];
}
