/*
 * Holds the RTI part of the document as classes that XmlSerializer maps. A wrapper holds one CAN
 * MM container, which keeps controller settings, CAN monitoring entries and gateway block settings
 * in private lists shown as array properties. Each controller carries general board and channel
 * information and a list of main blocks. Its add, insert and delete methods keep its attCount text
 * equal to that list's length. Lookups scan in order and return the first match or null, array
 * getters return copies, and non-null array setters replace list contents.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security;

namespace torneTec.CANMMGUI.DSElements
{
    #region RTI

    /// <summary>
    /// Base class for RTI Information
    /// </summary>
    public class DSRTIBase
    {
        #region Attributes

        /// <summary>
        /// The only member of DSRTIBase, and no constructor creates it. A new DSRTIBase, such as
        /// the one DSDocumentRoot builds, has a null container until it is assigned or read from an
        /// RTICANMM element.
        /// </summary>
        [XmlElement("RTICANMM")]
        public DSRTICANMMContainer m_RTICANMMContainer;
        #endregion Attributes
    }

    /// <summary>
    /// Container class for RTI Information
    /// </summary>
    public class DSRTICANMMContainer
    {
        #region Class members
        /// <summary>
        /// Controllers, searched by the name indexer and written as CANMMController elements.
        /// </summary>
        List<DSRTICANMMControllerSettings> m_ControllerList;
        /// <summary>
        /// CAN monitoring entries, written as CANMonitoring elements. This list is separate from
        /// the CANMonitoring object that each controller holds.
        /// </summary>
        List<CANMonitoring> m_CANMonitoringList;
        /// <summary>
        /// Gateway blocks, searched by GetGateWayBlockSettings and written as CANMMGatewayBlock
        /// elements.
        /// </summary>
        List<DSCANMMGatewayBlockSettings> m_GateWayList;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates the three lists, so the array getters and add methods work on both new and
        /// deserialized objects.
        /// </summary>
        public DSRTICANMMContainer()
        {
            m_ControllerList = new List<DSRTICANMMControllerSettings>();
            m_CANMonitoringList = new List<CANMonitoring>();
            m_GateWayList = new List<DSCANMMGatewayBlockSettings>();
        }
        #endregion

        #region Read-Only Indexer

        /// <summary>
        /// Indexer to get the controller settings by giving the name of the controller.
        /// </summary>
        [XmlIgnore]
        public DSRTICANMMControllerSettings this[string a_varName]
        {
            get
            {
                foreach (DSRTICANMMControllerSettings oController in m_ControllerList)
                {
                    // Case-insensitive match on the controller's m_sName. Scanned entries and the
                    // argument need non-null names.
                    if (oController.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return oController;
                    }
                }
                return null;
            }
        }
        #endregion Read-Only Indexer

        #region Properties

        /// <summary>
        /// Property to get or set the CAN monitoring settings.
        /// </summary>
        [XmlElement("CANMonitoring")]
        public CANMonitoring[] CANMonitoringList
        {
            get
            {
                CANMonitoring[] arrCanMonitoring = new CANMonitoring[m_CANMonitoringList.Count];
                // Builds a new array on each call, so edits to that array do not reach the list.
                m_CANMonitoringList.CopyTo(arrCanMonitoring);
                return arrCanMonitoring;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces the monitoring entries, and the controller and gateway
                // setters below follow the same rule.
                m_CANMonitoringList.Clear();
                foreach (CANMonitoring oCanMonitoring in value)
                {
                    m_CANMonitoringList.Add(oCanMonitoring);
                }
            }
        }
        /// <summary>
        /// Property to get or set the controller settings.
        /// </summary>
        [XmlElement("CANMMController")]
        public DSRTICANMMControllerSettings[] CANMMControllerList
        {
            get
            {
                DSRTICANMMControllerSettings[] arrController = new DSRTICANMMControllerSettings[m_ControllerList.Count];
                m_ControllerList.CopyTo(arrController);
                return arrController;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                m_ControllerList.Clear();
                foreach (DSRTICANMMControllerSettings oController in value)
                {
                    m_ControllerList.Add(oController);
                }
            }
        }
        /// <summary>
        /// Property to get or set the Gateway block settings.
        /// </summary>
        [XmlElement("CANMMGatewayBlock")]
        public DSCANMMGatewayBlockSettings[] CANMMGatewayBlockList
        {
            get
            {
                DSCANMMGatewayBlockSettings[] arrGateway = new DSCANMMGatewayBlockSettings[m_GateWayList.Count];
                m_GateWayList.CopyTo(arrGateway);
                return arrGateway;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                m_GateWayList.Clear();
                foreach (DSCANMMGatewayBlockSettings oGateway in value)
                {
                    m_GateWayList.Add(oGateway);
                }
            }
        }
        #endregion

        #region Public Functions
        public DSCANMMGatewayBlockSettings GetGateWayBlockSettings(string a_sGateWayBlockName)
        {
            foreach (DSCANMMGatewayBlockSettings oGateWaySettings in m_GateWayList)
            {
                // Case-sensitive, unlike the controller indexer, so a block named "GW1" is not
                // found by "gw1". The == operator on strings accepts null on either side without
                // throwing.
                if (oGateWaySettings.m_sName == a_sGateWayBlockName)
                {
                    return oGateWaySettings;
                }
            }
            return null;
        }
        /// <summary>
        /// Adds the DSRTIController into the Controller List.
        /// </summary>
        /// <param name="a_ControllerSettings"></param>
        public void AddController(DSRTICANMMControllerSettings a_ControllerSettings)
        {
            // Appends without null or duplicate checks, so the indexer returns the earliest
            // controller of a given name.
            m_ControllerList.Add(a_ControllerSettings);
        }
        /// <summary>
        /// Adds the DSCANMonitoring into the Monitoring List.
        /// </summary>
        /// <param name="a_CANMonitoring"></param>
        public void AddCANMonitorVar(CANMonitoring a_CANMonitoring)
        {
            // Appends without checks, as AddController does.
            m_CANMonitoringList.Add(a_CANMonitoring);
        }

        /// <summary>
        /// Adds the DSCANMMGatewayBlockSettings into the Gateway List.
        /// </summary>
        /// <param name="a_CANMMGatewayBlockSettings"></param>
        public void AddCANMMGatewayBlock(DSCANMMGatewayBlockSettings a_CANMMGatewayBlockSettings)
        {
            // Appends without checks; GetGateWayBlockSettings returns the earliest block of a
            // given name.
            m_GateWayList.Add(a_CANMMGatewayBlockSettings);
        }

        #endregion
    }

    /// <summary>
    /// Class for RTI CAN Controller Information
    /// </summary>
    public class DSRTICANControllerGeneralInfoSettings
    {
        #region Attributes
        /// <summary>
        /// CANMM Version.
        /// </summary>
        [XmlElement("Ver")]
        public string m_sVersion;
        /// <summary>
        /// CANMM Board Type.
        /// </summary>
        [XmlElement("Brd")]
        public string m_sBoard;
        /// <summary>
        /// Board Number.
        /// </summary>
        [XmlElement("BrdNo")]
        public short m_iBoardNo;
        /// <summary>
        /// Channel Physical.
        /// </summary>
        [XmlElement("Chl")]
        public short m_iChannel;

        /// <summary>
        ///  BaudRate Information.
        /// </summary>
        [XmlElement("BaudRate")]
        public DSRTIBaudRateSettings m_BaudRateSettings;

        /// <summary>
        /// Variation block settings, written as the VariationBlk element. Nothing here creates
        /// them, so they are null until assigned or read.
        /// </summary>
        [XmlElement("VariationBlk")]
        public DSRTICANMMVariationBlockSettings m_VariationBlockSettings;
        #endregion Attributes
    }
    /// <summary>
    /// Container for Variation Block Parameters
    /// </summary>
    public class DSRTICANMMVariationBlockSettings
    {
        #region Attributes

        /// <summary>
        /// Stored as text; this class does not convert it to a boolean.
        /// </summary>
        [XmlElement("OK")]
        public string m_sIsOK;

        [XmlElement("TRC")]
        public string m_sFQTraceName;

        [XmlElement("TRCSW")]
        public string m_sSWFQTraceName;
        #endregion
    }

    /// <summary>
    /// Class for RTI Controller Settings
    /// </summary>
    public class DSRTICANMMControllerSettings
    {
        #region Class members
        /// <summary>
        /// Main blocks of this controller. The add, insert and delete methods copy the list's
        /// length into m_sCount.
        /// </summary>
        List<DSRTICANMMMainBlock> m_MainBlockList;
        #endregion

        #region Attributes
        [XmlAttribute("attName")]
        public string m_sName;

        /// <summary>
        /// Main block count as decimal text, such as "3" after three AddMainBlock calls on a new
        /// controller. It is null until an add, insert or successful delete first sets it.
        /// </summary>
        [XmlAttribute("attCount")]
        public string m_sCount;

        /// <summary>
        /// This controller's own monitoring settings, created by the constructor and written as a
        /// CANMonitoring element.
        /// </summary>
        [XmlElement("CANMonitoring")]
        public CANMonitoring m_oCanMonitoring;

        /// <summary>
        /// General info, written as the GenInfo element. The constructor does not create it, so it
        /// is null until assigned or read.
        /// </summary>
        [XmlElement("GenInfo")]
        public DSRTICANControllerGeneralInfoSettings m_COntrollerGeneralSettings;


        #endregion Attributes

        #region Constructor
        /// <summary>
        /// Constructor of <see cref="DSRTICANMMControllerSettings"/>.
        /// </summary>
        public DSRTICANMMControllerSettings()
        {
            m_MainBlockList = new List<DSRTICANMMMainBlock>();
            m_oCanMonitoring = new CANMonitoring();
        }
        #endregion

        #region Read-Only Indexer

        [XmlIgnore]
        public DSRTICANMMMainBlock this[string a_varName]
        {
            get
            {
                foreach (DSRTICANMMMainBlock oMainBlock in m_MainBlockList)
                {
                    // Matches the block's m_DBLink.m_sDBCName, ignoring case, so every block
                    // scanned needs a non-null m_DBLink and DBC name. DeleteMainBlockSettings
                    // matches on m_sName instead.
                    if (oMainBlock.m_DBLink.m_sDBCName.ToUpper() == a_varName.ToUpper())
                    {
                        return oMainBlock;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Adds the DSRTICANMMain Block into the MainBlock List.
        /// </summary>
        /// <param name="a_MainBlock"></param>
        public void AddMainBlock(DSRTICANMMMainBlock a_MainBlock)
        {
            m_MainBlockList.Add(a_MainBlock);
            // Refreshes the count after the list changes, so the attCount attribute written later
            // matches the list.
            m_sCount = m_MainBlockList.Count.ToString();
        }

        public void InsertMainBlock(DSRTICANMMMainBlock a_MainBlock, int Indx)
        {
            // List.Insert throws ArgumentOutOfRangeException when Indx is below 0 or above the
            // count, and the count text is then not updated. An Indx equal to the count appends
            // the block.
            m_MainBlockList.Insert(Indx, a_MainBlock);
            m_sCount = m_MainBlockList.Count.ToString();
        }

        /// <summary>
        /// Remove the DSRTICANMMMainBlock from the MainBlock List
        /// </summary>
        /// <param name="dsMainBlock"></param>
        /// <returns></returns>
        public int DeleteMainBlock(DSRTICANMMMainBlock dsMainBlock)
        {
            // Returns the removed block's former index, or -1 if the instance is not in the list.
            // For [A, B, C], deleting B returns 1 and sets m_sCount to "2". That index can be
            // passed to InsertMainBlock to place a block at the same position.
            int iDSMainBlockIndex = -1;
            if ((m_MainBlockList != null) && (m_MainBlockList.Contains(dsMainBlock)))
            {
                iDSMainBlockIndex = m_MainBlockList.IndexOf(dsMainBlock);
                m_MainBlockList.Remove(dsMainBlock);
                m_sCount = m_MainBlockList.Count.ToString();
            }
            return iDSMainBlockIndex;
        }

        /// <summary>
        /// Remove the DSMainBlock from the MainBlock List by providing its name.
        /// </summary>
        /// <param name="sMainBlockDBCName"></param>
        /// <returns></returns>
        public int DeleteMainBlockSettings(string sMainBlockDBCName)
        {
            int iMainBlockIndex = -1;
            if (m_MainBlockList != null)
            {
                foreach (DSRTICANMMMainBlock oMainBlock in m_MainBlockList)
                {
                    // Matches on m_sName, ignoring case, not on the DBC name the indexer uses. The
                    // first match wins.
                    if (oMainBlock.m_sName.ToUpper() == sMainBlockDBCName.ToUpper())
                    {
                        iMainBlockIndex = m_MainBlockList.IndexOf(oMainBlock);
                        // The loop is left before removing, because removing during the foreach
                        // would make the enumerator throw InvalidOperationException. RemoveAt then
                        // uses the saved index.
                        break;
                    }
                }
            }
            if (iMainBlockIndex != -1)
            {
                m_MainBlockList.RemoveAt(iMainBlockIndex);
                m_sCount = m_MainBlockList.Count.ToString();
            }
            return iMainBlockIndex;
        }

        #endregion Read-Only Indexer  

        #region Properties

        /// <summary>
        /// Property to get or set the main blocks.
        /// </summary>
        [XmlElement("CANMMMainBlock")]
        public DSRTICANMMMainBlock[] RTICANMMMainBlock
        {
            get
            {
                DSRTICANMMMainBlock[] arrMainBlocks = new DSRTICANMMMainBlock[m_MainBlockList.Count];
                m_MainBlockList.CopyTo(arrMainBlocks);
                return arrMainBlocks;
            }
            set
            {
                // Check for null condition
                if (value == null)
                {
                    return;
                }
                // A non-null array replaces the main blocks, but unlike the methods above this
                // setter does not update m_sCount. After reading XML, the count text is the
                // attCount value from the file.
                m_MainBlockList.Clear();
                foreach (DSRTICANMMMainBlock oMainBlock in value)
                {
                    m_MainBlockList.Add(oMainBlock);
                }
            }
        }
        #endregion

       
    }
    #endregion
}
