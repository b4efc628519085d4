using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v3;
using Google.Apis.Services;
using System.IO;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Download;

internal class CDravilixGDriveManager
{
    private string m_strApplicationName;
    private DriveService m_objDriveService;
    private ServiceAccountCredential m_pServiceAccountCredential;
    private string m_strServiceAccountEmail;
    private string m_strP12filePath;
    private MemoryStream m_pDownloadStream;

    /// <summary>
    /// The service, account email and key path all start null, and only the application name is
    /// given a value here.
    /// </summary>
    public CDravilixGDriveManager()
    {
        m_objDriveService = null;
        m_strServiceAccountEmail = null;
        m_strP12filePath = null;
        m_strApplicationName = "Gmail API .NET Quickstart";
    }

}
