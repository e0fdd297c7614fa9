using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Root object of the settings XML. XmlSerializer calls the parameterless constructor first, so
    /// any element absent from the file keeps the constructor's default.
    /// </summary>
    public class DSBusManagerSettings
    {
        /// <summary>
        /// The doc info for the settings file
        /// </summary>
        [XmlElement("docinfo")]
        public DSDocInfo docinfo;

        /// <summary>
        /// Always set by the constructor, but the public setter accepts null, after which
        /// UserActions is not written.
        /// </summary>
        private DSUserActionsContainer m_UserActions;

        /// <summary>
        /// Source Type I.E can be from xls or csv
        /// </summary>
        [XmlElement("SrcType")]
        public string m_sSrcType;

        /// <summary>
        /// Source file name where the information is read from
        /// </summary>
        [XmlElement("File")]
        public string m_sSrcFile;

        /// <summary>
        /// Source file path relative to BMES file (store the path relative to BMES, needed for replay files)
        /// </summary>
        [XmlElement("FileRelativePath")]
        public string m_sSrcFileRelativePath;

        /// <summary>
        /// Modified data the bme setting files
        /// </summary>
        [XmlElement("ModiDate")]
        public string m_sModDate;

        /// <summary>
        /// Owing Experiment open
        /// </summary>
        [XmlElement("OwningExOpen")]
        public string m_sOwningExpOpen;

        /// <summary>
        /// Belongs to Experiment
        /// </summary>
        [XmlElement("BelongsToExp")]
        public string m_sBelongsToExp;

        /// <summary>
        /// Owning Experiment Name
        /// </summary>
        [XmlElement("OwningExpName")]
        public string m_sOwningExpName;

        /// <summary>
        /// Platform
        /// </summary>
        [XmlElement("Platform")]
        public string m_sPlatform;

        /// <summary>
        /// Platformtype
        /// </summary>
        [XmlElement("PlatformType")]
        public string m_sPlatformType;

        /// <summary>
        /// User Action Settings Container
        /// </summary>
        [XmlElement("UserActions")]
        public DSUserActionsContainer UserActions
        {
            get
            {
                return m_UserActions;
            }
            set
            {
                m_UserActions = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DSBusManagerSettings()
        {
            // Gives a fresh document a full user-actions tree. When loading, XmlSerializer
            // replaces it only if a UserActions element is present.
            m_UserActions = new DSUserActionsContainer();
            // "NO" is the default for files that lack BelongsToExp and OwningExOpen. Other code
            // may compare against this exact text.
            m_sBelongsToExp = "NO";
            // Empty strings rather than null make these elements get written, even as empty
            // elements, and make reads safe to compare.
            m_sOwningExpName = "";
            m_sOwningExpOpen = "NO";
            m_sPlatform = "";
            m_sPlatformType = "";
        }
    }

    /// <summary>
    /// DSDocInfo
    /// </summary>
    public class DSDocInfo
    {
        /// <summary>
        /// Auth
        /// </summary>
        [XmlElement("auth")]
        public string m_sAuth;

        /// <summary>
        /// Desc
        /// </summary>
        [XmlElement("desc")]
        public string m_sDesc;

        /// <summary>
        /// res1
        /// </summary>
        [XmlElement("res1")]
        public string m_sRes1;

        /// <summary>
        /// res2
        /// </summary>
        [XmlElement("res2")]
        public string m_sRes2;
    }

    /// <summary>
    /// class DSUserActionsContainer
    /// </summary>
    public class DSUserActionsContainer
    {
        /// <summary>
        /// The UserID for the whom the settings are saved.
        /// </summary>
        [XmlAttribute("UserID")]
        public string m_sUserID;

        /// <summary>
        /// List of active databases
        /// </summary>
        [XmlElement("ActiveDBList")]
        public DSActiveDBContainer m_ActiveDBContainer;

        /// <summary>
        /// Container for VF Settings
        /// </summary>
        [XmlElement("VisualizationFilter")]
        public DSVFSettingsContainer m_VFSettingsContainer;

        /// <summary>
        /// Bus monitor Filter Settings
        /// </summary>
        [XmlElement("Filter")]
        public DSBusMonitorFilter m_BusMonitorFilter;

        /// <summary>
        /// View Settings
        /// </summary>
        [XmlElement("ViewSettings")]
        public DSViewSettingsContainer m_ViewSettings;

        /// <summary>
        /// Layout names config for visualization
        /// </summary>
        [XmlElement("LayoutNamesConfig")]
        public DSLayoutNameConfig m_LayoutNamesConfig;

        /// <summary>
        /// Container for replayfile settings
        /// </summary>
        [XmlElement("ReplaySettings")]
        public DSReplaySettings m_ReplaySettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public DSUserActionsContainer()
        {
            // Every child container is created here except m_LayoutNamesConfig. That one stays
            // null and is omitted from the XML until it is assigned.
            m_ActiveDBContainer = new DSActiveDBContainer();
            m_ViewSettings = new DSViewSettingsContainer();
            m_VFSettingsContainer = new DSVFSettingsContainer();
            m_BusMonitorFilter = new DSBusMonitorFilter();
            m_ReplaySettings = new DSReplaySettings();
            
        }

    }

    /// <summary>
    /// class DSActiveDBContainer
    /// This class holds all the DBC's that are curreltly visible in the 
    /// BMResources Node.
    /// </summary>
    public class DSActiveDBContainer
    {
        /// <summary>
        /// list of active databases
        /// </summary>
        private List<DSActiveDBSettings> m_DBList;

        /// <summary>
        /// DB List
        /// </summary>
        public DSActiveDBContainer()
        {
            // Backing store for the ActiveDB elements.
            m_DBList = new List<DSActiveDBSettings>();
        }

        /// <summary>
        /// AddToList: To add to the list
        /// </summary>
        /// <param name="a_ActiveDBSettings"></param>
        public void AddToList(DSActiveDBSettings a_ActiveDBSettings)
        {
            // No null or duplicate check. A null entry would make later lookups and RemoveFromList
            // throw.
            m_DBList.Add(a_ActiveDBSettings);
        }

        /// <summary>
        /// RemoveFromList: To remove a DB from the list
        /// </summary>
        /// <param name="a_ActiveDBSettings"></param>
        public void RemoveFromList(DSActiveDBSettings a_ActiveDBSettings)
        {
            foreach (DSActiveDBSettings activeDb in m_DBList)
            {
                // A database entry counts as equal only when controller, DBC name and main block
                // all match. This comparison is exact and case-sensitive, unlike the indexer.
                if (activeDb.m_sController == a_ActiveDBSettings.m_sController &&
                   activeDb.m_sDBCName == a_ActiveDBSettings.m_sDBCName &&
                   activeDb.m_sMainBlockName == a_ActiveDBSettings.m_sMainBlockName)
                {
                    // Removal happens inside the foreach. This is only allowed because the break
                    // comes straight after it: continuing the loop would make the enumerator throw
                    // InvalidOperationException.
                    m_DBList.Remove(activeDb);
                    break;
                }
            }
        }

        /// <summary>
        /// DSActiveDB Settings
        /// </summary>
        [XmlIgnore]
        public DSActiveDBSettings this[string a_varName]
        {
            get
            {
                foreach (DSActiveDBSettings activeDb in m_DBList)
                {
                    // Lookup is by DBC name alone and ignores case. When the same DBC is active on
                    // several controllers, only the first entry is returned.
                    if (activeDb.m_sDBCName.ToUpper() == a_varName.ToUpper())
                    {
                        return activeDb;
                    }
                }
                // No match gives null.
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set value Active Databse List in serialized mode
        /// </summary>
        [XmlElement("ActiveDB")]
        public DSActiveDBSettings[] ActiveDatabaseList
        {
            get
            {
                DSActiveDBSettings[] dsActiveDBs = new DSActiveDBSettings[m_DBList.Count];
                m_DBList.CopyTo(dsActiveDBs);
                return dsActiveDBs;
            }
            set
            {
                // A null value keeps the current list.
                if (value == null)
                    return;

                // Full replacement: cleared before copying.
                m_DBList.Clear();
                foreach (DSActiveDBSettings dsActiveDB in value)
                    m_DBList.Add(dsActiveDB);
            }
        }
    }


    /// <summary>
    /// class DSActiveDBSettings
    /// </summary>
    public class DSActiveDBSettings
    {
        /// <summary>
        /// Controller
        /// </summary>
        [XmlAttribute("attController")]
        public string m_sController;

        /// <summary>
        /// DBC Name
        /// </summary>
        [XmlAttribute("attDBC")]
        public string m_sDBCName;

        /// <summary>
        /// Main Block Name
        /// </summary>
        [XmlAttribute("attMainBlock")]
        public string m_sMainBlockName;
    }
}
