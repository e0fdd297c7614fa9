using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class defines CAN Monitoring variable collection
    /// </summary>
    public class CANMonitoring
    {

        #region Element
        /// <summary>
        /// Element to store host service type
        /// </summary>
        [XmlElement("HostService")]
        public string m_sHostService = null; 

        /// <summary>
        /// element to store can monitoring variable collection
        /// </summary>
        [XmlElement("Generic")]
        public CANMonitoringGeneric m_oCanMonnitorGeneric = null;
        #endregion

        #region Constructor / desturctor
        /// <summary>
        /// constructor
        /// </summary>
        public CANMonitoring()
        {
            // Created here so callers can call AddData without a null check. A loaded Generic
            // element replaces it.
            m_oCanMonnitorGeneric = new CANMonitoringGeneric();
        }
        #endregion
    }

    /// <summary>
    /// CAN Monitoring variable collection class
    /// </summary>
    public class CANMonitoringGeneric
    {
        #region Member variable
        /// <summary>
        /// The list is written and read only through MonitorVarData as "MonitorVar" elements.
        /// </summary>
        [XmlIgnore]
        private List<CAMMonitorVariable> m_lCanMonitorList = null; 
        #endregion

        #region Constructor / destructor
        /// <summary>
        /// constructor
        /// </summary>
        public CANMonitoringGeneric()
        {
            m_lCanMonitorList = new List<CAMMonitorVariable>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// serialized/deserialized list of CAN monitoring variables
        /// </summary>
        [XmlElement("MonitorVar")]
        public CAMMonitorVariable[] MonitorVarData
        {
            get
            {
                // Returns a copy. Entries added to it are lost, so use AddData to store new ones.
                CAMMonitorVariable[] canMVars = new CAMMonitorVariable[m_lCanMonitorList.Count];
                m_lCanMonitorList.CopyTo(canMVars);
                return canMVars;
            }
            set
            {
                //Ignore null assignments in the property
                if (value != null)
                {
                    // A non-null array replaces all stored variables. A null array keeps the
                    // current list.
                    m_lCanMonitorList.Clear();
                    foreach (CAMMonitorVariable canMVar in value)
                    {
                        m_lCanMonitorList.Add(canMVar);
                    }
                }
            }
        }

        /// <summary>
        /// public method to add can monitoring varible data to a collection
        /// </summary>
        /// <param name="a_oCanMVar">the instance to be added</param>
        public void AddData(CAMMonitorVariable a_oCanMVar)
        {
            // Adding is skipped without an error if the list is null. Duplicates and null entries
            // are stored as given.
            if (m_lCanMonitorList != null)
            {
                m_lCanMonitorList.Add(a_oCanMVar);
            }
        } 
        #endregion

    }
    

    /// <summary>
    /// Class defines Can Moniroing variable
    /// </summary>
    public class CAMMonitorVariable 
    {
        /// <summary>
        /// Attribute to store the monitor variable name
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sMonitorVarName = null;


        /// <summary>
        /// element to store monitor variable type
        /// </summary>
        [XmlElement("TN")]
        public string m_sMonitorVarTN = null;
    }
}
