/*
 * xUnit tests that drive DSCANMMDocumentManager the way a caller uses it. Each fact starts from
 * its own LoadRTI call and then exercises one area: creating, saving and reloading documents,
 * navigation by controller, DBC, block, message and signal, and trace-name building. Other facts
 * cover block and message edits, per-user settings such as views, filters, replay and ownership,
 * syncing with RTI files, databases, gateway blocks and monitoring. Test data is read through
 * DataPath and written files go to TempPath. The expected names (CAN1 to CAN3, PowerTrain and
 * Chassis, Block1 and Block2, EngineData with ID 100) come from those data files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using torneTec.CANMMGUI.DSElements;
using Xunit;

namespace torneTec.CANMMGUI.DSDocumentManager.Tests
{
    /// <summary>
    /// One test for each job of DSCANMMDocumentManager, run as a caller uses it.
    /// </summary>
    public class DocumentJobTests : DocumentTestBase
    {
        #region Load and Save

        /// <summary>
        /// Checks that merging the RTI documents yields three controllers and two linked databases.
        /// It also checks that every kind of trace name is resolved from its template.
        /// </summary>
        [Fact]
        public void CreateDocument_MergesDocumentsLinksDatabaseAndBuildsTraceNames()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // Controllers are expected in this exact order after the merge, so a change to the
            // merge order breaks this assertion.
            Assert.Equal(new[] { "CAN1", "CAN2", "CAN3" }, Array.ConvertAll(oManager.GetControllers(), c => c.m_sName));
            Assert.Equal(2, oManager.GetDatabaseCount());
            DSRTICANMMMainBlock[] arrBlocks = oManager.GetCANMMMainBlocks("CAN1");
            Assert.Equal(new[] { "Block1", "Block2" }, Array.ConvertAll(arrBlocks, b => b.m_sName));
            // Each RTI main block also carries a type string, which is CANMM for Block1 here.
            Assert.Equal("CANMM", arrBlocks[0].m_sType);

            // Messages keep the order of the block's message array; EngineData is first and
            // BrakeData second, and each links back to its database message and signals.
            DSRTIMessage oEngine = arrBlocks[0].m_Settings.m_Messages.m_arrMsg[0];
            Assert.Equal("EngineData", oEngine.m_DBMessage.m_sMsgName);
            Assert.Equal("Speed", oEngine.m_Signals.SignalList[0].m_DBSignal.m_sSigName);
            Assert.Equal("BrakeData", arrBlocks[0].m_Settings.m_Messages.m_arrMsg[1].m_DBMessage.m_sMsgName);

            // Global and ECU variables take the controller prefix Model/CAN1/Global. TX names use
            // the sending ECU and RX names the receiving ECU; for example, TX variable Cnt of
            // EngineData sent by Engine becomes Model/TX/EngineData/Engine/Cnt.
            Assert.Equal("Model/CAN1/Global/Enable", arrBlocks[0].m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            Assert.Equal("Model/CAN1/Global/EngineOn", arrBlocks[0].m_Settings.m_ECUSettings.ECUList[0].m_GenericContainer.ECUVarList[0].m_sFQVariableName);
            Assert.Equal("Model/TX/EngineData/Engine/Cnt", oEngine.m_TXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            Assert.Equal("Model/RX/EngineData/Gateway/TO", oEngine.m_RXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            // Raw-data byte maps are resolved too: under m_EditRawDataSettings on the TX side and
            // under m_RawDataTRCSettings on the RX side.
            Assert.Equal("Model/TX/EngineData/Engine/Byte0", oEngine.m_TXSettings.m_EditRawDataSettings.m_RawDataSettings.ByteMap[0].m_sFQVariableName);
            Assert.Equal("Model/RX/EngineData/Gateway/RxByte0", oEngine.m_RXSettings.m_RawDataSettings.m_RawDataTRCSettings.ByteMap[0].m_sFQVariableName);
            // Signal trace names are held in s_FQTracePath rather than m_sFQVariableName, and the
            // RX side goes through m_Container rather than m_GenericContainer.
            DSRTISignalTRCContainer oSignalTRC = oEngine.m_Signals.SignalList[0].m_TRCContainer;
            Assert.Equal("Model/TX/EngineData/Engine/Speed_Val", oSignalTRC.m_SignalTXSettings.m_GenericContainer.GlobalVariableList[0].s_FQTracePath);
            Assert.Equal("Model/RX/EngineData/Gateway/Speed_RxVal", oSignalTRC.m_SignalRXSettings.m_Container.GlobalVariableList[0].s_FQTracePath);

            // The SDF path passed to CreateDocument is kept as given. On save it is written to
            // BMSettings/File, and the file's UTC last-write time, formatted with
            // DateTime.ToString(), goes to ModiDate.
            string sSDF = DataPath("placeholder.sdf");
            Assert.Equal(sSDF, oManager.GetSourceSDF());
            oManager.SaveDocument(TempPath("created.xml"));
            XElement oSettings = XDocument.Load(TempPath("created.xml")).Root.Element("BMSettings");
            Assert.Equal(sSDF, oSettings.Element("File").Value);
            Assert.Equal(File.GetLastWriteTimeUtc(sSDF).ToString(), oSettings.Element("ModiDate").Value);
        }

        /// <summary>
        /// Checks that a saved document loads into a fresh manager with its controllers, source SDF
        /// and resolved trace names intact.
        /// </summary>
        [Fact]
        public void LoadCANMMDocument_ReloadsSavedConfiguration()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            string sFile = TempPath("config.xml");
            oManager.SaveDocument(sFile);

            DSCANMMDocumentManager oReloaded = new DSCANMMDocumentManager();
            Assert.True(oReloaded.LoadCANMMDocument(new string[] { sFile }));

            // After a load, CANMMDocumentName is the path that was passed in.
            Assert.Equal(sFile, oReloaded.CANMMDocumentName);
            Assert.Equal(3, oReloaded.GetControllers().Length);
            // After a reload the SDF comes back as a full path, unlike after CreateDocument where
            // it matches DataPath as given.
            Assert.Equal(Path.GetFullPath(DataPath("placeholder.sdf")), oReloaded.GetSourceSDF());
            DSRTIMessage oMessage = null;
            // Messages are addressed by controller, DBC, block name and the message ID as a
            // string.
            Assert.True(oReloaded.GetRTIMessage("CAN1", "PowerTrain", "Block1", "100", ref oMessage));
            Assert.Equal("EngineData", oMessage.m_DBMessage.m_sMsgName);
            Assert.Equal("Model/TX/EngineData/Engine/Cnt", oMessage.m_TXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
        }

        /// <summary>
        /// Checks the save variants and that reset and dispose drop the loaded document.
        /// </summary>
        [Fact]
        public void SaveDocument_WritesXmlAndResetDropsDocument()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // SaveDocument appends ".xml" to a name that lacks it, so cfg.txt is written as
            // cfg.txt.xml, and that path becomes CANMMDocumentName.
            oManager.SaveDocument(TempPath("cfg.txt"));
            Assert.True(File.Exists(TempPath("cfg.txt.xml")));
            Assert.Equal(TempPath("cfg.txt.xml"), oManager.CANMMDocumentName);

            // SaveDocumentAs writes the new file and switches CANMMDocumentName to it.
            oManager.SaveDocumentAs(TempPath("copy.xml"));
            Assert.True(File.Exists(TempPath("copy.xml")));
            Assert.Equal(TempPath("copy.xml"), oManager.CANMMDocumentName);

            // ResetDocument drops both the controllers and the document name, so GetControllers
            // returns null rather than an empty array.
            oManager.ResetDocument();
            Assert.Null(oManager.GetControllers());
            Assert.Null(oManager.CANMMDocumentName);

            DSCANMMDocumentManager oDisposed = LoadRTI();
            // Dispose leaves the manager in the same state as a reset for the controller list.
            oDisposed.Dispose();
            Assert.Null(oDisposed.GetControllers());
        }

        /// <summary>
        /// Checks which files are recognised as bus-manager documents.
        /// </summary>
        [Fact]
        public void IsBusManagerFile_TellsDocumentsFromOtherFiles()
        {
            DSCANMMDocumentManager oManager = new DSCANMMDocumentManager();

            // Recognition goes by content: an RTI document passes, while an SDF file, an XML file
            // with another root and a missing file all fail.
            Assert.True(oManager.IsBusManagerFile(DataPath("rti_a.xml")));
            Assert.False(oManager.IsBusManagerFile(DataPath("placeholder.sdf")));
            File.WriteAllText(TempPath("other.xml"), "<other />");
            Assert.False(oManager.IsBusManagerFile(TempPath("other.xml")));
            Assert.False(oManager.IsBusManagerFile(TempPath("missing.xml")));
            // The missing file makes the check return false and record an error instead of
            // throwing.
            Assert.True(oManager.IsLastErrorValid);
        }

        #endregion

        #region Navigation and Trace Variables

        /// <summary>
        /// Checks every lookup from controller down to signal, plus the per-controller helper
        /// queries.
        /// </summary>
        [Fact]
        public void Navigation_FindsControllersBlocksMessagesAndSignals()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            Assert.Equal("CAN1", oManager.GetController("CAN1").m_sName);
            Assert.Equal(2, oManager.GetControllerCANMMMainBlock("CAN1").Length);
            // A block can be found by DBC and block name, by block name alone, or by DBC alone.
            Assert.Equal("Block1", oManager.GetMainBlock("CAN1", "PowerTrain", "Block1").m_sName);
            Assert.Equal("Chassis", oManager.GetMainBlockByName("CAN1", "Block2").m_DBLink.m_sDBCName);
            Assert.Equal("Block2", oManager.GetRTICANMMMainBlock("CAN1", "Chassis").m_sName);

            DSRTIMessage oMessage = null;
            Assert.True(oManager.GetRTIMessage("CAN1", "PowerTrain", "Block1", "100", ref oMessage));
            DSRTIMessage oByName = null;
            Assert.True(oManager.GetRTIMessageByName("CAN1", "PowerTrain", "Block1", "EngineData", ref oByName));
            // The lookups by ID and by message name return the same object, not a copy, so edits
            // through either affect the document.
            Assert.Same(oMessage, oByName);
            Assert.Equal(2, oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1").Length);
            // The TX and RX settings getters return the message's own settings objects.
            Assert.Same(oMessage.m_TXSettings, oManager.GetMessageTXSettings("CAN1", "PowerTrain", "Block1", "100"));
            Assert.Same(oMessage.m_RXSettings, oManager.GetMessageRXSettings("CAN1", "PowerTrain", "Block1", "100"));
            DSRTISignal oSignal = null;
            Assert.True(oManager.GetRTISignal("CAN1", "PowerTrain", "Block1", "100", "Speed", ref oSignal));
            Assert.Equal(0, oSignal.m_iStartBit);
            // A missing signal makes the lookup return false rather than throw.
            Assert.False(oManager.GetRTISignal("CAN1", "PowerTrain", "Block1", "100", "NoSuchSignal", ref oSignal));

            // Configured platforms come back as strings.
            Assert.Equal(new[] { "1", "2" }, oManager.GetConfiguredPlatforms());
            DSRTICANMMVariationBlockSettings oVariation;
            Assert.True(oManager.GetVariationBlockSettings("CAN1", out oVariation));
            Assert.Equal("Model/Var", oVariation.m_sFQTraceName);
            // GetControllerCANNames returns a dictionary keyed by CAN name, with two entries for
            // CAN1.
            Assert.Equal(2, oManager.GetControllerCANNames("CAN1").Count);
            Assert.True(oManager.GetControllerCANNames("CAN1").ContainsKey("CAN_B"));
            // Export databases are looked up by name and number.
            Assert.Equal("Chassis", oManager.GetExportDataBase("Chassis", 2).m_sDBName);

            // The selected-block helpers take the string "0" as a third argument here. The
            // two-argument overload of GetSelectedCANMMBlockTRCInfo picks the block by DBC alone
            // and returns that block's prefix, for example Model/CAN1/Chassis.
            Assert.Equal("Enable", oManager.GetSelectedCANMMBlockGlobalVarList("CAN1", "PowerTrain", "0")[0].m_svariableName);
            Assert.Equal("Model/CAN1/Global", oManager.GetSelectedCANMMBlockTRCInfo("CAN1", "PowerTrain", "0").m_sTRCGlobalPrefix);
            Assert.Equal("Model/CAN1/Chassis", oManager.GetSelectedCANMMBlockTRCInfo("CAN1", "Chassis").m_sTRCGlobalPrefix);
            Assert.Equal("CRC8", oManager.GetSelectedCANMMBlockCRCInfo("CAN1", "PowerTrain", "0")[0].m_sName);
        }

        /// <summary>
        /// Checks the trace-settings, variable and token helpers.
        /// </summary>
        [Fact]
        public void TraceVariables_GiveSettingsVariablesAndTraceNames()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            Assert.Equal("Model/CAN1/Global", oManager.GetTRCSettings("CAN1", "PowerTrain", "Block1").m_sTRCGlobalPrefix);
            DSRTIMessage oMessage = null;
            oManager.GetRTIMessage("CAN1", "PowerTrain", "Block1", "100", ref oMessage);
            // GetVariables takes the message by ref plus a variable type; EMessageTX yields the
            // message's TX variables, the first of which is Counter.
            DSRTIGenericVariableTemplate[] arrTX = oManager.GetVariables("CAN1", "PowerTrain", "Block1", ref oMessage, DSCANMMDocumentManager.EVARIABLETYPE.EMessageTX);
            Assert.Equal("Counter", arrTX[0].m_svariableName);
            // For EGlobal the message ID plays no part in the result; Enable resolves under the
            // controller prefix Model/CAN1/Global.
            Assert.Equal("Model/CAN1/Global/Enable", oManager.GetTRCVariable("CAN1", "PowerTrain", "Block1", "100", "Enable", DSCANMMDocumentManager.EVARIABLETYPE.EGlobal));
            // ReplaceToken replaces every occurrence of the token, not only the first.
            Assert.Equal("A/M/B/M", oManager.ReplaceToken("A/%MsgName%/B/%MsgName%", "%MsgName%", "M"));
        }

        /// <summary>
        /// Checks that trace names rebuilt from caller-given TX and RX paths follow the rule for
        /// splitting the TX path.
        /// </summary>
        [Fact]
        public void PopulateDynamicFQTraceNames_UsesGivenTracePaths()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // The TX path Root/A/B/C/TP1 has five parts. The first four are kept, TX is inserted,
            // then the last part follows, and each variable name is prefixed with that last part:
            // Cnt becomes Root/A/B/C/TX/TP1/TP1Cnt. The RX path is prepended as given to signal RX
            // names.
            oManager.PopulateDynamicFQTraceNames("CAN1", "PowerTrain", "Block1", "Root/A/B/C/TP1", "Dyn/RX/");

            DSRTIMessage oMessage = oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[0];
            Assert.Equal("Root/A/B/C/TX/TP1/TP1Cnt", oMessage.m_TXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            // After this call, raw-data byte maps and message RX globals hold template names with
            // %SendECU% and %ReceiveECU% still in them. This differs from the resolved names
            // CreateDocument produced.
            Assert.Equal("Model/TX/EngineData/%SendECU%/Byte0", oMessage.m_TXSettings.m_EditRawDataSettings.m_RawDataSettings.ByteMap[0].m_sFQVariableName);
            Assert.Equal("Model/RX/EngineData/%ReceiveECU%/TO", oMessage.m_RXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
            DSRTISignalTRCContainer oSignalTRC = oMessage.m_Signals.SignalList[0].m_TRCContainer;
            // Signal TX paths follow the same rule as message TX globals, and signal RX paths are
            // the given RX path plus the variable name.
            Assert.Equal("Root/A/B/C/TX/TP1/Speed_Val", oSignalTRC.m_SignalTXSettings.m_GenericContainer.GlobalVariableList[0].s_FQTracePath);
            Assert.Equal("Dyn/RX/Speed_RxVal", oSignalTRC.m_SignalRXSettings.m_Container.GlobalVariableList[0].s_FQTracePath);

            // A TX prefix of fewer than five parts is used as given.
            oManager.PopulateDynamicFQTraceNames("CAN1", "PowerTrain", "Block1", "Dyn/TP2", "Dyn/RX/");
            oMessage = oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[0];
            // Dyn/TP2 gives Dyn/TX/TP2/TP2Cnt: the parts before the last one, then TX, then the
            // last part.
            Assert.Equal("Dyn/TX/TP2/TP2Cnt", oMessage.m_TXSettings.m_GenericContainer.GlobalVariableList[0].m_sFQVariableName);
        }

        #endregion

        #region Main Blocks and Messages

        /// <summary>
        /// Checks that main blocks can be added, inserted at an index and deleted on one
        /// controller.
        /// </summary>
        [Fact]
        public void MainBlockEdits_AddInsertAndDeleteBlocks()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSRTICANMMMainBlock oAdded = NewBlock("Block3", "Body");
            DSRTICANMMMainBlock oInserted = NewBlock("Block4", "Comfort");

            // Add appends and Insert places the block at the given index, so the order becomes the
            // inserted block, then the added block.
            oManager.AddRTICANMMBlock("CAN2", oAdded);
            oManager.InsertRTICANMMBlock("CAN2", oInserted, 0);
            Assert.Equal(new[] { oInserted, oAdded }, oManager.GetCANMMMainBlocks("CAN2"));

            // The delete returns 1 here, and the controller's m_sCount string is updated to the
            // remaining block count.
            Assert.Equal(1, oManager.DeleteRTICANMMBlock("CAN2", oAdded));
            Assert.Equal(new[] { oInserted }, oManager.GetCANMMMainBlocks("CAN2"));
            Assert.Equal("1", oManager.GetController("CAN2").m_sCount);
        }

        /// <summary>
        /// Checks that SetMainBlock only replaces an existing block and never adds one.
        /// </summary>
        [Fact]
        public void SetMainBlock_ReplacesOnlyTheBlockWithTheSameDBCAndBlockName()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSRTICANMMMainBlock[] arrBefore = oManager.GetController("CAN1").RTICANMMMainBlock;
            DSRTICANMMMainBlock oBlock = NewBlock("Block1", "PowerTrain");
            oBlock.m_sType = "REPLACED";

            // A block whose DBC and name match no existing block leaves the array as it was.
            oManager.SetMainBlock("CAN1", NewBlock("Block9", "Unknown"));
            Assert.Equal(arrBefore, oManager.GetController("CAN1").RTICANMMMainBlock);

            // The matching block is replaced in place by reference, and the other block stays the
            // same object.
            oManager.SetMainBlock("CAN1", oBlock);
            DSRTICANMMMainBlock[] arrAfter = oManager.GetController("CAN1").RTICANMMMainBlock;
            Assert.Same(oBlock, arrAfter[0]);
            Assert.Same(arrBefore[1], arrAfter[1]);
        }

        /// <summary>
        /// Checks message add, update and delete on a block and the block-level settings setters.
        /// </summary>
        [Fact]
        public void RTIMessageEdits_AddUpdateDeleteAndBlockSettings()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSRTIMessage oAdded = NewRTIMessage("400", "Added");
            // Messages are added by controller and DBC only, and the new one is appended after the
            // two existing messages.
            oManager.AddRTIMessage(new DSRTIMessage[] { oAdded }, "CAN1", "PowerTrain");
            Assert.Same(oAdded, oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[2]);

            DSRTIMessage oUpdated = NewRTIMessage("100", "EngineData");
            // The update puts the new object at the position of the matching message; the message
            // count does not change.
            Assert.True(oManager.UpdateRTIMessage(oUpdated, "CAN1", "PowerTrain"));
            Assert.Same(oUpdated, oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[0]);

            // Deleting the added message restores the original two.
            Assert.True(oManager.DeleteRTIMessage(oAdded, "CAN1", "PowerTrain"));
            Assert.Equal(2, oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1").Length);

            DSRTICANMMMainBlock oBlock = oManager.GetRTICANMMMainBlock("CAN1", "PowerTrain");
            // SetUDDBFixConnection does nothing unless the block's m_sUDBB is "true"; once it is,
            // the value is stored in m_IsDBCFixConnection.
            oManager.SetUDDBFixConnection("CAN1", "PowerTrain", "YES");
            Assert.Null(oBlock.m_IsDBCFixConnection);
            oBlock.m_sUDBB = "true";
            oManager.SetUDDBFixConnection("CAN1", "PowerTrain", "YES");
            Assert.Equal("YES", oBlock.m_IsDBCFixConnection);

            DSRTICRCSettings oCRC = new DSRTICRCSettings();
            oCRC.m_sName = "crc8";
            // The CRC list is replaced by the given array.
            oManager.UpdateCANMMBlockCRCSettings(new DSRTICRCSettings[] { oCRC }, "CAN1", "PowerTrain");
            Assert.Equal(new[] { oCRC }, oBlock.m_GeneralInfo.m_CRCContainer.CRCList);
        }

        #endregion

        #region User Settings

        /// <summary>
        /// Checks the active-database entries per controller.
        /// </summary>
        [Fact]
        public void ActiveDatabases_SetCheckGetAndRemove()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            Assert.True(oManager.SetActiveDatabase("CAN1", "PowerTrain", "Block1", false));
            // CheckActiveDatabase returns 0 for the block just made active.
            Assert.Equal(0, oManager.CheckActiveDatabase("CAN1", "Block1", false));
            // Setting another DBC and block for the same controller still leaves one entry, which
            // now names Chassis and Block2.
            oManager.SetActiveDatabase("CAN1", "Chassis", "Block2", false);
            string sDBC, sBlock;
            Assert.True(oManager.GetActiveDatabase("CAN1", out sDBC, out sBlock));
            Assert.Equal("Chassis", sDBC);
            Assert.Equal("Block2", sBlock);
            Assert.Single(oManager.GetActiveDatabases());

            // Removing that entry empties the list, and GetActiveDatabase then reports false.
            oManager.RemoveActiveDataBase("CAN1", "Chassis", "Block2");
            Assert.Empty(oManager.GetActiveDatabases());
            Assert.False(oManager.GetActiveDatabase("CAN1", out sDBC, out sBlock));
        }

        /// <summary>
        /// Checks that VF settings are kept per controller.
        /// </summary>
        [Fact]
        public void VFSettings_StoreOneEntryPerController()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            oManager.SetVFSetting(NewVFSettings("CAN1", "YES"));
            // Entries are keyed by controller name: the later CAN1 entry replaces the earlier one,
            // leaving two entries with CAN1 set to NO.
            oManager.SetVFSettings(new DSVFSettings[] { NewVFSettings("CAN1", "NO"), NewVFSettings("CAN2", "YES") });

            DSVFSettings[] arrSettings = null;
            Assert.True(oManager.GetVFSettings(ref arrSettings));
            Assert.Equal(2, arrSettings.Length);
            Assert.Equal("NO", Array.Find(arrSettings, s => s.m_sControllerName == "CAN1").m_sAllMsgs);
        }

        /// <summary>
        /// Checks open views and the global-open flag for one controller and block pair.
        /// </summary>
        [Fact]
        public void OpenViews_SetGetRevokeAndCleanup()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSOpenViewSettings oView = NewView("EngineData");
            string sGlobal = null;
            DSOpenViewSettings[] arrViews = null;

            // Set stores a view together with the global-open flag for the controller and block
            // pair.
            oManager.SetOpenViewDetails("CAN1", "Block1", "YES", oView);
            Assert.True(oManager.GetOpenViewDetails("CAN1", "Block1", ref sGlobal, ref arrViews));
            Assert.Equal(new[] { oView }, arrViews);
            Assert.Equal("YES", sGlobal);

            oManager.SetGlobalViewDetails("CAN1", "Block1", "NO");
            string sOpen;
            // SetGlobalViewDetails changes only the flag, which IsGlobalOpen returns through its
            // out value.
            oManager.IsGlobalOpen("CAN1", "Block1", out sOpen);
            Assert.Equal("NO", sOpen);

            // Revoke matches views by content, so a new object with the same message name removes
            // oView. Get then returns false while still giving the flag passed to Revoke.
            Assert.True(oManager.RevokeOpenViewDetails("CAN1", "Block1", "YES", NewView("EngineData")));
            Assert.False(oManager.GetOpenViewDetails("CAN1", "Block1", ref sGlobal, ref arrViews));
            Assert.Equal("YES", sGlobal);

            oManager.SetOpenViewDetails("CAN1", "Block1", "YES", oView);
            // Cleanup removes the pair; IsGlobalOpen then returns false and gives NO.
            Assert.True(oManager.CleanupOpenViewDetails("CAN1", "Block1"));
            Assert.False(oManager.IsGlobalOpen("CAN1", "Block1", out sOpen));
            Assert.Equal("NO", sOpen);

            // CleanupOpenViewDatabases clears all entries, so a later cleanup of the same pair
            // finds nothing.
            oManager.CleanupOpenViewDatabases();
            Assert.False(oManager.CleanupOpenViewDetails("CAN1", "Block1"));
        }

        /// <summary>
        /// Checks the owning experiment, its open status and the assigned platform.
        /// </summary>
        [Fact]
        public void OwningExperiment_SetGetAndReset()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            string sExperiment = null;
            // A document created from RTI files has no owning experiment.
            Assert.False(oManager.GetOwningExperiment(ref sExperiment));

            oManager.SetOwningExperiment("Exp1");
            oManager.SetOwningOpenStatus("YES");
            Assert.True(oManager.GetOwningExperiment(ref sExperiment));
            Assert.Equal("Exp1", sExperiment);
            Assert.True(oManager.GetOwningOpenStatus());

            // The reset clears both the experiment name and the open status.
            oManager.ResetOwningExperiment();
            Assert.False(oManager.GetOwningExperiment(ref sExperiment));
            Assert.False(oManager.GetOwningOpenStatus());

            oManager.AssignedPlatform = "Board1";
            // Setting AssignedPlatform to null leaves the earlier value Board1 in place.
            oManager.AssignedPlatform = null;
            oManager.AssignedPlatformType = "Type1";
            Assert.Equal("Board1", oManager.AssignedPlatform);
            Assert.Equal("Type1", oManager.AssignedPlatformType);
        }

        /// <summary>
        /// Checks how the source SDF path and its relative path are stored.
        /// </summary>
        [Fact]
        public void SourceSDF_SetAndGet()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            // A relative SDF path is made absolute against the current directory, while
            // SourceFileRelativePath is stored exactly as given.
            oManager.SetSourceSDF("relative.sdf");
            Assert.Equal(Path.GetFullPath("relative.sdf"), oManager.GetSourceSDF());
            oManager.SourceFileRelativePath = "../model.sdf";
            Assert.Equal("../model.sdf", oManager.SourceFileRelativePath);
        }

        /// <summary>
        /// Checks that document info, the GUID and the layout names survive a save and reload.
        /// </summary>
        [Fact]
        public void DocumentInfoGUIDAndLayoutNames_AreKeptInTheSavedDocument()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            string sAuthor, sDesc, sRes1, sRes2, sTX, sRX;
            // A document created from RTI files has no document info or layout names, and
            // CheckGUIDComplience accepts GUID-A before any GUID is set.
            Assert.False(oManager.GetDocumentInfo(out sAuthor, out sDesc, out sRes1, out sRes2));
            Assert.False(oManager.GetLayoutNameConfig(out sTX, out sRX));
            Assert.True(oManager.CheckGUIDComplience("GUID-A"));

            oManager.SetDocumentInfo("Author", "Desc", "R1", "R2");
            oManager.SetGUID("GUID-2");
            oManager.SetLayoutNameConfig("TXLayout", "RXLayout");
            // After the save and reload all three values are present, and only the GUID set last
            // passes the check.
            DSCANMMDocumentManager oReloaded = SaveAndReload(oManager);

            Assert.True(oReloaded.GetDocumentInfo(out sAuthor, out sDesc, out sRes1, out sRes2));
            Assert.Equal(new[] { "Author", "Desc", "R1", "R2" }, new[] { sAuthor, sDesc, sRes1, sRes2 });
            Assert.True(oReloaded.CheckGUIDComplience("GUID-2"));
            Assert.False(oReloaded.CheckGUIDComplience("GUID-A"));
            Assert.True(oReloaded.GetLayoutNameConfig(out sTX, out sRX));
            Assert.Equal("TXLayout", sTX);
            Assert.Equal("RXLayout", sRX);
        }

        /// <summary>
        /// Checks appending, replacing and querying bus-monitor filters.
        /// </summary>
        [Fact]
        public void BusMonitorFilters_SetAppendReplaceAndGet()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSBusMonitorFilterSetting oFirst = NewFilter("CAN1", "F1");
            DSBusMonitorFilterSetting oOther = NewFilter("CAN2", "F1");
            DSBusMonitorFilterSetting oSecond = NewFilter("CAN1", "F2");

            // With false the given filters are appended to those already stored; the later call
            // with true replaces them all.
            oManager.SetBusMonitorFilterSettings(new DSBusMonitorFilterSetting[] { oFirst, oOther }, false);
            // The single-filter overload appends as well, giving three stored filters.
            oManager.SetBusMonitorFilterSettings(oSecond, false);

            DSBusMonitorFilterSetting oFound = null;
            // A single filter is found by controller and filter name.
            oManager.GetBusMonitorFilterSettings("CAN2", "F1", ref oFound);
            Assert.Same(oOther, oFound);
            // For CAN1's two filters the per-controller getter returns a three-slot array whose
            // last slot is null.
            Assert.Equal(new[] { oFirst, oSecond, null }, oManager.GetBusMonitorFilterSettings(true, "CAN1"));
            DSBusMonitorFilterSetting[] arrFound = null;
            // The ref overload fills the array for CAN2 with its one filter first.
            oManager.GetBusMonitorFilterSettings(true, "CAN2", ref arrFound);
            Assert.Same(oOther, arrFound[0]);
            Assert.Equal(3, oManager.GetBusMonitorFilterSettings().Length);

            oManager.SetBusMonitorFilterSettings(new DSBusMonitorFilterSetting[] { oOther }, true);
            Assert.Equal(new[] { oOther }, oManager.GetBusMonitorFilterSettings());
        }

        /// <summary>
        /// Checks that the filter property tracks the latest single-filter set.
        /// </summary>
        [Fact]
        public void BusMonitorFilterSettings_ReturnsTheFilterLastSet()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSBusMonitorFilterSetting oFilter = NewFilter("CAN1", "F1");

            oManager.SetBusMonitorFilterSettings(oFilter, false);

            // The property returns the filter last set through the single-filter overload, and
            // that filter is also in the full list.
            Assert.Same(oFilter, oManager.BusMonitorFilterSettings);
            Assert.Contains(oFilter, oManager.GetBusMonitorFilterSettings());
        }

        /// <summary>
        /// Checks the unfiltered CAN monitor window flag per controller.
        /// </summary>
        [Fact]
        public void UnFilteredCANMonitorWindowStatus_UpdateAndGet()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            // A controller that was never updated reports false.
            Assert.False(oManager.GetUnFilteredCANMonitorWindowStatus("CAN1"));

            oManager.UpdateUnFilteredCANMonitorWindowStatus("CAN1", true);
            Assert.True(oManager.GetUnFilteredCANMonitorWindowStatus("CAN1"));
            oManager.UpdateUnFilteredCANMonitorWindowStatus("CAN1", false);
            Assert.False(oManager.GetUnFilteredCANMonitorWindowStatus("CAN1"));
        }

        /// <summary>
        /// Checks replacing replay settings and reading them per controller.
        /// </summary>
        [Fact]
        public void CANReplaySettings_ReplaceAndGetByController()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSCANReplaySettings oFirst = NewReplay("CAN1", "F1");
            DSCANReplaySettings oOther = NewReplay("CAN2", "F1");
            DSCANReplaySettings oSecond = NewReplay("CAN1", "F2");

            // The array replaces all replay settings; the per-controller getter pads with a
            // trailing null, as the filter getter does.
            oManager.SetCANReplaySettings(new DSCANReplaySettings[] { oFirst, oOther, oSecond });
            List<DSCANReplaySettings> lsSettings = null;
            oManager.GetCANReplaySettings(ref lsSettings);
            Assert.Equal(3, lsSettings.Count);
            Assert.Equal(new[] { oFirst, oSecond, null }, oManager.GetCANReplaySettings("CAN1"));

            // A second set replaces the list instead of appending to it.
            oManager.SetCANReplaySettings(new DSCANReplaySettings[] { oOther });
            oManager.GetCANReplaySettings(ref lsSettings);
            Assert.Equal(new[] { oOther }, lsSettings);
        }

        #endregion

        #region Sync with RTI Files

        /// <summary>
        /// Checks that syncing with RTI files replaces the model and drops views and filters that
        /// point at removed messages.
        /// </summary>
        [Fact]
        public void ComplyWithSDF_ReplacesModelAndPrunesViewsAndFilters()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            oManager.SetOpenViewDetails("CAN1", "Block1", "YES", NewView("EngineData"));
            oManager.SetOpenViewDetails("CAN1", "Block1", "YES", NewView("Gone"));
            DSBusMonitorFilterSetting oKept = NewFilter("CAN1", "F1", NewFilterItem("MESSAGE", "Gone"), NewFilterItem("MESSAGE", "EngineData"));
            DSBusMonitorFilterSetting oEmptied = NewFilter("CAN1", "F2", NewFilterItem("MESSAGE", "Gone"));
            oManager.SetBusMonitorFilterSettings(new DSBusMonitorFilterSetting[] { oKept, oEmptied }, false);

            // The sync uses only rti_a.xml plus an empty second entry, and afterwards the model
            // holds only CAN1.
            Assert.True(oManager.ComplyWithSDF(new string[] { DataPath("rti_a.xml"), "" }));

            Assert.Equal(new[] { "CAN1" }, Array.ConvertAll(oManager.GetControllers(), c => c.m_sName));
            Assert.Equal("EngineData", oManager.GetRTIMessages("CAN1", "PowerTrain", "Block1")[0].m_DBMessage.m_sMsgName);
            string sGlobal = null;
            DSOpenViewSettings[] arrViews = null;
            oManager.GetOpenViewDetails("CAN1", "Block1", ref sGlobal, ref arrViews);
            // The view for the removed message is dropped, and the one for EngineData is kept.
            Assert.Equal(new[] { "EngineData" }, Array.ConvertAll(arrViews, v => v.m_sMessageName));
            // Filter items that name removed messages are deleted. A filter left with no items is
            // dropped, and the surviving item has priority 1.
            Assert.Equal(new[] { oKept }, oManager.GetBusMonitorFilterSettings());
            Assert.Equal("EngineData", oKept.FilterItemData[0].m_sFilterItemName);
            Assert.Equal("1", oKept.FilterItemData[0].m_sFilterItemPriority);
            Assert.Single(oKept.FilterItemData);

            // A sync that throws partway reports the failure.
            Assert.False(oManager.SyncRTICANMMModels(new List<DSDocumentRoot>()));
            // The failed sync leaves an error recorded.
            Assert.True(oManager.IsLastErrorValid);
        }

        #endregion

        #region Databases, Gateway and Monitoring

        /// <summary>
        /// Checks the database and message queries.
        /// </summary>
        [Fact]
        public void DatabaseQueries_FindDatabasesAndMessages()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSRTICANMMMainBlock oBlock = oManager.GetRTICANMMMainBlock("CAN1", "PowerTrain");

            // For Engine in PowerTrain only EngineStatus is returned, while GetMessagesForECU
            // below shows EngineData already configured in Block1.
            DSMessage[] arrNotInBlock = oManager.GetDBCMessages(oBlock, "Engine", "PowerTrain");
            Assert.Equal(new[] { "EngineStatus" }, Array.ConvertAll(arrNotInBlock, m => m.m_sMsgName));
            // The ECU list for the filter comes from the database named PowerTrain with filter
            // "1".
            Assert.Equal(2, oManager.GetFilterSettingECUList("PowerTrain", "1").Length);
            Assert.Equal(new[] { "EngineData" }, Array.ConvertAll(oManager.GetMessagesForECU("Engine", "PowerTrain", "CAN1", "Block1"), m => m.m_sName));
            // The database message is found by ID and name and carries its hex ID: decimal 100 is
            // 0x64.
            Assert.Equal("0x64", oManager.GetDBCMessage("100", "EngineData", "PowerTrain").m_sHexID);

            DSRTICANMMMainBlock oFoundBlock;
            // Returns the database for the controller and DBC and hands back the linked block
            // through the out parameter.
            DSDatabase oDatabase = oManager.GetNonConfiguredMessagesDatabase("CAN1", "Chassis", out oFoundBlock);
            Assert.Equal("Chassis", oDatabase.m_sDBName);
            Assert.Equal("Block2", oFoundBlock.m_sName);

            DSDatabase[] arrDatabases = { oDatabase };
            // The database name match ignores case, so CHASSIS finds Chassis.
            Assert.Same(oDatabase, oManager.GetDatabase(arrDatabases, 2, "CHASSIS"));
            Assert.Same(oDatabase, oManager.GetDataBaseForECU(arrDatabases, "Chassis"));
        }

        /// <summary>
        /// Checks adding a user-defined database, adding and replacing its messages, marking one
        /// configured and deleting the database.
        /// </summary>
        [Fact]
        public void DatabaseEdits_AddReplaceConfigureAndDelete()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            DSDatabase oUserDB = new DSDatabase(5, "UserDB");
            // The user-defined database counts toward GetDatabaseCount, raising it from two to
            // three.
            oManager.AddUDDB(oUserDB);
            Assert.Equal(3, oManager.GetDatabaseCount());

            DSMessage oFirst = NewDBMessage("UserMsg", "500");
            DSMessage oOther = NewDBMessage("OtherMsg", "501");
            DSMessage oReplacement = NewDBMessage("UserMsg", "500");
            Assert.True(oManager.AddMessage(new DSMessage[] { oFirst, oOther }, "UserDB"));
            // A message with the same name replaces the earlier one in place, and the other
            // messages keep their positions.
            Assert.True(oManager.AddMessage(new DSMessage[] { oReplacement }, "UserDB"));
            Assert.Equal(new[] { oReplacement, oOther }, oUserDB.MessageList.m_arrMsg);
            // An unknown database name makes AddMessage return false.
            Assert.False(oManager.AddMessage(new DSMessage[] { oFirst }, "NoSuchDB"));

            // The database number is passed as a string, and the name is matched
            // case-insensitively (userdb finds UserDB).
            oManager.SetConfiguredStatus("5", "userdb", "YES", "UserMsg");
            Assert.Equal("YES", oReplacement.m_sConfigured);

            // Deletion needs both the name and the number.
            Assert.True(oManager.DeleteDatabase("UserDB", 5));
            Assert.Equal(2, oManager.GetDatabaseCount());
        }

        /// <summary>
        /// Checks the gateway block queries.
        /// </summary>
        [Fact]
        public void GatewayBlocks_FindBlocksAndECULists()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            Assert.True(oManager.IsGatewayBlockPresent());
            Assert.Contains(oManager.GetCANMMGateWayBlocks(), g => g.m_sName == "GW_B");
            // GW_B has two ECU lists, and the one for filter "2" starts with Brake; GW_A has none
            // for that filter.
            Assert.Equal(2, oManager.GetAllECULists("GW_B").Length);
            Assert.Equal("Brake", oManager.GetECUListForFilter("GW_B", "2").ECU[0].m_sName);
            Assert.Null(oManager.GetECUListForFilter("GW_A", "2"));
            Assert.Equal("Model/GW_B", oManager.GateWayTRCPrefixGlobal("GW_B"));
            // GateWayTRCPrefixGlobal matches the gateway name exactly, while GetCANMMGateWayBlock
            // accepts gw_b and "2.0" and still finds GW_B.
            Assert.Null(oManager.GateWayTRCPrefixGlobal("gw_b"));
            Assert.Equal("GW_B", oManager.GetCANMMGateWayBlock("gw_b", "2.0").m_sName);
        }

        /// <summary>
        /// Gateway blocks and monitoring entries from both RTI documents each appear once, in
        /// document order.
        /// </summary>
        [Fact]
        public void CreateDocument_AddsMergedGatewayBlockAndMonitoringEntryOnce()
        {
            DSCANMMDocumentManager oManager = LoadRTI();

            Assert.Equal(new[] { "GW_A", "GW_B" }, Array.ConvertAll(oManager.GetCANMMGateWayBlocks(), g => g.m_sName));
            Assert.Equal(new[] { "HostA", "HostB" }, Array.ConvertAll(oManager.GetCANMonitoringData(), m => m.m_sHostService));
        }

        /// <summary>
        /// Checks setting CAN monitoring data per controller and replacing the whole list.
        /// </summary>
        [Fact]
        public void CANMonitoring_SetAndGetPerControllerAndList()
        {
            DSCANMMDocumentManager oManager = LoadRTI();
            CANMonitoring oMonitoring = new CANMonitoring();
            oMonitoring.m_sHostService = "Service";
            CAMMonitorVariable oVariable = new CAMMonitorVariable();
            oVariable.m_sMonitorVarName = "Load";
            oMonitoring.m_oCanMonnitorGeneric.AddData(oVariable);

            // Setting data for CAN2 adds an entry, giving three with the two that came from the
            // RTI documents.
            oManager.SetCANMonitorData("CAN2", oMonitoring);
            CANMonitoring oStored = oManager.GetCANMonitoringData("CAN2");
            Assert.Equal("Service", oStored.m_sHostService);
            Assert.Equal(new[] { oVariable }, oStored.m_oCanMonnitorGeneric.MonitorVarData);
            Assert.Equal(3, oManager.GetCANMonitoring().Length);
            Assert.Contains(oStored, oManager.GetCANMonitoring());

            // The array overload replaces the whole monitoring list.
            oManager.SetCANMonitorData(new CANMonitoring[] { oMonitoring });
            Assert.Equal(new[] { oMonitoring }, oManager.GetCANMonitoringData());
        }

        #endregion
    }
}
