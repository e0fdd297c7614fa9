using System;
using System.IO;
using torneTec.CANMMGUI.DSDocumentManager;
using Xunit;

namespace torneTec.CANMMGUI.DSDocumentManager.Tests
{
    /// <summary>
    /// Loads the shipped RTI documents and gives each test its own folder for saved files.
    /// </summary>
    public abstract class DocumentTestBase : IDisposable
    {
        protected readonly string m_sTempDir;

        protected DocumentTestBase()
        {
            m_sTempDir = Path.Combine(Path.GetTempPath(), "dsdm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_sTempDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sTempDir, true);
        }

        protected static string DataPath(string a_sName)
        {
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
            Assert.True(oManager.CreateDocument(DSCANMMDocumentManager.EDOCUMENTTYPE.ERTIDOCUMENT,
                new string[] { DataPath("rti_a.xml"), DataPath("rti_b.xml") }, DataPath("placeholder.sdf")));
            return oManager;
        }

        /// <summary>
        /// Saves the manager's document and loads it into a new manager.
        /// </summary>
        protected DSCANMMDocumentManager SaveAndReload(DSCANMMDocumentManager a_oManager)
        {
            string sFile = TempPath("saved.xml");
            a_oManager.SaveDocument(sFile);
            DSCANMMDocumentManager oReloaded = new DSCANMMDocumentManager();
            Assert.True(oReloaded.LoadCANMMDocument(new string[] { sFile }));
            return oReloaded;
        }
    }
}
