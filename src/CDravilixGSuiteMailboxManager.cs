/// <summary>
/// The G Suite mailbox manager: the job program only keeps a reference to it in a GC root.
/// </summary>
internal class CDravilixGSuiteMailboxManager
{
}
