using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class for storing CANReplay settings
    /// </summary>
    public class DSReplaySettings
    {
        #region Member Variables
        /// <summary>
        /// serialized/deserialized list of CAN Replay setting
        /// </summary>
        [XmlIgnore]
        public List<DSCANReplaySettings> m_listCANReplaySettings = null;
        #endregion

        #region Constructor / destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DSReplaySettings()
        {
            // Created here so the array property and the indexer always have a list to work on.
            m_listCANReplaySettings = new List<DSCANReplaySettings>();
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// Serializes/Descrialises list of CANReplay settings 
        /// </summary>
        [XmlElement("CANReplaySettings")]
        public DSCANReplaySettings[] CANReplaySettings
        {
            get
            {
                // Returns a copy of the replay entries in list order.
                DSCANReplaySettings[] replayList = new DSCANReplaySettings[m_listCANReplaySettings.Count];
                m_listCANReplaySettings.CopyTo(replayList);
                return replayList;
            }
            set
            {
                //Ignore null assignments in the property
                if (value != null)
                {
                    // A non-null array replaces all replay entries. A null array keeps the
                    // existing ones.
                    m_listCANReplaySettings.Clear();
                    foreach (DSCANReplaySettings replaySetting in value)
                    {
                        m_listCANReplaySettings.Add(replaySetting);
                    }
                }
            }
        }

        /// <summary>
        /// Indexer based on controller id
        /// </summary>
        public DSCANReplaySettings[] this[string a_controllerID]
        {
            get
            {
                // Sized to the full entry count, not the match count. Matches fill the front in
                // list order, and the trailing slots stay null. Example: 4 entries with 1 match
                // gives a length of 4, with nulls at indexes 1 to 3. Callers must stop at the
                // first null.
                DSCANReplaySettings[] replayList = new DSCANReplaySettings[ m_listCANReplaySettings.Count];
                int i = 0;
                foreach (DSCANReplaySettings replaySetting in m_listCANReplaySettings)
                {
                    // ControllerID is compared exactly, with case taken into account. Several
                    // entries may share a controller, for example with different FilterID values,
                    // and all of them are returned.
                    if (replaySetting.ControllerID == a_controllerID)
                    {
                        replayList[i] = replaySetting;
                        i++;
                    }
                }
                return replayList;
            }

        }
        #endregion
    }

    /// <summary>
    /// Class defines the attributes of a replay setting
    /// </summary>
    public class DSCANReplaySettings
    {
        #region Member variables

        /// <summary>
        /// The backing fields are private, so the XML uses the ControllerID and FilterID attribute
        /// properties below.
        /// </summary>
        private string m_sControllerID = null;
        private string m_sFilterID = null;

        /// <summary>
        /// Element to store General Settings
        /// </summary>
        [XmlElement("GeneralSettings")]
        public DsGeneralSettings m_GeneralSettings = null;

        #endregion

        #region Properties

        /// <summary>
        /// Attribute for Controller ID
        /// </summary>
        [XmlAttribute("attControllerID")]
        public string ControllerID
        {
            get { return m_sControllerID; }
            set { m_sControllerID = value; }
        }

        /// <summary>
        /// Attribute for Filter ID
        /// </summary>
        [XmlAttribute("attFilterID")]
        public string FilterID
        {
            get { return m_sFilterID; }
            set { m_sFilterID = value; }
        }
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DSCANReplaySettings()
        {
            // Created here so GeneralSettings is never null after construction. A loaded element
            // replaces it.
            m_GeneralSettings = new DsGeneralSettings();
        }
        #endregion
    }

    /// <summary>
    /// Class defines the attributes of Trigger Type Settings
    /// </summary>
    public class DsTriggerSettings
    {

        #region Member Variables
        /// <summary>
        /// Attribute for trigger on signals
        /// </summary>
        private string m_sTriggerOnSignal = null;

        /// <summary>
        /// Element for Whole trigger variable path
        /// </summary>
        private string m_sWholeVarPath = null;

        /// <summary>
        /// Element for Trigger Type
        /// </summary>
        private string m_sTriggerType = null;

        /// <summary>
        /// Element for Trigger Value
        /// </summary>
        private string m_sTriggerValue = null;

        /// <summary>
        /// Element for Trigger Edge
        /// </summary>
        private string m_sEdge = null;

        /// <summary>
        /// Element for trigger level
        /// </summary>
        private string m_sLevel_Trigger = null;
        #endregion

        #region Properties
        /// <summary>
        /// Attribute for whether trigger is on a signal or not
        /// </summary>
        [XmlAttribute("attTriggerOnSignal")]
        public string TriggerOnSignal
        {
            get { return m_sTriggerOnSignal; }
            set { m_sTriggerOnSignal = value; }
        }

        /// <summary>
        /// Element for storing the complete trigger variable path
        /// </summary>
        [XmlElement("WholeVarPath")]
        public string WholeVarPath
        {
            get { return m_sWholeVarPath; }
            set { m_sWholeVarPath = value; }
        }

        /// <summary>
        /// Element for whether trigger is on signal or message
        /// </summary>
        [XmlElement("TriggerType")]
        public string TriggerType
        {
            get { return m_sTriggerType; }
            set { m_sTriggerType = value; }
        }

        /// <summary>
        /// Element for storing the trigger value
        /// </summary>
        [XmlElement("TriggerValue")]
        public string TriggerValue
        {
            get { return m_sTriggerValue; }
            set { m_sTriggerValue = value; }
        }
        
        /// <summary>
        /// Element for whether the trigger is on falling / rising edge
        /// </summary>
        [XmlElement("Edge")]
        public string Edge
        {
            get { return m_sEdge; }
            set { m_sEdge = value; }
        }

        /// <summary>
        /// Element for the trigger level
        /// </summary>
        [XmlElement("Level_Trigger")]
        public string Level_Trigger
        {
            get { return m_sLevel_Trigger; }
            set { m_sLevel_Trigger = value; }
        } 
        #endregion
    }

    /// <summary>
    /// Class defines General settings attributes
    /// </summary>
    public class DsGeneralSettings
    {
        #region Member variables

        /// <summary>
        /// Element to store Log file path
        /// </summary>
        private string m_sLogFilePath = null;

        /// <summary>
        /// Element to store Interval.
        /// </summary>
        private string m_sInterval = null;

        /// <summary>
        /// Element to store StopType.
        /// </summary>
        private string m_sStopType = null;

        /// <summary>
        /// Element to store Passes.
        /// </summary>
        private string m_sPasses = null;

        /// <summary>
        /// Element to store Activate value.
        /// </summary>
        private string m_sActivate = null;
        #endregion

        #region Properties
        /// <summary>
        /// Element to store to Setting Log file path
        /// </summary>
        [XmlElement("LogFilePath")]
        public string LogFilePath
        {
            get { return m_sLogFilePath; }
            set { m_sLogFilePath = value; }
        }

        /// <summary>
        /// Element to store to Setting Interval.
        /// </summary>
        [XmlElement("Interval")]
        public string Interval
        {
            get { return m_sInterval; }
            set { m_sInterval = value; }
        }

        /// <summary>
        /// Element to store to Setting StopType.
        /// </summary>
        [XmlElement("StopType")]
        public string StopType
        {
            get { return m_sStopType; }
            set { m_sStopType = value; }
        }

        /// <summary>
        /// Element to store to Setting Passes.
        /// </summary>
        [XmlElement("PassesValue")]
        public string Passes
        {
            get { return m_sPasses; }
            set { m_sPasses = value; }
        }

        /// <summary>
        /// Element to store to Setting Activate value.
        /// </summary>
        [XmlElement("Activate")]
        public string Activate
        {
            get { return m_sActivate; }
            set { m_sActivate = value; }
        } 
        #endregion
    }
}
