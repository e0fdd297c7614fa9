using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class defines Bus Monitor filter collections
    /// </summary>
    public class DSBusMonitorFilter
    {
        #region Member Variables
        /// <summary>
        /// serialized/deserializedelement for filter status
        /// </summary>
        [XmlElement("UnfilteredCANMonitoringWindowStatus")]
        public DSUnfilteredBMWStatusContainer m_DSUnfilteredBMWStatusContainer = null;

        /// <summary>
        /// Serialized/deserialized element for filter settings
        /// </summary>
        [XmlElement("FilterSettings")]
        public DSBusMonitorFilterContainer  m_DSBusMonitorFilterContainer = null;
        #endregion 

        #region Constructor / destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSBusMonitorFilter()
        {
            // Both children are created here, so a new instance writes both elements even when
            // they are empty. A loaded element replaces the default.
            m_DSUnfilteredBMWStatusContainer = new DSUnfilteredBMWStatusContainer();
            m_DSBusMonitorFilterContainer = new DSBusMonitorFilterContainer();
        }

        #endregion
    }
    
    /// <summary>
    /// class defines BusMonitor Filter settings collection
    /// </summary>
    public class DSBusMonitorFilterContainer
    {
        #region Member Variables
        /// <summary>
        /// serialized/deserialized list of filter settings
        /// </summary>
        [XmlIgnore]
        public List<DSBusMonitorFilterSetting> m_FilterSettingList = null;
        #endregion

        #region Constructor / destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSBusMonitorFilterContainer()
        {
            // Kept out of the XML directly. It is serialized through the FilterSetting array
            // property instead.
            m_FilterSettingList = new List<DSBusMonitorFilterSetting>();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Indexer to get filter instance based on filter ID
        /// </summary>
        [XmlIgnore]     
        public DSBusMonitorFilterSetting this[string a_filterID]
        {
            get
            {
                foreach (DSBusMonitorFilterSetting filterSetting in m_FilterSettingList)
                {
                    // The filter ID is compared exactly, with case taken into account, across all
                    // controllers. With the same ID on two controllers, the first stored entry is
                    // returned. Use the two-key indexer to pick by controller.
                    if (filterSetting.m_FilterID == a_filterID)
                    {
                        return filterSetting;
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// Indexer to get Filter setting based on controller/bus id
        /// </summary>
        public DSBusMonitorFilterSetting[] this[bool isController, string a_controllerID]
        {
            // isController is not read. The string argument alone selects entries by controller
            // ID.
            get
            {
                // The array is sized to the total filter count, not the match count. Matches come
                // first in list order, and the remaining slots stay null. Example: 5 filters with
                // 2 matching gives a length of 5, with nulls at indexes 2 to 4. Callers must stop
                // at the first null.
                DSBusMonitorFilterSetting[] filterSettingList = new DSBusMonitorFilterSetting[m_FilterSettingList.Count];
                int i = 0;
                foreach (DSBusMonitorFilterSetting filterSetting in m_FilterSettingList)
                {
                    // Exact, case-sensitive match. A null argument matches filters whose
                    // controller ID is null.
                    if (filterSetting.m_ControllerID == a_controllerID)
                    {
                        filterSettingList[i] = filterSetting;
                        i++;
                    }
                }
                return filterSettingList;
            }

        }

        /// <summary>
        /// Indexer to get filters based on ontroller and filter ID
        /// </summary>
        [XmlIgnore]     
        public DSBusMonitorFilterSetting this[string a_controllerID,string a_filterID]
        {
            get
            {
                foreach (DSBusMonitorFilterSetting filterSetting in m_FilterSettingList)
                {
                    // Both keys must match exactly, and the first match in list order is returned.
                    // Returns null when there is no match.
                    if (    filterSetting.m_ControllerID == a_controllerID
                         && filterSetting.m_FilterID == a_filterID
                       )
                    {
                        return filterSetting;
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// serialized/deserialized list of Filters settings
        /// </summary>
        [XmlElement("FilterSetting")]
        public DSBusMonitorFilterSetting[] FilterSetting
        {
            get
            {
                // Returns a copy, so changes to the returned array are not stored. Edit
                // m_FilterSettingList instead.
                DSBusMonitorFilterSetting[] filterSettingList = new DSBusMonitorFilterSetting[m_FilterSettingList.Count];
                m_FilterSettingList.CopyTo(filterSettingList);
                return filterSettingList;
            }
            set
            {
                //Ignore null assignments in the property
                if (value != null)
                {
                    // A non-null value replaces every stored filter, and an empty array clears
                    // them all.
                    m_FilterSettingList.Clear();
                    foreach (DSBusMonitorFilterSetting filterSetting in value)
                    {
                        m_FilterSettingList.Add(filterSetting);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// class defines serialized/deserialized variables of filter windows stauts
    /// </summary>
    public class DSUnfilteredBMWStatusContainer
    {
        #region Member variables
        /// <summary>
        /// serialized/deserialize list of filter window status
        /// </summary>
        [XmlIgnore]
        public List<DSWindowStatus> m_WindowStatusList = null;
        #endregion

        #region Properties
        /// <summary>
        /// serialized/deserialized list of Window status
        /// </summary>
        [XmlElement("WindowStatus")]
        public DSWindowStatus[] WindowStatus
        {
            // Returns a copy of the list in its current order. This relies on the constructor
            // having created the list.
            get
            {
                DSWindowStatus[] windowStatusList = new DSWindowStatus[m_WindowStatusList.Count];
                m_WindowStatusList.CopyTo(windowStatusList);
                return windowStatusList;
            }
            set
            {
                //Ignore null assignments in the property
                if (value != null)
                {
                    // A non-null array replaces all stored window states. A null array keeps them.
                    m_WindowStatusList.Clear();
                    foreach (DSWindowStatus windowStatus in value)
                    {
                        m_WindowStatusList.Add(windowStatus);
                    }
                }
            }
        }
        #endregion

        #region Constructor / destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSUnfilteredBMWStatusContainer()
        {
            // Created here so the getter, setter and indexer can always use the list. Public code
            // can still assign null to it.
            m_WindowStatusList = new List<DSWindowStatus>();
        }
        #endregion

        #region Public method / indexer
        /// <summary>
        /// indexer based on controller id
        /// </summary>
        [XmlIgnore]     
        public string this[string a_sControllerName]
        {
            get
            {
                // The controller name is compared exactly, with case taken into account. The first
                // match supplies the value.
                foreach (DSWindowStatus windowStatus in m_WindowStatusList)
                {
                    if (windowStatus.m_sControllerName == a_sControllerName)
                    {
                        return windowStatus.m_sIsMonitorWindowOpen;
                    }
                }
                // An unknown controller reads as the text of false ("False"), so a missing entry
                // is treated as a closed window. Note that this value is text, not a bool.
                return false.ToString();
            }
            set
            {
                bool bIsExist = false;
                // Every entry with this controller name is updated, not only the first. Without
                // this, duplicates loaded from a file could disagree.
                foreach (DSWindowStatus windowStatus in m_WindowStatusList)
                {
                    if (windowStatus.m_sControllerName == a_sControllerName)
                    {
                        windowStatus.m_sIsMonitorWindowOpen = value;
                        bIsExist = true;
                    }
                }
                // If no entry exists, the set adds one. After any set, the getter returns the
                // assigned value for that name.
                if (!bIsExist)
                {
                    DSWindowStatus newWindowStatus = new DSWindowStatus();
                    newWindowStatus.m_sControllerName = a_sControllerName;
                    newWindowStatus.m_sIsMonitorWindowOpen = value;
                    m_WindowStatusList.Add(newWindowStatus);
                }
            }

        }
        #endregion
     
    }


    /// <summary>
    /// class defines the attributes of a crontroller and bus monitor window status
    /// </summary>
    public class DSWindowStatus
    {
        #region Member variables
        /// <summary>
        /// Attribute for controller ID
        /// </summary>
        [XmlAttribute("ControllerID")]
        public string m_sControllerName = null;

        /// <summary>
        /// Attribute for Monitor window status 
        /// </summary>
        [XmlAttribute("MonitorWindowOpen")]
        public string m_sIsMonitorWindowOpen = null;
        #endregion
    }

    /// <summary>
    /// class defines the attributes of a filter settings 
    /// </summary>
    public class DSBusMonitorFilterSetting
    {
        #region Member Variables
        /// <summary>
        /// serialized/deserialized list of Filter item data
        /// </summary>
        [XmlIgnore]
        public List<DsFilterItemData> m_lFilterItemData = null;

        /// <summary>
        /// Attribute for Filter Controller ID
        /// </summary>
        [XmlAttribute("ControllerID")]
        public string m_ControllerID = null;

        /// <summary>
        /// Attribute for filter ID
        /// </summary>
        [XmlAttribute("FilterID")]
        public string m_FilterID = null;

        /// <summary>
        /// Attribute for filter name
        /// </summary>
        [XmlAttribute("FilterName")]
        public string m_FilterName = null;

        /// <summary>
        /// Attribute for filter active satus
        /// </summary>
        [XmlAttribute("FilterActive")]
        public string m_FilterActive = null;

        /// <summary>
        /// Attribute for monitor window status
        /// </summary>
        [XmlAttribute("MonitorWindowOpen")]
        public string m_MonitorWindowOpen = null;

        /// <summary>
        /// serialized/deserialized filter log setting
        /// </summary>
        [XmlElement("FilterLogData")]
        public DsFilterLogSetting m_FilterLogData = null;

        /// <summary>
        /// serialized/deserialized list of filter items
        /// </summary>
        [XmlElement("FilterData")]
        public DsFilterItemData[] FilterItemData
        {
            get
            {
                // Returns a copy of the items in their stored order.
                DsFilterItemData[] filterItems = new DsFilterItemData[m_lFilterItemData.Count];
                m_lFilterItemData.CopyTo(filterItems);
                return filterItems;
            }
            set
            {
                //Ignore null assignments in the property
                if (value != null)
                {
                    // A non-null array replaces all stored filter items. A null array keeps the
                    // current ones.
                    m_lFilterItemData.Clear();
                    foreach (DsFilterItemData filterItem in value)
                    {
                        m_lFilterItemData.Add(filterItem);
                    }
                }
            }
        }
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// constructor
        /// </summary>
        public DSBusMonitorFilterSetting()
        {
            // Both are created here, so FilterLogData is written even when it is empty, and the
            // item list is never null after construction.
            m_FilterLogData = new DsFilterLogSetting();
            m_lFilterItemData = new List<DsFilterItemData>();
        }
        #endregion
    }

    /// <summary>
    /// Class defines Filter Item attributes
    /// </summary>
    public class DsFilterItemData
    {
        /// <summary>
        /// Attribute to store the FilterItemName
        /// </summary>
        [XmlAttribute("attFilterItemName")]
        public string m_sFilterItemName = null;

        /// <summary>
        /// Attribute to store the FilterType
        /// </summary>
        [XmlAttribute("attFilterType")]
        public string m_sFilterType = null;

        /// <summary>
        /// Attribute to store the FilterDirection
        /// </summary>
        [XmlAttribute("attFilterDirection")]
        public string m_sFilterDirection = null;

        /// <summary>
        /// Attribute to store the FilterMode
        /// </summary>
        [XmlAttribute("attFilterMode")]
        public string m_sFilterMode = null;

        /// <summary>
        /// element to store the filter i dentifier range (FROM)
        /// </summary>
        [XmlElement("IdentifierRangeFrom")]
        public string m_sFilterIdentifierRangeFrom = null;

        /// <summary>
        /// element to store the filter identifierr range (TO)
        /// </summary>
        [XmlElement("IdentifierRangeTo")]
        public string m_sFilterIdentifierRangeTo = null;

        /// <summary>
        /// element to store the  filter priority
        /// </summary>
        [XmlElement("Priority")]
        public string m_sFilterItemPriority = null;

        /// <summary>
        /// element to store the CAN Unique ID for a data object
        /// </summary>
        [XmlElement("UniqueCANId")]
        public string m_sCANUniqueUD = null;

        /// <summary>
        /// element to store the controller name for a data object
        /// </summary>
        [XmlElement("ControllerName")]
        public string m_sControllerName = null;

    }

    /// <summary>
    /// class defines BusMonitor filter Log setting
    /// </summary>
    public class DsFilterLogSetting
    {
        #region Member Variables
        /// <summary>
        /// attribute to store filter setting log file name
        /// </summary>
        [XmlAttribute("attFilterLogFileName")]
        public string m_sFilterLogFileName = null;

        /// <summary>
        /// attribute to store filter setting log duration
        /// </summary>
        [XmlAttribute("attLogDuration")]
        public string m_sFilterLogDuration = null;

        /// <summary>
        /// attribute to store filter setting continuous logging
        /// </summary>
        [XmlAttribute("attContinuousLogging")]
        public string m_sFilterContinuousLogging = null;

        /// <summary>
        /// attribute to store filter setting active logging
        /// </summary>
        [XmlAttribute("attActiveLogging")]
        public string m_sFilterActiveLogging = null;

        /// <summary>
        /// attribute to store filter setting log mode
        /// </summary>
        [XmlAttribute("attLogMode")]
        public string m_sFilterLogMode = null;
        #endregion
    }
}
