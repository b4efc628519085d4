// Stand-in for an Exchange server of one version: an in-memory store of accounts (password or
// access token), mailboxes with their folder trees and items (MIME bytes), and the public folders.
// The EWS client stand-in (stubs/Ews) and the Aspose EWS client stand-in (stubs/Aspose) talk to it
// in-process; a test or the example fills it.
using System;
using System.Collections.Generic;
using Microsoft.Exchange.WebServices.Data;

namespace ExchangeStandIn
{
    public sealed class StandInFolder
    {
        public String Id;
        public String DisplayName;
        public String FolderClass;
        public readonly List<StandInFolder> Folders = new List<StandInFolder>();
        public readonly List<StandInItem> Items = new List<StandInItem>();
    }

    public sealed class StandInItem
    {
        public String Id;
        public Byte[] MimeContent;
    }

    public sealed class StandInMailbox
    {
        public StandInFolder Root;
        /// <summary>The error (such as ErrorMailboxMoveInProgress) that the next BusyCount EWS requests get.</summary>
        public ServiceError BusyError;
        public Int32 BusyCount;
    }

    /// <summary>
    /// One server, found by its host name. All members lock the server, so clients on several
    /// threads may share it.
    /// </summary>
    public sealed class StandInExchangeServer
    {
        private static readonly Dictionary<String, StandInExchangeServer> s_mapServers = new Dictionary<String, StandInExchangeServer>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<String, String> m_mapPasswords = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<String, KeyValuePair<String, DateTime>> m_mapTokens = new Dictionary<String, KeyValuePair<String, DateTime>>();
        private readonly Dictionary<String, StandInMailbox> m_mapMailboxes = new Dictionary<String, StandInMailbox>(StringComparer.OrdinalIgnoreCase);
        private Int32 m_iNextId;

        private StandInExchangeServer(String strHost, ExchangeVersion iVersion)
        {
            Host = strHost;
            Version = iVersion;
            PublicFoldersRoot = NewFolder(null, "Public Folders", "IPF.Note");
        }

        public String Host { get; }
        public ExchangeVersion Version { get; }
        public StandInFolder PublicFoldersRoot { get; }

        /// <summary>Starts an empty server of that version for the host, replacing one already there.</summary>
        public static StandInExchangeServer Start(String strHost, ExchangeVersion iVersion)
        {
            lock (s_mapServers)
            {
                return s_mapServers[strHost] = new StandInExchangeServer(strHost, iVersion);
            }
        }

        /// <summary>The server at the URL's host; a request to any other host fails as unreachable.</summary>
        public static StandInExchangeServer Find(Uri pUrl)
        {
            lock (s_mapServers)
            {
                if (pUrl != null && s_mapServers.TryGetValue(pUrl.Host, out StandInExchangeServer pServer))
                {
                    return pServer;
                }
            }
            throw new ServiceRequestException("No server answers at " + pUrl);
        }

        /// <summary>Adds an account with a mailbox whose root holds the usual top folders.</summary>
        public StandInMailbox AddMailbox(String strAddress, String strPassword)
        {
            lock (this)
            {
                StandInMailbox pMailbox = new StandInMailbox { Root = NewFolder(null, "Mailbox root", "IPF.Note") };
                foreach (String strName in new[] { "Inbox", "Drafts", "SentItems", "DeletedItems" })
                {
                    NewFolder(pMailbox.Root, strName, "IPF.Note");
                }
                m_mapPasswords[strAddress] = strPassword;
                m_mapMailboxes[strAddress] = pMailbox;
                return pMailbox;
            }
        }

        /// <summary>Makes an access token for the account, valid until the given time.</summary>
        public String IssueToken(String strAddress, DateTime dtExpiresUtc)
        {
            lock (this)
            {
                String strToken = Guid.NewGuid().ToString("N");
                m_mapTokens[strToken] = new KeyValuePair<String, DateTime>(strAddress, dtExpiresUtc);
                return strToken;
            }
        }

        public Boolean CheckPassword(String strAddress, String strPassword)
        {
            lock (this)
            {
                return strAddress != null && m_mapPasswords.TryGetValue(strAddress, out String strKnown) && strKnown == strPassword;
            }
        }

        /// <summary>The account a token was issued to, or null when it is unknown or expired.</summary>
        public String CheckToken(String strToken)
        {
            lock (this)
            {
                if (strToken != null && m_mapTokens.TryGetValue(strToken, out KeyValuePair<String, DateTime> pToken) && pToken.Value > DateTime.UtcNow)
                {
                    return pToken.Key;
                }
                return null;
            }
        }

        public StandInMailbox FindMailbox(String strAddress)
        {
            lock (this)
            {
                return strAddress != null && m_mapMailboxes.TryGetValue(strAddress, out StandInMailbox pMailbox) ? pMailbox : null;
            }
        }

        public StandInFolder AddFolder(StandInFolder pParent, String strDisplayName, String strFolderClass)
        {
            lock (this)
            {
                return NewFolder(pParent, strDisplayName, strFolderClass);
            }
        }

        public StandInItem AddItem(StandInFolder pFolder, Byte[] arrMimeContent)
        {
            lock (this)
            {
                StandInItem pItem = new StandInItem { Id = NextId("AAMkI"), MimeContent = arrMimeContent };
                pFolder.Items.Add(pItem);
                return pItem;
            }
        }

        /// <summary>Whether the mailbox is busy for this request; each busy answer counts one off.</summary>
        public Boolean TakeBusyRequest(StandInMailbox pMailbox)
        {
            lock (this)
            {
                if (pMailbox.BusyCount <= 0)
                {
                    return false;
                }
                pMailbox.BusyCount--;
                return true;
            }
        }

        /// <summary>The folder with that id under the root (the root included), or null.</summary>
        public StandInFolder FindFolder(StandInFolder pRoot, String strId)
        {
            lock (this)
            {
                if (pRoot.Id == strId)
                {
                    return pRoot;
                }
                foreach (StandInFolder pChild in pRoot.Folders)
                {
                    StandInFolder pFound = FindFolder(pChild, strId);
                    if (pFound != null)
                    {
                        return pFound;
                    }
                }
                return null;
            }
        }

        /// <summary>The item with that id anywhere under the root, or null.</summary>
        public StandInItem FindItem(StandInFolder pRoot, String strId)
        {
            lock (this)
            {
                StandInItem pItem = pRoot.Items.Find(p => p.Id == strId);
                for (Int32 iIndex = 0; pItem == null && iIndex < pRoot.Folders.Count; iIndex++)
                {
                    pItem = FindItem(pRoot.Folders[iIndex], strId);
                }
                return pItem;
            }
        }

        private StandInFolder NewFolder(StandInFolder pParent, String strDisplayName, String strFolderClass)
        {
            StandInFolder pFolder = new StandInFolder { Id = NextId("AAMkF"), DisplayName = strDisplayName, FolderClass = strFolderClass };
            pParent?.Folders.Add(pFolder);
            return pFolder;
        }

        private String NextId(String strPrefix)
        {
            return strPrefix + (++m_iNextId).ToString("D6") + Host.GetHashCode().ToString("X8");
        }
    }
}
