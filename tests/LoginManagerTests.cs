using System;
using System.Threading;
using ExchangeStandIn;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

/// <summary>
/// The class is unsafe because Login and the folder calls report errors through an ST_ErrorInfo
/// pointer.
/// </summary>
public unsafe class LoginManagerTests
{
    /// <summary>
    /// Sep separates path levels and also folder classes. The classes pair with the levels by
    /// position.
    /// </summary>
    private const string Sep = "<<DravilixTagX12>>";
    private const string User = "ann@contoso.test";

    /// <summary>
    /// The caller picks the token's expiry so that tests can hand over a stale token. Login is left
    /// to the caller.
    /// </summary>
    private static CDravilixOffice365ProjectLoginManager NewManager(string strHost, DateTime dtTokenExpires, out StandInExchangeServer pServer, out StandInMailbox pMailbox)
    {
        pServer = StandInExchangeServer.Start(strHost, ExchangeVersion.Exchange2013_SP1);
        pMailbox = pServer.AddMailbox(User, "pw");
        return new CDravilixOffice365ProjectLoginManager { m_sAutoAccessToken = pServer.IssueToken(User, dtTokenExpires) };
    }

    private static CDravilixOffice365ProjectLoginManager LoggedIn(string strHost, out StandInExchangeServer pServer, out StandInMailbox pMailbox)
    {
        CDravilixOffice365ProjectLoginManager pManager = NewManager(strHost, DateTime.UtcNow.AddHours(1), out pServer, out pMailbox);
        ST_ErrorInfo info = default;
        Assert.True(pManager.Login("https://" + strHost + "/EWS/Exchange.asmx", User, &info));
        return pManager;
    }

    private static StandInFolder Child(StandInFolder pParent, string strName)
    {
        return Assert.Single(pParent.Folders, p => p.DisplayName == strName);
    }

    /// <summary>Runs a folder job on a thread of its own: true when it ends within 10 s and succeeds.</summary>
    private static Boolean EndsTrue(Func<Boolean> pJob)
    {
        // bResult is read only after Join succeeds. IsBackground keeps a hung job from holding the
        // test process open.
        Boolean bResult = false;
        Thread pThread = new Thread(() => bResult = pJob()) { IsBackground = true };
        pThread.Start();
        return pThread.Join(10000) && bResult;
    }

    [Fact]
    public void FolderPathIsCreatedOnceUnderMailboxRoot()
    {
        CDravilixOffice365ProjectLoginManager pManager = LoggedIn("mbx.login.test", out _, out StandInMailbox pMailbox);
        ST_ErrorInfo info = default;
        // The doubled Sep produces empty entries, and these are dropped in both lists. So the path
        // has three levels and there are three classes.
        string strPath = "Export" + Sep + Sep + "2024" + Sep + "Jan";
        string strClasses = "IPF.Note" + Sep + Sep + "IPF.Appointment" + Sep + "IPF.Contact";

        Assert.True(pManager.GetFolderHandle(strPath, strClasses, &info));
        StandInFolder pExport = Child(pMailbox.Root, "Export");
        StandInFolder p2024 = Child(pExport, "2024");
        StandInFolder pJan = Child(p2024, "Jan");
        Assert.Equal(new[] { "IPF.Note", "IPF.Appointment", "IPF.Contact" }, new[] { pExport.FolderClass, p2024.FolderClass, pJan.FolderClass });
        Assert.Equal(pJan.Id, pManager.m_CurrentExchangeFolderInfo.Uri);

        // A second call finds the same folders and creates none.
        Assert.True(pManager.GetFolderHandle(strPath, strClasses, &info));
        Assert.Equal(pJan.Id, pManager.m_CurrentExchangeFolderInfo.Uri);
        // The new mailbox has four folders at its root, as the public-folder test shows. Export
        // adds a fifth.
        Assert.Equal(5, pMailbox.Root.Folders.Count);
        Assert.Single(pExport.Folders);
        Assert.Single(p2024.Folders);

        // A nested path with a single class: every level takes that class.
        Assert.True(EndsTrue(() => pManager.GetFolderHandle("Archive" + Sep + "Old", "IPF.Note", null)));
        Assert.Equal("IPF.Note", Child(Child(pMailbox.Root, "Archive"), "Old").FolderClass);
    }

