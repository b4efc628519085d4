using System;
using ExchMailbox;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace VelmeRio
{
    internal partial class CDravilixEWSManager
    {
        public CDravilixEWSManager()
        {
            m_objST_DEFAULT_FOLDER_MANAGER = new ST_DEFAULT_FOLDER_MANAGER();
        }

        /// <summary>
        /// Stores the settings of a first connect and builds the service through
        /// InitializeNewExchangeService. iInitializeType is 0 (impersonate), 1 (on-premise), 2 (access
        /// token of the account sAccountId through m_pPublicClientApp) or 3 (Amazon). The login and
        /// password go on the service as web credentials, which every later rebuild takes over; the
        /// access-token connect replaces them with OAuth credentials and is the only online session,
        /// whose token expiry is checked.
        /// </summary>
        public Boolean InitializeMailbox(Int32 iInitializeType, String strServerName, String sLoginUserName, String strPassword,
            String sImpersonateUserName, Int32 iExchangeVersion, String sAccountId, ref char[] strError)
        {
            m_iInitializeType = iInitializeType;
            m_strServerName = strServerName;
            m_sLoginUserName = sLoginUserName;
            m_sImpersonateUserName = sImpersonateUserName;
            m_iExchangeVersion = iExchangeVersion;
            m_sAccountId = sAccountId;
            m_bIsConnectionOnline = iInitializeType == 2;
            m_pExchangeService = new ExchangeService(GetServerVersion());
            m_pExchangeService.Credentials = new WebCredentials(m_sLoginUserName, strPassword);
            return InitializeNewExchangeService(ref strError);
        }

        private Boolean InitializeNewNormalOnPremiseMailbox(ref char[] strError)
        {
            return InitializeNewMailbox(false, false, ref strError);
        }

        private Boolean InitializeNewImpersonateOnPremiseMailbox(ref char[] strError)
        {
            return InitializeNewMailbox(true, false, ref strError);
        }

        private Boolean InitializeNewAccessToken(ref char[] strError)
        {
            return InitializeNewMailbox(false, true, ref strError);
        }

        private Boolean InitializeNewAmazonWebMailMailbox(ref char[] strError)
        {
            return InitializeNewMailbox(false, false, ref strError);
        }

        /// <summary>
        /// Builds a new service on m_strServerName with the credentials of the service it replaces
        /// (or a fresh access token), binds the mailbox root and sets up the property sets. A server
        /// name that makes no URL fails like an unreachable server.
        /// </summary>
        private Boolean InitializeNewMailbox(Boolean bIsImpersonate, Boolean bIsAccessToken, ref char[] strError)
        {
            ExchangeService pExchangeService = new ExchangeService(GetServerVersion());
            pExchangeService.Credentials = m_pExchangeService?.Credentials;
            if (m_iServerTimeOut > 0)
            {
                pExchangeService.Timeout = m_iServerTimeOut;
            }
            if (bIsImpersonate)
            {
                pExchangeService.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, m_sImpersonateUserName);
            }
            m_pExchangeService = pExchangeService;
            try
            {
                pExchangeService.Url = new Uri("https://" + m_strServerName + "/EWS/Exchange.asmx");
                if (bIsAccessToken && !InitializeExchangeCredentials(ref strError))
                {
                    return false;
                }
                m_pRootExchangeFolderInfo = Folder.Bind(pExchangeService, WellKnownFolderName.MsgFolderRoot, new PropertySet());
            }
            catch (Exception pException)
            {
                strError = GetErrorReason(pException).ToCharArray();
                return false;
            }
            InitializeFolderPropertySet(pExchangeService.RequestedServerVersion >= ExchangeVersion.Exchange2013);
            return true;
        }

        /// <summary>
        /// Gets a fresh token for the account m_sAccountId without prompting, keeps it with its local
        /// expiry and puts it on the current service.
        /// </summary>
        public Boolean InitializeExchangeCredentials(ref char[] strError)
        {
            try
            {
                IAccount pAccount = m_pPublicClientApp.GetAccountAsync(m_sAccountId).GetAwaiter().GetResult();
                AuthenticationResult pResult = m_pPublicClientApp.AcquireTokenSilent(new[] { "https://outlook.office365.com/EWS.AccessAsUser.All" }, pAccount)
                    .WithForceRefresh(true).ExecuteAsync().GetAwaiter().GetResult();
                m_strAccessToken = pResult.AccessToken;
                m_dtAccessTokenExpire = pResult.ExpiresOn.LocalDateTime;
                m_pExchangeService.Credentials = new OAuthCredentials(m_strAccessToken);
                return true;
            }
            catch (Exception pException)
            {
                strError = pException.Message.ToCharArray();
                return false;
            }
        }

        public Boolean UpdateLastFolder(String strFolderId, ref char[] strError)
        {
            try
            {
                m_pCurrentExchangeFolderInfo = Folder.Bind(m_pExchangeService, new FolderId(strFolderId), m_pExchangeEWSPropertyObject.GetFolderNodePropertySet());
                return true;
            }
            catch (Exception pException)
            {
                strError = GetErrorReason(pException).ToCharArray();
                return false;
            }
        }

        /// <summary>
        /// Binds the message. A busy mailbox is waited out and retried without counting an attempt;
        /// any other failure is retried after m_iServerSleepTime until m_iServerReadAttemptCount
        /// attempts (at least one) have failed, or the job stops.
        /// </summary>
        public EmailMessage GetMessageUsingPropertySet(String strItemId, PropertySet pPropertySet, ref char[] strError)
        {
            Int32 iAttempt = 0;
            while (true)
            {
                Boolean bIsRetry;
                String strReason;
                try
                {
                    return EmailMessage.Bind(m_pExchangeService, new ItemId(strItemId), pPropertySet);
                }
                catch (ServiceResponseException pException) when (GetBackOffMilliseconds(pException) > 0)
                {
                    strReason = AppendServiceResponse(pException.Response);
                    bIsRetry = EWSBusyBackOffMilliseconds(GetBackOffMilliseconds(pException));
                }
                catch (Exception pException)
                {
                    strReason = GetErrorReason(pException);
                    bIsRetry = ++iAttempt < m_iServerReadAttemptCount && RetrySleepTime(m_iServerSleepTime);
                }
                if (!bIsRetry)
                {
                    strError = strReason.ToCharArray();
                    return null;
                }
            }
        }

        /// <summary>
        /// The service response's details for a service error, else the exception's message.
        /// </summary>
        private String GetErrorReason(Exception pException)
        {
            ServiceResponseException pResponseException = pException as ServiceResponseException;
            return pResponseException != null ? AppendServiceResponse(pResponseException.Response) : pException.Message;
        }
    }
}
