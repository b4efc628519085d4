/*
 * Holds the state of an Exchange connection made through an Aspose.Email EWS client (tokens,
 * account and impersonation settings, the root folder and the folder in current use) and walks
 * nested folder paths under it. GetFolderHandle and GetPublicFolderHandle split a folder path and
 * a matching list of container classes at a fixed separator string. They pass each level to
 * CreateFolder or CreatePublicFolder, using the folder from the previous level as the parent, and
 * leave the last result in m_CurrentExchangeFolderInfo. Both return false until the root folder
 * field is set. Disposing closes the session, then disposes the default folder manager.
 */
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using MimeKit;
using System;
using System.Net.Http;
using ExchMailbox;

internal partial class CDravilixOffice365ProjectLoginManager : IDisposable
{
    public string m_sAutoAccessToken = null;
    /// <summary>
    /// Used as a 0/1 flag; EnableAutoRegistrationGetAllMailboxes sets it to 1.
    /// </summary>
    public int m_bIsAutoRegistrationGetAllMailboxes = 0;

    private string m_sAccessTokenFilePath = null;
    private string m_sAccountId = null;

    private string m_sAutoClientID = null;

    private string m_sAutoClientSecretID = null;
    private string m_sAutoTenantID = null;


    private string m_sLoginUserName;
    private string m_sGroupMailboxName;

    private string m_sImpersonateUserName;


    /// <summary>
    /// Only GetFolderHandle uses this as the starting parent, but both folder methods return false
    /// while it is null.
    /// </summary>
    private Aspose.Email.Clients.Exchange.ExchangeFolderInfo m_objExchangeRootFolderInfo = null;
    public Aspose.Email.Clients.Exchange.WebService.IEWSClient m_pIEWSClient = null;
    /// <summary>
    /// Overwritten by every folder walk, so it holds the folder reached by the latest
    /// GetFolderHandle or GetPublicFolderHandle call.
    /// </summary>
    public Aspose.Email.Clients.Exchange.ExchangeFolderInfo m_CurrentExchangeFolderInfo = null;
    public string m_stringDirPath;
    /// <summary>
    /// Readonly and created with the object; Dispose(true) disposes it even when closing the
    /// session throws.
    /// </summary>
    public readonly ST_DEFAULT_FOLDER_MANAGER m_objST_DEFAULT_FOLDER_MANAGER = new ST_DEFAULT_FOLDER_MANAGER();
    public Microsoft.Identity.Client.IPublicClientApplication m_pPublicClientApp = null;
    public int m_bAccessTokenWriteFalse = 0;


    public Aspose.Email.Calendar.TaskCollection m_pTaskCollection;

    private bool m_bIsImpersonateUser = false;

    public Aspose.Email.Clients.Exchange.WebService.ExchangeVersion GetServerVersion()
    {
        // With no client, this returns Exchange2010 instead of throwing.
        Aspose.Email.Clients.Exchange.WebService.ExchangeVersion nExchangeVersion = Aspose.Email.Clients.Exchange.WebService.ExchangeVersion.Exchange2010;
        Aspose.Email.Clients.Exchange.WebService.IEWSClient pIEWSClient = this.m_pIEWSClient;
        if (pIEWSClient != null)
        {
            nExchangeVersion = pIEWSClient.ServerVersion;
        }

        return nExchangeVersion;
    }

    public void EnableAutoRegistrationGetAllMailboxes()
    {
        m_bIsAutoRegistrationGetAllMailboxes = 1;
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bManagedResource)
    {
        if (bManagedResource == true)
        {
            try
            {
                CloseRoutine();
            }
            finally
            {
                // Runs in finally so the folder manager is released even if CloseSession fails.
                m_objST_DEFAULT_FOLDER_MANAGER.Dispose();
            }
        }

    }

