/*
 * Builds the Exchange Web Services property sets and paged views that the rest of the program
 * passes to item, folder and attachment requests, one public method per kind of request or item
 * type. Each method creates a new PropertySet or view on every call, so a caller may add to or
 * change what it gets back without affecting later calls. The seven per-type lists for mail (two
 * variants), appointments, contacts, journal entries, notes and tasks all start from the large
 * shared list in GetDefaultMapiProperty and then append their own properties. The attachment,
 * MIME, item-class, item-info and folder sets start with no extra definitions instead. The only
 * shared state is the server-version flag; it changes the folder property set and the folder view,
 * so SetExchange2013OrUpper must be called before those are built.
 */
using System;
using Microsoft.Exchange.WebServices.Data;
using System.Runtime.InteropServices;

/// <summary>
/// Carries one piece of state, the server-version flag, and otherwise acts as a factory. No method
/// reads any instance state other than that flag, so two instances with the same flag value build
/// the same sets. Sharing an instance across callers therefore only matters for the flag, which
/// every folder set and folder view built after a change will reflect.
/// </summary>
class CExchangeEWSPropertyObject
{
    /// <summary>
    /// True when the connected server is to be treated as Exchange 2013 or later. Only
    /// GetFolderNodePropertySet and GetFolderView read it, to decide whether
    /// FolderSchema.WellKnownFolderName is requested. It is public, so callers may write it
    /// directly instead of going through SetExchange2013OrUpper; both routes have the same effect.
    /// Neither route changes sets or views that were built before the write.
    /// </summary>
    public bool m_bIsExchange2013OrUpper;

    /// <summary>
    /// Starts every instance in the pre-2013 mode, so folder sets and views leave out
    /// WellKnownFolderName until the flag is raised.
    /// </summary>
    public CExchangeEWSPropertyObject()
    {
        // This equals the default a bool field already has. With the flag left false, a caller
        // that never sets it gets the four-definition folder node set and the five-definition
        // folder view.
        m_bIsExchange2013OrUpper = false;
    }

    /// <summary>
    /// Sets the server-version flag. The U1 marshalling attribute makes an interop caller's
    /// argument be read as a single byte rather than the default four-byte Win32 BOOL, so the
    /// unmanaged side must pass a one-byte boolean. Call this before asking for folder sets or
    /// views. Objects built earlier were created with the old value and are not updated, because
    /// each method returns a new instance.
    /// </summary>
    public void SetExchange2013OrUpper([MarshalAs(UnmanagedType.U1)]bool bIsExchange2013OrUpper)
    {
        m_bIsExchange2013OrUpper = bIsExchange2013OrUpper;
    }

    /// <summary>
    /// Returns a set holding only the item class on top of the library's ID-only base set, so an
    /// item loaded with it carries its ID and its class and nothing more. The class is what
    /// separates the mail, appointment, contact, journal, note and task lists further down, each of
    /// which adds hundreds of definitions.
    /// </summary>
    public PropertySet GetItemClassPropertySet()
    {
        PropertySet PropSet;

        // A further definition can be appended to this array or added with Add on the result; both
        // end up among the set's additional properties.
        PropertyDefinitionBase[] arrayBase = new PropertyDefinitionBase[]
        {
            ItemSchema.ItemClass,
        };
        // The constructor that takes additional properties uses BasePropertySet.IdOnly as its
        // base, the same base the parameterless constructor gives elsewhere in this class. Every
        // set built here therefore returns the item or folder ID in addition to what is listed.
        PropSet = new PropertySet(arrayBase);
        return PropSet;
    }

    /// <summary>
    /// Requests only the full MIME content of an item on the ID-only base. Its contents match
    /// GetMIMEPropertySet exactly, but the two return separate objects, so a caller may extend one
    /// without affecting the other. MimeContent can be loaded when binding to or loading a single
    /// item, but the managed API does not accept it in a FindItems view, so this set belongs with
    /// item-by-item loads.
    /// </summary>
    public PropertySet GetEmailMIMEPropertySet()
    {
        PropertySet PropSet;

        PropertyDefinitionBase[] arrayBase = new PropertyDefinitionBase[]
        {
            ItemSchema.MimeContent,
        };
        PropSet = new PropertySet(arrayBase);
        return PropSet;
    }

    /// <summary>
    /// Gives the seven summary definitions that describe an item without its body: subject, ID,
    /// created and modified times, class, size and the string-typed extended tag 0x1035.
    /// GetItemView builds the same seven into its view on its own rather than calling this method.
    /// A definition added here will not reach item listings unless it is also added there.
    /// </summary>
    public PropertySet GetItemInfoPropertySet()
    {
        PropertySet PropSet;

        PropSet = new PropertySet();
        PropSet.Add(ItemSchema.Subject);
        PropSet.Add(ItemSchema.Id);
        PropSet.Add(ItemSchema.DateTimeCreated);
        PropSet.Add(ItemSchema.LastModifiedTime);
        PropSet.Add(ItemSchema.ItemClass);
        PropSet.Add(ItemSchema.Size);
        // The tag and the String type together define the property requested. GetItemView creates
        // the same pair, so changing either the number or the type here without changing it there
        // makes item info and item listings ask for different properties.
        PropSet.Add(new ExtendedPropertyDefinition(0x1035, MapiPropertyType.String));

        return PropSet;
    }

    /// <summary>
    /// Same single MimeContent definition on the ID-only base as GetEmailMIMEPropertySet, built by
    /// the same steps; nothing in it is specific to mail. Like that set, it fits loads of one item
    /// at a time rather than FindItems views.
    /// </summary>
    public PropertySet GetMIMEPropertySet()
    {
        PropertySet PropSet;

        PropertyDefinitionBase[] arrayBase = new PropertyDefinitionBase[]
        {
            ItemSchema.MimeContent,
        };
        PropSet = new PropertySet(arrayBase);
        return PropSet;
    }

    /// <summary>
    /// Builds the folder properties, choosing between two lists by the server-version flag. With
    /// the flag true the result holds Id, DisplayName, WellKnownFolderName, FolderClass and
    /// TotalCount, five definitions; with it false it holds the same list without
    /// WellKnownFolderName, four definitions. GetFolderView applies the same version test for its
    /// view but also adds a boolean extended tag, so the two are not interchangeable.
    /// </summary>
    public PropertySet GetFolderNodePropertySet()
    {
        PropertySet PropSet;

        // The managed API checks each requested property against the Exchange version the service
        // was created for, and throws a ServiceVersionException when the property is newer.
        // WellKnownFolderName needs Exchange 2013, so the flag must agree with that requested
        // version: true against an older service version makes folder requests using this set fail
        // with that exception.
        if(m_bIsExchange2013OrUpper)
        {
            PropSet = new PropertySet();
            PropSet.Add(FolderSchema.Id);
            PropSet.Add(FolderSchema.DisplayName);
            PropSet.Add(FolderSchema.WellKnownFolderName);
            PropSet.Add(FolderSchema.FolderClass);
            PropSet.Add(FolderSchema.TotalCount);
        }
        else
        {
            // Older servers get the same properties in the same order, only without the well-known
            // name. In the managed API, reading WellKnownFolderName on a folder loaded through
            // this branch throws, because the property was not loaded. Code reading the result
            // must check the flag first.
            PropSet = new PropertySet();
            PropSet.Add(FolderSchema.Id);
            PropSet.Add(FolderSchema.DisplayName);
            PropSet.Add(FolderSchema.FolderClass);
            PropSet.Add(FolderSchema.TotalCount);
        }
        return PropSet;
    }

    /// <summary>
    /// Combines the attachment collection, the attachment flag, the full MIME content and the
    /// meeting flag on the ID-only base, without the GetDefaultMapiProperty list. Because it
    /// includes MimeContent and Attachments, it suits a single-item load rather than a FindItems
    /// view. It yields both the item's MIME and its attachment objects in one round trip.
    /// </summary>
    public PropertySet GetAppointmentSchemaPropertySet()
    {
        PropertySet PropSet;

        PropSet = new PropertySet();
        // Loads the attachment collection with each attachment's descriptive fields. In the
        // managed API the content of a file attachment is fetched by a separate Load on that
        // attachment.
        PropSet.Add(ItemSchema.Attachments);
        PropSet.Add(ItemSchema.HasAttachments);
        PropSet.Add(ItemSchema.MimeContent);
        PropSet.Add(AppointmentSchema.IsMeeting);

        return PropSet;
    }

    /// <summary>
    /// Builds a mail list: the shared default definitions, then the internet-header named
    /// properties, then the To, Bcc and Cc recipient collections. It adds neither
    /// ItemSchema.Attachments nor HasAttachments as typed properties. It matches
    /// GetEmailPropertyList definition for definition except for those three recipient collections
    /// at the end.
    /// </summary>
    public PropertySet GetEmailPropertyWithoutAttachList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties;

