/*
 * Defines the object tree that XmlSerializer maps to and from the saved document under a torneTec
 * root element. The root holds databases, RTI information and bus manager settings. Databases hold
 * CAN databases, which in turn hold definitions, ECUs, general variables and messages. Messages
 * hold configuration parameters and signals, and signals hold parameters and value/name pairs. The
 * collection classes keep a private List and show it to the serializer as an array property: the
 * getter returns a fresh copy, and the setter replaces the list contents when given a non-null
 * array. Indexers and GetMessageConfigParams scan their list in order and return the first match
 * or null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace torneTec.CANMMGUI.DSElements
{
    #region Document Root

    /// <summary>
    /// Root element of the saved Document.
    /// </summary>
    [XmlRoot("torneTec")]
    public class DSDocumentRoot
    {
        #region Class members

        /// <summary>
        /// Databases section of the document. The constructor creates it, and DatabaseList can
        /// replace it, including with null.
        /// </summary>
        DataBaseContainer m_Databases;
        /// <summary>
        /// RTI section. DSRTIBase does not create its RTICANMM container, so that container stays
        /// null until it is assigned or read from XML.
        /// </summary>
        DSRTIBase m_RTI;
        /// <summary>
        /// Bus manager settings. The constructor creates them and the BusManagerSettings setter
        /// rejects null, so this field stays non-null for the object's lifetime.
        /// </summary>
        DSBusManagerSettings m_BusManagerSettings;

        /// <summary>
        /// Backing field for GUID and the value IsGUIDComplient compares against. It starts
        /// non-null so that comparison can call Equals on it directly.
        /// </summary>
        string guid = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless default constructor of <see cref="DSDocumentRoot"/>.
        /// </summary>
        public DSDocumentRoot()
        {
            // XmlSerializer builds the root through this parameterless constructor, so the three
            // sections exist before any element is read. Sections missing from the file keep these
            // empty instances.
            m_Databases = new DataBaseContainer();
            m_RTI = new DSRTIBase();
            m_BusManagerSettings = new DSBusManagerSettings();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Written as a GUID child element. The setter stores null as given, and SetGUID writes
        /// through this property.
        /// </summary>
        [XmlElement("GUID")]
        public string GUID
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        /// <summary>
        /// Property to get or set the databases.
        /// </summary>
        [XmlElement("Databases")]
        public DataBaseContainer DatabaseList
        {
            // Returns the live container, so changes made through it modify this document
            // directly.
            get
            {
                return m_Databases;
            }
            // Unlike BusManagerSettings, this setter accepts null. After that, DatabaseList
            // returns null and callers must check it before use.
            set
            {
                m_Databases = value;
            }
        }


        /// <summary>
        /// Property to get or set the RTI information.
        /// </summary>
        [XmlElement("RTI")]
        public DSRTIBase RTIList
        {
            get
            {
                return m_RTI;
            }
            // Also accepts null. A null value makes the serializer leave the RTI element out when
            // writing.
            set
            {
                m_RTI = value;
            }
        }

        /// <summary>
        /// Property to get or set the bus manager settings.
        /// </summary>
        [XmlElement("BMSettings")]
        public DSBusManagerSettings BusManagerSettings
        {
            get
            {
                return m_BusManagerSettings;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    // Ignoring null keeps the previous settings object, so neither the
                    // deserializer nor a caller can clear this section through the property.
                    return;
                }

                m_BusManagerSettings = value;
            }
        }
        #endregion

        #region Public Functions

        // Check whether the document GUID is equal to the given GUID
        public bool IsGUIDComplient(string sguid)
        {
            
             // string.Equals here is ordinal and case-sensitive, so "ABC" and "abc" differ, and a
             // null sguid gives false. The stored guid must be non-null because Equals is called
             // on it.
             if (!this.guid.Equals(sguid))
             {
                 return false;
             }

             return true;
              
        }
        /// <summary>
        /// Goes through the GUID property, so both paths store the value the same way. No format
        /// check is made.
        /// </summary>
        public void SetGUID(string sguid) {
            this.GUID = sguid;
        }
        #endregion
    }
    #endregion Document Root

    #region Database Related

    /// <summary>
    /// Wraps the CAN database container so the file nests databases under a Databases/CAN element
    /// pair. The constructor creates the CAN container up front.
    /// </summary>
    public class DataBaseContainer
    {
        #region Class members

        CANDatabaseContainer m_CanContainer;
        #endregion

        #region Constructor

        public DataBaseContainer()
        {
            m_CanContainer = new CANDatabaseContainer();   
        }
        #endregion

        #region Properties
        /// <summary>
        /// The CAN child element. The setter accepts null, which makes the serializer leave the CAN
        /// element out.
        /// </summary>
        [XmlElement("CAN")]
        public CANDatabaseContainer CANContainer
        {
            get
            {
                return m_CanContainer;
            }
            set
            {
                m_CanContainer = value;
            }
        }


        #endregion
    }
    #endregion Database

    #region CAN Database

    /// <summary>
    /// Class for containing all CAN databases
    /// </summary>
    public class CANDatabaseContainer
    {
        #region Class members

        /// <summary>
        /// Backing store for DatabaseList. It may hold duplicate names, because AddDatabase
        /// performs no checks.
        /// </summary>
        List<DSDatabase> m_DBList;

        #endregion

        #region Constructor

        public CANDatabaseContainer()
        {
            m_DBList = new List<DSDatabase>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Indexer to get the DSDatabase by giving the name of the database.
        /// </summary>
        public DSDatabase this[string a_varName]
        {
            get
            {
                // Linear search in list order where the first match wins: with entries "Engine"
                // and then "ENGINE", a lookup of either name returns "Engine".
                foreach (DSDatabase oDB in m_DBList)
                {
                    // ToUpper on both sides makes the match case-insensitive. Every entry scanned
                    // before a match needs a non-null m_sDBName, and a_varName must be non-null,
                    // because ToUpper is called on them.
                    if (oDB.m_sDBName.ToUpper() == a_varName.ToUpper())
                    {
                        return oDB;
                    }
                }
                // No match returns null rather than throwing, so callers test the result.
                return null;
            }
        }
        #endregion Read-Only Indexer

        #region Properties

        /// <summary>
        /// Property to get or set the databases.
        /// </summary>
        [XmlElement("Database")]
        public DSDatabase[] DatabaseList
        {
            get
            {
                // Builds a new array on each call, so reassigning its slots does not change
                // m_DBList. The DSDatabase objects themselves are shared, not copied.
                DSDatabase[] arrDB = new DSDatabase[m_DBList.Count];
                m_DBList.CopyTo(arrDB);
                return arrDB;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces the whole list, keeping its order. XmlSerializer hands
                // the Database elements it reads to this setter, while a null value is skipped
                // above and leaves the current list.
                m_DBList.Clear();
                foreach (DSDatabase oDB in value)
                {
                    m_DBList.Add(oDB);
                }
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Adds the <see cref="DSDatabase"/> into the database Collection
        /// </summary>
        /// <param name="a_oDB">Database to be added to the collection</param> 
        public void AddDatabase(DSDatabase a_oDB)
        {
            // Appends without null or duplicate checks. If a name appears twice, the indexer
            // returns the earlier entry.
            m_DBList.Add(a_oDB);
        }

        /// <summary>
        /// Removes the <see cref="DSDatabase"/> from the database Collection
        /// </summary>
        /// <param name="a_oDB">Database to be removed from the collection.</param>
        public void RemoveDatabase(DSDatabase a_oDB)
        {
            // Contains and Remove compare by reference, as DSDatabase does not override Equals.
            // Only the first occurrence of this instance is removed.
            if (m_DBList.Contains(a_oDB))
            {
                m_DBList.Remove(a_oDB);
            }
        }
        /// <summary>
        /// Remove the <see cref="DSDatabase"/> with the given name and ID from the database Collection
        /// </summary>
        /// <param name="sDbName">Name of the database to be removed.</param>
        /// <param name="idbID">ID of the database to be removed.</param>
        public void RemoveDatabase(string sDbName, int idbID)
        {
            DSDatabase oDBToDelete = null;
            foreach (DSDatabase oDB in m_DBList)
            {
                // Unlike the indexer, this match is case-sensitive and also needs the ID. For an
                // entry named "Engine" with ID 3, RemoveDatabase("engine", 3) removes nothing,
                // while RemoveDatabase("Engine", 3) removes it.
                if ((oDB.m_sDBName == sDbName) && (oDB.m_iDBID == idbID))
                {
                    oDBToDelete = oDB;
                    // The loop stops at the first match, and removal happens after the foreach
                    // ends, because changing a List during its enumeration throws
                    // InvalidOperationException.
                    break;
                }
            }
            if (oDBToDelete != null)
            {
                m_DBList.Remove(oDBToDelete);
            }
        }
        #endregion
    }
    #endregion

    #region General Data Container 
    /// <summary>
    /// Holds a database's general variables as DSMessageConfigParameter entries, written as GenVar
    /// elements. DSDatabase reaches it through its public m_GeneralDataContainer field.
    /// </summary>
    public class DSGeneralDataContainer
    {
        #region Class members
        List<DSMessageConfigParameter> m_GenVarList;
        #endregion

        #region Constructor
        public DSGeneralDataContainer()
        {
            m_GenVarList = new List<DSMessageConfigParameter>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Case-insensitive lookup by m_sParamName that returns the first match or null. Scanned
        /// entries and the argument need non-null names, because ToUpper is called on them.
        /// </summary>
        public DSMessageConfigParameter this[string a_varName]
        {
            get
            {
                foreach (DSMessageConfigParameter oGenVar in m_GenVarList)
                {
                    if (oGenVar.m_sParamName.ToUpper() == a_varName.ToUpper())
                    {
                        return oGenVar;
                    }
                }
                return null;
            }
        }
        #endregion Read-Only Indexer

        #region Properties

        [XmlElement("GenVar")]
        public DSMessageConfigParameter[] GenVariables
        {
            get
            {
                DSMessageConfigParameter[] arrGenVars = new DSMessageConfigParameter[m_GenVarList.Count];
                m_GenVarList.CopyTo(arrGenVars);
                return arrGenVars;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // Replaces the existing variables with the given array as it is. Unlike
                // AddGeneralVars, this setter does not drop null elements.
                m_GenVarList.Clear();
                foreach (DSMessageConfigParameter oMSGConfig in value)
                {
                    m_GenVarList.Add(oMSGConfig);
                }
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Adds the <see cref="DSMessageConfigParameter"/> into the general variables under data base
        /// </summary>
        /// <param name="msgConfig">GenVar to be added to the collection</param> 
        public void AddGeneralVars(DSMessageConfigParameter msgConfig)
        {
            // Null arguments are dropped here, so a list built only through this method holds no
            // null entries for the indexer to reach.
            if (m_GenVarList != null && msgConfig != null)
            {
                m_GenVarList.Add(msgConfig);
            }
        }
        #endregion
    }

    #endregion
    #region General Database

    /// <summary>
    /// One database: its identity and metadata are XML attributes, and its definitions, ECUs,
    /// messages and general data are child elements. Which children exist at first depends on the
    /// constructor used.
    /// </summary>
    public class DSDatabase
    {
        #region Attributes
        /// <summary>
        /// Numeric ID written as attId. RemoveDatabase(string, int) matches on it together with the
        /// name.
        /// </summary>
        [XmlAttribute("attId")]
        public int m_iDBID;

        /// <summary>
        /// Name used by the CANDatabaseContainer indexer, which ignores case, and by
        /// RemoveDatabase(string, int), which does not.
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sDBName;

        /// <summary>
        /// Stored and written as text, with no parsing or format check.
        /// </summary>
        [XmlAttribute("attDate")]
        public string m_sDBDate;

        [XmlAttribute("attType")]
        public string m_sDBType;
        #endregion

        #region Class members
        /// <summary>
        /// No constructor creates this container. It is null until assigned or read from a
        /// GeneralData element, and a null value is left out when writing.
        /// </summary>
        [XmlElement("GeneralData")]
        public DSGeneralDataContainer m_GeneralDataContainer;

        MessageContainer m_Messages;
        DSDefContainer m_DefContainer;
        /// <summary>
        /// Ignored as a field because the ECUList property already writes this object as the ECUs
        /// element. Otherwise XmlSerializer would write the same data a second time under the
        /// field's name.
        /// </summary>
        [XmlIgnore]
        public DSECUContainer m_ECUContainer;
        #endregion

        #region Properties 
        /// <summary>
        /// Definitions, written as the Defs element. They are null after the two parameterized
        /// constructors, which do not create them.
        /// </summary>
        [XmlElement("Defs")]
        public DSDefContainer DefList
        {
            get
            {
                return m_DefContainer;
            }
            set
            {
                m_DefContainer = value;
            }
        }
        /// <summary>
        /// Writes m_ECUContainer as the ECUs element. Because that field is public, the field and
        /// this property reach the same object.
        /// </summary>
        [XmlElement("ECUs")]
        public DSECUContainer ECUList
        {
            get
            {
                return m_ECUContainer;
            }
            set
            {
                m_ECUContainer = value;
            }
        }

        /// <summary>
        /// Messages, written as the Msgs element. Every constructor creates them, so they are
        /// non-null unless a caller assigns null.
        /// </summary>
        [XmlElement("Msgs")]
        public MessageContainer MessageList
        {
            get
            {
                return m_Messages;
            }
            set
            {
                m_Messages = value;
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Used by XmlSerializer. Creates the messages, ECUs and definitions, but leaves general
        /// data null and the attribute fields at 0 and null.
        /// </summary>
        public DSDatabase()
        {
            m_Messages = new MessageContainer();
            m_ECUContainer = new DSECUContainer();
            m_DefContainer = new DSDefContainer();
        }
        /// <summary>
        /// Creates only the message container, so DefList and ECUList stay null for a database
        /// built this way.
        /// </summary>
        public DSDatabase(int a_iDBId, string a_sName)
        {
            m_iDBID = a_iDBId;
            m_sDBName = a_sName;
            m_Messages = new MessageContainer();
        }

        /// <summary>
        /// Same as the two-argument constructor, plus date and type. Definitions, ECUs and general
        /// data stay null.
        /// </summary>
        public DSDatabase(int a_iDBId, string a_sName, string a_sDBDate, string a_sDBType)
        {
            m_iDBID = a_iDBId;
            m_sDBName = a_sName;
            m_sDBDate = a_sDBDate;
            m_sDBType = a_sDBType;
            m_Messages = new MessageContainer();
        }
        #endregion
    }
    #endregion

    #region Database Def Container.

    /// <summary>
    /// Container class for Def
    /// </summary>
    public class DSDefContainer
    {
        #region Class members
        /// <summary>
        /// Backing store for DefDataList, searched by the name indexer.
        /// </summary>
        List<DSDefData> m_DefList;
        #endregion
        #region Constructor
        public DSDefContainer()
        {
            m_DefList = new List<DSDefData>();
        }
        #endregion
        #region ReadOnly Indexer
        /// <summary>
        ///  Indexer to get the DSDefData by giving the name of the Def
        /// </summary>
        public DSDefData this[string a_VarName]
        {
            get
            {
                foreach (DSDefData oDef in m_DefList)
                {
                    // Case-insensitive match on m_DefName that returns the first hit or null.
                    // Scanned entries and the argument need non-null names.
                    if (oDef.m_DefName.ToUpper() == a_VarName.ToUpper())
                    {
                        return oDef;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Property to get or set the Data defs
        /// </summary>
        [XmlElement("Def")]
        public DSDefData[] DefDataList
        {
            get
            {
                DSDefData[] arrDefData = new DSDefData[m_DefList.Count];
                m_DefList.CopyTo(arrDefData);
                return arrDefData;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                m_DefList.Clear();
                foreach (DSDefData oDefData in value)
                {
                    m_DefList.Add(oDefData);
                }
            }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Adds the DSDefData List
        /// </summary>
        /// <param name="dsDefData"></param>
        public void AddDefDataList(DSDefData dsDefData)
        {
            // The argument is not checked for null, so a null entry added here is kept in
            // DefDataList.
            if (m_DefList != null)
            {
                m_DefList.Add(dsDefData);
            }
        }
        #endregion
    }
    /// <summary>
    /// Class for Def data
    /// </summary>
    public class DSDefData
    {

        #region Class members
        /// <summary>
        /// Variables of this definition, written as DefVar elements. This class has no name
        /// indexer, so finding a variable means scanning the DefVarList array.
        /// </summary>
        List<DSDefVarData> m_DefVarList;
        #endregion
        #region Attributes
        /// <summary>
        /// Definition name used by DSDefContainer's case-insensitive indexer.
        /// </summary>
        [XmlAttribute("attName")]
        public string m_DefName;

        [XmlAttribute("attType")]
        public string m_attType;
        #endregion
        #region Constructor
        public DSDefData()
        {
            m_DefVarList = new List<DSDefVarData>();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Property to get or set the Def variables.
        /// </summary>
        [XmlElement("DefVar")]
        public DSDefVarData[] DefVarList
        {
            get
            {
                DSDefVarData[] arrDefVar = new DSDefVarData[m_DefVarList.Count];
                m_DefVarList.CopyTo(arrDefVar);
                return arrDefVar;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces the variables, keeping its order. A null array leaves
                // them unchanged.
                m_DefVarList.Clear();
                foreach (DSDefVarData oDefVar in value)
                {
                    m_DefVarList.Add(oDefVar);
                }
            }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Adds the Def Variables
        /// </summary>
        /// <param name="dsDefVarData"></param>
        public void AddDefVarList(DSDefVarData dsDefVarData)
        {
            // Appends without null or duplicate checks.
            if (m_DefVarList != null)
            {
                m_DefVarList.Add(dsDefVarData);
            }
        }
        #endregion
    }
    /// <summary>
    /// Class for Def variables
    /// </summary>
    public class DSDefVarData
    {
        #region Attributes
        /// <summary>
        /// Definition variable written entirely as attributes. The type and value stay strings, and
        /// nothing in this class interprets attType.
        /// </summary>
        [XmlAttribute("attName")]
        public string m_DefVarName;
        [XmlAttribute("attType")]
        public string m_DefVarType;
        [XmlAttribute("attVal")]
        public string m_DefVarValue;

        #endregion


    }

    #endregion

    #region DataBase ECU Container

    /// <summary>
    /// Container class for ECUs
    /// </summary>
    public class DSECUContainer
    {
        #region Class member
        /// <summary>
        /// Backing store for ECUList. This container has no add method, so entries come in only
        /// through the ECUList setter.
        /// </summary>
        List<DSECUData> m_ECUList;
        #endregion
        #region Constructor

        public DSECUContainer()
        {
            m_ECUList = new List<DSECUData>();
        }
        #endregion
        #region Read-Only Indexer

        /// <summary>
        /// Indexer to get the DSECUData by giving the name of the ECU
        /// </summary>
        public DSECUData this[string a_varName]
        {
            get
            {
                foreach (DSECUData oECU in m_ECUList)
                {
                    // Case-insensitive match on m_sECUName that returns the first ECU or null.
                    // Scanned entries and the argument need non-null names.
                    if (oECU.m_sECUName.ToUpper() == a_varName.ToUpper())
                    {
                        return oECU;
                    }
                }
                return null;
            }
        }
        #endregion Read-Only Indexer
        #region Properties

        /// <summary>
        /// Property to get or set the ECUs.
        /// </summary>
        [XmlElement("ECU")]
        public DSECUData[] ECUList
        {
            get
            {
                // Builds a new array on each call, so changes to its slots do not reach m_ECUList.
                DSECUData[] arrECU = new DSECUData[m_ECUList.Count];
                m_ECUList.CopyTo(arrECU);
                return arrECU;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                m_ECUList.Clear();
                foreach (DSECUData oECU in value)
                {
                    m_ECUList.Add(oECU);
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Class for ECU information 
    /// </summary>
    public class DSECUData
    {
        #region Attributes

        /// <summary>
        /// ECU name used by the DSECUContainer indexer.
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sECUName;
        /// <summary>
        /// A single configuration parameter per ECU, written as one ECUVar child element. It is
        /// null until assigned or read.
        /// </summary>
        [XmlElement("ECUVar")]
        public DSMessageConfigParameter m_ECUVar;


        #endregion
    }

    #endregion

    #region Message Container

    /// <summary>
    /// Messages of a database, written as Msg elements. They can be looked up by name, by name plus
    /// ID text, or by numeric ID.
    /// </summary>
    public class MessageContainer
    {
        #region Class members
        List<DSMessage> m_msgList;
        #endregion
        #region Constructor

        public MessageContainer()
        {
            m_msgList = new List<DSMessage>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Matches only on m_sMsgName, ignoring case. With two messages of the same name and
        /// different IDs, the earlier one is returned; the two-key indexer can tell them apart.
        /// </summary>
        [XmlIgnore]
        public DSMessage this[string a_varName]
        {
            get
            {
                foreach (DSMessage oMsg in m_msgList)
                {
                    if (oMsg.m_sMsgName.ToUpper() == a_varName.ToUpper())
                    {
                        return oMsg;
                    }
                }
                return null;
            }
        }
        [XmlIgnore]
        public DSMessage this[string dsMessageName, string dsMessgeID]
        {
            get
            {
                foreach (DSMessage oMsg in m_msgList)
                {
                    // The name is compared through ToLower, ignoring case, but the ID is compared
                    // as exact text. A stored ID of "256" is not found by "0256".
                    if ((oMsg.m_sMsgName.ToLower() == dsMessageName.ToLower()) && (oMsg.m_sMsgID == dsMessgeID))
                    {
                        return oMsg;
                    }
                }
                return null;
            }
        }
        [XmlIgnore]
        public DSMessage this[int dsMessgeID]
        {
            get
            {
                foreach (DSMessage oMsg in m_msgList)
                {
                    // Convert.ToInt32 parses each scanned ID as decimal text: "256" matches 256, a
                    // null ID converts to 0, and text such as "0x100" throws FormatException.
                    // Scanning stops at the first match, so only IDs up to it are parsed.
                    if (Convert.ToInt32(oMsg.m_sMsgID) == dsMessgeID)
                    {
                        return oMsg;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Current message count. It is marked XmlIgnore so the serializer leaves it out.
        /// </summary>
        [XmlIgnore]
        public int MessageContainerCount
        {
            get
            {
                if (m_msgList != null)
                {
                    return m_msgList.Count;
                }
                else {
                    return 0;
                }
            }
        }
        #endregion Read-Only Indexer

        #region Properties

        /// <summary>
        /// Property to get or set the messages.
        /// </summary>
        [XmlElement("Msg")]
        public DSMessage[] m_arrMsg
        {
            // Property with a field-style name that the serializer writes as Msg elements. The
            // getter returns a new array on each call, so editing that array does not change the
            // container.
            get
            {
                DSMessage[] arrMsgs = new DSMessage[m_msgList.Count];
                m_msgList.CopyTo(arrMsgs);
                return arrMsgs;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces all messages, keeping its order. A null array is
                // ignored.
                m_msgList.Clear();
                foreach (DSMessage oMsg in value)
                {
                    m_msgList.Add(oMsg);
                }
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Adds the <see cref="DSMessage"/> into the message Collection
        /// </summary>
        /// <param name="a_oMsg">Message to be added to the collection</param>
        public void AddMessage(DSMessage a_oMsg)
        {
            // Appends without null or duplicate checks, so lookups return the earliest matching
            // message.
            m_msgList.Add(a_oMsg);
        }

        /// <summary>
        /// Replaces the existing <see cref="DSMessage"/> with the new message at the same position.
        /// </summary>
        /// <param name="oldMsg"></param>
        /// <param name="newMsg"></param>
        public void InsertMessage(DSMessage oldMsg, DSMessage newMsg)
        {
            // Replaces oldMsg in place. For [A, B, C], InsertMessage(B, X) finds index 1, removes
            // B and inserts X there, giving [A, X, C]. If oldMsg is not in the list (compared by
            // reference), nothing changes and newMsg is not added.
            if (m_msgList.Contains(oldMsg))
            {
                int index = m_msgList.IndexOf(oldMsg);
                // Removing first leaves the list one shorter, so inserting at the saved index puts
                // newMsg exactly where oldMsg was.
                m_msgList.Remove(oldMsg);
                m_msgList.Insert(index, newMsg);
            }
        }
        #endregion

    }
    #endregion Message Container

    #region Message Config Params.

    /// <summary>
    /// Configuration Parameter of a Message
    /// </summary>
    public class DSMessageConfigParameter
    {
        #region Attributes

        /// <summary>
        /// Name/type/value triple written as attributes. It is used for GenVar, ECUVar and MsgVar
        /// entries and is the base of DSSignalConfigParameter.
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sParamName;

        [XmlAttribute("attType")]
        public string m_sParamType;

        [XmlAttribute("attVal")]
        public string m_sParamValue;
        #endregion
    }
    #endregion

    #region DSMessage
    /// <summary>Class to represent a CAN message.</summary>
    public class DSMessage
    {
        #region Class members

        /// <summary>
        /// Backing store for MessageConfigParameters. AddMessageConfigParams keeps each instance in
        /// it at most once.
        /// </summary>
        List<DSMessageConfigParameter> m_MsgParamList;
        /// <summary>
        /// Signals of this message. SignalList can replace them, including with null.
        /// </summary>
        SignalContainer m_Signals;
        
        #endregion

        #region Attributes

        [XmlAttribute("attName")]
        public string m_sMsgName;

        /// <summary>
        /// Message ID kept as text. The MessageContainer int indexer parses it as decimal, while
        /// the two-key indexer compares it as written.
        /// </summary>
        [XmlAttribute("attID")]
        public string m_sMsgID;

       /// <summary>
       /// Hex form of the ID, stored separately. Nothing in this class keeps it in step with
       /// m_sMsgID.
       /// </summary>
       [XmlAttribute("attIDHex")]
       public string m_sHexID;

        [XmlAttribute("attConf")]
        public string m_sConfigured;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Default parameterless constructor.
        /// </summary>
        public DSMessage()
        {
            // Creates both collections, so a message read from XML without Sgns or MsgVar elements
            // still has empty, non-null ones.
            m_Signals = new SignalContainer();
            m_MsgParamList = new List<DSMessageConfigParameter>();

        }
        #endregion

        #region Read-Only Indexer

        /// <summary>Indexer to get the Message Config Parameter by giving the name of the
        /// Parameter.</summary>
        [XmlIgnore]
        public DSMessageConfigParameter this[string a_varName]
        {
            get
            {
                foreach (DSMessageConfigParameter oVar in m_MsgParamList)
                {
                    // Case-insensitive match on the parameter name. It returns the same entry as
                    // GetMessageConfigParams does for the same name.
                    if (oVar.m_sParamName.ToUpper() == a_varName.ToUpper())
                    {
                        return oVar;
                    }
                }
                return null;
            }
        }
       
        #endregion Read-Only Indexer
        #region Properties

        /// <summary>Property to get or set the Message Config Parameter.</summary>
        [XmlElement("MsgVar")]
        public DSMessageConfigParameter[] MessageConfigParameters
        {
            get
            {
                DSMessageConfigParameter[] arrParams = new DSMessageConfigParameter[m_MsgParamList.Count];
                m_MsgParamList.CopyTo(arrParams);
                return arrParams;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                m_MsgParamList.Clear();
                foreach (DSMessageConfigParameter oMsgParam in value)
                {
                    m_MsgParamList.Add(oMsgParam);
                }
            }
        }

        /// <summary>
        /// Signals, written as the Sgns element. After a null assignment the serializer leaves the
        /// element out.
        /// </summary>
        [XmlElement("Sgns")]
        public SignalContainer SignalList
        {
            get
            {
                return m_Signals;
            }
            set
            {
                m_Signals = value;
            }
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Adds the <see cref="DSMessageConfigParameter"/> into the Message Collection
        /// </summary>
        /// <param name="dsMSGConfigParams">MsgConfigParams to be added to the collection</param> 
        public void AddMessageConfigParams(DSMessageConfigParameter dsMSGConfigParams)
        {
            if (m_MsgParamList != null)
            {
                // Contains compares by reference, so adding the same instance again moves it to
                // the end instead of duplicating it. A different object with the same m_sParamName
                // is appended, and name lookups keep returning the earlier one.
                if (m_MsgParamList.Contains(dsMSGConfigParams))
                {
                    m_MsgParamList.Remove(dsMSGConfigParams);
                }
                m_MsgParamList.Add(dsMSGConfigParams);
            }
        }

        /// <summary>
        /// return the desired DSMessageCOnfigParameter.
        /// </summary>
        /// <param name="sParamName"></param>
        /// <returns></returns>
        public DSMessageConfigParameter GetMessageConfigParams(string sParamName)
        {
            // Null is returned when no parameter name matches. The first case-insensitive match
            // ends the loop.
            DSMessageConfigParameter dsMessageConfigParam = null;
            if (m_MsgParamList != null)
            {
                foreach (DSMessageConfigParameter dsParam in m_MsgParamList)
                {
                    if (dsParam.m_sParamName.ToUpper() ==
                        sParamName.ToUpper())
                    {
                        dsMessageConfigParam = dsParam;
                        break;
                    }
                }
            }
            return dsMessageConfigParam;
        }
        #endregion
    }
    #endregion


    #region Signal Container

    /// <summary>
    /// Signals of a message, written as Sgn elements. They can be looked up by name or by start
    /// bit.
    /// </summary>
    public class SignalContainer
    {
        #region Class member
        List<DSSignal> m_SignalList;
        #endregion
        #region Constructor

        public SignalContainer()
        {
            m_SignalList = new List<DSSignal>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Case-insensitive match on m_sSigName that returns the first match or null.
        /// </summary>
        [XmlIgnore]
        public DSSignal this[string a_varName]
        {
            get
            {
                foreach (DSSignal oSig in m_SignalList)
                {
                    if (oSig.m_sSigName.ToUpper() == a_varName.ToUpper())
                    {
                        return oSig;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first signal whose m_iStartBit equals the argument. If two signals share a
        /// start bit, the later one cannot be reached through this indexer.
        /// </summary>
        [XmlIgnore]
        public DSSignal this[short a_iStartBit]
        {
            get
            {
                foreach (DSSignal oSig in m_SignalList)
                {
                    if (oSig.m_iStartBit == a_iStartBit)
                    {
                        return oSig;
                    }
                }
                return null;
            }
        }
        #endregion Read-Only Indexer

        #region Properties

        /// <summary>
        /// Property to get or set the signals.
        /// </summary>
        [XmlElement("Sgn")]
        public DSSignal[] m_arrSig
        {
            get
            {
                // Builds a new array on each call, so changing its slots does not reach
                // m_SignalList.
                DSSignal[] arrSignals = new DSSignal[m_SignalList.Count];
                m_SignalList.CopyTo(arrSignals);
                return arrSignals;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces the signals, keeping its order. A null array is
                // ignored.
                m_SignalList.Clear();
                foreach (DSSignal oSig in value)
                {
                    m_SignalList.Add(oSig);
                }
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Adds the <see cref="DSSignal"/> into the Signal Collection
        /// </summary>
        /// <param name="a_oSig">Signal to be added to the collection</param>
        public void AddSignal(DSSignal a_oSig)
        {
            // Appends without checks, so neither duplicate names nor shared start bits are
            // rejected.
            m_SignalList.Add(a_oSig);
        }
        #endregion

    }
    #endregion

    #region Signal Class related.
    
    /// <summary>
    /// Configuration Parameter of a signal
    /// </summary>
    public class DSSignalConfigParameter : DSMessageConfigParameter
    {
    
    }

    /// <summary>
    /// Class for container of Value Name Pairs
    /// </summary>
    public class DSSignalVNPContainer
    {
        #region Class members
        /// <summary>
        /// Backing store for VNPList, searched by the name indexer.
        /// </summary>
        List<DSSignalValueNamePair> m_VNPList;
        #endregion
        #region Constructor

        public DSSignalVNPContainer()
        {
            m_VNPList = new List<DSSignalValueNamePair>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Indexer to get the DSSignalValueNamePair by giving the name of the Value
        /// </summary>
        [XmlIgnore]
        public DSSignalValueNamePair this[string a_varName]
        {
            get
            {
                foreach (DSSignalValueNamePair oVNP in m_VNPList)
                {
                    // Case-insensitive match on m_sAttName that returns the first pair or null.
                    if (oVNP.m_sAttName.ToUpper() == a_varName.ToUpper())
                    {
                        return oVNP;
                    }
                }
                return null;
            }
        }
        #endregion Read-Only Indexer

        #region Properties
        /// <summary>
        /// Property to get or set the VNP.
        /// </summary>
        [XmlElement("VNP")]
        public DSSignalValueNamePair[] VNPList
        {
            get
            {
                DSSignalValueNamePair[] arrDSSignalVNPs = new DSSignalValueNamePair[m_VNPList.Count];
                m_VNPList.CopyTo(arrDSSignalVNPs);
                return arrDSSignalVNPs;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                m_VNPList.Clear();
                foreach (DSSignalValueNamePair oVNP in value)
                {
                    m_VNPList.Add(oVNP);
                }
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Adds the <see cref="DSSignalValueNamePair"/> into the VNP Collection
        /// </summary>
        /// <param name="dsVNPPair">VNP to be added to the collection</param> 
        public void AddVNPPair(DSSignalValueNamePair dsVNPPair)
        {
            // Null pairs are skipped, but duplicates are appended.
            if (m_VNPList != null && dsVNPPair != null)
            {
                m_VNPList.Add(dsVNPPair);
            }
        }
        #endregion
    }
    /// <summary>
    /// Signal Value Name <see cref="DSSignalValueNamePair"/>
    /// </summary>
    public class DSSignalValueNamePair
    {
        #region Attributes
        /// <summary>
        /// Name half of a value/name pair, matched by the container's indexer.
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sAttName;

        [XmlAttribute("attVal")]
        public string m_sAttVal;
        #endregion Attributes
    }

    /// <summary>
    /// Class to represent a signal
    /// </summary>
    public class DSSignal
    {
        #region Class members
        /// <summary>
        /// Backing store for SignalConfigParameters. This class has no add method, so parameters
        /// are set only through that property.
        /// </summary>
        List<DSSignalConfigParameter> m_SigParamList;
        #endregion

        #region Attributes
        [XmlAttribute("attName")]
        public string m_sSigName;

        /// <summary>
        /// Start bit, stored as a short attribute. SignalContainer's short indexer matches on it
        /// exactly.
        /// </summary>
        [XmlAttribute("attStartBit")]
        public short m_iStartBit;

        /// <summary>
        /// Value/name pairs, written as the ValueNamePairs element. The constructor does not create
        /// this container, so it is null until assigned or read.
        /// </summary>
        [XmlElement("ValueNamePairs")]
        public DSSignalVNPContainer m_VNPContainer;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates only the parameter list; m_VNPContainer stays null.
        /// </summary>
        public DSSignal()
        {
            m_SigParamList = new List<DSSignalConfigParameter>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Indexer to get the Signal Config Parameter by giving the name of the Parameter.
        /// </summary>
        [XmlIgnore]
        public DSSignalConfigParameter this[string a_varName]
        {
            get
            {
                foreach (DSSignalConfigParameter oVar in m_SigParamList)
                {
                    // Case-insensitive match on m_sParamName, inherited from
                    // DSMessageConfigParameter. Returns the first match or null.
                    if (oVar.m_sParamName.ToUpper() == a_varName.ToUpper())
                    {
                        return oVar;
                    }
                }
                return null;
            }
        }
        #endregion Read-Only Indexer

        #region Properties

        /// <summary>
        /// Property to get or set the Signal Config Parameters.
        /// </summary>
        [XmlElement("SgnVar")]
        public DSSignalConfigParameter[] SignalConfigParameters
        {
            get
            {
                DSSignalConfigParameter[] arrParams = new DSSignalConfigParameter[m_SigParamList.Count];
                m_SigParamList.CopyTo(arrParams);
                return arrParams;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces the parameters, keeping its order. A null array is
                // ignored.
                m_SigParamList.Clear();
                foreach (DSSignalConfigParameter oSigParam in value)
                {
                    m_SigParamList.Add(oSigParam);
                }
            }
        }
        #endregion
    }
    #endregion
}
