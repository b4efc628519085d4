// Stand-in for the EWS client library's service, credentials and bound objects. It talks
// in-process to the stand-in Exchange server in stubs/ExchangeServer.
using System;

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

    public class Folder
    {
        public FolderId Id { get; protected set; }
    }

    public class Item
    {
        public ItemId Id { get; protected set; }
    }

    public class EmailMessage : Item
    {
    }

    public class ExchangeService
    {
        public ExchangeService(ExchangeVersion iVersion)
        {
            RequestedServerVersion = iVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; }
    }
}
