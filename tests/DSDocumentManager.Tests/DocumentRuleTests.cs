/*
 * Checks the document manager's rules one behaviour at a time: loading and saving files, name
 * lookups with their different case rules, fully qualified trace names, and edits to user
 * settings. Each test builds its manager through the base class, mostly from the merged rti_a.xml
 * and rti_b.xml pair. Any files a test writes go into that test's own temporary folder. The
 * expected strings, indexes and nulls assert what the manager returns for that shipped data.
 */
using System;
using System.IO;
using torneTec.CANMMGUI.DSElements;
using Xunit;

namespace torneTec.CANMMGUI.DSDocumentManager.Tests
{
    /// <summary>
    /// Tests of the rules, branches and error paths the jobs rest on.
    /// </summary>
    public class DocumentRuleTests : DocumentTestBase
    {
        #region Load and Save

        [Fact]
        public void LoadCANMMDocument_ReportsMalformedFile()
        {
            // The XML is cut off after an opening GUID element, so parsing must fail rather than
            // yield a partial document.
            File.WriteAllText(TempPath("broken.xml"), "<torneTec><GUID>");
            DSCANMMDocumentManager oManager = new DSCANMMDocumentManager();

            Assert.False(oManager.LoadCANMMDocument(new string[] { TempPath("broken.xml") }));

            // Besides returning false, the manager is expected to record the failure: error flags
            // set, the exception type, non-empty outer and inner messages, and a source containing
            // "::". The document name stays null because nothing was loaded.
            Assert.True(oManager.IsLastErrorValid);
            Assert.True(oManager.IsErrorOccured);
            Assert.True(oManager.IsXMLFormatError);
            Assert.Equal(typeof(InvalidOperationException), oManager.LastErrorType);
            Assert.NotEqual("", oManager.LastErrorMessage);
            Assert.NotEqual("", oManager.LastInnerErrorMessage);
            Assert.Contains("::", oManager.LastErrorSource);
            Assert.Null(oManager.CANMMDocumentName);
        }

        [Fact]
        public void LoadCANMMDocument_UsesRelativePathOnlyWhenStoredSDFIsMissingAndRelativeExists()
        {
            // The document is created against a copy of the SDF, and the copy is deleted after
            // saving, so on reload the stored path no longer exists.
            string sMovedSDF = TempPath("moved.sdf");
            File.Copy(DataPath("placeholder.sdf"), sMovedSDF);
            DSCANMMDocumentManager oManager = new DSCANMMDocumentManager();
            oManager.CreateDocument(DSCANMMDocumentManager.EDOCUMENTTYPE.ERTIDOCUMENT, new string[] { DataPath("rti_a.xml") }, sMovedSDF);
            // Two files are saved from the same document: one whose relative path exists and one
            // whose relative path does not.
            oManager.SourceFileRelativePath = DataPath("placeholder.sdf");
            oManager.SaveDocument(TempPath("relative.xml"));
            oManager.SourceFileRelativePath = TempPath("nowhere.sdf");
            oManager.SaveDocument(TempPath("nowhere.xml"));
            File.Delete(sMovedSDF);

            DSCANMMDocumentManager oReloaded = new DSCANMMDocumentManager();
            // The stored SDF is missing and the relative SDF is present, so the reload switches to
            // the relative path.
            oReloaded.LoadCANMMDocument(new string[] { TempPath("relative.xml") });
            Assert.Equal(DataPath("placeholder.sdf"), oReloaded.GetSourceSDF());
            // Both paths are missing here, so the manager keeps the stored path even though the
            // file is gone.
            oReloaded.LoadCANMMDocument(new string[] { TempPath("nowhere.xml") });
            Assert.Equal(sMovedSDF, oReloaded.GetSourceSDF());
        }

        [Fact]
        public void SaveDocument_KeepsXmlExtensionInAnyCaseAndNamesWithoutExtension()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // An upper-case ".XML" counts as the extension, so no second ".xml" is appended; a
            // name with no extension is also written as given.
            oManager.SaveDocument(TempPath("upper.XML"));
            Assert.True(File.Exists(TempPath("upper.XML")));
            Assert.False(File.Exists(TempPath("upper.XML.xml")));
            oManager.SaveDocument(TempPath("plain"));
            Assert.True(File.Exists(TempPath("plain")));
        }

        #endregion

        #region Lookups and Trace Names

        [Fact]
        public void Lookups_FollowTheirCaseRules()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSRTIMessage oMessage = null;

