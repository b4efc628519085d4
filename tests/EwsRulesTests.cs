using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using VelmeRio;
using Xunit;
using MapiPropertyType = Microsoft.Exchange.WebServices.Data.MapiPropertyType;

/// <summary>The EWS manager's rules that need no connection: back-off, filters, mappings, error text.</summary>
[Collection("Module1 globals")]
public class EwsRulesTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own manager. The Module1
    /// globals are still shared, so the constructor and Dispose reset them.
    /// </summary>
    private readonly CDravilixEWSManager m_pManager = new CDravilixEWSManager();

    /// <summary>
    /// Running status 1 lets the back-off waits actually sleep. The delay and the running count
    /// start at zero, so no test sees a wait left over from another one.
    /// </summary>
    public EwsRulesTests()
    {
        Module1.g_dwJobRunningStatus = 1U;
        Module1.g_iBackOffMilliseconds = 0;
        Module1.g_iEWSBusyBackOffMillisecondsRunningCount = 0;
    }

    /// <summary>
    /// Status 0 and a zero delay leave the globals as the constructor expects to find them.
    /// </summary>
    public void Dispose()
    {
        Module1.g_dwJobRunningStatus = 0U;
        Module1.g_iBackOffMilliseconds = 0;
    }

    [Fact]
    public void BackOffFollowsTheMailboxErrorsAndTheSharedDelay()
    {
        // A mailbox move maps to a 30 s back-off. Item-not-found maps to 0, which means no
        // back-off at all.
        Assert.Equal(30000, m_pManager.GetBackOffMilliseconds(new ServiceResponseException(new ServiceResponse(ServiceError.ErrorMailboxMoveInProgress, "moving"))));
        Assert.Equal(0, m_pManager.GetBackOffMilliseconds(new ServiceResponseException(new ServiceResponse(ServiceError.ErrorItemNotFound, "gone"))));

        // Worked numbers: asking for 45000 gives 50000, and asking for 90000 gives 100000. The
        // result is written back through the ref argument.
        Int32 iDelay = 45000;
        m_pManager.UpdateEWSBusyBackOffMilliseconds(ref iDelay);
        Assert.Equal(50000, iDelay);
        iDelay = 90000;
        m_pManager.UpdateEWSBusyBackOffMilliseconds(ref iDelay);
        Assert.Equal(100000, iDelay);
        // A smaller request adopts the shared maximum, which never shrinks here.
        iDelay = 20000;
        m_pManager.UpdateEWSBusyBackOffMilliseconds(ref iDelay);
        Assert.Equal(100000, iDelay);
        // Thirty minutes is capped at twenty, and the cap is also stored in the shared delay.
        iDelay = 30 * 60 * 1000;
        m_pManager.UpdateEWSBusyBackOffMilliseconds(ref iDelay);
        Assert.Equal(20 * 60 * 1000, iDelay);
        Assert.Equal(20 * 60 * 1000, Module1.g_iBackOffMilliseconds);
    }

    [Fact]
    public void BusyWaitSleepsTheDelayThenClearsIt()
    {
        // A zero delay returns false right away.
        Assert.False(m_pManager.EWSBusyBackOffMilliseconds(0));

        Stopwatch pWatch = Stopwatch.StartNew();
        Assert.True(m_pManager.EWSBusyBackOffMilliseconds(2000));
        // The accepted range begins at 2900, above the 2000 requested, so the wait runs longer
        // than its argument. Afterwards the shared delay and the running count are back at zero.
        Assert.InRange(pWatch.ElapsedMilliseconds, 2900, 6000);
        Assert.Equal(0, Module1.g_iBackOffMilliseconds);
        Assert.Equal(0, Module1.g_iEWSBusyBackOffMillisecondsRunningCount);

        pWatch.Restart();
        Assert.True(m_pManager.RetrySleepTime(1000));
        Assert.InRange(pWatch.ElapsedMilliseconds, 900, 3000);

        // Once the job is told to stop, both waits return false and the shared delay stays at
        // zero.
        Module1.g_dwJobRunningStatus = Module1.ENUM_RUNNING_STATUS.STOP_RUNNING;
        Assert.False(m_pManager.EWSBusyBackOffMilliseconds(2000));
        Assert.False(m_pManager.RetrySleepTime(0));
        Assert.Equal(0, Module1.g_iBackOffMilliseconds);
    }

    [Fact]
    public void FiltersSkipTheListedClassesAndIds()
    {
        // A null class is migrated. Only the listed classes, such as IPM.File.Document, are
        // skipped.
        Assert.True(m_pManager.IsItemClassMigrate(null));
        Assert.True(m_pManager.IsItemClassMigrate("IPM.Note"));
        Assert.False(m_pManager.IsItemClassMigrate("IPM.File.Document"));

        // The third argument changes the rule. With 1, ids 0, 0x8005 and anything above 16 bits
        // are rejected. With 0, 0x0037 passes while 0x8001 and the listed tags are rejected.
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0, 1));
        Assert.True(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x8100, 1));
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x8005, 1));
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x10000, 1));
        Assert.True(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x0037, 0));
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x8001, 0));
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x0E03, 0));
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x3007, 0));
        Assert.False(m_pManager.IsItemPropertiesProcess("IPM.Note", 0x0E29, 0));
    }

    [Fact]
    public void TypesAndValuesMapBetweenMapiAndEws()
    {
        Assert.Equal(PropertyDataType.MultipleString, m_pManager.GetMapiPropertyDataType(MapiPropertyType.StringArray));
        // Values with no mapping fall back: Unspecified, ApplicationTime for 9999, None for
        // address index 4 and for 0x8039.
        Assert.Equal(PropertyDataType.Unspecified, m_pManager.GetMapiPropertyDataType(MapiPropertyType.ObjectArray));
        Assert.Equal(MapiPropertyType.String, m_pManager.GetEWSPropertyDataType(30));
        Assert.Equal(MapiPropertyType.StringArray, m_pManager.GetEWSPropertyDataType(4127));
        Assert.Equal(MapiPropertyType.ApplicationTime, m_pManager.GetEWSPropertyDataType(9999));
        Assert.Equal(PhysicalAddressIndex.Business, m_pManager.GetPhysicalAddressIndex(2));
        Assert.Equal(PhysicalAddressIndex.None, m_pManager.GetPhysicalAddressIndex(4));
        Assert.Equal(FileAsMapping.Empty, m_pManager.GetFileAsMappingValue(0));
        Assert.Equal(FileAsMapping.LastFirstMiddleSuffix, m_pManager.GetFileAsMappingValue(0x8038));
        Assert.Equal(FileAsMapping.None, m_pManager.GetFileAsMappingValue(0x8039));
        // Without a connection, the manager reports Exchange2007_SP1.
        Assert.Equal(ExchangeVersion.Exchange2007_SP1, m_pManager.GetServerVersion());
    }

    [Fact]
    public void ErrorTextNamesTheResponseAndItsProperties()
    {
        Assert.Equal("", m_pManager.GetPropertyName(null));
        // Tags print as lower-case hex followed by "0n" and the decimal value: 0x37 is 55, and
        // 0x8B00 is 35584.
        Assert.Equal("[Tag:] 0x37, 0n55", m_pManager.GetPropertyName(new ExtendedPropertyDefinition(0x37, MapiPropertyType.String)));
        Assert.Equal("[Name:] Keywords \n[PropSet:] PublicStrings", m_pManager.GetPropertyName(new ExtendedPropertyDefinition(DefaultExtendedPropertySet.PublicStrings, "Keywords", MapiPropertyType.StringArray)));
        Guid gNote = new Guid("0006200E-0000-0000-C000-000000000046");
        Assert.Equal("[PropId:] 0x8b00, 0n35584 \n[PropSet:] " + gNote, m_pManager.GetPropertyName(new ExtendedPropertyDefinition(gNote, 0x8B00, MapiPropertyType.Integer)));

        Assert.Equal("", m_pManager.AppendServiceResponse(null));
        ServiceResponse pResponse = new ServiceResponse(ServiceError.ErrorItemNotFound, "The item was not found.");
        pResponse.ErrorDetails["Id"] = "AAMk1";
        pResponse.ErrorProperties.Add(new ExtendedPropertyDefinition(0x37, MapiPropertyType.String));
        pResponse.ErrorProperties.Add(ItemSchema.Subject);
        // Replace normalizes Environment.NewLine, so the expected text holds on every platform.
        // Schema properties print their name and .NET type.
        Assert.Equal("ErrorCode: ErrorItemNotFound\r\nErrorDetails:\r\nId: AAMk1\r\nErrorMessage: The item was not found.\r\nErrorProperties:\r\n"
            + "[Tag:] 0x37, 0n55\r\nName: Subject, Type: System.String\r\n", m_pManager.AppendServiceResponse(pResponse).Replace(Environment.NewLine, "\r\n"));
    }

    [Fact]
    public void MultiValueArraysDecodeIntegersStringsAndBinaries()
    {
        // Each integer is 4 little-endian bytes. 1,2,0,0 gives 1 + 2*256 = 513, and four 0xFF
        // bytes give -1.
        Int32[] arrInts = (Int32[])m_pManager.GetMultiValueArray(new MapiProperty(0x80011003, new Byte[] { 1, 2, 0, 0, 0xFF, 0xFF, 0xFF, 0xFF }));
        Assert.Equal(new[] { 513, -1 }, arrInts);

        // Strings and binaries use the layout that Values builds, with strings in UTF-16.
        String[] arrStrings = (String[])m_pManager.GetMultiValueArray(new MapiProperty(0x8002101F, Values(Encoding.Unicode.GetBytes("one"), Encoding.Unicode.GetBytes("two"))));
        Assert.Equal(new[] { "one", "two" }, arrStrings);

        Byte[][] arrBinaries = (Byte[][])m_pManager.GetMultiValueArray(new MapiProperty(0x80031102, Values(new Byte[] { 7 }, new Byte[] { 8, 9 })));
        Assert.Equal(new Byte[] { 8, 9 }, arrBinaries[1]);

        // Type 0x1005 is not decoded, so it yields null, as does a null property.
        Assert.Null(m_pManager.GetMultiValueArray(new MapiProperty(0x80041005, new Byte[8])));
        Assert.Null(m_pManager.GetMultiValueArray(null));
    }

    [Fact]
    public void ReleasingEmptiesTheCachedCollections()
    {
        FindItemsResults<Item> pItems = new FindItemsResults<Item>();
        pItems.Items.Add(new EmailMessage());
        pItems.Items.Add(new Item());
        pItems.HighlightTerms.Add(new HighlightTerm());
        m_pManager.m_pItemCollection = pItems;
        m_pManager.m_pStrItemCollectionError = "page failed";
        // Release empties both lists inside the results before dropping the reference, and clears
        // the error text.
        m_pManager.ReleaseItemCollectionData();
        Assert.Null(m_pManager.m_pItemCollection);
        Assert.Null(m_pManager.m_pStrItemCollectionError);
        Assert.Empty(pItems.Items);
        Assert.Empty(pItems.HighlightTerms);

        FindFoldersResults pFolders = new FindFoldersResults();
        pFolders.Folders.Add(new Folder());
        pFolders.Folders.Add(new Folder());
        m_pManager.ReleaseFolderCollectionData(pFolders);
        Assert.Empty(pFolders.Folders);
        // A null folder collection is accepted.
        m_pManager.ReleaseFolderCollectionData(null);
    }

    /// <summary>
    /// Each value gets a 4-byte length prefix from BitConverter. For example, {7},{8,9} becomes 01
    /// 00 00 00 07 02 00 00 00 08 09.
    /// </summary>
    private static Byte[] Values(params Byte[][] arrValues)
    {
        List<Byte> arrData = new List<Byte>();
        foreach (Byte[] arrValue in arrValues)
        {
            arrData.AddRange(BitConverter.GetBytes(arrValue.Length));
            arrData.AddRange(arrValue);
        }
        return arrData.ToArray();
    }
}
