using System;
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
        Assert.Same(pObject, pManager.m_pExchangeEWSPropertyObject);
        Assert.Contains(FolderSchema.WellKnownFolderName, pObject.GetFolderNodePropertySet());
        FolderView pView = pObject.GetFolderView(50);
        Assert.Equal(50, pView.PageSize);
        Assert.Equal(0, pView.Offset);
        Assert.Contains(FolderSchema.WellKnownFolderName, pView.PropertySet);
        Assert.Contains(new ExtendedPropertyDefinition(0x10F4, MapiPropertyType.Boolean), pView.PropertySet);
        Assert.Null(pObject.GetFolderNormalView(10).PropertySet);
        Assert.Equal(1, pObject.GetSearchFolderView().PageSize);

        ItemView pItemView = pObject.GetItemView(100);
        Assert.Equal(100, pItemView.PageSize);
        Assert.Contains(new ExtendedPropertyDefinition(0x1035, MapiPropertyType.StringArray), pItemView.PropertySet);
        Assert.Equal(pItemView.PropertySet, pObject.GetItemInfoPropertySet());
    }

    [Fact]
    public void ItemSetsHoldEachFamilyWithItsSetIdAndType()
    {
        CExchangeEWSPropertyObject pObject = new CExchangeEWSPropertyObject();
        PropertySet pEmail = pObject.GetEmailPropertyList();
        Assert.Equal(BasePropertySet.IdOnly, pEmail.BasePropertySet);
        Assert.Contains(new ExtendedPropertyDefinition(0x3FFD, MapiPropertyType.Integer), pEmail);
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.InternetHeaders, "Subject", MapiPropertyType.String), pEmail);
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.PublicStrings, "Keywords", MapiPropertyType.StringArray), pEmail);
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.Appointment, 0x8238, MapiPropertyType.String), pObject.GetAppointmentPropertyList());
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.Address, 0x8029, MapiPropertyType.Integer), pObject.GetContactPropertyList());
        Assert.Contains(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.Task, 0x8102, MapiPropertyType.Double), pObject.GetTaskPropertyList());
        Assert.Contains(new ExtendedPropertyDefinition(new Guid("0006200A-0000-0000-C000-000000000046"), 0x8700, MapiPropertyType.String), pObject.GetJournalPropertyList());
        Assert.Contains(new ExtendedPropertyDefinition(new Guid("0006200E-0000-0000-C000-000000000046"), 0x8B00, MapiPropertyType.Integer), pObject.GetNotesPropertyList());
        Assert.Contains(ItemSchema.MimeContent, pObject.GetAppointmentSchemaPropertySet());

        // Each call builds a new set, so what one caller adds stays out of the next.
        pEmail.Add(ItemSchema.MimeContent);
        Assert.DoesNotContain(ItemSchema.MimeContent, pObject.GetEmailPropertyList());
        Assert.Equal(pObject.GetEmailPropertyList().Count + 3, pObject.GetEmailPropertyWithoutAttachList().Count);
    }
}
