using System;
using System.Text;
using ExchangeStandIn;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using SignInStandIn;
using VelmeRio;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one at a time.
/// </summary>
[Collection("Module1 globals")]
public class EwsManagerTests
{
    private const String Host = "ews-manager.standin.test";
    private const String User = "user@contoso.test";
    private StandInExchangeServer m_pServer;
    private StandInMailbox m_pMailbox;
    private StandInItem m_pItem;

    /// <summary>
    /// xUnit builds the class again for each test, so every test starts with a fresh server,
    /// mailbox and item. Tests may change them freely.
    /// </summary>
    public EwsManagerTests()
    {
        m_pServer = StandInExchangeServer.Start(Host, ExchangeVersion.Exchange2013);
        m_pServer.AddMailbox("admin@contoso.test", "admin-pw");
        m_pMailbox = m_pServer.AddMailbox(User, "user-pw");
        m_pItem = m_pServer.AddItem(m_pMailbox.Root.Folders[0], Encoding.ASCII.GetBytes("Subject: Hello\r\n\r\nHi\r\n"));
    }

    private static CDravilixEWSManager Connect(Int32 iType, String strUser, String strPassword, String strImpersonate, ref char[] strError)
    {
        CDravilixEWSManager pManager = new CDravilixEWSManager();
        Assert.True(pManager.InitializeMailbox(iType, Host, strUser, strPassword, strImpersonate, 4, null, ref strError));
        return pManager;
    }

    [Fact]
    public void OnPremiseConnectReadsMessageWithAndWithoutMime()
    {
        char[] strError = null;
        // Type 1 signs in as the owner; type 0 signs in as another account and impersonates the owner.
        foreach (CDravilixEWSManager pManager in new[] { Connect(1, User, "user-pw", null, ref strError), Connect(0, "admin@contoso.test", "admin-pw", User, ref strError) })
        {
            Assert.Equal(m_pMailbox.Root.Id, pManager.GetRootFolderId());
            Assert.Equal(m_pItem.MimeContent, pManager.GetEmailMessage(m_pItem.Id, ref strError).MimeContent.Content);
            EmailMessage pWithoutMime = pManager.GetWithoutMimeEmailMessage(m_pItem.Id, ref strError);
            Assert.Equal(m_pItem.Id, pWithoutMime.Id.UniqueId);
            // The EWS Managed API throws on a property that the load did not request, so this
            // shows the MIME content was left out.
            Assert.Throws<ServiceObjectPropertyException>(() => pWithoutMime.MimeContent);
        }
        // strError is shared by both managers and every call, so null here means none of them
        // reported an error.
        Assert.Null(strError);
    }

    [Fact]
    public void WrongPasswordOrUnknownIdGivesFalseOrNullWithReason()
    {
        char[] strError = null;
        CDravilixEWSManager pManager = new CDravilixEWSManager();
        Assert.False(pManager.InitializeMailbox(1, Host, User, "wrong", null, 4, null, ref strError));
        Assert.Contains("(401)", new String(strError));
        Assert.Null(pManager.GetRootFolderId());

        // A server name that makes no URL fails the same way, and the rebuild flag is cleared.
        strError = null;
        Assert.False(pManager.InitializeMailbox(1, "mail jobs.test", User, "user-pw", null, 4, null, ref strError));
        Assert.NotNull(strError);
        Assert.False(pManager.m_bIsInitializeNewService);

        strError = null;
        pManager = Connect(1, User, "user-pw", null, ref strError);
        // No attempt count is set: one attempt is still made, and no retry waits.
        Assert.Null(pManager.GetEmailMessage("AAMkunknown", ref strError));
        Assert.Contains("ErrorCode: ErrorItemNotFound", new String(strError));
    }

    [Fact]
    public void ReconnectReopensTheLastFolder()
    {
        char[] strError = null;
        CDravilixEWSManager pManager = Connect(1, User, "user-pw", null, ref strError);
        StandInFolder pInbox = m_pMailbox.Root.Folders[0];
        Assert.True(pManager.UpdateLastFolder(pInbox.Id, ref strError));
        // The old service is kept to show that the rebuild replaced it.
        ExchangeService pOldService = pManager.m_pExchangeService;

        // The rebuilt service takes the credentials of the one it replaces.
        Assert.True(pManager.InitializeNewExchangeService(ref strError));
        Assert.NotSame(pOldService, pManager.m_pExchangeService);
        Assert.Equal(pInbox.Id, pManager.GetCurFolderId());
        Assert.NotNull(pManager.GetEmailMessage(m_pItem.Id, ref strError));

        // The folder's result decides the reconnect's.
        m_pMailbox.Root.Folders.Remove(pInbox);
        Assert.False(pManager.InitializeNewExchangeService(ref strError));
        Assert.Contains("ErrorCode: ErrorFolderNotFound", new String(strError));
        // The root folder id is still held after the failed reconnect.
        Assert.Equal(m_pMailbox.Root.Id, pManager.GetRootFolderId());
    }