    /// <summary>
    /// Both strings must be non-null because IndexOf is called on them. An empty folder name skips
    /// every CreateFolder call and returns true with the root as the current folder.
    /// </summary>
    public unsafe bool GetFolderHandle(string strFolderName, string strContainerClass, ST_ErrorInfo* strError)
    {
        Aspose.Email.Clients.Exchange.ExchangeFolderInfo pObjExchangeRootFolderInfo = this.m_objExchangeRootFolderInfo;
        if (pObjExchangeRootFolderInfo == null)
        {

            return false;
        }
        // The walk starts at the mailbox root, so the first level is created under it.
        this.m_CurrentExchangeFolderInfo = pObjExchangeRootFolderInfo;

        string strTempFolderPath = strFolderName;
        string strTempContainer = strContainerClass;

        string FolderSeparator = "<<DravilixTagX12>>";
        int Len = FolderSeparator.Length;


        int nFolderSeparatorPos = strFolderName.IndexOf(FolderSeparator);
        int nContainerSeparatorPos = strContainerClass.IndexOf(FolderSeparator);
        if (nFolderSeparatorPos != -1)
        {
            do
            {
                // A level past the last container separator keeps the class of the level before.
                if (nFolderSeparatorPos != -1)
                {
                    // Peels off the leading level and keeps the rest. Empty segments, from a
                    // leading or doubled separator, are skipped at the check below.
                    strTempFolderPath = strFolderName.Substring(0, nFolderSeparatorPos);
                    strFolderName = strFolderName.Substring(nFolderSeparatorPos + Len);
                }
                if (nContainerSeparatorPos != -1)
                {
                    strTempContainer = strContainerClass.Substring(0, nContainerSeparatorPos);
                    strContainerClass = strContainerClass.Substring(nContainerSeparatorPos + Len);

                }

                if (strTempFolderPath != "")
                {
                    m_CurrentExchangeFolderInfo = CreateFolder(m_CurrentExchangeFolderInfo, strTempFolderPath, strTempContainer, strError);
                }

                nFolderSeparatorPos = strFolderName.IndexOf(FolderSeparator);
                nContainerSeparatorPos = strContainerClass.IndexOf(FolderSeparator);
            } while (nFolderSeparatorPos != -1);


        }


        // The last level uses whatever remains of the container list. For example, with path A, B,
        // C and classes X, Y: A and B get X, and C gets Y.
        if (strFolderName != "")
        {
            m_CurrentExchangeFolderInfo = CreateFolder(m_CurrentExchangeFolderInfo, strFolderName, strContainerClass, strError);
        }

        // Only the final CreateFolder result decides success. A null at a middle level is passed
        // on as the parent of the next call.
        bool bFlag = (m_CurrentExchangeFolderInfo != null);
        return bFlag;
    }

    public unsafe bool GetPublicFolderHandle(string strFolderName, string strContainerClass, ST_ErrorInfo* strError)
    {
        Aspose.Email.Clients.Exchange.ExchangeFolderInfo pObjExchangeRootFolderInfo = this.m_objExchangeRootFolderInfo;
        if (pObjExchangeRootFolderInfo == null)
        {

            return false;
        }

        // Unlike GetFolderHandle, the first level is given a null parent instead of the mailbox
        // root, so an empty folder name returns false.
        m_CurrentExchangeFolderInfo = null;
        string strTempFolderPath = strFolderName;

        string strTempContainer = strContainerClass;

        string FolderSeparator = "<<DravilixTagX12>>";
        int Len = FolderSeparator.Length;


        int nFolderSeparatorPos = strFolderName.IndexOf(FolderSeparator);
        int nContainerSeparatorPos = strContainerClass.IndexOf(FolderSeparator);
        if (nFolderSeparatorPos != -1)
        {
            do
            {
                if (nFolderSeparatorPos != -1)
                {
                    strTempFolderPath = strFolderName.Substring(0, nFolderSeparatorPos);
                    strFolderName = strFolderName.Substring(nFolderSeparatorPos + Len);
                }
                if (nContainerSeparatorPos != -1)
                {
                    strTempContainer = strContainerClass.Substring(0, nContainerSeparatorPos);
                    strContainerClass = strContainerClass.Substring(nContainerSeparatorPos + Len);

                }

                if (strTempFolderPath != "")
                {
                    if (strTempContainer == "")
                    {
                        // Public folders need a class, so an empty one defaults to a mail folder
                        // class.
                        strTempContainer = "IPF.Note";
                    }

                    // Maps item classes to folder classes. For example, IPM.Appointment becomes
                    // IPF.Appointment, while IPF.Note is left unchanged.
                    strTempContainer = strTempContainer.Replace("IPM.", "IPF.");

                    m_CurrentExchangeFolderInfo = CreatePublicFolder(m_CurrentExchangeFolderInfo, strTempFolderPath, strTempContainer, strError);
                }


                nFolderSeparatorPos = strFolderName.IndexOf(FolderSeparator);
                nContainerSeparatorPos = strContainerClass.IndexOf(FolderSeparator);
            } while (nFolderSeparatorPos != -1);


        }


        if (strFolderName != "")
        {
            // Resets to the remaining container text, so the last level does not inherit the class
            // of a middle level.
            strTempContainer = strContainerClass;
            if (strTempContainer == "")
            {

                strTempContainer = "IPF.Note";
            }

            strTempContainer = strTempContainer.Replace("IPM.", "IPF.");
            m_CurrentExchangeFolderInfo = CreatePublicFolder(m_CurrentExchangeFolderInfo, strFolderName, strTempContainer, strError);
        }

        bool bFlag = (m_CurrentExchangeFolderInfo != null);
        return bFlag;
    }

    private void CloseRoutine()
    {
        CloseSession();
    }

    public void Dispose()
    {
        Dispose(true);
        // Cleanup has already run, so the runtime is told not to finalize this object.
        GC.SuppressFinalize(this);
    }
}