            // GetMainBlock finds the block although the database and block names differ in case.
            // GetMainBlockByName, GetRTIMessages and GetController return null for arguments that
            // differ only in case.
            Assert.NotNull(oManager.GetMainBlock("CAN1", "powertrain", "BLOCK1"));
            Assert.Null(oManager.GetMainBlockByName("CAN1", "block1"));
            Assert.Null(oManager.GetRTIMessages("CAN1", "powertrain", "Block1"));
            Assert.Null(oManager.GetController("can1"));
            // Message names are matched without case, but IDs are compared as text: "0x64" is 100
            // in hex, yet it does not match the message stored as "100".
            Assert.True(oManager.GetRTIMessageByName("CAN1", "PowerTrain", "Block1", "ENGINEDATA", ref oMessage));
            Assert.False(oManager.GetRTIMessage("CAN1", "PowerTrain", "Block1", "0x64", ref oMessage));

            // GetDatabase matches the index exactly and the name without case, so asking for index
            // 1 against a database built with index 2 returns null. GetDataBaseForECU does not
            // find "chassis" against "Chassis".
            DSDatabase[] arrDatabases = { oManager.GetExportDataBase("Chassis", 2) };
            Assert.NotNull(oManager.GetDatabase(arrDatabases, 2, "chassis"));
            Assert.Null(oManager.GetDatabase(arrDatabases, 1, "Chassis"));
            Assert.Null(oManager.GetDataBaseForECU(arrDatabases, "chassis"));
        }

        [Fact]
        public void SelectedBlockQueries_NeedTheBlocksVariationIndex()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // Passing "1" as the block argument yields null from each of the three queries.
            Assert.Null(oManager.GetSelectedCANMMBlockGlobalVarList("CAN1", "PowerTrain", "1"));
            Assert.Null(oManager.GetSelectedCANMMBlockTRCInfo("CAN1", "PowerTrain", "1"));
            Assert.Null(oManager.GetSelectedCANMMBlockCRCInfo("CAN1", "PowerTrain", "1"));
        }

        [Fact]
        public void FQTraceNames_FollowMessageDirectionAndCaptureFlag()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // The second message of Block1 is receive-only with capture on, so its RX name uses
            // the Capt segment and its TX name stays null. The first message of Block2 is
            // transmit-only and gets a TX name.
            DSRTIMessage oRXOnly = oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[1];
            Assert.Equal("Model/Capt/BrakeData/TO", oRXOnly.m_RXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            Assert.Null(oRXOnly.m_TXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            DSRTIMessage oTXOnly = oManager.GetRTIMessages("CAN1", "Chassis", "Block2")[0];
            Assert.Equal("Model/TX/WheelSpeed/Wheel/Cnt", oTXOnly.m_TXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
        }

        [Fact]
        public void GetTRCVariable_PicksPrefixByVariableTypeAndCaptureFlag()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // ID 200 has capture on, so it gets the Capt prefix with an empty segment before the
            // variable. ID 100 keeps the ECU placeholders, %ReceiveECU% for RX and %SendECU% for
            // TX. An unknown ID such as 999 gives null.
            Assert.Equal("Model/Capt/BrakeData//TO", oManager.GetTRCVariable("CAN1", "PowerTrain", "Block1", "200", "Timeout", DSCANMMDocumentManager.EVARIABLETYPE.EMessageRX));
            Assert.Equal("Model/RX/EngineData/%ReceiveECU%//TO", oManager.GetTRCVariable("CAN1", "PowerTrain", "Block1", "100", "Timeout", DSCANMMDocumentManager.EVARIABLETYPE.EMessageRX));
            Assert.Equal("Model/TX/EngineData/%SendECU%//Cnt", oManager.GetTRCVariable("CAN1", "PowerTrain", "Block1", "100", "Counter", DSCANMMDocumentManager.EVARIABLETYPE.EMessageTX));
            Assert.Null(oManager.GetTRCVariable("CAN1", "PowerTrain", "Block1", "999", "Timeout", DSCANMMDocumentManager.EVARIABLETYPE.EMessageRX));
        }

        #endregion

        #region Edits and User Settings

        [Fact]
        public void ActiveDatabase_MatchesUserDatabasesByBlockAndLastEntryWins()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // The second call adds a user database and block beside the first, giving two active
            // entries.
            oManager.SetActiveDatabase("CAN1", "PowerTrain", "Block1", true);
            oManager.SetActiveDatabase("CAN1", "UserDB", "UserBlock", true);
            Assert.Equal(2, oManager.GetActiveDatabases().Length);
            // For a controller that has an entry, CheckActiveDatabase returns 1 or 0 depending on
            // the flag given. It returns -1 when the controller has no entry. GetActiveDatabase
            // then reports the entry added last.
            Assert.Equal(1, oManager.CheckActiveDatabase("CAN1", "UserBlock", true));
            Assert.Equal(0, oManager.CheckActiveDatabase("CAN1", "UserBlock", false));
            Assert.Equal(-1, oManager.CheckActiveDatabase("CAN2", "Block1", false));

            string sDBC, sBlock;
            Assert.True(oManager.GetActiveDatabase("CAN1", out sDBC, out sBlock));
            Assert.Equal("UserDB", sDBC);
            Assert.Equal("UserBlock", sBlock);
        }

        [Fact]
        public void UpdateRTIMessage_KeepsReadOnlyMessageAndAppendsUnknownName()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSRTIMessage oReadOnly = oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[1];
            DSRTIMessage oNew = NewRTIMessage("600", "NewMessage");

            // BrakeData (ID 200) is read-only, so the update is refused and the same object stays
            // at index 1.
            Assert.False(oManager.UpdateRTIMessage(NewRTIMessage("200", "BrakeData"), "CAN1", "PowerTrain"));
            Assert.Same(oReadOnly, oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[1]);
            // A name not yet in the database is appended after the two existing messages, at index
            // 2 of Block1.
            Assert.True(oManager.UpdateRTIMessage(oNew, "CAN1", "PowerTrain"));
            Assert.Same(oNew, oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[2]);
        }

        [Fact]
        public void SetGlobalViewDetails_CreatesMissingEntryOnlyWhenOpeningAndKeepsOtherEntries()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSOpenViewSettings oOther = NewView("WheelSpeed");
            string sOpen;
            DSOpenViewSettings[] arrViews = null;

            // An entry for CAN2 is made first to check that edits on CAN1 leave it untouched.
            oManager.SetOpenViewDetails("CAN2", "Block1", "NO", oOther);
            // Closing the global view with "NO" does not create an entry, so the cleanup finds
            // none and returns false. Opening with "YES" does create one.
            oManager.SetGlobalViewDetails("CAN1", "Block1", "NO");
            Assert.False(oManager.CleanupOpenViewDetails("CAN1", "Block1"));
            oManager.SetGlobalViewDetails("CAN1", "Block1", "YES");
            oManager.IsGlobalOpen("CAN1", "Block1", out sOpen);
            Assert.Equal("YES", sOpen);
            Assert.True(oManager.GetOpenViewDetails("CAN2", "Block1", ref sOpen, ref arrViews));
            Assert.Equal(new[] { oOther }, arrViews);
        }

        [Fact]
        public void SetOpenViewDetails_KeepsViewsOfControllersWithTheSameDBCApart()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSOpenViewSettings oFirst = NewView("EngineData");
            DSOpenViewSettings oSecond = NewView("WheelSpeed");
            string sGlobal = null;
            DSOpenViewSettings[] arrViews = null;

            // Both controllers use the same block name, yet each keeps its own list of open views
            // rather than sharing one per DBC.
            oManager.SetOpenViewDetails("CAN1", "Block1", "YES", oFirst);
            oManager.SetOpenViewDetails("CAN2", "Block1", "YES", oSecond);

            Assert.True(oManager.GetOpenViewDetails("CAN2", "Block1", ref sGlobal, ref arrViews));
            Assert.Equal(new[] { oSecond }, arrViews);
            oManager.GetOpenViewDetails("CAN1", "Block1", ref sGlobal, ref arrViews);
            Assert.Equal(new[] { oFirst }, arrViews);
        }

        [Fact]
        public void ComplyWithSDF_ChecksFilterItemsByTypeAndHardwareController()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            // Filter types are matched without case. On the hardware filter, the item whose
            // controller is "can1" is kept and the CAN2 item is dropped.
            DsFilterItemData oHardwareItem = NewFilterItem("Message", "EngineData");
            oHardwareItem.m_sControllerName = "can1";
            DsFilterItemData oOtherController = NewFilterItem("MESSAGE", "EngineData");
            oOtherController.m_sControllerName = "CAN2";
            DSBusMonitorFilterSetting oHardware = NewFilter("RT-CAN HW", "H1", oHardwareItem, oOtherController);
            DsFilterItemData oNode = NewFilterItem("Node", "Engine");
            DsFilterItemData oRange = NewFilterItem("Range", "");
            // On the CAN1 filter the node "Nobody" is removed, while Engine and the Range item
            // stay.
            DSBusMonitorFilterSetting oBlock = NewFilter("CAN1", "F1", oNode, NewFilterItem("NODE", "Nobody"), oRange);
            // The filter for CAN9 names a controller the SDF lacks and is removed as a whole.
            DSBusMonitorFilterSetting oNoController = NewFilter("CAN9", "F2", NewFilterItem("RANGE", ""));
            oManager.SetBusMonitorFilterSettings(new DSBusMonitorFilterSetting[] { oHardware, oBlock, oNoController }, false);

            oManager.ComplyWithSDF(new string[] { DataPath("rti_a.xml") });

            Assert.Equal(new[] { oHardware, oBlock }, oManager.GetBusMonitorFilterSettings());
            Assert.Equal(new[] { oHardwareItem }, oHardware.FilterItemData);
            Assert.Equal(new[] { oNode, oRange }, oBlock.FilterItemData);
            // After the removal, the Range item is second in its filter, and the test expects its
            // priority to read "2".
            Assert.Equal("2", oRange.m_sFilterItemPriority);
        }

        #endregion
    }
}
