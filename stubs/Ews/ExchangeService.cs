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
            // The id type is ignored and not kept here, unlike the EWS Managed API, whose
            // ImpersonatedUserId keeps it as IdType.
            Id = strId;
        }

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
        public ServiceObjectPropertyException(PropertyDefinitionBase pProperty) : base("The bind did not load " + pProperty + ".")
        {
        }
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
                throw new ServiceResponseException(new ServiceResponse(ServiceError.ErrorFolderNotFound, "No folder of the mailbox has this id."));
            }
            return new Folder { Id = pFolderId };
        }
    }

    /// <summary>An item holding only the values its property set asked for; the Id is always loaded.</summary>
    public class Item
    {
        private readonly Dictionary<PropertyDefinitionBase, Object> m_mapLoaded = new Dictionary<PropertyDefinitionBase, Object>();

        public ItemId Id { get; protected set; }
        public MimeContent MimeContent => new MimeContent((Byte[])GetLoaded(ItemSchema.MimeContent));

        /// <summary>Loads the asked-for properties of the server's item; only its MIME content holds a value.</summary>
        protected void Load(StandInItem pItem, PropertySet pPropertySet)
        {
            Id = new ItemId(pItem.Id);
            foreach (PropertyDefinitionBase pProperty in pPropertySet)
            {
                m_mapLoaded[pProperty] = pProperty == ItemSchema.MimeContent ? pItem.MimeContent : null;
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
                throw new ServiceResponseException(new ServiceResponse(ServiceError.ErrorItemNotFound, "No item of the mailbox has this id."));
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
        /// <summary>
        /// Timeout starts at 0 and no request here applies it, unlike the EWS Managed API, where it
        /// defaults to 100000 milliseconds.
        /// </summary>
        public Int32 Timeout { get; set; }

        /// <summary>
        /// Checks the credentials with the server at Url and opens the signed-in account's mailbox,
        /// or the impersonated one. A mailbox set busy answers its busy error instead, once per request.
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
                throw new ServiceRequestException("The server refused the credentials (401).");
            }
            StandInMailbox pMailbox = pServer.FindMailbox(ImpersonatedUserId?.Id ?? strAccount);
            if (pMailbox == null)
            {
                throw new ServiceResponseException(new ServiceResponse(ServiceError.ErrorNonExistentMailbox, "No mailbox has this address."));
            }
            if (pServer.TakeBusyRequest(pMailbox))
            {
                throw new ServiceResponseException(new ServiceResponse(pMailbox.BusyError, "The mailbox can't be reached now."));
            }
            return pMailbox;
        }
    }
}
