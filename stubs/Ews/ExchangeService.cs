// Stand-in for the EWS client library's service, credentials and bound objects. It talks
// in-process to the stand-in Exchange server in stubs/ExchangeServer.
using System;
using System.Collections.Generic;
using ExchangeStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class ServiceId
    {
        protected ServiceId(String strUniqueId)
        {
            UniqueId = strUniqueId;
        }

        public String UniqueId { get; }
    }

    public sealed class ItemId : ServiceId
    {
        public ItemId(String strUniqueId) : base(strUniqueId)
        {
        }
    }

    public sealed class FolderId : ServiceId
    {
        public FolderId(String strUniqueId) : base(strUniqueId)
        {
        }
    }

    public enum WellKnownFolderName { MsgFolderRoot }

    public enum ConnectingIdType { SmtpAddress }

    public sealed class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType iIdType, String strId)
        {
            IdType = iIdType;
            Id = strId;
        }

        public ConnectingIdType IdType { get; }
        public String Id { get; }
    }

    public abstract class ExchangeCredentials
    {
    }

    public sealed class WebCredentials : ExchangeCredentials
    {
        public WebCredentials(String strUsername, String strPassword)
        {
            Username = strUsername;
            Password = strPassword;
        }

        public String Username { get; }
        public String Password { get; }
    }

    public sealed class OAuthCredentials : ExchangeCredentials
    {
        public OAuthCredentials(String strToken)
        {
            Token = strToken;
        }

        public String Token { get; }
    }

    /// <summary>Thrown when a property is read that the property set of the bind did not ask for.</summary>
    public sealed class ServiceObjectPropertyException : Exception
    {
        public ServiceObjectPropertyException(PropertyDefinitionBase pProperty) : base("You must load or assign this property before you can read its value: " + pProperty)
        {
            PropertyDefinition = pProperty;
        }

        public PropertyDefinitionBase PropertyDefinition { get; }
    }

    public sealed class MimeContent
    {
        public MimeContent(Byte[] arrContent)
        {
            Content = arrContent;
        }

        public Byte[] Content { get; }
    }

    public class Folder
    {
        public FolderId Id { get; protected set; }

        public static Folder Bind(ExchangeService pService, WellKnownFolderName iFolderName, PropertySet pPropertySet)
        {
            return new Folder { Id = new FolderId(pService.OpenMailbox(out StandInExchangeServer pServer).Root.Id) };
        }

        public static Folder Bind(ExchangeService pService, FolderId pFolderId, PropertySet pPropertySet)
        {
            StandInMailbox pMailbox = pService.OpenMailbox(out StandInExchangeServer pServer);
            if (pServer.FindFolder(pMailbox.Root, pFolderId.UniqueId) == null)
            {
                throw new ServiceResponseException(new ServiceResponse(ServiceError.ErrorFolderNotFound, "The specified folder could not be found in the store."));
            }
            return new Folder { Id = pFolderId };
        }
    }

    /// <summary>An item holding only the values its property set asked for; the Id is always loaded.</summary>
    public class Item
    {
        private readonly Dictionary<PropertyDefinitionBase, Object> m_mapLoaded = new Dictionary<PropertyDefinitionBase, Object>();

        public ItemId Id { get; protected set; }
        public String ItemClass => (String)GetLoaded(ItemSchema.ItemClass);
        public MimeContent MimeContent => new MimeContent((Byte[])GetLoaded(ItemSchema.MimeContent));

        /// <summary>Copies the asked-for values of the server's item: first-class fields, else the stored property.</summary>
        protected void Load(StandInItem pItem, PropertySet pPropertySet)
        {
            Id = new ItemId(pItem.Id);
            foreach (PropertyDefinitionBase pProperty in pPropertySet)
            {
                pItem.Properties.TryGetValue(pProperty, out Object pValue);
                m_mapLoaded[pProperty] = pProperty == ItemSchema.ItemClass ? pItem.ItemClass : pProperty == ItemSchema.MimeContent ? pItem.MimeContent : pValue;
            }
        }

        private Object GetLoaded(PropertyDefinitionBase pProperty)
        {
            if (!m_mapLoaded.TryGetValue(pProperty, out Object pValue))
            {
                throw new ServiceObjectPropertyException(pProperty);
            }
            return pValue;
        }
    }

    public class EmailMessage : Item
    {
        public static EmailMessage Bind(ExchangeService pService, ItemId pItemId, PropertySet pPropertySet)
        {
            StandInMailbox pMailbox = pService.OpenMailbox(out StandInExchangeServer pServer);
            StandInItem pItem = pServer.FindItem(pMailbox.Root, pItemId.UniqueId);
            if (pItem == null)
            {
                throw new ServiceResponseException(new ServiceResponse(ServiceError.ErrorItemNotFound, "The specified object was not found in the store."));
            }
            EmailMessage pMessage = new EmailMessage();
            pMessage.Load(pItem, pPropertySet);
            return pMessage;
        }
    }

    public class ExchangeService
    {
        public ExchangeService(ExchangeVersion iVersion)
        {
            RequestedServerVersion = iVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; }
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }
        public IDictionary<String, String> HttpHeaders { get; } = new Dictionary<String, String>();
        public Int32 Timeout { get; set; }

        /// <summary>
        /// Checks the credentials with the server at Url and opens the signed-in account's mailbox,
        /// or the impersonated one. The X-AnchorMailbox header only routes, so it changes nothing here.
        /// </summary>
        internal StandInMailbox OpenMailbox(out StandInExchangeServer pServer)
        {
            pServer = StandInExchangeServer.Find(Url);
            String strAccount = null;
            if (Credentials is WebCredentials pWebCredentials && pServer.CheckPassword(pWebCredentials.Username, pWebCredentials.Password))
            {
                strAccount = pWebCredentials.Username;
            }
            else if (Credentials is OAuthCredentials pOAuthCredentials)
            {
                strAccount = pServer.CheckToken(pOAuthCredentials.Token);
            }
            if (strAccount == null)
            {
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
            StandInMailbox pMailbox = pServer.FindMailbox(ImpersonatedUserId?.Id ?? strAccount);
            if (pMailbox == null)
            {
                throw new ServiceResponseException(new ServiceResponse(ServiceError.ErrorNonExistentMailbox, "The SMTP address has no mailbox associated with it."));
            }
            return pMailbox;
        }
    }
}
