using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.Net.Http.Headers;

internal class CDravilixOneDriveManager : IDisposable
{
    public bool m_bProcessStop;
    public string m_strAccountId;
    private string m_strAccessToken;
    private DateTime m_dtAccessTokenExpire;
    private IPublicClientApplication m_pPublicClientApp;
    private GraphServiceClient m_objGraphClient;
    private string m_strClientId;
    private string m_strClientSecret;
    private string m_strTenantId;
    private string m_strCurrentUserEmail;
    private System.Net.Http.HttpClient m_pHttpClient;

    public CDravilixOneDriveManager()
    {
        m_pPublicClientApp = null;
        m_objGraphClient = null;
        m_strAccountId = "";
        m_strClientId = "";
        m_strClientSecret = "";
        m_strTenantId = "";
        m_strAccessToken = "";
        m_bProcessStop = false;
        m_strCurrentUserEmail = "";
        m_pHttpClient = new System.Net.Http.HttpClient();
        // A request on this client fails with a timeout after one minute.
        m_pHttpClient.Timeout = TimeSpan.FromMinutes(1);
    }

    private void OnInitialize()
    {
    }

    /// <summary>
    /// Returns true once the expiry time is reached. Local time is compared, so the expiry must be
    /// stored as local time. An expiry never set stays DateTime.MinValue and counts as expired.
    /// </summary>
    private bool CheckAccessTokenExpire()
    {
        bool bRet = true;

        DateTime dtNow = DateTime.Now;
        bRet = m_dtAccessTokenExpire <= dtNow;

        return bRet;
    }

    #region IDisposable Support
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            m_pHttpClient.Dispose();
        }
    }

    // 이 코드는 삭제 가능한 패턴을 올바르게 구현하기 위해 추가되었습니다.
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