    [Fact]
    public void PublicFolderPathIsCreatedWithFolderClasses()
    {
        CDravilixOffice365ProjectLoginManager pManager = LoggedIn("pub.login.test", out StandInExchangeServer pServer, out StandInMailbox pMailbox);
        ST_ErrorInfo info = default;

        // The leading Sep leaves the first level without a class, so it takes IPF.Note. IPM.*
        // classes are stored as IPF.*.
        Assert.True(pManager.GetPublicFolderHandle("Shared" + Sep + "Team" + Sep + "Week", Sep + "IPM.Appointment" + Sep + "IPM.Task", &info));
        StandInFolder pShared = Child(pServer.PublicFoldersRoot, "Shared");
        StandInFolder pTeam = Child(pShared, "Team");
        StandInFolder pWeek = Child(pTeam, "Week");
        Assert.Equal(new[] { "IPF.Note", "IPF.Appointment", "IPF.Task" }, new[] { pShared.FolderClass, pTeam.FolderClass, pWeek.FolderClass });
        Assert.Equal(pWeek.Id, pManager.m_CurrentExchangeFolderInfo.Uri);
        // Public folders are created under the public root, so the mailbox root keeps its four
        // folders.
        Assert.Equal(4, pMailbox.Root.Folders.Count);

        Assert.True(EndsTrue(() => pManager.GetPublicFolderHandle("Board" + Sep + "Minutes", "IPM.Task", null)));
        Assert.Equal("IPF.Task", Child(Child(pServer.PublicFoldersRoot, "Board"), "Minutes").FolderClass);
    }

    [Fact]
    public void FolderJobsFailBeforeLoginAndWithExpiredToken()
    {
        // Folder calls fail before login. A login with an expired token fails with a 401 in the
        // message.
        CDravilixOffice365ProjectLoginManager pManager = NewManager("old.login.test", DateTime.UtcNow.AddMinutes(-1), out _, out _);
        ST_ErrorInfo info = default;
        Assert.False(pManager.GetFolderHandle("A", "IPF.Note", &info));
        Assert.False(pManager.GetPublicFolderHandle("A", "IPF.Note", &info));

        Assert.False(pManager.Login("https://old.login.test/EWS/Exchange.asmx", User, &info));
        Assert.Contains("(401)", new string(info.strErrorMessage));
    }

    [Fact]
    public void LoginWithAnotherUsersTokenIsRefused()
    {
        CDravilixOffice365ProjectLoginManager pManager = NewManager("other.login.test", DateTime.UtcNow.AddHours(1), out StandInExchangeServer pServer, out _);
        pServer.AddMailbox("bob@contoso.test", "pw2");
        ST_ErrorInfo info = default;

        // Ann's token is refused for Bob's mailbox, and the message names Bob.
        Assert.False(pManager.Login("https://other.login.test/EWS/Exchange.asmx", "bob@contoso.test", &info));
        Assert.Contains("not issued to bob@contoso.test", new string(info.strErrorMessage));
    }

    [Fact]
    public void FailingCreateFillsErrorRecord()
    {
        CDravilixOffice365ProjectLoginManager pManager = LoggedIn("restart.login.test", out _, out _);
        ST_ErrorInfo info = default;

        // A restarted server no longer knows the session's token.
        StandInExchangeServer.Start("restart.login.test", ExchangeVersion.Exchange2013_SP1);
        Assert.False(pManager.GetFolderHandle("A" + Sep + "B", "IPF.Note" + Sep + "IPF.Note", &info));
        Assert.Equal("The server refused the access token (401).", new string(info.strErrorMessage));
    }

    [Fact]
    public void DisposeClosesSession()
    {
        CDravilixOffice365ProjectLoginManager pManager = LoggedIn("close.login.test", out _, out _);
        ST_ErrorInfo info = default;

        // Once disposed, the session refuses folder calls.
        pManager.Dispose();
        Assert.False(pManager.GetFolderHandle("A", "IPF.Note", &info));
    }
}
