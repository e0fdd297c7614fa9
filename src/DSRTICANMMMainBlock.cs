/*
 * Defines an XML-serializable model of one main block: a database link, general info, TRC
 * prefixes, and a settings container that splits into global, ECU and message settings. Most
 * containers keep a private List, expose it to XmlSerializer as an array property whose getter
 * copies it, and offer a string indexer that matches names ignoring case. The message container
 * keeps its stored count in step with the list on add, insert and delete. The CRC, variation,
 * signal and ECU containers append in their array setters instead of replacing. Fields marked
 * XmlIgnore hold runtime-only state that is neither written nor read with the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Root of one main block. Flags such as IsUDDB and DBCFixConnection are kept as the raw
    /// strings read from XML, not as bools.
    /// </summary>
    public class DSRTICANMMMainBlock
    {
        [XmlAttribute("attIdx")]
        public string m_sIndex;

        [XmlAttribute("attName")]
        public string m_sName;

        [XmlElement("DataBaseLink")]
        public DSRTIDataBaseLink m_DBLink;

        [XmlElement("Type")]
        public string m_sType;

        [XmlElement("GenInfo")]
        public DSRTIGeneralInfoSettings m_GeneralInfo;

        [XmlElement("TRCInfos")]
        public DSRTITRCInfoSettings m_TRCInfo;

        [XmlElement("Settings")]
        public DSRTISettingsContainer m_Settings;

        [XmlElement("IsUDDB")]
        public string m_sUDBB;

        [XmlElement("UDDBName")]
        public string m_UDDBName;

        [XmlElement("DBCFixConnection")]
        public string m_IsDBCFixConnection;

        /// <summary>
        /// XmlIgnore, so this flag is never persisted and is false after deserialization until code
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public bool m_bHasMessages;
    }

    public class DSRTIDataBaseLink
    {
        [XmlElement("A")]
        public string m_sIsActive;

        [XmlElement("ID")]
        public string m_sDBId;

        [XmlElement("Name")]
        public string m_sDBCName; 

        [XmlElement("Date")]
        public string m_sdbcDate;
    }

    public class DSRTISettingsContainer
    {
        [XmlElement("Global")]
        public DSRTIGlobalSettingsContainer m_GlobalSettings;

        [XmlElement("ECUs")]
        public DSRTIECUContainer m_ECUSettings; 

        [XmlElement("Msgs")]
        public DSRTIMessageContainer m_Messages;

    }

    /// <summary>
    /// Holds the block's messages in order. attCount is stored, not computed, so it matches the
    /// list only after AddMessage, InsertMessage or DeleteRTIMessage; until then it holds whatever
    /// the XML contained.
    /// </summary>
    public class DSRTIMessageContainer
    {
        [XmlAttribute("attCount")]
        public short m_iCount;

        private List<DSRTIMessage> m_msgList;

        public DSRTIMessageContainer()
        {
            m_msgList = new List<DSRTIMessage>();
        }

        [XmlIgnore]
        public DSRTIMessage this[string a_varName]
        {
            // Case-insensitive, first-match search on the Name attribute that returns null when
            // nothing matches. A null argument, or a message with a null name, throws
            // NullReferenceException.
            get
            {
                foreach (DSRTIMessage rtiMsg in m_msgList)
                {
                    if (rtiMsg.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return rtiMsg;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// integer indexer for DSRTIMessage based on message ID
        /// </summary>
        [XmlIgnore]
        public DSRTIMessage this[int a_iMsgID]
        {
            // Compares the ID attribute string with the decimal text of the argument, so ID "256"
            // matches 256 but "0x100" and " 256" do not. The hex form is held separately in
            // m_HexID.
            get
            {
                foreach (DSRTIMessage rtiMsg in m_msgList)
                {
                    if (rtiMsg.m_sID == a_iMsgID.ToString())
                    {
                        return rtiMsg;
                    }
                }
                return null;
            }
        }
                
        
        [XmlElement("Msg")]
        public DSRTIMessage[] m_arrMsg
        {
            get 
            { 
                DSRTIMessage[] arrMsgContainer = new DSRTIMessage[m_msgList.Count];
                m_msgList.CopyTo(arrMsgContainer);
                return arrMsgContainer; 
            }
            // Replaces the list but leaves m_iCount unchanged. After deserialization the count
            // therefore comes from attCount in the XML, not from the number of Msg elements.
            set
            {
                if (value == null)
                    return;
                m_msgList.Clear();
                foreach (DSRTIMessage messageObject in value)
                {
                    m_msgList.Add(messageObject);
                }
            }
        }

        /// <summary>
        /// Appends the message, then resyncs the count. Convert.ToInt16 throws OverflowException
        /// once the list passes 32767 entries, and by then the message has already been added.
        /// </summary>
        public void AddMessage(DSRTIMessage a_oMsg)
        {
            m_msgList.Add(a_oMsg);
            m_iCount = Convert.ToInt16(m_msgList.Count);
        }

        /// <summary>
        /// msgIndx may range from 0 to Count inclusive, where Count appends. Any other value makes
        /// List.Insert throw ArgumentOutOfRangeException before the count changes. For example,
        /// with 3 messages, index 1 puts the new one second.
        /// </summary>
        public void InsertMessage(DSRTIMessage rtiMsg, int msgIndx)
        {
            if (m_msgList != null)
            {
                m_msgList.Insert(msgIndx, rtiMsg);
                m_iCount = Convert.ToInt16(m_msgList.Count);
            }
        }

        /// <summary>
        /// Same effect as AddMessage: appends at the end and resyncs the count.
        /// </summary>
        public void InsertMessage(DSRTIMessage rtiMsg)
        {
            if (m_msgList != null)
            {
                m_msgList.Add(rtiMsg);
                m_iCount = Convert.ToInt16(m_msgList.Count);
            }
        }

        /// <summary>
        /// Contains, IndexOf and Remove use default equality, which means the same instance,
        /// because DSRTIMessage does not override Equals; an equal-looking copy is not found.
        /// indxMainBlock gets the position the message held before removal, or -1 when nothing was
        /// removed. For example, deleting the second of three messages yields 1 and a count of 2.
        /// </summary>
        public bool DeleteRTIMessage(DSRTIMessage a_oMsg, out int indxMainBlock)
        {
            bool blnRet = false;
            indxMainBlock = -1;
            if (m_msgList != null)
            {
                if (m_msgList.Contains(a_oMsg) == true)
                {
                    indxMainBlock = m_msgList.IndexOf(a_oMsg);
                    m_msgList.Remove(a_oMsg);
                    blnRet = true;
                    m_iCount = Convert.ToInt16(m_msgList.Count);
                }
            }
            return blnRet;
        }
    }

    /// <summary>
    /// Common shape of an enable-able variable: active flag A, instrument type, TRC variable name
    /// TN and display name DN, all as strings. m_sFQVariableName is XmlIgnore and is never
    /// persisted.
    /// </summary>
    public class DSRTIGlobalEnableSettings
    {
        [XmlElement("A")]
        public string m_sIsActive;

        [XmlElement("Type")]
        public string m_instrumentType;

        [XmlElement("TN")]
        public string m_sTRCVarName;

        [XmlIgnore]
        public string m_sFQVariableName;

        [XmlElement("DN")]
        public string m_sDisplayName;
    }

    /// <summary>
    /// Adds the attName attribute that the generic and ECU indexers search on. Its own
    /// m_sFQVariableName hides the inherited field of the same name, so which field a read or write
    /// touches depends on the static type of the reference.
    /// </summary>
    public class DSRTIGenericVariableTemplate : DSRTIGlobalEnableSettings
    {
        [XmlAttribute("attName")]
        public string m_svariableName;

        [XmlIgnore]
        public string m_sFQVariableName;
    }

    public class DSRTIGenericSettingsContainer
    {
        private List<DSRTIGenericVariableTemplate> m_GenericVariableList;

        public DSRTIGenericSettingsContainer()
        {
            m_GenericVariableList = new List<DSRTIGenericVariableTemplate>();
        }

        [XmlIgnore]
        public DSRTIGenericVariableTemplate this[string a_varName]
        {
            get
            {
                // Matches attName ignoring case and returns the first hit or null. A null
                // argument, or an entry with a null attName, throws.
                foreach (DSRTIGenericVariableTemplate rtiVar in m_GenericVariableList)
                {
                    if (rtiVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        return rtiVar;
                    }
                }
                return null;
            }
        }

        [XmlElement("GlobalVar")]
        public DSRTIGenericVariableTemplate[] GlobalVariableList
        {
            get
            {
                DSRTIGenericVariableTemplate[] arrVarContainer = new DSRTIGenericVariableTemplate[m_GenericVariableList.Count];
                m_GenericVariableList.CopyTo(arrVarContainer);
                return arrVarContainer;
            }
            // Replaces the list on a non-null array and ignores null, like the message container.
            set
            {
                if (value == null)
                    return;
                m_GenericVariableList.Clear();
                foreach (DSRTIGenericVariableTemplate varObject in value)
                {
                    m_GenericVariableList.Add(varObject);
                }
            }
        }
    }

    public class DSRTIGlobalSettingsContainer
    {
        [XmlElement("Generic")]
        public DSRTIGenericSettingsContainer m_GenericContainer;

        [XmlElement("CRCs")]
        public DSRTICRCContainer m_CRCs;

        [XmlElement("Var")]
        public DSRTIVariation m_Variation;
    }

    /// <summary>
    /// Carries its own CRCs element. It is a separate DSRTICRCContainer instance from the one under
    /// the global settings, stored at a different XML location.
    /// </summary>
    public class DSRTIGeneralInfoSettings
    {
        [XmlElement("Ver")]
        public string m_sVersion;

        [XmlElement("Var")]
        public string m_sVariation;

        [XmlElement("BusName")]
        public string m_sBusName;

        [XmlElement("CANName")]
        public string m_sCANName;

        [XmlElement("CANUniqueID")]
        public string m_sCANUniqueID;

        [XmlElement("CapMsgs")]
        public DSRTICaptureMessageSettings m_captureMsgSettings;

        [XmlElement("GW")]
        public string m_sGateway;

        [XmlElement("J1939")]
        public string m_sIsJ1939;

        [XmlElement("CRCs")]
        public DSRTICRCContainer m_CRCContainer; 
    }

    public class DSRTIBaudRateSettings
    {
        [XmlElement("Unit")]
        public string m_sUnit;

        [XmlElement("Val")]
        public string m_sRate;
    }

    public class DSRTIBlockDBSettings
    {
        [XmlElement("A")]
        public string m_sIsActive;
    }

    public class DSRTIFreeRawMessageSettings
    {
        [XmlElement("A")]
        public string m_sIsActive;

        [XmlElement("Num")]
        public short m_iNumMsgs;
    }

    public class DSRTICaptureMessageSettings
    {
        [XmlElement("A")]
        public string m_sIsActive;

        [XmlElement("MsgDetails")]
        public DSRTICapMsgDetails m_MsgDetails;
    }

    /// <summary>
    /// Holds only the names of captured messages. attCount is a separate string attribute that the
    /// MessageNames setter does not update.
    /// </summary>
    public class DSRTICapMsgDetails
    {
        private List<string> m_MsgList;

        [XmlAttribute("attCount")]
        public string m_sMsgCount;

        public DSRTICapMsgDetails()
        {
            m_MsgList = new List<string>();
        }

        /// <summary>
        /// string indexer for capture message
        /// </summary>
        [XmlIgnore]
        public bool this[string a_varName]
        {
            // A membership test rather than a lookup: true if any stored name equals the argument
            // ignoring case, so "engine" matches "ENGINE". A null argument, or a null stored name,
            // throws.
            get
            {
                foreach (string strMsgName in m_MsgList)
                {
                    if (strMsgName.ToUpper() == a_varName.ToUpper())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        [XmlElement("Name")]
        public string[] MessageNames
        {
            get
            {
                string[] strArrMsgNames = new string[m_MsgList.Count];
                m_MsgList.CopyTo(strArrMsgNames);
                return strArrMsgNames;
            }
            set
            {
                if (value == null)
                    return;
                m_MsgList.Clear();
                foreach (string messageObject in value)
                {
                    m_MsgList.Add(messageObject);
                }
            }
        }
    }

    public class DSRTITRCInfoSettings
    {
        [XmlElement("TRCPrefixGlobal")]
        public string m_sTRCGlobalPrefix;

        [XmlElement("TRCPrefixMsg")]
        public DSRTITRCMsgPrefixSettings m_trcMsgPrefixSettings;
    }

    public class DSRTITRCMsgPrefixSettings
    {
        [XmlElement("RX")]
        public string m_sTRCRXMsgPrefix;

        [XmlElement("TX")]
        public string m_sTRCTXMsgPrefix;

        [XmlElement("Capt")]
        public string m_sTRCCaptMsgPrefix;
    }

    /// <summary>
    /// m_iCRCCount mirrors the attCount attribute and is not changed by the setter or by
    /// AddCRCElement.
    /// </summary>
    public class DSRTICRCContainer
    {
        [XmlAttribute("attCount")]
        public short m_iCRCCount;

        private List<DSRTICRCSettings> m_CRCList;

        public DSRTICRCContainer()
        {
            m_CRCList = new List<DSRTICRCSettings>();
        }

        ~DSRTICRCContainer()
        {
            m_CRCList = null;
        }

        [XmlIgnore]
        public DSRTICRCSettings this[string a_varName]
        {
            get
            {
                foreach (DSRTICRCSettings rtiCRCSetting in m_CRCList)
                {
                    if (rtiCRCSetting.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return rtiCRCSetting;
                    }
                }
                return null;
            }
        }

        [XmlElement("CRC")]
        public DSRTICRCSettings[] CRCList
        {
            get
            {
                DSRTICRCSettings[] rtiArrCRCs = new DSRTICRCSettings[m_CRCList.Count];
                m_CRCList.CopyTo(rtiArrCRCs);
                return rtiArrCRCs;
            }
            // Unlike the message container, this setter appends without clearing, so assigning the
            // same array twice stores each CRC twice. A fresh instance from the serializer starts
            // empty, so a single deserialization gives one copy of each.
            set
            {
                if (value == null)
                    return;
                foreach (DSRTICRCSettings rtiCRCObject in value)
                {
                    m_CRCList.Add(rtiCRCObject);
                }
            }
        }

        /// <summary>
        /// Replaces by name: the first entry whose name matches ignoring case is removed, and the
        /// new one is appended at the end, so order changes. For example, [Crc1, Crc2] plus "CRC1"
        /// gives [Crc2, CRC1]. A null name on either side throws.
        /// </summary>
        public void AddCRCElement(DSRTICRCSettings dsRTICRC)
        {
            DSRTICRCSettings rtiCRCCfg = null;
            if (m_CRCList != null)
            {
                foreach (DSRTICRCSettings crcElem in m_CRCList)
                {
                    if (crcElem.m_sName.ToUpper() == dsRTICRC.m_sName.ToUpper())
                    {
                        rtiCRCCfg = crcElem;
                        break;
                    }
                }

                if (rtiCRCCfg != null)
                {
                    m_CRCList.Remove(rtiCRCCfg);
                }

                m_CRCList.Add(dsRTICRC);
            }
        }

    }

    public class DSRTICRCSettings
    {
        [XmlElement("Name")]
        public string m_sName;
    }

    public class DSRTIVariation
    {
        [XmlElement("Index")]
        public string m_sIndex;

        [XmlElement("TN")]
        public string m_sTRCName;
    }

    public class DSRTIMessageVariable:DSRTIGlobalEnableSettings
    {

    }

    /// <summary>
    /// Inherits the enable-settings fields and adds a list of variation entries. Its indexer
    /// matches on the inherited DN display name rather than on a separate name field.
    /// </summary>
    public class DSRTIVariationIndexContainer:DSRTIMessageVariable
    {
        [XmlAttribute("attCount")]
        public string m_sCount;

        private List<DSRTIVariationIndexSettings> m_List;

        public DSRTIVariationIndexContainer()
        {
            m_List = new List<DSRTIVariationIndexSettings>();
        }

        [XmlIgnore]
        public DSRTIVariationIndexSettings this[string a_varName]
        {
            get
            {
                foreach (DSRTIVariationIndexSettings rti in m_List)
                {
                    if (rti.m_sDisplayName.ToUpper() == a_varName.ToUpper())
                    {
                        return rti;
                    }
                }
                return null;
            }
        }


        [XmlElement("Var")]
        public DSRTIVariationIndexSettings[] VariationIndexSettings
        {
            get
            {
                DSRTIVariationIndexSettings[] rtiArrVariations = new DSRTIVariationIndexSettings[m_List.Count];
                m_List.CopyTo(rtiArrVariations);
                return rtiArrVariations;
            }
            // Appends without clearing, so repeated assignment accumulates entries.
            set
            {
                if (value == null)
                    return;
                foreach (DSRTIVariationIndexSettings rtiObject in value)
                {
                    m_List.Add(rtiObject);
                }
            }
        }


    }

    /// <summary>
    /// Each variation entry inherits the enable-settings fields and owns its own container of
    /// signal names.
    /// </summary>
    public class DSRTIVariationIndexSettings:DSRTIMessageVariable
    {
        [XmlElement("sgns")]
        public DSRTIVarSignalsContainer m_VarSignalContainer;
    }

    public class DSRTIVarSignalsContainer
    {
        [XmlAttribute("attCount")]
        public string m_sCount;
        
        private List<DSRTIVarSignalsSettings> m_List;

        public DSRTIVarSignalsContainer()
        {
            m_List = new List<DSRTIVarSignalsSettings>();
        }

        [XmlIgnore]
        public DSRTIVarSignalsSettings this[string a_varName]
        {
            // Matches signal names ignoring case and returns the first hit or null.
            get
            {
                foreach (DSRTIVarSignalsSettings sgnVar in m_List)
                {
                    if (sgnVar.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return sgnVar;
                    }
                }
                return null;
            }
        }

        [XmlElement("Sgn")]
        public DSRTIVarSignalsSettings[] VarSignals
        {
            get
            {
                DSRTIVarSignalsSettings[] rtiArrSgns = new DSRTIVarSignalsSettings[m_List.Count];
                m_List.CopyTo(rtiArrSgns);
                return rtiArrSgns;
            }
            // Appends without clearing, like the variation container's setter.
            set
            {
                if (value == null)
                    return;
                foreach (DSRTIVarSignalsSettings rtiObject in value)
                {
                    m_List.Add(rtiObject);
                }
            }
        }
    }

    public class DSRTIVarSignalsSettings
    {
        [XmlElement("Name")]
        public string m_sName;
    }

    /// <summary>
    /// m_iECUCount is read from attCount and is not kept in step by this class.
    /// </summary>
    public class DSRTIECUContainer
    {
        [XmlAttribute("attCount")]
        public short m_iECUCount;

        private List<DSRTIECUSettings> m_ECUList;

        public DSRTIECUContainer()
        {
            m_ECUList = new List<DSRTIECUSettings>();
        }

        [XmlIgnore]
        public DSRTIECUSettings this[string a_varName]
        {
            get
            {
                foreach (DSRTIECUSettings rtiECUSetting in m_ECUList)
                {
                    if (rtiECUSetting.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return rtiECUSetting;
                    }
                }
                return null;
            }
        }

        [XmlElement("ECU")]
        public DSRTIECUSettings[] ECUList
        {
            get
            {
                DSRTIECUSettings[] rtiArrECUs = new DSRTIECUSettings[m_ECUList.Count];
                m_ECUList.CopyTo(rtiArrECUs);
                return rtiArrECUs;
            }
            // Appends without clearing. The nested ECUVarList setter, by contrast, clears before
            // filling.
            set
            {
                if (value == null)
                    return;
                foreach (DSRTIECUSettings rtiECUObject in value)
                {
                    m_ECUList.Add(rtiECUObject);
                }
            }
        }
    }

    public class DSRTIECUSettings
    {
        [XmlElement("Name")]
        public string m_sName;

        [XmlElement("Generic")]
        public DSRTIECUGenericSettingsContainer m_GenericContainer;
    }

    public class DSRTIECUGenericSettingsContainer
    {
        private List<DSRTIGenericVariableTemplate> m_ECUVarList;

        public DSRTIECUGenericSettingsContainer()
        {
            m_ECUVarList = new List<DSRTIGenericVariableTemplate>();
        }

        [XmlIgnore]
        public DSRTIGenericVariableTemplate this[string a_varName]
        {
            get
            {
                foreach (DSRTIGenericVariableTemplate rtiVar in m_ECUVarList)
                {
                    if (rtiVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        return rtiVar;
                    }
                }
                return null;
            }
        }

        [XmlElement("ECUVar")]
        public DSRTIGenericVariableTemplate[] ECUVarList
        {
            get
            {
                DSRTIGenericVariableTemplate[] rtiArrECUVars = new DSRTIGenericVariableTemplate[m_ECUVarList.Count];
                m_ECUVarList.CopyTo(rtiArrECUVars);
                return rtiArrECUVars;
            }
            // Replaces the per-ECU variable list on a non-null array and ignores null.
            set
            {
                if (value == null)
                    return;
                m_ECUVarList.Clear();
                foreach (DSRTIGenericVariableTemplate rtiECUVarObject in value)
                {
                    m_ECUVarList.Add(rtiECUVarObject);
                }
            }
        }

    }

    /// <summary>
    /// One message entry. Name and ID are attributes and are what the message container's indexers
    /// search. Direction and length are shorts, so non-numeric XML values fail deserialization.
    /// </summary>
    public class DSRTIMessage
    {
        [XmlAttribute("ID")]
        public string m_sID;

        [XmlAttribute("Name")]
        public string m_sName;

        [XmlAttribute("attConf")]
        public string m_sConfigured;

        /// <summary>
        /// Initialized to String.Empty rather than null, so the serializer writes these attributes
        /// even when nothing was assigned.
        /// </summary>
        [XmlAttribute("DBCName")]
        public string m_sDBCName = String.Empty;

        [XmlAttribute("DBCID")]
        public string m_sDBCID = String.Empty;

        [XmlElement("IDHex")]
        public string m_HexID;
        
        [XmlElement("ECU")]
        public string m_sECU;
        
        [XmlElement("RECU")]
        public string m_sRecECU;

        [XmlElement("FreeRawMsg")]
        public string m_sIsFreeRawMsg;

        [XmlElement("CaptureMsg")]
        public string m_sIsCaptureMsg;

        [XmlElement("Len")]
        public short m_iLen;

        [XmlElement("CRCCase")]
        public string m_sCRCCase;

        [XmlElement("J1939")]
        public DSRTIJ1939Settings m_J1939Settings;

        [XmlElement("Dir")]
        public short m_iDirection;

        [XmlElement("ReadOnly")]
        public string m_sIsReadOnly;

        [XmlElement("DynamicMessage")]
        public string m_sDynamicMessage;

        [XmlElement("Activated")]
        public string m_sActivated;

        [XmlElement("Vars")]
        public DSRTIVariationIndexContainer m_Vars;

        [XmlElement("TX")]
        public DSRTIMessageTXSettings m_TXSettings;

        [XmlElement("RX")]
        public DSRTIMessageRXSettings m_RXSettings;

        [XmlElement("Sgns")]
        public DSRTISignalContainer m_Signals;

        /// <summary>
        /// XmlIgnore, so this link is never persisted and is null after deserialization until code
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public DSMessage m_DBMessage;

        /// <summary>
        /// Only the J1939 settings get a default instance. Every other nested element, such as
        /// m_Signals or m_Vars, stays null unless the XML or the caller supplies it.
        /// </summary>
        public DSRTIMessage()
        {
            m_J1939Settings = new DSRTIJ1939Settings();
        }
    }
}
