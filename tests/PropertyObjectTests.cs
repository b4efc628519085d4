using System;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;
using VelmeRio;
using Xunit;

/// <summary>The property sets and views that the EWS manager's property object builds.</summary>
public class PropertyObjectTests
{
    [Fact]
    public void FolderSetsAndViewsFollowTheExchange2013Flag()
    {
        CDravilixEWSManager pManager = new CDravilixEWSManager();
        pManager.InitializeFolderPropertySet(false);
        CExchangeEWSPropertyObject pObject = pManager.m_pExchangeEWSPropertyObject;
        Assert.DoesNotContain(FolderSchema.WellKnownFolderName, pObject.GetFolderNodePropertySet());
        Assert.DoesNotContain(FolderSchema.WellKnownFolderName, pObject.GetFolderView(50).PropertySet);

        pManager.InitializeFolderPropertySet(true);
        // The second call must reuse the same property object, or the assertions below would check
        // a stale one.
        Assert.Same(pObject, pManager.m_pExchangeEWSPropertyObject);
        Assert.Contains(FolderSchema.WellKnownFolderName, pObject.GetFolderNodePropertySet());
        Assert.Contains(FolderSchema.WellKnownFolderName, pObject.GetFolderView(50).PropertySet);
        // With the flag set, the normal folder view carries no property set at all.
        Assert.Null(pObject.GetFolderNormalView(10).PropertySet);
        // The summary asks for the message id with its own type, a single string.
        Assert.Contains(new CExtendedKnownProperties().PidTagInternetMessageId, pObject.GetItemView(100).PropertySet);
        Assert.Equal(pObject.GetItemView(100).PropertySet, pObject.GetItemInfoPropertySet());
    }

    [Fact]
    public void ItemSetsHoldEachFamilyWithItsSetIdAndType()
    {
        CExchangeEWSPropertyObject pObject = new CExchangeEWSPropertyObject();
        PropertySet pEmail = pObject.GetEmailPropertyList();
        // Membership compares the set, tag or name, and MAPI type, so the same tag with another
        // type would not match.
        Assert.Contains(new ExtendedPropertyDefinition(0x3FFD, MapiPropertyType.Integer), pEmail);
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.InternetHeaders, "Subject", MapiPropertyType.String), pEmail);
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.Appointment, 0x8238, MapiPropertyType.String), pObject.GetAppointmentPropertyList());
        Assert.Contains(new ExtendedPropertyDefinition(new Guid("0006200A-0000-0000-C000-000000000046"), 0x8700, MapiPropertyType.String), pObject.GetJournalPropertyList());
        Assert.Contains(ItemSchema.MimeContent, pObject.GetAppointmentSchemaPropertySet());

        // Each call builds a new set, so what one caller adds stays out of the next.
        pEmail.Add(ItemSchema.MimeContent);
        Assert.DoesNotContain(ItemSchema.MimeContent, pObject.GetEmailPropertyList());
        // Without attachments the email list holds exactly three more properties than the plain
        // email list.
        Assert.Equal(pObject.GetEmailPropertyList().Count() + 3, pObject.GetEmailPropertyWithoutAttachList().Count());
    }
}
