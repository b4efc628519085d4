using System;
using ExchMailbox;
using Microsoft.Exchange.WebServices.Data;

namespace VelmeRio
{
    internal partial class CDravilixEWSManager
    {
        public CDravilixEWSManager()
        {
            m_objST_DEFAULT_FOLDER_MANAGER = new ST_DEFAULT_FOLDER_MANAGER();
        }

        private Boolean InitializeNewNormalOnPremiseMailbox(ref char[] strError) => throw new NotImplementedException("issue 4");
        private Boolean InitializeNewImpersonateOnPremiseMailbox(ref char[] strError) => throw new NotImplementedException("issue 4");
        private Boolean InitializeNewAccessToken(ref char[] strError) => throw new NotImplementedException("issue 4");
        private Boolean InitializeNewAmazonWebMailMailbox(ref char[] strError) => throw new NotImplementedException("issue 4");
        public Boolean InitializeExchangeCredentials(ref char[] strError) => throw new NotImplementedException("issue 4");
        public Boolean UpdateLastFolder(String strFolderId, ref char[] strError) => throw new NotImplementedException("issue 4");
        public EmailMessage GetMessageUsingPropertySet(String strItemId, PropertySet pPropertySet, ref char[] strError) => throw new NotImplementedException("issue 4");
    }
}
