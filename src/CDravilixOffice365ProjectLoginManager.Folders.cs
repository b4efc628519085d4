using System;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

internal partial class CDravilixOffice365ProjectLoginManager
{
    /// <summary>
    /// Connects the EWS client to the user's mailbox on the server at the URL with the caller's
    /// access token (m_sAutoAccessToken) and reads the mailbox root, where both folder jobs start.
    /// On failure the reason goes into the error record and false is returned.
    /// </summary>
    public unsafe bool Login(string strMailboxUri, string strUserName, ST_ErrorInfo* strError)
    {
        m_sLoginUserName = strUserName;
        try
        {
            m_pIEWSClient = EWSClient.GetEWSClient(strMailboxUri, new OAuthNetworkCredential(m_sLoginUserName, m_sAutoAccessToken));
            m_objExchangeRootFolderInfo = m_pIEWSClient.GetFolderInfo("msgfolderroot");
            return true;
        }
        catch (Exception ex)
        {
            strError->SetErrorMessage(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// The child of that name under the parent, created with the folder class when absent. A null
    /// parent (a level above failed) gives null and leaves that level's reason in the record.
    /// </summary>
    private unsafe ExchangeFolderInfo CreateFolder(ExchangeFolderInfo pParentFolder, string strFolderName, string strContainerClass, ST_ErrorInfo* strError)
    {
        return pParentFolder == null ? null : FindOrCreateFolder(pParentFolder.Uri, strFolderName, strContainerClass, strError);
    }

    /// <summary>The same among public folders; a null parent means the public folders root.</summary>
    private unsafe ExchangeFolderInfo CreatePublicFolder(ExchangeFolderInfo pParentFolder, string strFolderName, string strContainerClass, ST_ErrorInfo* strError)
    {
        return FindOrCreateFolder(pParentFolder == null ? "publicfoldersroot" : pParentFolder.Uri, strFolderName, strContainerClass, strError);
    }

    private unsafe ExchangeFolderInfo FindOrCreateFolder(string strParentUri, string strFolderName, string strContainerClass, ST_ErrorInfo* strError)
    {
        try
        {
            ExchangeFolderInfo pFolderInfo;
            if (!m_pIEWSClient.FolderExists(strParentUri, strFolderName, out pFolderInfo))
            {
                pFolderInfo = m_pIEWSClient.CreateFolder(strParentUri, strFolderName, strContainerClass);
            }
            return pFolderInfo;
        }
        catch (Exception ex)
        {
            strError->SetErrorMessage(ex.Message);
            return null;
        }
    }

    /// <summary>Ends the session: disposes the EWS client and drops the folder infos read through it.</summary>
    private void CloseSession()
    {
        m_pIEWSClient?.Dispose();
        m_pIEWSClient = null;
        m_objExchangeRootFolderInfo = null;
        m_CurrentExchangeFolderInfo = null;
    }
}
