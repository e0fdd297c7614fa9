using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class for storing settings related to VFShell
    /// </summary>
    public class DSVFSettings
    {
        #region Member variables

      
        /// <summary>
        /// Controller name i.e. CAN1, CAN2...
        /// </summary>
        [XmlAttribute("attControllerName")]
        public string m_sControllerName = null;

        /// <summary>
        /// All messages
        /// </summary>
        [XmlElement("AllMsgs")]
        public string m_sAllMsgs = null;

        /// <summary>
        /// All Configuration messages
        /// </summary>
        [XmlElement("AllConfigMsgs")]
        public string m_sAllConfigMsgs = null;

        /// <summary>
        /// All Dynamic messages
        /// </summary>
        [XmlElement("AllDynMsgs")]
        public string m_sAllDynMsgs = null;

        /// <summary>
        /// All RX Messages
        /// </summary>
        [XmlElement("AllRXMsgs")]
        public string m_sAllRXMsgs = null;

        /// <summary>
        /// All TX messages
        /// </summary>
        [XmlElement("AllTXMsgs")]
        public string m_sAllTXMsgs = null;
        
        #endregion
    }
}
