using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// Class for saving & loading the VFShell
    /// similar to the SECDSConfig file
    /// </summary>
    public class DSVFSettingsContainer
    {
        #region Member variables

        /// <summary>
        /// CAN controller names vs VFSettings
        /// </summary>
        [XmlIgnore]
        private Dictionary<string, DSVFSettings> m_dictControllerNameVsVFSettings;
       
        #endregion

        #region Constructor / destructor

        /// <summary>
        /// Constructor 
        /// </summary>
        public DSVFSettingsContainer()
        {
            // Keyed by controller name, so each controller keeps at most one VFShell settings
            // entry.
            m_dictControllerNameVsVFSettings = new Dictionary<string, DSVFSettings>();
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Method to add VFShell settings to this object
        /// from the CAN Monitor and Replay forms save session
        /// </summary>
        /// <param name="a_VFSettings">VFShell settings</param>
        public void AddVFSetting(DSVFSettings a_VFSettings)
        {
            // A later call for the same controller replaces the earlier entry rather than adding a
            // second one. A null controller name makes the dictionary throw ArgumentNullException.
            m_dictControllerNameVsVFSettings[a_VFSettings.m_sControllerName] = a_VFSettings;
        }
        #endregion

        #region Properties

        /// <summary>
        ///indexer for DSVFSettingsContainer class based on Controller ID
        ///e.g: DSVFSettings test = DSVFSettingsContainer["controller1"]
        /// </summary>
        [XmlIgnore]     
        public DSVFSettings this[string a_ControllerName]
        {
            get
            {
                // ContainsKey throws ArgumentNullException for a null name. An unknown name
                // returns null instead of throwing, so callers must check the result.
                if (m_dictControllerNameVsVFSettings.ContainsKey(a_ControllerName))
                {
                    return m_dictControllerNameVsVFSettings[a_ControllerName];
                }
                else
                {
                    return null;
                }
            }

        }

        /// <summary>
        /// Serialized/deserialized list of DSVFSettings settings
        /// </summary>
        [XmlElement("VFSettings")]
        public DSVFSettings[] VFSettingsList
        {
            get
            {
                // The array is rebuilt on every get, so changing it does not change the container.
                // Use AddVFSetting to store settings. Order follows dictionary enumeration and is
                // not guaranteed to match insertion order.
                List<DSVFSettings> lVFList = new List<DSVFSettings>();
                foreach(KeyValuePair<string, DSVFSettings> kvPair in m_dictControllerNameVsVFSettings)
                {
                    lVFList.Add(kvPair.Value);
                }
                DSVFSettings[] returnVFList = new DSVFSettings[lVFList.Count];
                lVFList.CopyTo(returnVFList);
                return returnVFList;
            }
            set
            {
                // A missing or null list leaves the current entries as they are.
                if (value == null)
                {
                    return;
                }
            
                // Unlike the other list setters in these settings, this one does not clear first.
                // Loaded entries merge into the existing ones, and an entry with the same
                // controller name overwrites the earlier one.
                foreach (DSVFSettings vfShellSettings in value)
                {
                    m_dictControllerNameVsVFSettings[vfShellSettings.m_sControllerName]
                        = vfShellSettings;
                }
            }
        }
        #endregion
    }
}
