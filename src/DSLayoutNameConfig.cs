using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class defines name configuration attributes
    /// </summary>
    public class DSLayoutNameConfig
    {
        /// <summary>
        /// element to store Tx name confifuration
        /// </summary>
        [XmlElement("TX_Name")]
        public string m_sTXName = null;

        /// <summary>
        /// element to store Rx name confifuration
        /// </summary>
        [XmlElement("RX_Name")]
        public string m_sRXName = null;
    }
}
