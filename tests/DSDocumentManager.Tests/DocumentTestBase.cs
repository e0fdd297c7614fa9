/*
 * Supplies the shared setup for the document manager tests: a fresh temporary folder per test
 * instance, path helpers for shipped data and saved files, and a loader for the merged RTI
 * document. It also gives a save-and-reload round trip and builders that fill only the fields a
 * test needs. xUnit creates one instance per test and calls Dispose afterwards, so each folder
 * lives for one test.
 */
using System;
using System.IO;
using torneTec.CANMMGUI.DSElements;
using Xunit;

namespace torneTec.CANMMGUI.DSDocumentManager.Tests
{
    /// <summary>
    /// Loads the shipped RTI documents and gives each test its own folder for saved files.
    /// </summary>
    public abstract class DocumentTestBase : IDisposable
    {
        /// <summary>
        /// The unique folder of this test instance; every TempPath result lies inside it.
        /// </summary>
        protected readonly string m_sTempDir;

        protected DocumentTestBase()
        {
            // Format "N" gives 32 hex digits without hyphens, so parallel test instances get
            // separate folders.
            m_sTempDir = Path.Combine(Path.GetTempPath(), "dsdm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_sTempDir);
        }

        public void Dispose()
        {
            // Deletes recursively, so files saved by the test need no cleanup of their own.
            Directory.Delete(m_sTempDir, true);
        }

        protected static string DataPath(string a_sName)
        {
            // Data files are read from a Data folder under the test assembly's output directory.
            return Path.Combine(AppContext.BaseDirectory, "Data", a_sName);
        }

        protected string TempPath(string a_sName)
        {
            return Path.Combine(m_sTempDir, a_sName);
        }

        /// <summary>
        /// Creates a manager from rti_a.xml (base) and rti_b.xml (merged).
        /// </summary>
        protected static DSCANMMDocumentManager LoadRTI()
        {
            DSCANMMDocumentManager oManager = new DSCANMMDocumentManager();
            // Fails the test at once if the document cannot be created, so later asserts run on a
            // built document.
            Assert.True(oManager.CreateDocument(DSCANMMDocumentManager.EDOCUMENTTYPE.ERTIDOCUMENT,
                new string[] { DataPath("rti_a.xml"), DataPath("rti_b.xml") }, DataPath("placeholder.sdf")));
            return oManager;
        }

        /// <summary>
        /// Saves the manager's document and loads it into a new manager.
        /// </summary>
        protected DSCANMMDocumentManager SaveAndReload(DSCANMMDocumentManager a_oManager)
        {
            // Uses a fixed name, so a second call in the same test overwrites the earlier file.
            string sFile = TempPath("saved.xml");
            a_oManager.SaveDocument(sFile);
            DSCANMMDocumentManager oReloaded = new DSCANMMDocumentManager();
            // Asserts that the reload succeeded before returning the new manager.
            Assert.True(oReloaded.LoadCANMMDocument(new string[] { sFile }));
            return oReloaded;
        }

        #region Helpers

        protected static DSRTICANMMMainBlock NewBlock(string a_sName, string a_sDBCName)
        {
            DSRTICANMMMainBlock oBlock = new DSRTICANMMMainBlock();
            oBlock.m_sName = a_sName;
            // The block gets a fresh database link holding only the DBC name.
            oBlock.m_DBLink = new DSRTIDataBaseLink();
            oBlock.m_DBLink.m_sDBCName = a_sDBCName;
            return oBlock;
        }

        protected static DSRTIMessage NewRTIMessage(string a_sID, string a_sName)
        {
            DSRTIMessage oMessage = new DSRTIMessage();
            oMessage.m_sID = a_sID;
            oMessage.m_sName = a_sName;
            return oMessage;
        }

        protected static DSMessage NewDBMessage(string a_sName, string a_sID)
        {
            DSMessage oMessage = new DSMessage();
            oMessage.m_sMsgName = a_sName;
            oMessage.m_sMsgID = a_sID;
            return oMessage;
        }

        protected static DSVFSettings NewVFSettings(string a_sController, string a_sAllMsgs)
        {
            DSVFSettings oSettings = new DSVFSettings();
            oSettings.m_sControllerName = a_sController;
            oSettings.m_sAllMsgs = a_sAllMsgs;
            return oSettings;
        }

        protected static DSOpenViewSettings NewView(string a_sMessageName)
        {
            DSOpenViewSettings oView = new DSOpenViewSettings();
            oView.m_sMessageName = a_sMessageName;
            oView.m_sViewType = "MainMessage";
            return oView;
        }

        /// <summary>
        /// The items keep the order given, which filter tests rely on when comparing arrays.
        /// </summary>
        protected static DSBusMonitorFilterSetting NewFilter(string a_sController, string a_sFilterID, params DsFilterItemData[] a_arrItems)
        {
            DSBusMonitorFilterSetting oFilter = new DSBusMonitorFilterSetting();
            oFilter.m_ControllerID = a_sController;
            oFilter.m_FilterID = a_sFilterID;
            oFilter.FilterItemData = a_arrItems;
            return oFilter;
        }

        protected static DsFilterItemData NewFilterItem(string a_sType, string a_sName)
        {
            DsFilterItemData oItem = new DsFilterItemData();
            oItem.m_sFilterType = a_sType;
            oItem.m_sFilterItemName = a_sName;
            return oItem;
        }

        /// <summary>
        /// Sets only the controller and filter IDs of a replay setting.
        /// </summary>
        protected static DSCANReplaySettings NewReplay(string a_sController, string a_sFilterID)
        {
            DSCANReplaySettings oReplay = new DSCANReplaySettings();
            oReplay.ControllerID = a_sController;
            oReplay.FilterID = a_sFilterID;
            return oReplay;
        }

        #endregion
    }
}