        // A new CExtendedKnownProperties is created on each call, as in every list method here.
        // The instance itself is not stored; only the definitions taken from it end up in the
        // returned set.
        ExtendedKnownProperties = new CExtendedKnownProperties();
        // Starting from the shared list and adding to it does not affect other lists, because
        // GetDefaultMapiProperty returns a new set on each call. The additions below land only in
        // this method's result.
        PropSet = GetDefaultMapiProperty();
        // The named properties from here on are the same definitions, in the same order, as in
        // GetEmailPropertyList, so one added to either mail list should be weighed for the other.
        // Their order carries no meaning for which values come back.
        PropSet.Add(ExtendedKnownProperties.PidNameImportance);
        PropSet.Add(ExtendedKnownProperties.PidNameInReplyTo);
        PropSet.Add(ExtendedKnownProperties.PidNameInternetComment);
        PropSet.Add(ExtendedKnownProperties.PidNameInternetKeywords);
        PropSet.Add(ExtendedKnownProperties.PidNameInternetSubject);
        PropSet.Add(ExtendedKnownProperties.PidNameLines);
        PropSet.Add(ExtendedKnownProperties.PidNameMessageId);
        PropSet.Add(ExtendedKnownProperties.PidNameDistribution);
        PropSet.Add(ExtendedKnownProperties.PidNameCc);
        PropSet.Add(ExtendedKnownProperties.PidNameBcc);
        PropSet.Add(ExtendedKnownProperties.PidNameApproved);
        PropSet.Add(ExtendedKnownProperties.PidNameAcceptLanguage);
        PropSet.Add(ExtendedKnownProperties.PidNameMimeVersion);
        PropSet.Add(ExtendedKnownProperties.PidNameExpires);
        PropSet.Add(ExtendedKnownProperties.PidNameCrossReference);
        PropSet.Add(ExtendedKnownProperties.PidNameContentBase);
        PropSet.Add(ExtendedKnownProperties.PidNameContentClass);
        PropSet.Add(ExtendedKnownProperties.PidNameContentDisposition);
        PropSet.Add(ExtendedKnownProperties.PidNameContentID);
        PropSet.Add(ExtendedKnownProperties.PidNameContentLanguage);
        PropSet.Add(ExtendedKnownProperties.PidNameContentLocation);
        PropSet.Add(ExtendedKnownProperties.PidNameContentTransferEncoding);
        PropSet.Add(ExtendedKnownProperties.PidNameContentType);
        PropSet.Add(ExtendedKnownProperties.PidNameControl);
        PropSet.Add(ExtendedKnownProperties.PidNameDisposition);
        PropSet.Add(ExtendedKnownProperties.PidNameDispositionNotificationOptions);
        PropSet.Add(ExtendedKnownProperties.PidNameDispositionNotificationTo);
        PropSet.Add(ExtendedKnownProperties.PidNameExpiryDate);
        PropSet.Add(ExtendedKnownProperties.PidNameFollowupTo);
        PropSet.Add(ExtendedKnownProperties.PidNameFrom);
        PropSet.Add(ExtendedKnownProperties.PidNameNntpPostingUser);
        PropSet.Add(ExtendedKnownProperties.PidNameNewsgroups);
        PropSet.Add(ExtendedKnownProperties.PidNameNntpPostingHost);
        PropSet.Add(ExtendedKnownProperties.PidNameOrganization);
        PropSet.Add(ExtendedKnownProperties.PidNameOriginalRecipient);
        PropSet.Add(ExtendedKnownProperties.PidNamePath);
        PropSet.Add(ExtendedKnownProperties.PidNamePostingVersion);
        PropSet.Add(ExtendedKnownProperties.PidNamePriority);
        PropSet.Add(ExtendedKnownProperties.PidNameReceived);
        PropSet.Add(ExtendedKnownProperties.PidNameReferences);
        PropSet.Add(ExtendedKnownProperties.PidNameRelayVersion);
        PropSet.Add(ExtendedKnownProperties.PidNameReplyBy);
        PropSet.Add(ExtendedKnownProperties.PidNameReplyTo);
        PropSet.Add(ExtendedKnownProperties.PidNameReturnPath);
        PropSet.Add(ExtendedKnownProperties.PidNameReturnReceiptTo);
        PropSet.Add(ExtendedKnownProperties.PidNameSender);
        PropSet.Add(ExtendedKnownProperties.PidNameSensitivity);
        PropSet.Add(ExtendedKnownProperties.PidNameSummary);
        PropSet.Add(ExtendedKnownProperties.PidNameThreadIndex);
        PropSet.Add(ExtendedKnownProperties.PidNameThreadTopic);
        PropSet.Add(ExtendedKnownProperties.PidNameTo);
        PropSet.Add(ExtendedKnownProperties.PidNameXMailer);
        PropSet.Add(ExtendedKnownProperties.PidNameXMessageCompleted);
        PropSet.Add(ExtendedKnownProperties.PidNameXMessageFlag);
        // The XSharing definitions form one contiguous run in both mail lists, so the two lists
        // can be compared block by block when either is edited.
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingBrowseUrl);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingCapabilities);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingConfigUrl);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingExendedCaps);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingFlavor);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingInstanceGuid);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingLocalType);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingProviderGuid);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingProviderName);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingProviderUrl);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteName);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemotePath);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteStoreUid);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteType);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteUid);
        PropSet.Add(ExtendedKnownProperties.PidNameXUnsent);
        PropSet.Add(ExtendedKnownProperties.PidNameXCallId);
        // The three recipient collections come from EmailMessageSchema, so they are typed members
        // rather than named definitions. Like Attachments, they can be loaded with a single item,
        // but the managed API rejects them in a FindItems view. They are the only part of this
        // list that GetEmailPropertyList lacks.
        PropSet.Add(EmailMessageSchema.ToRecipients);
        PropSet.Add(EmailMessageSchema.BccRecipients);
        PropSet.Add(EmailMessageSchema.CcRecipients);

        return PropSet;
    }

    /// <summary>
    /// Builds the calendar list: the shared default definitions, then PidLid named properties for
    /// times, recurrence, attendees, time zones and meeting state, and finally four typed
    /// properties (the attachment collection and flag, the required attendees and the meeting
    /// flag). With Attachments in it, the set is meant for loading single appointments rather than
    /// for FindItems views.
    /// </summary>
    public PropertySet GetAppointmentPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = GetDefaultMapiProperty();
        // The appointment named properties are grouped loosely by name. The recurrence and
        // meeting-object definitions continue further down, starting again at
        // PidLidRecurrencePattern, so a search for one of them should cover both runs.
        PropSet.Add(ExtendedKnownProperties.PidLidAllAttendeesString);
        PropSet.Add(ExtendedKnownProperties.PidLidAllowExternalCheck);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentAuxiliaryFlags);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentColor);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentCounterProposal);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentDuration);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentEndDate);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentEndTime);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentEndWhole);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentLastSequence);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentNotAllowPropose);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentProposalNumber);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentProposedDuration);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentProposedEndWhole);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentProposedStartWhole);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentRecur);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentReplyName);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentReplyTime);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentSequence);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentSequenceTime);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentStartDate);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentStartTime);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentStartWhole);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentStateFlags);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentSubType);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentTimeZoneDefinitionEndDisplay);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentTimeZoneDefinitionRecur);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentTimeZoneDefinitionStartDisplay);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentUnsendableRecipients);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentUpdateTime);
        PropSet.Add(ExtendedKnownProperties.PidLidAutoFillLocation);
        PropSet.Add(ExtendedKnownProperties.PidLidAutoStartWhen);
        PropSet.Add(ExtendedKnownProperties.PidLidAutoStartCheck);
        PropSet.Add(ExtendedKnownProperties.PidLidBusyStatus);
        PropSet.Add(ExtendedKnownProperties.PidLidCcAttendeesString);
        PropSet.Add(ExtendedKnownProperties.PidLidChangeHighlight);
        PropSet.Add(ExtendedKnownProperties.PidLidClipEnd);
        PropSet.Add(ExtendedKnownProperties.PidLidClipStart);
        PropSet.Add(ExtendedKnownProperties.PidLidCollaborateDoc);
        PropSet.Add(ExtendedKnownProperties.PidLidConferencingType);
        PropSet.Add(ExtendedKnownProperties.PidLidDirectory);
        PropSet.Add(ExtendedKnownProperties.PidLidConferencingCheck);
        PropSet.Add(ExtendedKnownProperties.PidLidExceptionReplaceTime);
        PropSet.Add(ExtendedKnownProperties.PidLidFExceptionalAttendees);
        PropSet.Add(ExtendedKnownProperties.PidLidFExceptionalBody);
        PropSet.Add(ExtendedKnownProperties.PidLidFInvited);
        PropSet.Add(ExtendedKnownProperties.PidLidFOthersAppointment);
        PropSet.Add(ExtendedKnownProperties.PidLidForwardInstance);
        PropSet.Add(ExtendedKnownProperties.PidLidLinkedTaskItems);
        PropSet.Add(ExtendedKnownProperties.PidLidLocation);
        PropSet.Add(ExtendedKnownProperties.PidLidMeetingWorkspaceUrl);
        PropSet.Add(ExtendedKnownProperties.PidLidNetShowUrl);
        PropSet.Add(ExtendedKnownProperties.PidLidOnlinePassword);
        PropSet.Add(ExtendedKnownProperties.PidLidOrganizerAlias);
        PropSet.Add(ExtendedKnownProperties.PidLidOwnerName);
        PropSet.Add(ExtendedKnownProperties.PidLidTimeZoneDescription);
        PropSet.Add(ExtendedKnownProperties.PidLidTimeZoneStruct);
        PropSet.Add(ExtendedKnownProperties.PidLidToAttendeesString);
        PropSet.Add(ExtendedKnownProperties.PidLidResponseStatus);
        PropSet.Add(ExtendedKnownProperties.PidLidSendMeetingAsIcal);
        // This is the second run of calendar named properties: recurrence pattern and type,
        // attendee lists, global object IDs and interval fields, ending with PidLidTimeZone.
        // Together with the first run it makes the appointment additions the largest of the
        // per-type lists.
        PropSet.Add(ExtendedKnownProperties.PidLidRecurrencePattern);
        PropSet.Add(ExtendedKnownProperties.PidLidRecurrenceType);
        PropSet.Add(ExtendedKnownProperties.PidLidRecurring);
        PropSet.Add(ExtendedKnownProperties.PidLidAllAttendeesList);
        PropSet.Add(ExtendedKnownProperties.PidLidAttendeeCriticalChange);
        PropSet.Add(ExtendedKnownProperties.PidLidAppointmentMessageClass);
        PropSet.Add(ExtendedKnownProperties.PidLidCalendarType);
        PropSet.Add(ExtendedKnownProperties.PidLidCleanGlobalObjectId);
        PropSet.Add(ExtendedKnownProperties.PidLidDayInterval);
        PropSet.Add(ExtendedKnownProperties.PidLidDelegateMail);
        PropSet.Add(ExtendedKnownProperties.PidLidEndRecurrenceDate);
        PropSet.Add(ExtendedKnownProperties.PidLidEndRecurrenceTime);
        PropSet.Add(ExtendedKnownProperties.PidLidGlobalObjectId);
        PropSet.Add(ExtendedKnownProperties.PidLidIsException);
        PropSet.Add(ExtendedKnownProperties.PidLidIsRecurring);
        PropSet.Add(ExtendedKnownProperties.PidLidIsSilent);
        PropSet.Add(ExtendedKnownProperties.PidLidMeetingType);
        PropSet.Add(ExtendedKnownProperties.PidLidMonthInterval);
        PropSet.Add(ExtendedKnownProperties.PidLidMonthOfYearMask);
        PropSet.Add(ExtendedKnownProperties.PidLidOldLocation);
        PropSet.Add(ExtendedKnownProperties.PidLidOldRecurrenceType);
        PropSet.Add(ExtendedKnownProperties.PidLidOldWhenEndWhole);
        PropSet.Add(ExtendedKnownProperties.PidLidOldWhenStartWhole);
        PropSet.Add(ExtendedKnownProperties.PidLidOptionalAttendees);
        PropSet.Add(ExtendedKnownProperties.PidLidOwnerCriticalChange);
        PropSet.Add(ExtendedKnownProperties.PidLidRequiredAttendees);
        PropSet.Add(ExtendedKnownProperties.PidLidResourceAttendees);
        PropSet.Add(ExtendedKnownProperties.PidLidSingleInvite);
        PropSet.Add(ExtendedKnownProperties.PidLidStartRecurrenceDate);
        PropSet.Add(ExtendedKnownProperties.PidLidStartRecurrenceTime);
        PropSet.Add(ExtendedKnownProperties.PidLidWeekInterval);
        PropSet.Add(ExtendedKnownProperties.PidLidWhere);
        PropSet.Add(ExtendedKnownProperties.PidLidYearInterval);
        PropSet.Add(ExtendedKnownProperties.PidLidTimeZone);
        // Both PidLidRequiredAttendees above and AppointmentSchema.RequiredAttendees here are
        // requested. An appointment loaded with this set therefore carries its attendees both as
        // the named definition and as the typed collection the managed API exposes on the
        // appointment.
        PropSet.Add(ItemSchema.Attachments);
        PropSet.Add(ItemSchema.HasAttachments);
        PropSet.Add(AppointmentSchema.RequiredAttendees);
        PropSet.Add(AppointmentSchema.IsMeeting);

        return PropSet;
    }

    /// <summary>
    /// Collects attachment tags only: twenty-five definitions on the ID-only base, without the
    /// GetDefaultMapiProperty list that the item lists start from. It is the one public builder
    /// whose name does not begin with Get. PidTagAttachTransportName is the only definition here
    /// that GetDefaultMapiProperty also contains, so the item lists already bring that one tag.
    /// </summary>
    public PropertySet AttachmentTag()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = new PropertySet();
        PropSet.Add(ExtendedKnownProperties.PidTagAttachAdditionalInformation);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachContentBase);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachContentId);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachContentLocation);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachDataBinary);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachEncoding);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachExtension);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachFilename);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachLongFilename);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachLongPathname);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachmentContactPhoto);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachmentFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachmentHidden);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachmentLinkId);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachMethod);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachMimeTag);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachPathname);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachPayloadClass);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachPayloadProviderGuidString);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachRendering);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachSize);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachTag);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachTransportName);

        return PropSet;
    }

    /// <summary>
    /// Builds the contact list. It takes the shared defaults, then contact named properties for
    /// address-book links, the three e-mail and three fax slots, addresses, file-as names and
    /// phonetic names. Then come five members named without a Pid prefix, and last the attachment
    /// collection, the attachment flag and the typed item body.
    /// </summary>
    public PropertySet GetContactPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = GetDefaultMapiProperty();
        PropSet.Add(ExtendedKnownProperties.PidLidAddressBookProviderArrayType);
        PropSet.Add(ExtendedKnownProperties.PidLidAddressBookProviderEmailList);
        PropSet.Add(ExtendedKnownProperties.PidLidAnniversaryEventEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidAutoLog);
        PropSet.Add(ExtendedKnownProperties.PidLidBirthdayEventEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidBusinessCardCardPicture);
        PropSet.Add(ExtendedKnownProperties.PidLidBusinessCardDisplayDefinition);
        PropSet.Add(ExtendedKnownProperties.PidLidContactCharacterSet);
        PropSet.Add(ExtendedKnownProperties.PidLidContactItemData);
        // The four user fields are requested one by one; a fifth slot would need its own Add here
        // and its own member on CExtendedKnownProperties.
        PropSet.Add(ExtendedKnownProperties.PidLidContactUserField1);
        PropSet.Add(ExtendedKnownProperties.PidLidContactUserField2);
        PropSet.Add(ExtendedKnownProperties.PidLidContactUserField3);
        PropSet.Add(ExtendedKnownProperties.PidLidContactUserField4);
        PropSet.Add(ExtendedKnownProperties.PidLidDepartment);
        PropSet.Add(ExtendedKnownProperties.PidLidDistributionListChecksum);
        PropSet.Add(ExtendedKnownProperties.PidLidDistributionListMembers);
        PropSet.Add(ExtendedKnownProperties.PidLidDistributionListName);
        PropSet.Add(ExtendedKnownProperties.PidLidDistributionListOneOffMembers);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail1AddressType);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail1DisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail1EmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail1EmailType);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail1OriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail1OriginalEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail2AddressType);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail2DisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail2EmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail2EntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail2OriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail2OriginalEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail3AddressType);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail3DisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail3EmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail3EntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail3OriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidEmail3OriginalEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidEmailList);
        PropSet.Add(ExtendedKnownProperties.PidLidFax1AddressType);
        PropSet.Add(ExtendedKnownProperties.PidLidFax1EmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidFax1OriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidFax1OriginalEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidFax2AddressType);
        PropSet.Add(ExtendedKnownProperties.PidLidFax2EmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidFax2OriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidFax2OriginalEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidFax3AddressType);
        PropSet.Add(ExtendedKnownProperties.PidLidFax3EmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidFax3OriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidLidFax3OriginalEntryId);
        PropSet.Add(ExtendedKnownProperties.PidLidFileUnder);
        PropSet.Add(ExtendedKnownProperties.PidLidFileUnderList);
        PropSet.Add(ExtendedKnownProperties.PidLidFreeBusyLocation);
        PropSet.Add(ExtendedKnownProperties.PidLidHasPicture);
        PropSet.Add(ExtendedKnownProperties.PidLidHomeAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidHomeAddressCountryCode);
        PropSet.Add(ExtendedKnownProperties.PidLidHtml);
        PropSet.Add(ExtendedKnownProperties.PidLidInstantMessagingAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidOtherAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidOtherAddressCountryCode);
        PropSet.Add(ExtendedKnownProperties.PidLidPostalAddressId);
        PropSet.Add(ExtendedKnownProperties.PidLidReferredBy);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddress);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressCity);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressCountry);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressCountryCode);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressPostalCode);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressPostOfficeBox);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressState);
        PropSet.Add(ExtendedKnownProperties.PidLidWorkAddressStreet);
        PropSet.Add(ExtendedKnownProperties.PidLidYomiCompanyName);
        PropSet.Add(ExtendedKnownProperties.PidLidYomiFirstName);
        PropSet.Add(ExtendedKnownProperties.PidLidYomiLastName);
        PropSet.Add(ExtendedKnownProperties.AccountName);
        PropSet.Add(ExtendedKnownProperties.ContactV3InSync);
        PropSet.Add(ExtendedKnownProperties.DisplayNamePriority);
        PropSet.Add(ExtendedKnownProperties.DisplayNameLastFirst);
        PropSet.Add(ExtendedKnownProperties.DisplayNameFirstLast);
        PropSet.Add(ExtendedKnownProperties.PidLidYomiLastName);
        // ItemSchema.Body is added as a typed property even though the shared defaults already
        // request PidTagBody. The typed Body is what the managed API exposes through the item's
        // Body member, separate from whatever comes back under the PidTagBody definition.
        PropSet.Add(ItemSchema.Attachments);
        PropSet.Add(ItemSchema.HasAttachments);
        PropSet.Add(ItemSchema.Body);

        return PropSet;       
    }

    /// <summary>
    /// Returns four definitions on the ID-only base: delivery time, message flags, client submit
    /// time and keywords. All four also appear in GetDefaultMapiProperty, so this set reads them
    /// without the several hundred other definitions that list adds, and without MimeContent.
    /// </summary>
    public PropertySet GetEmailExceptMimeContentPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = new PropertySet();

        PropSet.Add(ExtendedKnownProperties.PidTagMessageDeliveryTime);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagClientSubmitTime);
        PropSet.Add(ExtendedKnownProperties.PidNameKeywords);

        return PropSet;
    }

    /// <summary>
    /// Builds the journal list: shared defaults, ten PidLidLog named properties, then the
    /// attachment flag, the attachment collection and the typed body. No other list here requests
    /// the ten log definitions, with one exception: GetTaskPropertyList also asks for
    /// PidLidLogType.
    /// </summary>
    public PropertySet GetJournalPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = GetDefaultMapiProperty();
        PropSet.Add(ExtendedKnownProperties.PidLidLogType);
        PropSet.Add(ExtendedKnownProperties.PidLidLogStart);
        PropSet.Add(ExtendedKnownProperties.PidLidLogDuration);
        PropSet.Add(ExtendedKnownProperties.PidLidLogEnd);
        PropSet.Add(ExtendedKnownProperties.PidLidLogDocumentRouted);
        PropSet.Add(ExtendedKnownProperties.PidLidLogDocumentPosted);
        PropSet.Add(ExtendedKnownProperties.PidLidLogTypeDesc);
        PropSet.Add(ExtendedKnownProperties.PidLidLogFlags);
        PropSet.Add(ExtendedKnownProperties.PidLidLogDocumentPrinted);
        PropSet.Add(ExtendedKnownProperties.PidLidLogDocumentSaved);
        PropSet.Add(ItemSchema.HasAttachments);
        PropSet.Add(ItemSchema.Attachments);
        PropSet.Add(ItemSchema.Body);

        return PropSet;
    }

    /// <summary>
    /// Builds the note list: shared defaults, then five note-specific named properties for color,
    /// height, width and the NoteX and NoteY members, then the attachment collection, the
    /// attachment flag and the typed body. It is the smallest of the per-type additions.
    /// </summary>
    public PropertySet GetNotesPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = GetDefaultMapiProperty();
        PropSet.Add(ExtendedKnownProperties.PidLidNoteColor);
        PropSet.Add(ExtendedKnownProperties.PidLidNoteHeight);
        PropSet.Add(ExtendedKnownProperties.PidLidNoteWidth);
        PropSet.Add(ExtendedKnownProperties.PidLidNoteX);
        PropSet.Add(ExtendedKnownProperties.PidLidNoteY);
        PropSet.Add(ItemSchema.Attachments);
        PropSet.Add(ItemSchema.HasAttachments);
        PropSet.Add(ItemSchema.Body);

        return PropSet;
    }

    /// <summary>
    /// Builds the same mail list as GetEmailPropertyWithoutAttachList, minus its To, Bcc and Cc
    /// recipient collections. Every entry here comes either from the shared defaults or from the
    /// internet-header named run, and no typed collection such as Attachments is requested.
    /// </summary>
    public PropertySet GetEmailPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = GetDefaultMapiProperty();
        PropSet.Add(ExtendedKnownProperties.PidNameImportance);
        PropSet.Add(ExtendedKnownProperties.PidNameInReplyTo);
        PropSet.Add(ExtendedKnownProperties.PidNameInternetComment);
        PropSet.Add(ExtendedKnownProperties.PidNameInternetKeywords);
        PropSet.Add(ExtendedKnownProperties.PidNameInternetSubject);
        PropSet.Add(ExtendedKnownProperties.PidNameLines);
        PropSet.Add(ExtendedKnownProperties.PidNameMessageId);
        PropSet.Add(ExtendedKnownProperties.PidNameDistribution);
        PropSet.Add(ExtendedKnownProperties.PidNameCc);
        PropSet.Add(ExtendedKnownProperties.PidNameBcc);
        PropSet.Add(ExtendedKnownProperties.PidNameApproved);
        PropSet.Add(ExtendedKnownProperties.PidNameAcceptLanguage);
        PropSet.Add(ExtendedKnownProperties.PidNameMimeVersion);
        PropSet.Add(ExtendedKnownProperties.PidNameExpires);
        PropSet.Add(ExtendedKnownProperties.PidNameCrossReference);
        PropSet.Add(ExtendedKnownProperties.PidNameContentBase);
        PropSet.Add(ExtendedKnownProperties.PidNameContentClass);
        PropSet.Add(ExtendedKnownProperties.PidNameContentDisposition);
        PropSet.Add(ExtendedKnownProperties.PidNameContentID);
        PropSet.Add(ExtendedKnownProperties.PidNameContentLanguage);
        PropSet.Add(ExtendedKnownProperties.PidNameContentLocation);
        PropSet.Add(ExtendedKnownProperties.PidNameContentTransferEncoding);
        PropSet.Add(ExtendedKnownProperties.PidNameContentType);
        PropSet.Add(ExtendedKnownProperties.PidNameControl);
        PropSet.Add(ExtendedKnownProperties.PidNameDisposition);
        PropSet.Add(ExtendedKnownProperties.PidNameDispositionNotificationOptions);
        PropSet.Add(ExtendedKnownProperties.PidNameDispositionNotificationTo);
        PropSet.Add(ExtendedKnownProperties.PidNameExpiryDate);
        PropSet.Add(ExtendedKnownProperties.PidNameFollowupTo);
        PropSet.Add(ExtendedKnownProperties.PidNameFrom);
        PropSet.Add(ExtendedKnownProperties.PidNameNntpPostingUser);
        PropSet.Add(ExtendedKnownProperties.PidNameNewsgroups);
        PropSet.Add(ExtendedKnownProperties.PidNameNntpPostingHost);
        PropSet.Add(ExtendedKnownProperties.PidNameOrganization);
        PropSet.Add(ExtendedKnownProperties.PidNameOriginalRecipient);
        PropSet.Add(ExtendedKnownProperties.PidNamePath);
        PropSet.Add(ExtendedKnownProperties.PidNamePostingVersion);
        PropSet.Add(ExtendedKnownProperties.PidNamePriority);
        PropSet.Add(ExtendedKnownProperties.PidNameReceived);
        PropSet.Add(ExtendedKnownProperties.PidNameReferences);
        PropSet.Add(ExtendedKnownProperties.PidNameRelayVersion);
        PropSet.Add(ExtendedKnownProperties.PidNameReplyBy);
        PropSet.Add(ExtendedKnownProperties.PidNameReplyTo);
        PropSet.Add(ExtendedKnownProperties.PidNameReturnPath);
        PropSet.Add(ExtendedKnownProperties.PidNameReturnReceiptTo);
        PropSet.Add(ExtendedKnownProperties.PidNameSender);
        PropSet.Add(ExtendedKnownProperties.PidNameSensitivity);
        PropSet.Add(ExtendedKnownProperties.PidNameSummary);
        PropSet.Add(ExtendedKnownProperties.PidNameThreadIndex);
        PropSet.Add(ExtendedKnownProperties.PidNameThreadTopic);
        PropSet.Add(ExtendedKnownProperties.PidNameTo);
        PropSet.Add(ExtendedKnownProperties.PidNameXMailer);
        PropSet.Add(ExtendedKnownProperties.PidNameXMessageCompleted);
        PropSet.Add(ExtendedKnownProperties.PidNameXMessageFlag);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingBrowseUrl);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingCapabilities);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingConfigUrl);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingExendedCaps);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingFlavor);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingInstanceGuid);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingLocalType);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingProviderGuid);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingProviderName);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingProviderUrl);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteName);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemotePath);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteStoreUid);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteType);
        PropSet.Add(ExtendedKnownProperties.PidNameXSharingRemoteUid);
        PropSet.Add(ExtendedKnownProperties.PidNameXUnsent);
        PropSet.Add(ExtendedKnownProperties.PidNameXCallId);

        return PropSet;
    }

    /// <summary>
    /// Builds the task list: shared defaults, thirty-four task named properties, then the
    /// attachment collection, the attachment flag and the typed body. The local is named
    /// TaskExtendedKnownProperties, but it is the same CExtendedKnownProperties type every other
    /// list uses. PidLidLogType opens the task additions and is also part of the journal list.
    /// </summary>
    public PropertySet GetTaskPropertyList()
    {
        PropertySet PropSet;
        CExtendedKnownProperties TaskExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = GetDefaultMapiProperty();
        PropSet.Add(TaskExtendedKnownProperties.PidLidLogType);
        PropSet.Add(TaskExtendedKnownProperties.PidLidPercentComplete);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskAcceptanceState);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskAccepted);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskActualEffort);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskAssigner);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskAssigners);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskComplete);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskDateCompleted);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskDeadOccurrence);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskDueDate);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskEstimatedEffort);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskFCreator);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskFFixOffline);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskFRecurring);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskHistory);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskLastDelegate);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskLastUpdate);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskLastUser);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskMultipleRecipients);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskNoCompute);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskOrdinal);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskOwner);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskOwnership);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskRecurrence);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskResetReminder);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskRole);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskStartDate);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskState);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskStatus);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskStatusOnComplete);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskUpdates);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTaskVersion);
        PropSet.Add(TaskExtendedKnownProperties.PidLidTeamTask);
        PropSet.Add(ItemSchema.Attachments);
        PropSet.Add(ItemSchema.HasAttachments);
        PropSet.Add(ItemSchema.Body);

        return PropSet;
    }

    /// <summary>
    /// Returns a paged item view carrying the seven summary properties. The same definitions are
    /// rebuilt here rather than taken from GetItemInfoPropertySet, so the two must be edited
    /// together to stay alike.
    /// </summary>
    public ItemView GetItemView(int iPageSize)
    {
        PropertySet ItemPropList;
        ItemView ReturnItemView;
        
        // None of the seven definitions needs a single-item load. That is what lets this list go
        // into a FindItems view, unlike the MIME, attachment and recipient sets.
        ItemPropList = new PropertySet();
        ItemPropList.Add(ItemSchema.Subject);
        ItemPropList.Add(ItemSchema.Id);
        ItemPropList.Add(ItemSchema.DateTimeCreated);
        ItemPropList.Add(ItemSchema.LastModifiedTime);
        ItemPropList.Add(ItemSchema.ItemClass);
        ItemPropList.Add(ItemSchema.Size);
        ItemPropList.Add(new ExtendedPropertyDefinition(0x1035, MapiPropertyType.String));
        // Offset 0 counts from the beginning of the result set. With iPageSize 50, the first
        // request returns up to 50 items, positions 0 to 49; a caller paging further sets Offset
        // to 50, then 100, and so on. The library rejects a page size of zero or less with an
        // ArgumentException.
        ReturnItemView = new ItemView(iPageSize, 0);
        // Assigning the property set decides what each found item carries. Without this
        // assignment, the library's default for the view would apply instead of the seven
        // definitions.
        ReturnItemView.PropertySet = ItemPropList;

        return ReturnItemView;
    }

    /// <summary>
    /// Returns a paged folder view whose property set depends on the version flag. With the flag
    /// true it holds Id, DisplayName, WellKnownFolderName, FolderClass, TotalCount and the boolean
    /// tag 0x10F4, six definitions; with it false it holds the same without WellKnownFolderName,
    /// five definitions.
    /// </summary>
    public FolderView GetFolderView(int iPageSize)
    {
        PropertySet FolderPropList;
        FolderView ReturnFolderView;

        FolderPropList = new PropertySet();
        FolderPropList.Add(FolderSchema.Id);
        FolderPropList.Add(FolderSchema.DisplayName);
        // This is the same version gate as GetFolderNodePropertySet, for the same reason: the
        // managed API refuses a WellKnownFolderName request against a pre-2013 service version.
        if (m_bIsExchange2013OrUpper)
        {
            FolderPropList.Add(FolderSchema.WellKnownFolderName);
        }
        FolderPropList.Add(FolderSchema.FolderClass);
        FolderPropList.Add(FolderSchema.TotalCount);
        // The boolean extended tag 0x10F4 is created inline and appears in no other set or view
        // here. Folders found through GetFolderNodePropertySet, GetFolderNormalView or
        // GetSearchFolderView do not carry it.
        FolderPropList.Add(new ExtendedPropertyDefinition(0x10F4, MapiPropertyType.Boolean));
        // Takes the page size from the caller and uses offset 0, so the first call returns up to
        // iPageSize folders from the start. The library rejects page sizes below one.
        ReturnFolderView = new FolderView(iPageSize, 0);
        ReturnFolderView.PropertySet = FolderPropList;

        return ReturnFolderView;
    }

    /// <summary>
    /// Returns a bare folder view with the caller's page size and offset 0. No PropertySet is
    /// assigned, so the library's default properties for the view apply, and neither the version
    /// flag nor the extended tag has any effect.
    /// </summary>
    public FolderView GetFolderNormalView(int iPageSize)
    {
        return new FolderView(iPageSize, 0);
    }

    /// <summary>
    /// Uses a fixed page size of 1 at offset 0, so a FindFolders call with this view returns at
    /// most one folder, the first match; the result's MoreAvailable shows whether others exist. No
    /// PropertySet is assigned, so default properties apply here too.
    /// </summary>
    public FolderView GetSearchFolderView()
    {
        return new FolderView(1, 0);
    }

    /// <summary>
    /// Builds the shared base for all seven per-type lists. Anything added or removed here changes
    /// what every mail, appointment, contact, journal, note and task load requests. A new set is
    /// created on each call, so additions a caller makes to its result never reach another list.
    /// </summary>
    private PropertySet GetDefaultMapiProperty()
    {
        PropertySet PropSet;
        CExtendedKnownProperties ExtendedKnownProperties = new CExtendedKnownProperties();

        PropSet = new PropertySet();
        // The list opens with the three code-page definitions and a run of PidLid named
        // properties, before the long PidTag run that makes up most of it.
        PropSet.Add(ExtendedKnownProperties.PidTagCodePageId);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetCodepage);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageCodepage);
        PropSet.Add(ExtendedKnownProperties.PidNameKeywords);
        PropSet.Add(ExtendedKnownProperties.PidLidReminderDelta);
        PropSet.Add(ExtendedKnownProperties.PidLidReminderTime);
        PropSet.Add(ExtendedKnownProperties.PidLidReminderSet);
        PropSet.Add(ExtendedKnownProperties.PidLidPrivate);
        PropSet.Add(ExtendedKnownProperties.PidLidAgingDontAgeMe);
        PropSet.Add(ExtendedKnownProperties.PidLidSideEffects);
        PropSet.Add(ExtendedKnownProperties.PidLidSmartNoAttach);
        PropSet.Add(ExtendedKnownProperties.PidLidCommonStart);
        PropSet.Add(ExtendedKnownProperties.PidLidCommonEnd);
        PropSet.Add(ExtendedKnownProperties.PidLidTaskMode);
        PropSet.Add(ExtendedKnownProperties.PidLidReminderSignalTime);
        PropSet.Add(ExtendedKnownProperties.PidLidInternetAccountStamp);
        PropSet.Add(ExtendedKnownProperties.PidLidInternetAccountName);
        PropSet.Add(ExtendedKnownProperties.PidLidValidFlagStringProof);
        PropSet.Add(ExtendedKnownProperties.CA_x85d7);
        PropSet.Add(ExtendedKnownProperties.CA_x85eb);
        // From here the PidTag definitions run mostly in alphabetical order by member name, so a
        // new tag can be placed by its name and checked against its neighbours.
        PropSet.Add(ExtendedKnownProperties.PidTag7BitDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagAccess);
        PropSet.Add(ExtendedKnownProperties.PidTagAccessLevel);
        PropSet.Add(ExtendedKnownProperties.PidTagAccount);
        PropSet.Add(ExtendedKnownProperties.PidTagAddressBookDisplayNamePrintable);
        PropSet.Add(ExtendedKnownProperties.PidTagAddressBookMessageId);
        PropSet.Add(ExtendedKnownProperties.PidTagAddressBookRoomCapacity);
        PropSet.Add(ExtendedKnownProperties.PidTagAddressBookRoomDescription);
        PropSet.Add(ExtendedKnownProperties.PidTagAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagAlternateRecipientAllowed);
        PropSet.Add(ExtendedKnownProperties.PidTagAnr);
        PropSet.Add(ExtendedKnownProperties.PidTagAssistant);
        PropSet.Add(ExtendedKnownProperties.PidTagAssistantTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagAssociated);
        PropSet.Add(ExtendedKnownProperties.PidTagAttachTransportName);
        PropSet.Add(ExtendedKnownProperties.PidTagAttributeHidden);
        PropSet.Add(ExtendedKnownProperties.PidTagAttributeReadOnly);
        PropSet.Add(ExtendedKnownProperties.PidTagAttributeSystem);
        PropSet.Add(ExtendedKnownProperties.PidTagAutoForwarded);
        PropSet.Add(ExtendedKnownProperties.PidTagAutoResponseSuppress);
        PropSet.Add(ExtendedKnownProperties.PidTagBirthday);
        PropSet.Add(ExtendedKnownProperties.PidTagBlockStatus);
        PropSet.Add(ExtendedKnownProperties.PidTagBody);
        PropSet.Add(ExtendedKnownProperties.PidTagBodyContentId);
        PropSet.Add(ExtendedKnownProperties.PidTagBodyContentLocation);
        PropSet.Add(ExtendedKnownProperties.PidTagBusinessTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagBusinessFaxNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagBusinessHomePage);
        PropSet.Add(ExtendedKnownProperties.PidTagBusinessTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagCallbackTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagCallId);
        PropSet.Add(ExtendedKnownProperties.PidTagCarTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagCdoRecurrenceid);
        PropSet.Add(ExtendedKnownProperties.PidTagChangeKey);
        PropSet.Add(ExtendedKnownProperties.PidTagChangeNotificationGuid);
        PropSet.Add(ExtendedKnownProperties.PidTagChangeNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagChildrensNames);
        PropSet.Add(ExtendedKnownProperties.PidTagClientActions);
        PropSet.Add(ExtendedKnownProperties.PidTagClientSubmitTime);
        PropSet.Add(ExtendedKnownProperties.PidTagCnsetRead);
        PropSet.Add(ExtendedKnownProperties.PidTagCnsetSeen);
        PropSet.Add(ExtendedKnownProperties.PidTagCnsetSeenFAI);
        PropSet.Add(ExtendedKnownProperties.PidTagComment);
        PropSet.Add(ExtendedKnownProperties.PidTagCompanyMainTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagCompanyName);
        PropSet.Add(ExtendedKnownProperties.PidTagComputerNetworkName);
        PropSet.Add(ExtendedKnownProperties.PidTagConflictItems);
        PropSet.Add(ExtendedKnownProperties.PidTagContainerClass);
        PropSet.Add(ExtendedKnownProperties.PidTagContainerFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagContentCount);
        PropSet.Add(ExtendedKnownProperties.PidTagContentFilterSpamConfidenceLevel);
        PropSet.Add(ExtendedKnownProperties.PidTagContentUnreadCount);
        PropSet.Add(ExtendedKnownProperties.PidTagConversationIndex);
        PropSet.Add(ExtendedKnownProperties.PidTagConversationIndexTracking);
        PropSet.Add(ExtendedKnownProperties.PidTagConversationTopic);
        PropSet.Add(ExtendedKnownProperties.PidTagCountry);
        PropSet.Add(ExtendedKnownProperties.PidTagCreationTime);
        PropSet.Add(ExtendedKnownProperties.PidTagCreatorName);
        // PR_CREATOR_SID keeps its own naming style but sits between the creator tags inside the
        // alphabetical run.
        PropSet.Add(ExtendedKnownProperties.PR_CREATOR_SID);
        PropSet.Add(ExtendedKnownProperties.PidTagCreatorSimpleDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagCustomerId);
        PropSet.Add(ExtendedKnownProperties.PidTagDamBackPatched);
        PropSet.Add(ExtendedKnownProperties.PidTagDefaultPostMessageClass);
        PropSet.Add(ExtendedKnownProperties.PidTagDeferredDeliveryTime);
        PropSet.Add(ExtendedKnownProperties.PidTagDeferredSendNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagDeferredSendTime);
        PropSet.Add(ExtendedKnownProperties.PidTagDeferredSendUnits);
        PropSet.Add(ExtendedKnownProperties.PidTagDelegatedByRule);
        PropSet.Add(ExtendedKnownProperties.PidTagDelegateFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagDelegation);
        PropSet.Add(ExtendedKnownProperties.PidTagDeleteAfterSubmit);
        PropSet.Add(ExtendedKnownProperties.PidTagDeletedOn);        
        PropSet.Add(ExtendedKnownProperties.PidTagDepartmentName);
        PropSet.Add(ExtendedKnownProperties.PidTagDepth);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayBcc);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayCc);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayNamePrefix);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayTo);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayType);
        PropSet.Add(ExtendedKnownProperties.PidTagDisplayTypeEx);
        PropSet.Add(ExtendedKnownProperties.PidTagEcWarning);
        PropSet.Add(ExtendedKnownProperties.PidTagEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagEndDate);
        PropSet.Add(ExtendedKnownProperties.PidTagExceptionEndTime);
        PropSet.Add(ExtendedKnownProperties.PidTagExceptionReplaceTime);
        PropSet.Add(ExtendedKnownProperties.PidTagExceptionStartTime);
        PropSet.Add(ExtendedKnownProperties.PidTagExchangeNTSecurityDescriptor);
        PropSet.Add(ExtendedKnownProperties.PidTagExpiryNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagExpiryTime);
        PropSet.Add(ExtendedKnownProperties.PidTagExpiryUnits);
        PropSet.Add(ExtendedKnownProperties.PidTagExtendedFolderFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagExtendedRuleMessageActions);
        PropSet.Add(ExtendedKnownProperties.PidTagExtendedRuleMessageCondition);
        PropSet.Add(ExtendedKnownProperties.PidTagExtendedRuleSizeLimit);
        PropSet.Add(ExtendedKnownProperties.PidTagFaxNumberOfPages);
        PropSet.Add(ExtendedKnownProperties.PidTagFlagCompleteTime);
        PropSet.Add(ExtendedKnownProperties.PidTagFlagStatus);
        PropSet.Add(ExtendedKnownProperties.PidTagFlatUrlName);
        PropSet.Add(ExtendedKnownProperties.PidTagFollowupIcon);
        PropSet.Add(ExtendedKnownProperties.PidTagFreeBusyCountMonths);
        PropSet.Add(ExtendedKnownProperties.PidTagFreeBusyMessageEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagFreeBusyPublishEnd);
        PropSet.Add(ExtendedKnownProperties.PidTagFreeBusyPublishStart);
        PropSet.Add(ExtendedKnownProperties.PidTagFreeBusyRangeTimestamp);
        PropSet.Add(ExtendedKnownProperties.PidTagFtpSite);
        PropSet.Add(ExtendedKnownProperties.PidTagFXDelProp);
        PropSet.Add(ExtendedKnownProperties.PidTagGatewayNeedsToRefresh);
        PropSet.Add(ExtendedKnownProperties.PidTagGender);
        PropSet.Add(ExtendedKnownProperties.PidTagGeneration);
        PropSet.Add(ExtendedKnownProperties.PidTagGivenName);
        PropSet.Add(ExtendedKnownProperties.PidTagGovernmentIdNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagHasAttachments);
        PropSet.Add(ExtendedKnownProperties.PidTagHasDeferredActionMessages);
        PropSet.Add(ExtendedKnownProperties.PidTagHasNamedProperties);
        PropSet.Add(ExtendedKnownProperties.PidTagHasRules);
        PropSet.Add(ExtendedKnownProperties.PidTagHierarchyChangeNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagHobbies);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeAddressCity);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeAddressCountry);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeAddressPostalCode);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeAddressPostOfficeBox);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeAddressStateOrProvince);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeAddressStreet);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeFaxNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagHomeTelephoneNumber);
        // PidTagRtfCompressed, PidTagHtml and PidTagNativeBody sit together out of alphabetical
        // order. With PidTagBody added earlier, every per-type list asks for all four of these
        // tags on each item it loads.
        PropSet.Add(ExtendedKnownProperties.PidTagRtfCompressed);
        PropSet.Add(ExtendedKnownProperties.PidTagHtml);
        PropSet.Add(ExtendedKnownProperties.PidTagNativeBody);
        PropSet.Add(ExtendedKnownProperties.PidTagICalendarEndTime);
        PropSet.Add(ExtendedKnownProperties.PidTagICalendarReminderNextTime);
        PropSet.Add(ExtendedKnownProperties.PidTagICalendarStartTime);
        PropSet.Add(ExtendedKnownProperties.PidTagIconIndex);
        PropSet.Add(ExtendedKnownProperties.PidTagIdsetDeleted);
        PropSet.Add(ExtendedKnownProperties.PidTagIdsetExpired);
        PropSet.Add(ExtendedKnownProperties.PidTagIdsetGiven);
        PropSet.Add(ExtendedKnownProperties.PidTagIdsetRead);
        PropSet.Add(ExtendedKnownProperties.PidTagIdsetSoftDeleted);
        PropSet.Add(ExtendedKnownProperties.PidTagIdsetUnread);
        PropSet.Add(ExtendedKnownProperties.PidTagImapCachedMsgsize);
        PropSet.Add(ExtendedKnownProperties.PidTagImportance);
        PropSet.Add(ExtendedKnownProperties.PidTagInConflict);
        PropSet.Add(ExtendedKnownProperties.PidTagIncrementalSyncMessagePartial);
        PropSet.Add(ExtendedKnownProperties.PidTagIncrSyncGroupId);
        PropSet.Add(ExtendedKnownProperties.PidTagInitialDetailsPane);
        PropSet.Add(ExtendedKnownProperties.PidTagInitials);
        PropSet.Add(ExtendedKnownProperties.PidTagInReplyToId);
        PropSet.Add(ExtendedKnownProperties.PidTagInstanceKey);
        PropSet.Add(ExtendedKnownProperties.PidTagInstanceNum);
        PropSet.Add(ExtendedKnownProperties.PidTagInstID);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetArticleNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetLines);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetMailOverrideFormat);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetMessageId);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetReferences);
        PropSet.Add(ExtendedKnownProperties.PidTagInternetReturnPath);
        PropSet.Add(ExtendedKnownProperties.PidTagIsdnNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagItemTemporaryflags);
        PropSet.Add(ExtendedKnownProperties.PidTagJunkAddRecipientsToSafeSendersList);
        PropSet.Add(ExtendedKnownProperties.PidTagJunkIncludeContacts);
        PropSet.Add(ExtendedKnownProperties.PidTagJunkPermanentlyDelete);
        PropSet.Add(ExtendedKnownProperties.PidTagJunkPhishingEnableLinks);
        PropSet.Add(ExtendedKnownProperties.PidTagJunkThreshold);
        PropSet.Add(ExtendedKnownProperties.PidTagKeyword);
        PropSet.Add(ExtendedKnownProperties.PidTagLanguage);
        PropSet.Add(ExtendedKnownProperties.PidTagLastModificationTime);
        PropSet.Add(ExtendedKnownProperties.PidTagLastModifierName);
        PropSet.Add(ExtendedKnownProperties.PidTagLastModifierSimpleDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagLastVerbExecuted);
        PropSet.Add(ExtendedKnownProperties.PidTagLastVerbExecutionTime);
        PropSet.Add(ExtendedKnownProperties.PidTagListHelp);
        PropSet.Add(ExtendedKnownProperties.PidTagListSubscribe);
        PropSet.Add(ExtendedKnownProperties.PidTagListUnsubscribe);
        PropSet.Add(ExtendedKnownProperties.PidTagLocalCommitTime);
        PropSet.Add(ExtendedKnownProperties.PidTagLocaleId);
        PropSet.Add(ExtendedKnownProperties.PidTagLocality);
        PropSet.Add(ExtendedKnownProperties.PidTagLocation);
        PropSet.Add(ExtendedKnownProperties.PidTagMailboxOwnerName);
        PropSet.Add(ExtendedKnownProperties.PidTagManagerName);
        PropSet.Add(ExtendedKnownProperties.PidTagMappingSignature);
        PropSet.Add(ExtendedKnownProperties.PidTagMemberName);
        PropSet.Add(ExtendedKnownProperties.PidTagMemberRights);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageCcMe);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageClass);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageDeliveryTime);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageEditorFormat);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageHandlingSystemCommonName);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageLocaleId);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageRecipientMe);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageStatus);
        PropSet.Add(ExtendedKnownProperties.PidTagNonReceiptNotificationRequested);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageSubmissionId);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageToMe);
        PropSet.Add(ExtendedKnownProperties.PidTagMiddleName);
        PropSet.Add(ExtendedKnownProperties.PidTagMobileTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagMsgFolderTemplateRes13);
        PropSet.Add(ExtendedKnownProperties.PidTagNewFXFolder);
        PropSet.Add(ExtendedKnownProperties.PidTagNextSendAcct);
        PropSet.Add(ExtendedKnownProperties.PidTagNickname);
        PropSet.Add(ExtendedKnownProperties.PidTagNormalizedSubject);
        PropSet.Add(ExtendedKnownProperties.PidTagObjectType);
        PropSet.Add(ExtendedKnownProperties.PidTagOfficeLocation);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookCompressedSize);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookContainerGuid);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookDistinguishedName);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookFileSize);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookFileType);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookLanguageId);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookMessageClass);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookName);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookSequence);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookShaHash);
        PropSet.Add(ExtendedKnownProperties.PidTagOfflineAddressBookTruncatedProperties);
        PropSet.Add(ExtendedKnownProperties.PidTagOrdinalMost);
        PropSet.Add(ExtendedKnownProperties.PidTagOrganizationalIdNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalAuthorName);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalDeliveryTime);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalDisplayBcc);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalDisplayCc);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalDisplayTo);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalMessageClass);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSenderAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSenderEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSenderName);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSensitivity);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSentRepresentingAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSentRepresentingEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSentRepresentingName);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSubject);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginalSubmitTime);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginatorDeliveryReportRequested);
        PropSet.Add(ExtendedKnownProperties.PidTagOriginatorNonDeliveryReportRequested);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherAddressCity);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherAddressCountry);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherAddressPostalCode);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherAddressPostOfficeBox);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherAddressStateOrProvince);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherAddressStreet);
        PropSet.Add(ExtendedKnownProperties.PidTagOtherTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagOutOfOfficeState);
        PropSet.Add(ExtendedKnownProperties.PidTagOwnerAppointmentId);
        PropSet.Add(ExtendedKnownProperties.PidTagPagerTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagPersonalHomePage);
        PropSet.Add(ExtendedKnownProperties.PidTagPostalAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagPostalCode);
        PropSet.Add(ExtendedKnownProperties.PidTagPostOfficeBox);
        PropSet.Add(ExtendedKnownProperties.PidTagPredecessorChangeList);
        PropSet.Add(ExtendedKnownProperties.PidTagPrimaryFaxNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagPrimarySendAccount);
        PropSet.Add(ExtendedKnownProperties.PidTagPrimarySmtpAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagPrimaryTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagPriority);
        PropSet.Add(ExtendedKnownProperties.PidTagProcessed);
        PropSet.Add(ExtendedKnownProperties.PidTagProfession);
        PropSet.Add(ExtendedKnownProperties.PidTagProhibitReceiveQuota);
        PropSet.Add(ExtendedKnownProperties.PidTagProhibitSendQuota);
        PropSet.Add(ExtendedKnownProperties.PidTagProviderSubmitTime);
        PropSet.Add(ExtendedKnownProperties.PidTagPublicFolderAdministrativeDescription);
        PropSet.Add(ExtendedKnownProperties.PidTagPublicFolderProxy);
        PropSet.Add(ExtendedKnownProperties.PidTagPurportedSenderDomain);
        PropSet.Add(ExtendedKnownProperties.PidTagRadioTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagRead);
        PropSet.Add(ExtendedKnownProperties.PidTagReadReceiptRequested);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedByAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedByEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedByFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedByName);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedRepresentingAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedRepresentingEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedRepresentingFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedRepresentingName);
        PropSet.Add(ExtendedKnownProperties.PidTagReceivedRepresentingSimpleDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientOrder);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientProposed);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientProposedEndTime);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientProposedStartTime);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientReassignmentProhibited);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientResourceState);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientTrackStatus);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientTrackStatusTime);
        PropSet.Add(ExtendedKnownProperties.PidTagRecipientType);
        PropSet.Add(ExtendedKnownProperties.PidTagRecordKey);
        PropSet.Add(ExtendedKnownProperties.PidTagReferredByName);
        PropSet.Add(ExtendedKnownProperties.PidTagRemoteHeaderLoc);
        PropSet.Add(ExtendedKnownProperties.PidTagRenderingPosition);
        PropSet.Add(ExtendedKnownProperties.PidTagReplyRecipientEntries);
        PropSet.Add(ExtendedKnownProperties.PidTagReplyRecipientNames);
        PropSet.Add(ExtendedKnownProperties.PidTagReplyRequested);
        PropSet.Add(ExtendedKnownProperties.PidTagReplyTemplateId);
        PropSet.Add(ExtendedKnownProperties.PidTagReplyTime);
        PropSet.Add(ExtendedKnownProperties.PidTagReportTag);
        PropSet.Add(ExtendedKnownProperties.PidTagReportText);
        PropSet.Add(ExtendedKnownProperties.PidTagReportTime);
        PropSet.Add(ExtendedKnownProperties.PidTagResolveMethod);
        PropSet.Add(ExtendedKnownProperties.PidTagResponseRequested);
        PropSet.Add(ExtendedKnownProperties.PidTagResponsibility);
        PropSet.Add(ExtendedKnownProperties.PidTagRights);
        PropSet.Add(ExtendedKnownProperties.PidTagRoamingDatatypes);
        PropSet.Add(ExtendedKnownProperties.PidTagRoamingDictionary);
        PropSet.Add(ExtendedKnownProperties.PidTagRoamingXmlStream);
        PropSet.Add(ExtendedKnownProperties.PidTagRowid);
        PropSet.Add(ExtendedKnownProperties.PidTagRowType);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleActionNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleActions);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleActionType);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleCondition);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleError);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleId);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleLevel);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMessageState);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgLevel);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgName);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgProvider);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgProviderData);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgSequence);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgState);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleMsgUserFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleName);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleProvider);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleProviderData);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleSequence);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleState);
        PropSet.Add(ExtendedKnownProperties.PidTagRuleUserFlags);
        // The ScheduleInfo tags form one contiguous block. Like the FreeBusy tags earlier, they
        // are requested for every item type through the shared list, not only for calendar items.
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoAppointmentTombstone);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoAutoAcceptAppointments);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDelegateNames);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDelegateNames);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDelegatorWantsCopy);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDelegatorWantsInfo);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDisallowOverlappingAppts);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDisallowRecurringAppts);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoDontMailDelegates);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoFreeBusy);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoFreeBusyAway);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoFreeBusyBusy);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoFreeBusyMerged);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoFreeBusyTentative);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoMonthsAway);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoMonthsBusy);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoMonthsMerged);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoMonthsTentative);
        PropSet.Add(ExtendedKnownProperties.PidTagScheduleInfoResourceType);
        PropSet.Add(ExtendedKnownProperties.PidTagScriptData);
        PropSet.Add(ExtendedKnownProperties.PidTagSearchKey);
        PropSet.Add(ExtendedKnownProperties.PidTagSecureSubmitFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagSecurityDescriptor);
        PropSet.Add(ExtendedKnownProperties.PidTagSecurityDescriptorAsXml);
        PropSet.Add(ExtendedKnownProperties.PidTagSelectable);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderIdStatus);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderName);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderSimpleDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagSenderSmtpAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagSendInternetEncoding);
        PropSet.Add(ExtendedKnownProperties.PidTagSendRichInfo);
        PropSet.Add(ExtendedKnownProperties.PidTagSensitivity);
        PropSet.Add(ExtendedKnownProperties.PidTagSentMailSvrEID);
        PropSet.Add(ExtendedKnownProperties.PidTagSentRepresentingAddressType);
        PropSet.Add(ExtendedKnownProperties.PidTagSentRepresentingEmailAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagSentRepresentingFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagSentRepresentingName);
        PropSet.Add(ExtendedKnownProperties.PidTagSentRepresentingSmtpAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagSmtpAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagSortLocaleId);
        PropSet.Add(ExtendedKnownProperties.PidTagSpouseName);
        PropSet.Add(ExtendedKnownProperties.PidTagStartDate);
        PropSet.Add(ExtendedKnownProperties.PidTagStateOrProvince);
        PropSet.Add(ExtendedKnownProperties.PidTagStreetAddress);
        PropSet.Add(ExtendedKnownProperties.PidTagSubject);
        PropSet.Add(ExtendedKnownProperties.PidTagSubjectPrefix);
        PropSet.Add(ExtendedKnownProperties.PidTagSubmitFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagSurname);
        PropSet.Add(ExtendedKnownProperties.PidTagSwappedToDoData);
        PropSet.Add(ExtendedKnownProperties.PidTagSwappedToDoStore);
        PropSet.Add(ExtendedKnownProperties.PidTagTelecommunicationsDeviceForDeafTelephoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagTelexNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagTemplateData);
        PropSet.Add(ExtendedKnownProperties.PidTagTemplateid);
        PropSet.Add(ExtendedKnownProperties.PidTagTemporaryDefaultDocument);
        PropSet.Add(ExtendedKnownProperties.PidTagTextAttachmentCharset);
        PropSet.Add(ExtendedKnownProperties.PidTagTitle);
        PropSet.Add(ExtendedKnownProperties.PidTagTnefCorrelationKey);
        PropSet.Add(ExtendedKnownProperties.PidTagToDoItemFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagTransmittableDisplayName);
        PropSet.Add(ExtendedKnownProperties.PidTagTransportMessageHeaders);
        PropSet.Add(ExtendedKnownProperties.PidTagTrustSender);
        PropSet.Add(ExtendedKnownProperties.PidTagTtyTddPhoneNumber);
        PropSet.Add(ExtendedKnownProperties.PidTagUrlCompName);
        PropSet.Add(ExtendedKnownProperties.PidTagUrlCompNameSet);
        PropSet.Add(ExtendedKnownProperties.PidTagUrlName);
        PropSet.Add(ExtendedKnownProperties.PidTagUserCertificate);
        PropSet.Add(ExtendedKnownProperties.PidTagUserX509Certificate);
        PropSet.Add(ExtendedKnownProperties.PidTagViewDescriptorBinary);
        PropSet.Add(ExtendedKnownProperties.PidTagViewDescriptorName);
        PropSet.Add(ExtendedKnownProperties.PidTagViewDescriptorStrings);
        PropSet.Add(ExtendedKnownProperties.PidTagVoiceMessageAttachmentOrder);
        PropSet.Add(ExtendedKnownProperties.PidTagVoiceMessageDuration);
        PropSet.Add(ExtendedKnownProperties.PidTagVoiceMessageSenderName);
        PropSet.Add(ExtendedKnownProperties.PidTagWeddingAnniversary);
        // The retention and archive tags are appended after the alphabetical run rather than
        // placed within it, followed by pTagIMAPId and PidTagMessageEditorFormat.
        PropSet.Add(ExtendedKnownProperties.PidTagPolicyTag);
        PropSet.Add(ExtendedKnownProperties.PidTagRetentionDate);
        PropSet.Add(ExtendedKnownProperties.PidTagRetentionFlags);
        PropSet.Add(ExtendedKnownProperties.PidTagRetentionPeriod);
        PropSet.Add(ExtendedKnownProperties.PidTagArchiveTag);
        PropSet.Add(ExtendedKnownProperties.PidTagArchivePeriod);
        PropSet.Add(ExtendedKnownProperties.PidTagArchiveDate);
        PropSet.Add(ExtendedKnownProperties.pTagIMAPId);
        PropSet.Add(ExtendedKnownProperties.PidTagMessageEditorFormat);

        // No reference to the set is kept here. Each list method that receives it owns it and
        // keeps adding definitions to its own copy.
        return PropSet;
    }
}