    [Fact]
    public void PasswordSessionWaitsOutABusyMailboxThenReads()
    {
        char[] strError = null;
        CDravilixEWSManager pManager = Connect(1, User, "user-pw", null, ref strError);
        // A password session has no token to refresh.
        Assert.True(pManager.CheckAndInitializeExpireAccessToken(ref strError));
        m_pMailbox.BusyError = ServiceError.ErrorMailboxMoveInProgress;
        m_pMailbox.BusyCount = 1;
        // The 30 s back-off is padded to 35 s, then the read is retried without counting an attempt.
        Assert.Equal(m_pItem.MimeContent, pManager.GetEmailMessage(m_pItem.Id, ref strError).MimeContent.Content);
        Assert.Null(strError);
        // The count is back to 0, so the mailbox gave its busy answer exactly once.
        Assert.Equal(0, m_pMailbox.BusyCount);
    }

    [Fact]
    public async System.Threading.Tasks.Task AccessTokenConnectStoresTokenAndRefreshesOnlyNearExpiry()
    {
        // A 4-minute lifetime falls inside the 5-minute refresh window, so this token counts as
        // near expiry.
        StandInSignInService pSignIn = new StandInSignInService(m_pServer) { TokenLifetime = TimeSpan.FromMinutes(4) };
        IPublicClientApplication pApp = PublicClientApplicationBuilder.Create("job-client").WithAuthority("https://login.microsoftonline.com/common")
            .WithInstanceDiscovery(false).WithHttpClientFactory(pSignIn).Build();
#pragma warning disable CS0618
        AuthenticationResult pSignedIn = await pApp.AcquireTokenByUsernamePassword(new[] { "https://outlook.office365.com/EWS.AccessAsUser.All" }, User, "user-pw").ExecuteAsync();
#pragma warning restore CS0618
        char[] strError = null;
        CDravilixEWSManager pManager = new CDravilixEWSManager { m_pPublicClientApp = pApp };
        // pApp's cache holds the signed-in account under this identifier.
        Assert.True(pManager.InitializeMailbox(2, Host, User, null, null, 7, pSignedIn.Account.HomeAccountId.Identifier, ref strError));
        Int64 lExpire = 0;
        String strToken = pManager.GetAccessToken(ref lExpire);
        Assert.Equal(User, m_pServer.CheckToken(strToken));
        // lExpire is a FILETIME. FromFileTime gives local time, so it is compared with
        // DateTime.Now: between 3 and 4 minutes ahead.
        Assert.InRange(DateTime.FromFileTime(lExpire), DateTime.Now.AddMinutes(3), DateTime.Now.AddMinutes(4));

        // A rebuild that fails on a busy mailbox leaves the session one whose token is checked.
        m_pMailbox.BusyError = ServiceError.ErrorMailboxStoreUnavailable;
        m_pMailbox.BusyCount = 1;
        Assert.False(pManager.InitializeNewExchangeService(ref strError));
        // The token is kept so that the refresh below can be shown to replace it.
        strToken = pManager.GetAccessToken(ref lExpire);

        // A rebuild whose token step fails keeps the server URL and reopens the folder with the held token.
        Assert.True(pManager.UpdateLastFolder(m_pMailbox.Root.Folders[0].Id, ref strError));
        // A new app has an empty cache, and a new sign-in service knows none of its refresh
        // tokens, so the token step fails.
        pManager.m_pPublicClientApp = PublicClientApplicationBuilder.Create("job-client").WithAuthority("https://login.microsoftonline.com/common")
            .WithInstanceDiscovery(false).WithHttpClientFactory(new StandInSignInService(m_pServer)).Build();
        Assert.True(pManager.InitializeNewExchangeService(ref strError));
        // The app that holds the account is restored for the refresh.
        pManager.m_pPublicClientApp = pApp;

        // Expiring within 5 minutes: refreshed, now for an hour.
        pSignIn.TokenLifetime = TimeSpan.FromHours(1);
        Assert.True(pManager.CheckAndInitializeExpireAccessToken(ref strError));
        String strRefreshed = pManager.GetAccessToken(ref lExpire);
        Assert.NotEqual(strToken, strRefreshed);
        // A 1-hour token now expires 59 to 60 minutes ahead.
        Assert.InRange(DateTime.FromFileTime(lExpire), DateTime.Now.AddMinutes(59), DateTime.Now.AddMinutes(60));
        // The service's credentials carry the refreshed token too, not only the manager.
        Assert.Equal(strRefreshed, ((OAuthCredentials)pManager.m_pExchangeService.Credentials).Token);

        // Far from expiry: kept.
        Assert.True(pManager.CheckAndInitializeExpireAccessToken(ref strError));
        Assert.Equal(strRefreshed, pManager.GetAccessToken(ref lExpire));
        Assert.Equal(m_pItem.MimeContent, pManager.GetEmailMessage(m_pItem.Id, ref strError).MimeContent.Content);
    }

    [Fact]
    public void DisposeAfterConnectLeavesNothingHeld()
    {
        char[] strError = null;
        CDravilixEWSManager pManager = Connect(1, User, "user-pw", null, ref strError);
        Assert.True(pManager.UpdateLastFolder(m_pMailbox.Root.Folders[0].Id, ref strError));
        pManager.Dispose();
        Int64 lExpire = 0;
        Assert.Null(pManager.m_pExchangeService);
        Assert.Null(pManager.m_pExchangeEWSPropertyObject);
        Assert.Null(pManager.GetCurFolderId());
        Assert.Null(pManager.GetRootFolderId());
        Assert.Null(pManager.GetAccessToken(ref lExpire));
    }
}
