// Stand-in for the EWS client library (Microsoft.Exchange.WebServices.Data), which no package
// registry serves: the enums, property definitions, property sets, views, result collections and
// service errors that the project calls, written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1, Exchange2016 }

    public enum MapiPropertyType
    {
        ApplicationTime, ApplicationTimeArray, Binary, BinaryArray, Boolean, CLSID, CLSIDArray, Currency, CurrencyArray,
        Double, DoubleArray, Error, Float, FloatArray, Integer, IntegerArray, Long, LongArray, Null, Object, ObjectArray,
        Short, ShortArray, SystemTime, SystemTimeArray, String, StringArray
    }

    public enum DefaultExtendedPropertySet { Meeting, Appointment, Common, PublicStrings, Address, InternetHeaders, Task }

    public enum PhysicalAddressIndex { None, Business, Home, Other }

    public enum FileAsMapping
    {
        None, LastCommaFirst, FirstSpaceLast, LastCommaFirstCompany, CompanyLastFirst, LastFirst, LastFirstCompany,
        CompanyLastCommaFirst, LastFirstSuffix, LastSpaceFirstCompany, CompanyLastSpaceFirst, LastSpaceFirst,
        LastFirstMiddleSuffix, Empty
    }

    public enum ServiceError
    {
        ErrorFolderNotFound, ErrorItemNotFound, ErrorMailboxLogonFailed, ErrorMailboxMoveInProgress, ErrorMailboxStoreUnavailable,
        ErrorNonExistentMailbox
    }

    public abstract class PropertyDefinitionBase
    {
    }

    /// <summary>A first-class property of an item or folder, known by its schema name.</summary>
    public class PropertyDefinition : PropertyDefinitionBase
    {
        public PropertyDefinition(String strName, Type pType)
        {
            Name = strName;
            Type = pType;
        }

        public String Name { get; }
        public Type Type { get; }
        public override String ToString() => Name;
    }

    /// <summary>
    /// A MAPI property known by tag, or by property set (default set or GUID) and a numeric or string id.
    /// Two definitions are equal when they name the same property with the same type.
    /// </summary>
    public sealed class ExtendedPropertyDefinition : PropertyDefinitionBase
    {
        public ExtendedPropertyDefinition(Int32 iTag, MapiPropertyType iType)
        {
            Tag = iTag;
            MapiType = iType;
        }

        public ExtendedPropertyDefinition(DefaultExtendedPropertySet iSet, Int32 iId, MapiPropertyType iType)
        {
            PropertySet = iSet;
            Id = iId;
            MapiType = iType;
        }

        public ExtendedPropertyDefinition(DefaultExtendedPropertySet iSet, String strName, MapiPropertyType iType)
        {
            PropertySet = iSet;
            Name = strName;
            MapiType = iType;
        }

        public ExtendedPropertyDefinition(Guid gSetId, Int32 iId, MapiPropertyType iType)
        {
            PropertySetId = gSetId;
            Id = iId;
            MapiType = iType;
        }

        public Int32? Tag { get; }
        public DefaultExtendedPropertySet? PropertySet { get; }
        public Guid? PropertySetId { get; }
        public Int32? Id { get; }
        public String Name { get; }
        public MapiPropertyType MapiType { get; }

        private String Key => $"{Tag}|{PropertySet}|{PropertySetId}|{Id}|{Name}|{MapiType}";
        public override Boolean Equals(Object obj) => obj is ExtendedPropertyDefinition other && other.Key == Key;
        public override Int32 GetHashCode() => Key.GetHashCode();
    }

    /// <summary>The properties to load: the item or folder id plus the definitions added.</summary>
    public sealed class PropertySet : IEnumerable<PropertyDefinitionBase>
    {
        private readonly List<PropertyDefinitionBase> m_arrProperties = new List<PropertyDefinitionBase>();

        public PropertySet(params PropertyDefinitionBase[] arrProperties)
        {
            foreach (PropertyDefinitionBase pProperty in arrProperties)
            {
                Add(pProperty);
            }
        }

        /// <summary>Adds a definition once; adding it again changes nothing.</summary>
        public void Add(PropertyDefinitionBase pProperty)
        {
            if (!m_arrProperties.Contains(pProperty))
            {
                m_arrProperties.Add(pProperty);
            }
        }

        public IEnumerator<PropertyDefinitionBase> GetEnumerator() => m_arrProperties.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ItemSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("Id", typeof(ItemId));
        public static readonly PropertyDefinition Subject = new PropertyDefinition("Subject", typeof(String));
        public static readonly PropertyDefinition DateTimeCreated = new PropertyDefinition("DateTimeCreated", typeof(DateTime));
        public static readonly PropertyDefinition LastModifiedTime = new PropertyDefinition("LastModifiedTime", typeof(DateTime));
        public static readonly PropertyDefinition ItemClass = new PropertyDefinition("ItemClass", typeof(String));
        public static readonly PropertyDefinition Size = new PropertyDefinition("Size", typeof(Int32));
        public static readonly PropertyDefinition HasAttachments = new PropertyDefinition("HasAttachments", typeof(Boolean));
        public static readonly PropertyDefinition Attachments = new PropertyDefinition("Attachments", typeof(Object));
        public static readonly PropertyDefinition Body = new PropertyDefinition("Body", typeof(String));
        public static readonly PropertyDefinition MimeContent = new PropertyDefinition("MimeContent", typeof(Byte[]));
    }

    public class EmailMessageSchema : ItemSchema
    {
        public static readonly PropertyDefinition ToRecipients = new PropertyDefinition("ToRecipients", typeof(String[]));
        public static readonly PropertyDefinition CcRecipients = new PropertyDefinition("CcRecipients", typeof(String[]));
        public static readonly PropertyDefinition BccRecipients = new PropertyDefinition("BccRecipients", typeof(String[]));
    }

    public class AppointmentSchema : ItemSchema
    {
        public static readonly PropertyDefinition IsMeeting = new PropertyDefinition("IsMeeting", typeof(Boolean));
        public static readonly PropertyDefinition RequiredAttendees = new PropertyDefinition("RequiredAttendees", typeof(String[]));
    }

    public static class FolderSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("Id", typeof(FolderId));
        public static readonly PropertyDefinition DisplayName = new PropertyDefinition("DisplayName", typeof(String));
        public static readonly PropertyDefinition WellKnownFolderName = new PropertyDefinition("WellKnownFolderName", typeof(String));
        public static readonly PropertyDefinition FolderClass = new PropertyDefinition("FolderClass", typeof(String));
        public static readonly PropertyDefinition TotalCount = new PropertyDefinition("TotalCount", typeof(Int32));
    }

    /// <summary>A page of a listing: at most PageSize entries from Offset, with the properties to load.</summary>
    public abstract class PagedView
    {
        protected PagedView(Int32 iPageSize, Int32 iOffset)
        {
            if (iPageSize <= 0)
            {
                throw new ArgumentException("The page size must be greater than zero.", nameof(iPageSize));
            }
            PageSize = iPageSize;
            // A negative offset is accepted here, both in the constructor and the setter, unlike
            // the EWS Managed API, whose Offset setter throws ArgumentException.
            Offset = iOffset;
        }

        public Int32 PageSize { get; }
        public Int32 Offset { get; set; }
        public PropertySet PropertySet { get; set; }
    }

    public sealed class ItemView : PagedView
    {
        public ItemView(Int32 iPageSize, Int32 iOffset) : base(iPageSize, iOffset)
        {
        }
    }

    public sealed class FolderView : PagedView
    {
        public FolderView(Int32 iPageSize, Int32 iOffset) : base(iPageSize, iOffset)
        {
        }
    }

    public sealed class HighlightTerm
    {
    }

    /// <summary>
    /// Holds only the items and highlight terms. The EWS Managed API's results also give
    /// TotalCount, MoreAvailable and NextPageOffset, which a paging loop reads to know when to
    /// stop.
    /// </summary>
    public sealed class FindItemsResults<TItem> where TItem : Item
    {
        public Collection<TItem> Items { get; } = new Collection<TItem>();
        public Collection<HighlightTerm> HighlightTerms { get; } = new Collection<HighlightTerm>();
    }

    public sealed class FindFoldersResults
    {
        public Collection<Folder> Folders { get; } = new Collection<Folder>();
    }

    /// <summary>The outcome of one request: an error code and message, with details and failing properties.</summary>
    public class ServiceResponse
    {
        public ServiceResponse(ServiceError iErrorCode, String strErrorMessage)
        {
            ErrorCode = iErrorCode;
            ErrorMessage = strErrorMessage;
        }

        public ServiceError ErrorCode { get; }
        public String ErrorMessage { get; }
        public IDictionary<String, String> ErrorDetails { get; } = new Dictionary<String, String>();
        public Collection<PropertyDefinitionBase> ErrorProperties { get; } = new Collection<PropertyDefinitionBase>();
    }

    /// <summary>Thrown when the server answers a request with an error response.</summary>
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(ServiceResponse pResponse) : base(pResponse.ErrorMessage)
        {
            Response = pResponse;
        }

        public ServiceResponse Response { get; }
        public ServiceError ErrorCode => Response.ErrorCode;
    }

    /// <summary>Thrown when a request does not reach a server that answers it, or is refused (bad credentials).</summary>
    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(String strMessage) : base(strMessage)
        {
        }
    }
}
