// Stand-in for the sign-in service (Azure AD) that MSAL calls: an IMsalHttpClientFactory whose
// handler answers in-process the user realm and token requests of a username/password sign-in and
// of its silent refresh. Accounts and passwords are those of a stand-in Exchange server, which also
// issues each access token, so the EWS stand-in accepts it. Nothing goes on the network.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ExchangeStandIn;
using Microsoft.Identity.Client;

namespace SignInStandIn
{
    public sealed class StandInSignInService : HttpMessageHandler, IMsalHttpClientFactory
    {
        private readonly StandInExchangeServer m_pServer;
        private readonly String m_strTenantId = Guid.NewGuid().ToString();
        private readonly Dictionary<String, String> m_mapRefreshTokens = new Dictionary<String, String>();

        public StandInSignInService(StandInExchangeServer pServer)
        {
            m_pServer = pServer;
        }

        /// <summary>The lifetime of the access tokens issued from now on.</summary>
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);

        public HttpClient GetHttpClient()
        {
            return new HttpClient(this, false);
        }

        /// <summary>
        /// GET …/userrealm/&lt;user&gt; answers a managed account; POST …/oauth2/v2.0/token takes a
        /// password grant checked against the server, or a refresh token issued here.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage pRequest, CancellationToken pCancellationToken)
        {
            String strPath = pRequest.RequestUri.AbsolutePath.ToLowerInvariant();
            if (strPath.Contains("/userrealm/"))
            {
                return Answer(HttpStatusCode.OK, "{\"ver\":\"1.0\",\"account_type\":\"Managed\"}");
            }
            if (!strPath.EndsWith("/oauth2/v2.0/token"))
            {
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }
            Dictionary<String, String> mapForm = new Dictionary<String, String>();
            foreach (String strPair in (await pRequest.Content.ReadAsStringAsync()).Split('&'))
            {
                String[] arrPair = strPair.Split('=');
                mapForm[arrPair[0]] = Uri.UnescapeDataString(arrPair[1].Replace('+', ' '));
            }
            String strAccount = null;
            lock (m_mapRefreshTokens)
            {
                if (mapForm["grant_type"] == "password" && m_pServer.CheckPassword(mapForm["username"], mapForm["password"]))
                {
                    strAccount = mapForm["username"];
                }
                else if (mapForm["grant_type"] == "refresh_token")
                {
                    m_mapRefreshTokens.TryGetValue(mapForm["refresh_token"], out strAccount);
                }
                if (strAccount == null)
                {
                    return Answer(HttpStatusCode.BadRequest, "{\"error\":\"invalid_grant\",\"error_description\":\"The user name, password or refresh token is wrong.\"}");
                }
                String strRefreshToken = Guid.NewGuid().ToString("N");
                m_mapRefreshTokens[strRefreshToken] = strAccount;
                String strUserId;
                using (MD5 pMd5 = MD5.Create())
                {
                    strUserId = new Guid(pMd5.ComputeHash(Encoding.UTF8.GetBytes(strAccount.ToLowerInvariant()))).ToString();
                }
                TimeSpan tsLifetime = TokenLifetime;
                String strIdToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url("{\"oid\":\"" + strUserId + "\",\"tid\":\"" + m_strTenantId
                    + "\",\"preferred_username\":\"" + strAccount + "\"}") + ".";
                return Answer(HttpStatusCode.OK, "{\"token_type\":\"Bearer\",\"access_token\":\"" + m_pServer.IssueToken(strAccount, DateTime.UtcNow + tsLifetime)
                    + "\",\"expires_in\":" + (Int64)tsLifetime.TotalSeconds + ",\"refresh_token\":\"" + strRefreshToken + "\",\"id_token\":\"" + strIdToken
                    + "\",\"client_info\":\"" + Base64Url("{\"uid\":\"" + strUserId + "\",\"utid\":\"" + m_strTenantId + "\"}") + "\"}");
            }
        }

        private static HttpResponseMessage Answer(HttpStatusCode iStatus, String strJson)
        {
            return new HttpResponseMessage(iStatus) { Content = new StringContent(strJson, Encoding.UTF8, "application/json") };
        }

        private static String Base64Url(String strText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(strText)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
