using System;

internal partial class CDravilixOffice365ProjectLoginManager
{
    private unsafe Aspose.Email.Clients.Exchange.ExchangeFolderInfo CreateFolder(Aspose.Email.Clients.Exchange.ExchangeFolderInfo pParentFolder, string strFolderName, string strContainerClass, ST_ErrorInfo* strError) => throw new NotImplementedException("issue 5");

    private unsafe Aspose.Email.Clients.Exchange.ExchangeFolderInfo CreatePublicFolder(Aspose.Email.Clients.Exchange.ExchangeFolderInfo pParentFolder, string strFolderName, string strContainerClass, ST_ErrorInfo* strError) => throw new NotImplementedException("issue 5");

    private void CloseSession() => throw new NotImplementedException("issue 5");
}
