using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class to contain all view settings in each of dts
    /// </summary>
    public class DSViewSettingsContainer
    {
        #region Member Variable
        /// <summary>
        /// Stays null until a caller assigns it, and the constructor does not create it. Callers
        /// must check for null before use, for example after loading a session that has no
        /// Databases element.
        /// </summary>
        [XmlElement("Databases")]
        public DSViewSettingsDBContainer m_DatabaseContainer = null;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DSViewSettingsContainer()
        {
            
        }
        #endregion
    }
    /// <summary>
    /// class defines database collection
    /// </summary>
    public class DSViewSettingsDBContainer
    {
        #region Member Variable
        /// <summary>
        /// Order of the list is the order of the Database elements written and read, and duplicate
        /// names are allowed.
        /// </summary>
        private List<DSViewsDBSettings> m_DBList = null; 
        #endregion


        #region Constructor/Destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSViewSettingsDBContainer()
        {
            m_DBList = new List<DSViewsDBSettings>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// adds a database setting to collection
        /// </summary>
        /// <param name="a_databaseSetting"></param>
        public void AddDatabase(DSViewsDBSettings a_databaseSetting)
        {
            // No duplicate check: adding the same DBC name twice keeps both entries, and the
            // indexer returns the first one.
            m_DBList.Add(a_databaseSetting);
        }

        /// <summary>
        /// removes all database setting
        /// </summary>
        public void RemoveAll()
        {
            // Empties the collection but keeps the same list instance, so the container stays
            // usable.
            m_DBList.Clear();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Indexer to get database setting based on varname
        /// </summary>
        [XmlIgnore]     
        public DSViewsDBSettings this[string a_varName]
        {
            get
            {
                foreach (DSViewsDBSettings dbSetting in m_DBList)
                {
                    // The match ignores case through ToUpper, so "abc" and "ABC" are the same
                    // database. Every stored m_sDBCName and the argument must be non-null, or
                    // ToUpper throws.
                    if (dbSetting.m_sDBCName.ToUpper() == a_varName.ToUpper())
                    {
                        return dbSetting;
                    }
                }
                // Returns null when nothing matches, including on an empty collection.
                return null;
            }
 
        }

        /// <summary>
        /// serialized/deserialized list of open view settings
        /// </summary>
        [XmlElement("Database")]
        public DSViewsDBSettings[] DatabaseList
        {
            get
            {
                // Returns a copy: editing the returned array does not change the stored list.
                DSViewsDBSettings[] dbSettingList = new DSViewsDBSettings[m_DBList.Count];
                m_DBList.CopyTo(dbSettingList);
                return dbSettingList;
            }
            set
            {
                //Ignore null assignments in the property
                if (value == null)
                {
                    // A null assignment keeps the current list, so an absent element leaves
                    // earlier entries in place.
                    return;
                }
                // A non-null assignment replaces the whole list in the order given. An empty array
                // leaves the collection empty.
                m_DBList.Clear();
                foreach (DSViewsDBSettings dbSetting in value)
                {
                    m_DBList.Add(dbSetting);
                }
            }
        }
        #endregion

    }
    
    /// <summary>
    /// class defines a Database
    /// </summary>
    public class DSViewsDBSettings
    {
        #region Member Variable
        /// <summary>
        /// Attribute to store DBC ID
        /// </summary>
        [XmlAttribute("attDBCID")]
        public string m_sDBCName = null;

        /// <summary>
        /// Attribute to store Controller ID
        /// </summary>
        [XmlAttribute("attControllerID")]
        public string m_sController = null;

        /// <summary>
        /// Element to store global open view settings status
        /// </summary>
        [XmlElement("Global")]
        public string m_sIsGlobalViewOpen = null;

        /// <summary>
        /// Element to the open view settings collection
        /// </summary>
        [XmlElement("views")]
        public DSOpenViewsContainer m_OpenViewContainer = null;

        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSViewsDBSettings()
        {
            // Created here so m_OpenViewContainer is never null after construction. A loaded
            // "views" element replaces it.
            m_OpenViewContainer = new DSOpenViewsContainer();
        }

        #endregion
    }
    
    /// <summary>
    /// class define a collection of view settings
    /// </summary>
    public class DSOpenViewsContainer
    {
        #region Member Variable
        private List<DSOpenViewSettings> m_ViewList = null; 
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSOpenViewsContainer()
        {
            m_ViewList = new List<DSOpenViewSettings>();
        }
        #endregion


        #region Public Methods


        /// <summary>
        /// Appends without checking for an existing view with the same message name and type. Call
        /// Exists first if duplicates are unwanted.
        /// </summary>
        public void AddOpenViewSetting(DSOpenViewSettings a_OpenViewSetting)
        {
            m_ViewList.Add(a_OpenViewSetting);
        }

        /// <summary>
        /// checks whether a view settings exists in the collection or not
        /// </summary>
        /// <param name="a_rOpenViewSetting">the view setting instance to be checked</param>
        /// <returns></returns>
        public bool Exists(ref DSOpenViewSettings a_rOpenViewSetting)
        {
            bool bisExist = false;
            foreach (DSOpenViewSettings openViewSetting in m_ViewList)
            {
                // Two views count as the same when both message name and view type match exactly,
                // with case taken into account. The indexer below matches on name only, and
                // ignores case.
                if (    openViewSetting.m_sMessageName == a_rOpenViewSetting.m_sMessageName
                     && openViewSetting.m_sViewType == a_rOpenViewSetting.m_sViewType)
                {
                    bisExist = true;
                    break;
                }
            }
            return bisExist;
        }

        /// <summary>
		/// Method to remove the view settings from the view settings list
		/// </summary>
		/// <param name="a_rOpenViewSetting">rreference to a view setting</param>
		/// <returns>True if success</returns>
		public bool RemoveOpenViewSetting(DSOpenViewSettings a_rOpenViewSetting)
		{
			bool bisSuccess = false;
			for(int n=0;n<m_ViewList.Count;n++)
			{
                DSOpenViewSettings openViewSettings = m_ViewList[n];
				// The match uses the same rule as Exists: exact message name plus view type. All
				// matching entries are removed, not just the first.
				if(	   openViewSettings.m_sMessageName == a_rOpenViewSetting.m_sMessageName 
					&& openViewSettings.m_sViewType == a_rOpenViewSetting.m_sViewType)
				{
                    m_ViewList.RemoveAt(n);
                    bisSuccess = true;
					// Setting n to -1 makes the loop's n++ restart the scan at index 0 after a
					// removal. The indices after the removed item shift down by one. Example: with
					// matches at 1 and 2, removing 1 moves the second match to 1, and the rescan
					// finds it.
					n = -1;//start again
				}
			}
			// Returns true if at least one entry was removed, and false if none matched or the
			// list was empty.
			return bisSuccess;
		}

        /// <summary>
        /// removes all view settings
        /// </summary>
        public void RemoveAll()
        {
            m_ViewList.Clear();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Indexer to to get Open View setting based on Msg Id.
        /// </summary>
        [XmlIgnore]     
        public DSOpenViewSettings this[string a_sMsgId]
        {
            get
            {
                foreach (DSOpenViewSettings openViewSetting in m_ViewList)
                {
                    // The match is on message name only, ignoring case, and returns the first
                    // match even when several view types share the name. Stored names and the
                    // argument must be non-null, or ToUpper throws.
                    if (openViewSetting.m_sMessageName.ToUpper() == a_sMsgId.ToUpper())
                    {
                        return openViewSetting;
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// serialized/deserialized list of open view settings
        /// </summary>
        [XmlElement("view")]
        public DSOpenViewSettings[] OpenViewList
        {
            get
            {
                DSOpenViewSettings[] openViewSettingsList = new DSOpenViewSettings[m_ViewList.Count];
                m_ViewList.CopyTo(openViewSettingsList);
                return openViewSettingsList;
            }
            set
            {
                //Ignore null assignments in the property
                if (value == null)
                {
                    return;
                }
                // Replaces the whole list when a non-null array arrives. A null assignment leaves
                // the list unchanged.
                m_ViewList.Clear();
                foreach (DSOpenViewSettings openViewSettings in value)
                {
                    m_ViewList.Add(openViewSettings);
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Class defines the attributes of a view
    /// </summary>
    public class DSOpenViewSettings
    {

        #region Member Variable
        /// <summary>
        /// This list is held privately and is written and read through OpenViewVariableList as
        /// "var" elements.
        /// </summary>
        private List<DSOpenViewVariable> m_varList = null;
        /// <summary>
        /// Attribute for View Message Id
        /// </summary>
        [XmlAttribute("attMsgID")]
        public string m_sMessageID = null;

        /// <summary>
        /// Attribute for View Message Name, cannot be empty or null
        /// </summary>
        [XmlAttribute("attMsgName")]
        public string m_sMessageName = null;

        /// <summary>
        /// Attribute View Type, this can be MainMessage, Signal or Node
        /// </summary>
        [XmlAttribute("attType")]
        public string m_sViewType = null;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DSOpenViewSettings()
        {
            // The variable list always exists, so the indexer and the list property never see a
            // null list.
            m_varList = new List<DSOpenViewVariable>();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Indexer to get Open View Variable from variable name 
        /// </summary>
        [XmlIgnore]     
        public DSOpenViewVariable this[string a_varName]
        {
            get
            {
                foreach (DSOpenViewVariable openViewVariable in m_varList)
                {
                    // The name is compared ignoring case, and the first match wins. Stored names
                    // and the argument must be non-null, or ToUpper throws.
                    if (openViewVariable.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return openViewVariable;
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// serialized/deserialized list of variables
        /// </summary>
        [XmlElement("var")]
        public DSOpenViewVariable[] OpenViewVariableList
        {
            get
            {
                DSOpenViewVariable[] openViewVarList = new DSOpenViewVariable[m_varList.Count];
                m_varList.CopyTo(openViewVarList);
                return openViewVarList;
            }
            set
            {
                //Ignore null assignments in the property
                if (value == null)
                {
                    return;
                }
                // Replaces all variables when the value is non-null. A null value keeps the
                // existing ones.
                m_varList.Clear();
                foreach (DSOpenViewVariable openViewVar in value)
                {
                    m_varList.Add(openViewVar);
                }
            }
        }

        
        #endregion

    }

    /// <summary>
    /// Class defines varibale attributes
    /// </summary>
    public class DSOpenViewVariable
    {
        /// <summary>
        /// Attribute to store the variable name
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sName = null;

        /// <summary>
        /// Attribute to store the variable value
        /// </summary>
        [XmlAttribute("attVal")]
        public string m_sVal = null;
    }
}
