/*
 * Defines an XML-serializable model of gateway block settings: name and version attributes, TRC
 * info, and lists of controllers, main blocks, variables, ECU lists and filters. Each collection
 * lives in a private List that XmlSerializer reaches only through an array property. The getter of
 * that property returns a fresh copy of the list, and the setter replaces the list's contents or
 * ignores null. Indexers and helper methods search these lists linearly. A filter holds its own
 * message and its own variable list, which is separate from the block-level variables.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    public class DSCANMMGatewayBlockSettings
    {
        [XmlAttribute("Name")]
        public string m_sName;

        [XmlAttribute("Version")]
        public string m_sVersion;

        [XmlElement("TRCInfo")]
        public DsGatewayTRCInfo m_GatewayTRCInfo;

        /// <summary>
        /// Backing lists for the XmlElement array properties below. Each list is created in the
        /// constructor and never reassigned in this class, so getters, indexers and helpers use
        /// them without null checks.
        /// </summary>
        private List<DsGateWayCANMMController> m_GateWayCANMMControllerList;
        private List<DsGateWayCANMMMainBlock> m_GateWayCANMMMainBlockList;
        private List<DsVariable> m_VariableList;
        private List<DsECUList> m_listECUList;
        private List<DsGateWayFilter> m_FilterList;

        /// <summary>
        /// Creates the TRC info and all five lists up front, so a new or partly deserialized object
        /// yields empty arrays from its getters instead of throwing.
        /// </summary>
        public DSCANMMGatewayBlockSettings()
        {
            m_GatewayTRCInfo = new DsGatewayTRCInfo();

            m_GateWayCANMMControllerList = new List<DsGateWayCANMMController>();
            m_GateWayCANMMMainBlockList = new List<DsGateWayCANMMMainBlock>();
            m_VariableList = new List<DsVariable>();
            m_listECUList = new List<DsECUList>();
            m_FilterList = new List<DsGateWayFilter>();
        }

        [XmlElement("CANMMController")]
        public DsGateWayCANMMController[] CANMMController
        {
            // Returns a new array on each call, filled by CopyTo, so adding to or removing from
            // the array leaves the list unchanged. The elements are the same objects, so editing
            // their fields does change the stored entries.
            get 
            { 
                DsGateWayCANMMController[] arrControllers = new DsGateWayCANMMController[m_GateWayCANMMControllerList.Count];
                m_GateWayCANMMControllerList.CopyTo(arrControllers);
                return arrControllers; 
            }
            set
            {
                // A null assignment is ignored and keeps the current entries. Any non-null array
                // replaces the whole list, so assigning an empty array clears it.
                if (value == null)
                    return;
                m_GateWayCANMMControllerList.Clear();
                foreach (DsGateWayCANMMController controllerObject in value)
                {
                    m_GateWayCANMMControllerList.Add(controllerObject);
                }
            }
        }

        /// <summary>
        /// Uses the same copy-on-get and replace-on-set pattern as CANMMController. Whether this
        /// list is non-empty is what IsMainBlockType reports.
        /// </summary>
        [XmlElement("CANMMMainBlock")]
        public DsGateWayCANMMMainBlock[] CANMMMainBlock
        {
            get
            {
                DsGateWayCANMMMainBlock[] arrMainBlocks = new DsGateWayCANMMMainBlock[m_GateWayCANMMMainBlockList.Count];
                m_GateWayCANMMMainBlockList.CopyTo(arrMainBlocks);
                return arrMainBlocks;
            }
            set
            {
                if (value == null)
                    return;
                m_GateWayCANMMMainBlockList.Clear();
                foreach (DsGateWayCANMMMainBlock mainBlockObject in value)
                {
                    m_GateWayCANMMMainBlockList.Add(mainBlockObject);
                }
            }
        }

        [XmlElement("Variable")]
        public DsVariable[] Variable
        {
            get
            {
                DsVariable[] msgVarContainer = new DsVariable[m_VariableList.Count];
                m_VariableList.CopyTo(msgVarContainer);
                return msgVarContainer;
            }
            set
            {
                if (value == null)
                    return;
                m_VariableList.Clear();
                foreach (DsVariable varObject in value)
                {
                    m_VariableList.Add(varObject);
                }
            }
        }

        /// <summary>
        /// string indexer for rtivariable list
        /// </summary>
        [XmlIgnore]
        public DsVariable this[string a_ShortName]
        {
            // Linear search on upper-cased short names, so "abc" finds "ABC". When names repeat,
            // the first match wins; when nothing matches, the result is null. A null argument, or
            // an entry with a null short name, throws NullReferenceException.
            get
            {
                foreach (DsVariable rtiVar in m_VariableList)
                {
                    if (rtiVar.m_sShortName.ToUpper() == a_ShortName.ToUpper())
                    {
                        return rtiVar;
                    }
                }
                return null;
            }
        }

        [XmlElement("ECUList")]
        public DsECUList[] ECUList
        {
            get
            {
                DsECUList[] namedEcuContainer = new DsECUList[m_listECUList.Count];
                m_listECUList.CopyTo(namedEcuContainer);
                return namedEcuContainer;
            }
            set
            {
                if (value == null)
                    return;
                m_listECUList.Clear();
                foreach (DsECUList namedEcuObject in value)
                {
                    m_listECUList.Add(namedEcuObject);
                }
            }
        }

        [XmlElement("Filter")]
        public DsGateWayFilter[] Filter
        {
            get
            {
                DsGateWayFilter[] filterContainer = new DsGateWayFilter[m_FilterList.Count];
                m_FilterList.CopyTo(filterContainer);
                return filterContainer;
            }
            set
            {
                if (value == null)
                    return;
                m_FilterList.Clear();
                foreach (DsGateWayFilter filterObject in value)
                {
                    m_FilterList.Add(filterObject);
                }
            }
        }



        [XmlIgnore]
        public DsGateWayFilter this[string a_sFilterType, string a_sMessageName]
        {
            // Matches type and message name exactly and case-sensitively, unlike the short-name
            // indexer. For example, ("j1939", "EngineData") finds only a filter with exactly that
            // type and message name. Returns the first match or null.
            get
            {
                foreach (DsGateWayFilter dsFilter in m_FilterList)
                {
                    if (dsFilter.m_sType == a_sFilterType && dsFilter.m_Message.m_sName == a_sMessageName )
                    {
                        return dsFilter;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the live backing list, not a copy, so adding or removing through the result
        /// changes what the ECUList property later serializes.
        /// </summary>
        public List<DsECUList> GetEcuList()
        {
            if(m_listECUList != null)
                return m_listECUList;

            return null;
        }

        /// <summary>
        /// Builds a new list of the ECU lists whose direction string parses to iDirection.
        /// Direction "1" matches 1, and a null direction parses as 0. A non-numeric direction such
        /// as "rx" makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public List<DsECUList> GetEcuList(int iDirection)
        {
            List<DsECUList> ecuReceived = new List<DsECUList>();

            foreach (DsECUList dsEcu in m_listECUList)
            {
                if (Convert.ToInt32(dsEcu.m_sdirection) == iDirection)
                {
                    ecuReceived.Add(dsEcu);
                }
            }

            return ecuReceived;

        }
         

        /// <summary>
        /// True as soon as at least one CANMMMainBlock entry exists, whatever its content. An empty
        /// list, including one left by assigning an empty array, gives false.
        /// </summary>
        public bool IsMainBlockType()
        {
            if (m_GateWayCANMMMainBlockList.Count > 0)
                return true;
            else
                return false;

        }
        
    }

    public class DsGatewayTRCInfo
    {
        [XmlElement("TRCPrefixGlobal")]
        public string m_sTRCPrefixGlobal;
    }

    public class DsGateWayCANMMController
    {
        [XmlAttribute("gwbus")]
        public string m_sgwbus;

        [XmlAttribute("nameref")]
        public string m_snameref;

    }

    public class DsGateWayCANMMMainBlock
    {
        [XmlAttribute("gwbus")]
        public string m_sgwbus;

        [XmlAttribute("nameref")]
        public string m_snameref;

    }

    public class DsVariable
    {
        [XmlAttribute("short-name")]
        public string m_sShortName;
        [XmlElement("TRC")]
        public string m_sTRC;
        [XmlElement("Name")]
        public string m_sName;
    }

    /// <summary>
    /// One direction-tagged group of ECUs. The direction stays a string and is parsed only by
    /// GetEcuList(int) on the block settings.
    /// </summary>
    public class DsECUList
    {
        [XmlAttribute("direction")]
        public string m_sdirection;

        private List<DsECU> m_NamedECUList; 

        public DsECUList()
        {
            m_NamedECUList = new List<DsECU>();
        }

        [XmlElement("ECU")]
        public DsECU[] ECU
        {
            get
            {
                DsECU[] namedEcuContainer = new DsECU[m_NamedECUList.Count];
                m_NamedECUList.CopyTo(namedEcuContainer);
                return namedEcuContainer;
            }
            set
            {
                if (value == null)
                    return;
                m_NamedECUList.Clear();
                foreach (DsECU namedEcuObject in value)
                {
                    m_NamedECUList.Add(namedEcuObject);
                }
            }
        }
    }

    public class DsECU
    {
        [XmlAttribute("name")]
        public string m_sName;
        [XmlAttribute("address")]
        public string m_sAddress;
    }

    public class DsGateWayFilter
    {
        [XmlAttribute("type")]
        public string m_sType;
        [XmlAttribute("direction")]
        public string m_sDirection;
        [XmlElement("Message")]
        public DSGateWayMessage m_Message;
        /// <summary>
        /// Variables local to this filter, kept apart from the block-level Variable list and
        /// handled with the same copy and replace pattern.
        /// </summary>
        private List<DsVariable> m_VariableList ;
        [XmlElement("PDUFormat")]
        public string m_PDUFormat;

        /// <summary>
        /// The message is created up front so the two-argument indexer of the block settings can
        /// read m_Message.m_sName on a filter that had no Message element.
        /// </summary>
        public DsGateWayFilter()
        {
            m_Message = new DSGateWayMessage();
            m_VariableList = new List<DsVariable>();
        }

        [XmlElement("Variable")]
        public DsVariable[] Variable
        {
            get
            {
                DsVariable[] msgVarContainer = new DsVariable[m_VariableList.Count];
                m_VariableList.CopyTo(msgVarContainer);
                return msgVarContainer;
            }
            set
            {
                if (value == null)
                    return;
                m_VariableList.Clear();
                foreach (DsVariable varObject in value)
                {
                    m_VariableList.Add(varObject);
                }
            }
        }

        /// <summary>
        /// string indexer for rtivariable list
        /// </summary>
        [XmlIgnore]
        public DsVariable this[string a_ShortName]
        {
            get
            {
                foreach (DsVariable rtiVar in m_VariableList)
                {
                    if (rtiVar.m_sShortName.ToUpper() == a_ShortName.ToUpper())
                    {
                        return rtiVar;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Function to detect whether Filter is J1939
        /// </summary>
        public bool IsFilterJ1939
        {
            // Exact, case-sensitive comparison with the type attribute: "j1939" gives true, while
            // "J1939" or null gives false.
            get
            {
                if (m_sType == "j1939")
                    return true;
                else
                    return false;
            }
        }
    }

    public class DSGateWayMessage
    {
        [XmlElement("Name")]
        public string m_sName;
        [XmlElement("TxECU")]
        public string m_sTxECU;
    }
}
