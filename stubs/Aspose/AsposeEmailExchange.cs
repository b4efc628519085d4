// Stand-in for Aspose.Email's Exchange client (a paid-licence library, not used here): the EWS
// client interface and folder and message infos that the project calls. The client works against
// the stand-in Exchange server in stubs/ExchangeServer.
using System;
using System.Net;
using ExchangeStandIn;

namespace Aspose.Email.Clients
{
    /// <summary>A user name with an OAuth access token instead of a password.</summary>
    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string userName, string accessToken) : base(userName, (string)null)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; }
    }
}

namespace Aspose.Email.Clients.Exchange
{
    /// <summary>A folder, named by its URI (the server's folder id).</summary>
    public class ExchangeFolderInfo
    {
        public string Uri { get; set; }
    }

    public class ExchangeMessageInfo
    {
    }

    /// <summary>An error answer from the server.</summary>
    public class ExchangeException : Exception
    {
        public ExchangeException(string message) : base(message)
        {
        }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ExchangeVersion { Exchange2007, Exchange2007SP1, Exchange2010, Exchange2010SP1, Exchange2010SP2, Exchange2013, Exchange2013SP1, Exchange2016 }

    public interface IEWSClient : IDisposable
    {
        ExchangeVersion ServerVersion { get; }
        ExchangeFolderInfo GetFolderInfo(string folder);
        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folder);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string name, string folderClass);
    }

    /// <summary>
    /// The EWS client of one mailbox. Every call is a request to the server at the mailbox URL's
    /// host, which first checks that the access token is the credential's user's; that user names
    /// the mailbox. A folder is named by its URI or by the distinguished name "msgfolderroot" or
    /// "publicfoldersroot".
    /// </summary>
    public sealed class EWSClient : IEWSClient
    {
        private readonly Uri m_pMailboxUri;
        private readonly OAuthNetworkCredential m_pCredential;
        private bool m_bDisposed;

        private EWSClient(string strMailboxUri, OAuthNetworkCredential pCredential)
        {
            m_pMailboxUri = new Uri(strMailboxUri);
            m_pCredential = pCredential;
        }

        /// <summary>Connects: the server must accept the token and hold the user's mailbox.</summary>
        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            EWSClient pClient = new EWSClient(mailboxUri, (OAuthNetworkCredential)credentials);
            pClient.Connect(out _);
            return pClient;
        }

        /// <summary>The version of the server at the mailbox URL's host, by name (Exchange2010_SP1 is Exchange2010SP1).</summary>
        public ExchangeVersion ServerVersion => (ExchangeVersion)Enum.Parse(typeof(ExchangeVersion), StandInExchangeServer.Find(m_pMailboxUri).Version.ToString().Replace("_", ""));

        public ExchangeFolderInfo GetFolderInfo(string folder)
        {
            return new ExchangeFolderInfo { Uri = ResolveFolder(folder, out _).Id };
        }

        /// <summary>Looks for the child folder by display name, ignoring case as Exchange does.</summary>
        public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folder)
        {
            StandInFolder pChild = ResolveFolder(parentFolderUri, out _).Folders.Find(p => string.Equals(p.DisplayName, folderName, StringComparison.OrdinalIgnoreCase));
            folder = pChild == null ? null : new ExchangeFolderInfo { Uri = pChild.Id };
            return pChild != null;
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string name, string folderClass)
        {
            StandInFolder pParent = ResolveFolder(parentFolderUri, out StandInExchangeServer pServer);
            return new ExchangeFolderInfo { Uri = pServer.AddFolder(pParent, name, folderClass).Id };
        }

        public void Dispose()
        {
            m_bDisposed = true;
        }

        private StandInMailbox Connect(out StandInExchangeServer pServer)
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException(nameof(EWSClient));
            }
            pServer = StandInExchangeServer.Find(m_pMailboxUri);
            string strOwner = pServer.CheckToken(m_pCredential.AccessToken);
            if (strOwner == null)
            {
                throw new ExchangeException("The server refused the access token (401).");
            }
            if (!string.Equals(strOwner, m_pCredential.UserName, StringComparison.OrdinalIgnoreCase))
            {
                throw new ExchangeException("The access token was not issued to " + m_pCredential.UserName + ".");
            }
            return pServer.FindMailbox(m_pCredential.UserName) ?? throw new ExchangeException("No mailbox has this address.");
        }

        private StandInFolder ResolveFolder(string strFolder, out StandInExchangeServer pServer)
        {
            StandInMailbox pMailbox = Connect(out pServer);
            StandInFolder pFolder = string.Equals(strFolder, "publicfoldersroot", StringComparison.OrdinalIgnoreCase) ? pServer.PublicFoldersRoot
                : string.Equals(strFolder, "msgfolderroot", StringComparison.OrdinalIgnoreCase) ? pMailbox.Root
                : pServer.FindFolder(pMailbox.Root, strFolder) ?? pServer.FindFolder(pServer.PublicFoldersRoot, strFolder);
            return pFolder ?? throw new ExchangeException("No folder of the mailbox has this id.");
        }
    }
}

namespace Aspose.Email.Calendar
{
    public class TaskCollection
    {
    }
}
