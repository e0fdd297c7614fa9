using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace torneTec.CANMMGUI.DSElements
{
    /// <summary>
    /// class DSRTIRXGenericSettingsContainer : which can contain the generic RX variables
    /// </summary>
    public class DSRTIRXGenericSettingsContainer
    {
        /// <summary>
        /// Backing store for the RX variables; it is only written to XML through
        /// GlobalVariableList, because XmlSerializer skips private fields.
        /// </summary>
        private List<DSRTIGenericVariableTemplate> m_GenericVariableList;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTIRXGenericSettingsContainer()
        {
            m_GenericVariableList = new List<DSRTIGenericVariableTemplate>();
        }

        /// <summary>
        /// indexer to acccess the database variables
        /// </summary>
        [XmlIgnore]
        public DSRTIGenericVariableTemplate this[string a_varName]
        {
            get
            {
                foreach (DSRTIGenericVariableTemplate genericVar in m_GenericVariableList)
                {
                    // The name match ignores case, so "Speed" and "SPEED" find the same entry. A
                    // null a_varName, or an entry with a null name, throws NullReferenceException.
                    if (genericVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        // The first match wins if two entries differ only in case.
                        return genericVar;
                    }
                }
                // No match gives null rather than an exception, so callers must check the result.
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set GlobalVariableList in serialized mode
        /// </summary>
        [XmlElement("RXVar")]
        public DSRTIGenericVariableTemplate[] GlobalVariableList
        {
            get
            {
                // Returns a copy, so resizing or replacing slots in the returned array does not
                // change the list. The entries themselves are shared references.
                DSRTIGenericVariableTemplate[] genericVariables = new DSRTIGenericVariableTemplate[m_GenericVariableList.Count];
                m_GenericVariableList.CopyTo(genericVariables);
                return genericVariables;
            }
            set
            {
                // A null value leaves the current list unchanged, so an absent RXVar element does
                // not wipe the constructor's empty list.
                if (value == null)
                    return;

                // Clearing first makes the setter a full replacement: setting it twice with the
                // same array does not double the entries.
                m_GenericVariableList.Clear();
                foreach (DSRTIGenericVariableTemplate genericVariable in value)
                    m_GenericVariableList.Add(genericVariable);
            }
        }

        /// <summary>
        /// AddRxVar
        /// </summary>
        /// <param name="dsRTIGenVarTemp"></param>
        public void AddRxVar(DSRTIGenericVariableTemplate dsRTIGenVarTemp)
        {
            // Null is silently ignored. Duplicates, even names that differ only in case, are not
            // checked and are appended.
            if ((dsRTIGenVarTemp != null) && (m_GenericVariableList != null))
                m_GenericVariableList.Add(dsRTIGenVarTemp);
        }
    }

    /// <summary>
    /// DSRTIMessageRXSettings
    /// </summary>
    public class DSRTIMessageRXSettings
    {
        /// <summary>
        /// DSRTIRXGenericSettingsContainer
        /// </summary>
        [XmlElement("Generic")]
        public DSRTIRXGenericSettingsContainer m_GenericContainer;

        /// <summary>
        /// RawData Settings
        /// </summary>
        [XmlElement("RD")]
        public DSRTIRawDataSettings m_RawDataSettings;

        /// <summary>
        /// Trigger Reactions
        /// </summary>
        [XmlElement("TR")]
        public DSRTITriggerReactionSettings m_TrSettings;
    }

    /// <summary>
    /// ID Settings
    /// </summary>
    public class DSRTIMessageRXIDSettings
    {
        /// <summary>
        /// J1939 Settings
        /// </summary>
        [XmlElement("J1939")]
        public DSRTIJ1939RXSettings m_J1939Settings;

        /// <summary>
        /// Standard ID
        /// </summary>
        [XmlElement("StdID")]
        public DSRTIMessageVariableSettings m_StdID;
    }

    /// <summary>
    /// class DSRTIJ1939RXSettings
    /// </summary>
    public class DSRTIJ1939RXSettings
    {
        /// <summary>
        /// Prio
        /// </summary>
        [XmlElement("Prio")]
        public DSRTIMessageVariableSettings m_Prio;

        /// <summary>
        /// DPPF
        /// </summary>
        [XmlElement("DPPF")]
        public DSRTIMessageVariableSettings m_DPPF;

        /// <summary>
        /// SA
        /// </summary>
        [XmlElement("SA")]
        public DSRTIMessageVariableSettings m_SA;

        /// <summary>
        /// PS
        /// </summary>
        [XmlElement("PS")]
        public DSRTIMessageVariableSettings m_PS;
    }

    /// <summary>
    /// class DSRTIMessageVariableSettings
    /// </summary>
    public class DSRTIMessageVariableSettings
    {
        /// <summary>
        /// Trace Name
        /// </summary>
        [XmlElement("TN")]
        public string m_sTraceName;

        /// <summary>
        /// Displayname
        /// </summary>
        [XmlElement("DN")]
        public string m_DispName;
    }


    /// <summary>
    /// class DSRTIRawDataSettings
    /// </summary>
    public class DSRTIRawDataSettings
    {
        /// <summary>
        /// Value to indicate whether the Rawdata settings
        /// is activer or inactive
        /// </summary>
        [XmlElement("A")]
        public string m_sIsActive;

        /// <summary>
        /// The RawdataTRC settings
        /// </summary>
        [XmlElement("RDTRC")]
        public DSRTIRawDataTRCSettings m_RawDataTRCSettings;
    }

    /// <summary>
    /// class DSRTITriggerReactionSettings
    /// </summary>
    public class DSRTITriggerReactionSettings
    {
        /// <summary>
        /// Value to indicate whether the trigger reaction settings
        /// is activer or inactive
        /// </summary>
        [XmlElement("A")]
        public string m_sIsActive;

        /// <summary>
        /// Reactions Container
        /// </summary>
        [XmlElement("Reacs")]
        public DSRTIReactionsContainer m_Reactions;
    }

    /// <summary>
    /// class TR Reactions Container
    /// </summary>
    public class DSRTIReactionsContainer
    {
        /// <summary>
        /// list of Reactions
        /// </summary>
        private List<DSRTIReactionSettings> m_List;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTIReactionsContainer()
        {
            // Backing store for the Reaction elements; it is written only through
            // ReactionSettings.
            m_List = new List<DSRTIReactionSettings>();
        }

        /// <summary>
        /// indexer to acccess the reactions
        /// </summary>
        [XmlIgnore]
        public DSRTIReactionSettings this[string a_varName]
        {
            get
            {
                foreach (DSRTIReactionSettings reaction in m_List)
                {
                    // Lookup is by display name, not trace name, and ignores case. A null
                    // m_sDispName on any entry checked before a match throws.
                    if (reaction.m_sDispName.ToUpper() == a_varName.ToUpper())
                    {
                        return reaction;
                    }
                }
                // No match gives null.
                return null;
            }
        }

        /// <summary>
        /// Count of the Reactions
        /// </summary>
        [XmlAttribute("attCount")]
        public short m_iCount;

        /// <summary>
        /// Getter/Setter to return/set ReactionSettings in serialized mode
        /// </summary>
        [XmlElement("Reaction")]
        public DSRTIReactionSettings[] ReactionSettings
        {
            get
            {
                DSRTIReactionSettings[] dsReactions = new DSRTIReactionSettings[m_List.Count];
                m_List.CopyTo(dsReactions);
                return dsReactions;
            }
            set
            {
                // A null value keeps the existing reactions.
                if (value == null)
                    return;

                // Unlike the other list setters, this one does not clear first. Assigning
                // ReactionSettings twice appends the second array after the first.
                foreach (DSRTIReactionSettings dsReaction in value)
                    m_List.Add(dsReaction);
            }
        }
    }

    /// <summary>
    /// class RT Reaction settings
    /// </summary>
    public class DSRTIReactionSettings
    {
        /// <summary>
        /// Is this a  SWA Reaction
        /// </summary>
        [XmlElement("SWA")]
        public string m_sIsSWA;

        /// <summary>
        /// Tracename for the Reactions
        /// </summary>
        [XmlElement("TN")]
        public string m_sTraceName;

        /// <summary>
        /// DSiplayName for the Reactions
        /// </summary>
        [XmlElement("DN")]
        public string m_sDispName;
    }

    /// <summary>
    /// TXGenericSettingsContainer
    /// </summary>
    public class DSRTITXGenericSettingsContainer
    {
        /// <summary>
        /// list of Generic Variables
        /// </summary>
        private List<DSRTIGenericVariableTemplate> m_GenericVariableList;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTITXGenericSettingsContainer()
        {
            // Backing store for the TX variables; it is written only through GlobalVariableList.
            m_GenericVariableList = new List<DSRTIGenericVariableTemplate>();
        }

        /// <summary>
        /// indexer to acccess the database variables
        /// </summary>
        public DSRTIGenericVariableTemplate this[string a_varName]
        {
            get
            {
                foreach (DSRTIGenericVariableTemplate genericVar in m_GenericVariableList)
                {
                    // Lookup ignores case and returns the first match. This indexer has no
                    // XmlIgnore, but XmlSerializer does not serialize indexers anyway.
                    if (genericVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        return genericVar;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set GlobalVariableList in serialized mode
        /// </summary>
        [XmlElement("TXVar")]
        public DSRTIGenericVariableTemplate[] GlobalVariableList
        {
            get
            {
                DSRTIGenericVariableTemplate[] genericVariables = new DSRTIGenericVariableTemplate[m_GenericVariableList.Count];
                m_GenericVariableList.CopyTo(genericVariables);
                return genericVariables;
            }
            set
            {
                // A null value keeps the current list.
                if (value == null)
                    return;

                // Full replacement: the list is cleared before the new entries are copied in.
                m_GenericVariableList.Clear();
                foreach (DSRTIGenericVariableTemplate genericVariable in value)
                    m_GenericVariableList.Add(genericVariable);
            }
        }

        /// <summary>
        /// AddTXVar
        /// </summary>
        /// <param name="dsGlobalVarTemp"></param>
        public void AddTXVar(DSRTIGenericVariableTemplate dsGlobalVarTemp)
        {
            // Null is ignored, and no duplicate check is made. Use CreateTXVar to replace an entry
            // by name.
            if ((dsGlobalVarTemp != null) && (m_GenericVariableList != null))
                m_GenericVariableList.Add(dsGlobalVarTemp);
        }

        /// <summary>
        /// DeleteTXVar
        /// </summary>
        /// <param name="dsGlobalVarTemp"></param>
        public void DeleteTXVar(DSRTIGenericVariableTemplate dsGlobalVarTemp)
        {
            // List.Remove drops only the first entry that List.Contains would match, so one call
            // removes at most one occurrence.
            if ((dsGlobalVarTemp != null) && (m_GenericVariableList != null)
                && (m_GenericVariableList.Contains(dsGlobalVarTemp)))
                m_GenericVariableList.Remove(dsGlobalVarTemp);
        }

        /// <summary>
        /// excpects 5 args coating two names, one is displayname in Tree and two is name to store in
        /// xml and three is to create name of the trace variable
        /// </summary>
        /// <param name="a_svariableName"></param>
        /// <param name="a_sDisplayName"></param>
        /// <param name="a_sTRCVarStringName"></param>
        /// <param name="a_sMessageName"></param>
        /// <param name="a_sTRCVarName"></param>
        public void CreateTXVar(string a_svariableName, string a_sDisplayName, string a_sTRCVarStringName, string a_sMessageName,
                                string a_sTRCVarName)
        {
            // Any existing entry with the same name, matched ignoring case, is dropped so the new
            // one replaces it. If the name is unknown the indexer gives null, and nothing is
            // removed unless the list holds a null.
            if ((m_GenericVariableList != null) && (m_GenericVariableList.Contains(this[a_svariableName])))
                m_GenericVariableList.Remove(this[a_svariableName]);
            // The replacement goes to the end of the list, so the list order changes on every
            // re-create.
            DSRTIGenericVariableTemplate dsGVar = new DSRTIGenericVariableTemplate();

            dsGVar.m_svariableName = a_svariableName;
            dsGVar.m_sDisplayName = a_sDisplayName;
            // The trace name is the message name followed by the string name. For example, "Msg1"
            // + "_Cnt" gives "Msg1_Cnt".
            dsGVar.m_sTRCVarName = a_sMessageName + a_sTRCVarStringName;
            // The fully qualified name prefixes a_sTRCVarName to the trace name just built, so
            // this line must follow that one. For example, "Root/" + "Msg1_Cnt" gives
            // "Root/Msg1_Cnt".
            dsGVar.m_sFQVariableName = a_sTRCVarName + dsGVar.m_sTRCVarName;

            m_GenericVariableList.Add(dsGVar);
        }

        /// <summary>
        /// passss variable name and it will delete the
        /// object from the list
        /// </summary>
        /// <param name="sTXVarName"></param>
        public void DeleteTXVar(string sTXVarName)
        {
            DSRTIGenericVariableTemplate dsGVar = null;
            if (m_GenericVariableList != null)
            {
                foreach (DSRTIGenericVariableTemplate dsGVarTemp in m_GenericVariableList)
                {
                    // Matching ignores case. Only the first match is taken, so any later
                    // duplicates stay in the list.
                    if (dsGVarTemp.m_svariableName.ToUpper() == sTXVarName.ToUpper())
                    {
                        dsGVar = dsGVarTemp;
                        // The loop breaks before the removal. Removing an item while the foreach
                        // is still running would make the enumerator throw
                        // InvalidOperationException on the next step.
                        break;
                    }
                }
                // An unknown name is a no-op.
                if (dsGVar != null) m_GenericVariableList.Remove(dsGVar);
            }
        }
    }

    /// <summary>
    /// DSRTIMessageTXSettings
    /// </summary>
    public class DSRTIMessageTXSettings
    {
        /// <summary>
        /// DSRTITXGenericSettingsContainer
        /// </summary>
        [XmlElement("Generic")]
        public DSRTITXGenericSettingsContainer m_GenericContainer;

        /// <summary>
        /// CRC Settings
        /// </summary>
        [XmlElement("CRC")]
        public DSRTIMessageVariable m_CRC;

        /// <summary>
        /// Alive Counter Settings
        /// </summary>
        [XmlElement("CC")]
        public DSRTIMessageCCSettings m_CC;

        /// <summary>
        /// Usersignal Manipulation Settings
        /// </summary>
        [XmlElement("UserSgnManip")]
        public DSRTIMessageVariable m_UserSignalManip;

        /// <summary>
        /// Edit Rawdata Settings
        /// </summary>
        [XmlElement("ERD")]
        public DSRTIEditRawDataSettings m_EditRawDataSettings;

        /// <summary>
        /// Rawdata Display Settings
        /// </summary>
        [XmlElement("RDD")]
        public DSRTIMessageVariable m_RawDataDisplay;
    }

    /// <summary>
    /// Edit Rawdata Settings
    /// </summary>
    public class DSRTIEditRawDataSettings
    {
        /// <summary>
        /// Value to indicate whether the Edit Rawdata settings
        /// is activer or inactive
        /// </summary>
        [XmlElement("A")]
        public string m_sIsActive;

        /// <summary>
        /// Edit Rawdata Settings
        /// </summary>
        [XmlElement("ERDTRC")]
        public DSRTIRawDataTRCSettings m_RawDataSettings;

        /// <summary>
        /// Switch
        /// </summary>
        [XmlElement("Switch")]
        public DSRTIMessageVariable m_Switch;

    }

    /// <summary>
    /// RawData Settings TRC
    /// </summary>
    public class DSRTIRawDataTRCSettings
    {
        /// <summary>
        /// list of Byte Maps
        /// </summary>
        private List<DSRTIRawDataByteMap> m_ByteMapList;


        /// <summary>
        /// A
        /// </summary>
        [XmlElement("A")]
        public string m_sIsActive;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTIRawDataTRCSettings()
        {
            // Backing store for the ByteMap elements; it is written only through ByteMap.
            m_ByteMapList = new List<DSRTIRawDataByteMap>();
        }

        /// <summary>
        /// Getter/Setter to return/set ByteMap in serialized mode
        /// </summary>
        [XmlElement("ByteMap")]
        public DSRTIRawDataByteMap[] ByteMap
        {
            get
            {
                DSRTIRawDataByteMap[] bytemaplists = new DSRTIRawDataByteMap[m_ByteMapList.Count];
                m_ByteMapList.CopyTo(bytemaplists);
                return bytemaplists;
            }
            set
            {
                // A null value keeps the existing byte maps.
                if (value == null)
                    return;

                // No Clear here: assigning ByteMap appends to whatever is already in the list, so
                // a second assignment duplicates entries.
                foreach (DSRTIRawDataByteMap bytemaplist in value)
                    m_ByteMapList.Add(bytemaplist);
            }
        }
    }

    /// <summary>
    /// class DSRTIRawDataByteMap
    /// </summary>
    public class DSRTIRawDataByteMap : DSRTIMessageVariable
    {
        /// <summary>
        /// attribute to store the index
        /// </summary>
        [XmlAttribute("attIdx")]
        public short m_iIndex;

        /// <summary>
        /// Not written to XML, so after loading it is null until code rebuilds it.
        /// </summary>
        [XmlIgnore]
        public string m_sFQVariableName;
    }

    /// <summary>
    /// DSRTIMessageCCSettings
    /// </summary>
    public class DSRTIMessageCCSettings
    {
        /// <summary>
        /// Precrc
        /// </summary>
        [XmlElement("PreCRC")]
        public DSRTIMessageVariable m_PreCRC;

        /// <summary>
        /// Postcrc
        /// </summary>
        [XmlElement("PostCRC")]
        public DSRTIMessageVariable m_PostCRC;

    }

    /// <summary>
    /// class DSRTIMessageAdjPrioSettings
    /// </summary>
    public class DSRTIMessageAdjPrioSettings : DSRTIMessageVariable
    {
        /// <summary>
        /// switch
        /// </summary>
        [XmlElement("Switch")]
        public DSRTIMessageVariable m_Switch;

    }

    /// <summary>
    /// class DSRTIMessageAdjustIDSettings
    /// </summary>
    public class DSRTIMessageAdjustIDSettings : DSRTIMessageVariable
    {
        /// <summary>
        /// DPPF
        /// </summary>
        [XmlElement("DPPF")]
        public DSRTIMessageVariable m_DPPF;

        /// <summary>
        /// SA
        /// </summary>
        [XmlElement("SA")]
        public DSRTIMessageVariable m_SA;

        /// <summary>
        /// PS
        /// </summary>
        [XmlElement("PS")]
        public DSRTIMessageVariable m_PS;

        /// <summary>
        /// ID
        /// </summary>
        [XmlElement("ID")]
        public DSRTIMessageVariable m_ID;

        /// <summary>
        /// Switch
        /// </summary>
        [XmlElement("Switch")]
        public DSRTIMessageVariable m_Switch;
        
    }

    /// <summary>
    /// Message Cycle Time Settings
    /// </summary>
    public class DSRTIMessageCycleTimeSettings : DSRTIMessageVariable
    {
        /// <summary>
        /// Base Update Time
        /// </summary>
        [XmlElement("BUTime")]
        public DSRTIBaseUpdateTime m_BaseUpdateTime;
    }

    /// <summary>
    /// Base Update Time
    /// </summary>
    public class DSRTIBaseUpdateTime
    {
        /// <summary>
        /// Value to indicate whether the Base Update Time settings
        /// is activer or inactive
        /// </summary>
        [XmlElement("A")]
        public string m_sIsActive;

        /// <summary>
        /// Base Time
        /// </summary>
        [XmlElement("BTime")]
        public DSRTIMessageVariable m_BaseTime;

        /// <summary>
        /// Update Time
        /// </summary>
        [XmlElement("UTime")]
        public DSRTIMessageVariable m_UpdateTime;

        /// <summary>
        /// Update Time Num
        /// </summary>
        [XmlElement("UTimeNum")]
        public DSRTIMessageVariable m_UpdateTimeNum;
    }

    /// <summary>
    /// class DSRTIJ1939Settings
    /// </summary>
    public class DSRTIJ1939Settings
    {
        /// <summary>
        /// SRC
        /// </summary>
        [XmlElement("SRC")]
        public string m_sSource;

        /// <summary>
        /// DEST
        /// </summary>
        [XmlElement("DEST")]
        public string m_sDest;

        /// <summary>
        /// PDU
        /// </summary>
        [XmlElement("PDU")]
        public string m_sPDU;

        /// <summary>
        /// Cont
        /// </summary>
        [XmlElement("Cont")]
        public string m_sCont;
    }

    /// <summary>
    /// class DSRTISignalContainer:
    /// </summary>
    public class DSRTISignalContainer
    {
        /// <summary>
        /// The list of Signals contained
        /// in this container
        /// </summary>
        private List<DSRTISignal> m_SignalList;

        /// <summary>
        /// Count of the Signals
        /// </summary>
        [XmlAttribute("attCount")]
        public string m_sCount;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTISignalContainer()
        {
            // Backing store for the Sgn elements; m_sCount is a separate string attribute and is
            // not updated from this list.
            m_SignalList = new List<DSRTISignal>();
        }

        /// <summary>
        /// indexer to acccess the signals
        /// string is the name of the Signal
        /// </summary>
        [XmlIgnore]
        public DSRTISignal this[string a_varName]
        {
            get
            {
                foreach (DSRTISignal sig in m_SignalList)
                {
                    // Lookup by signal name ignores case. The first match wins, and a null name on
                    // a checked entry throws.
                    if (sig.m_sName.ToUpper() == a_varName.ToUpper())
                    {
                        return sig;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// indexer to acccess the signals
        /// short is the Signal startbit
        /// </summary>
        [XmlIgnore]
        public DSRTISignal this[short a_iStartBit]
        {
            get
            {
                foreach (DSRTISignal sig in m_SignalList)
                {
                    // Lookup by start bit returns the first signal found, so two signals sharing a
                    // start bit cannot both be reached this way. No match gives null.
                    if (sig.m_iStartBit == a_iStartBit)
                    {
                        return sig;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set SignalList in serialized mode
        /// </summary>
        [XmlElement("Sgn")]
        public DSRTISignal[] SignalList
        {
            get
            {
                DSRTISignal[] dsSignals = new DSRTISignal[m_SignalList.Count];
                m_SignalList.CopyTo(dsSignals);
                return dsSignals;
            }
            set
            {
                // A null value keeps the current signals.
                if (value == null)
                    return;

                // Full replacement: cleared before copying.
                m_SignalList.Clear();
                foreach (DSRTISignal dsSig in value)
                    m_SignalList.Add(dsSig);
            }
        }

        /// <summary>
        /// AddSignal
        /// </summary>
        /// <param name="a_oSig"></param>
        public void AddSignal(DSRTISignal a_oSig)
        {
            // No null or duplicate check. A null entry would later make the name indexer throw.
            m_SignalList.Add(a_oSig);
        }
    }


    /// <summary>
    /// DSRTISignalGenericSettingsContainer
    /// </summary>
    public class DSRTISignalGenericSettingsContainer
    {
        /// <summary>
        /// list of Generic Variables
        /// </summary>
        private List<DSRTISignalGenericVariableTemplate> m_GenericVariableList;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTISignalGenericSettingsContainer()
        {
            // Backing store for the SgnTXOpt elements.
            m_GenericVariableList = new List<DSRTISignalGenericVariableTemplate>();
        }

        /// <summary>
        /// indexer to acccess the database variables
        /// </summary>
        [XmlIgnore]
        public DSRTISignalGenericVariableTemplate this[string a_varName]
        {
            get
            {
                foreach (DSRTISignalGenericVariableTemplate genericVar in m_GenericVariableList)
                {
                    // Lookup ignores case and returns the first match, or null.
                    if (genericVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        return genericVar;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set GlobalVariableList in serialized mode
        /// </summary>
        [XmlElement("SgnTXOpt")]
        public DSRTISignalGenericVariableTemplate[] GlobalVariableList
        {
            get
            {
                DSRTISignalGenericVariableTemplate[] genericVariables = new DSRTISignalGenericVariableTemplate[m_GenericVariableList.Count];
                m_GenericVariableList.CopyTo(genericVariables);
                return genericVariables;
            }
            set
            {
                // A null value keeps the current list.
                if (value == null)
                    return;

                // Full replacement: cleared before copying.
                m_GenericVariableList.Clear();
                foreach (DSRTISignalGenericVariableTemplate genericVariable in value)
                    m_GenericVariableList.Add(genericVariable);
            }
        }

        /// <summary>
        /// AddSgnTxOptVar
        /// </summary>
        /// <param name="dsRTISgnVar"></param>
        public void AddSgnTxOptVar(DSRTISignalGenericVariableTemplate dsRTISgnVar)
        {
            // A null argument is ignored.
            if ((dsRTISgnVar != null) && (m_GenericVariableList != null))
            {
                // Removing any entry with the same name first keeps names unique, ignoring case.
                // The new entry always ends up last.
                DeleteSgnTXOptVar(dsRTISgnVar.m_svariableName);
                m_GenericVariableList.Add(dsRTISgnVar);
            }
        }

        /// <summary>
        /// DeleteSgnTXOptVar
        /// </summary>
        /// <param name="sSgnTXOptVarName"></param>
        public void DeleteSgnTXOptVar(string sSgnTXOptVarName)
        {
            DSRTISignalGenericVariableTemplate dsGVar = null;
            if (m_GenericVariableList != null)
            {
                foreach (DSRTISignalGenericVariableTemplate dsGVarTemp in m_GenericVariableList)
                {
                    // Matching ignores case; a null argument throws here.
                    if (dsGVarTemp.m_svariableName.ToUpper() == sSgnTXOptVarName.ToUpper())
                    {
                        dsGVar = dsGVarTemp;
                        // The break must come before the removal, which sits outside the loop, so
                        // the foreach enumerator is not invalidated.
                        break;
                    }
                }
                if (dsGVar != null) m_GenericVariableList.Remove(dsGVar);
            }
        }
    }

    /// <summary>
    /// class DSRTISignal
    /// </summary>
    public class DSRTISignal
    {
        /// <summary>
        /// Signal Name
        /// </summary>
        [XmlAttribute("attName")]
        public string m_sName;

        /// <summary>
        /// Signal startbit
        /// </summary>
        [XmlAttribute("attStartBit")]
        public short m_iStartBit;


        /// <summary>
        /// Signal VariableContainer
        /// </summary>
        [XmlElement("Generics")]
        public DSRTISignalGenericSettingsContainer m_SignalVarContainer;

        /// <summary>
        /// Signal TRC Settings
        /// </summary>
        [XmlElement("STRC")]
        public DSRTISignalTRCContainer m_TRCContainer;

        /// <summary>
        /// m_DBSignal
        /// </summary>
        [XmlIgnore]
        public DSSignal m_DBSignal;

    }

    /// <summary>
    /// class DSRTISignalTRCContainer
    /// </summary>
    public class DSRTISignalTRCContainer
    {

        /// <summary>
        /// TX Settings
        /// </summary>
        [XmlElement("TX")]
        public DSRTISignalTXSettings m_SignalTXSettings;

        /// <summary>
        /// RX Settings
        /// </summary>
        [XmlElement("RX")]
        public RTISignalRXSettings m_SignalRXSettings;

    }

    /// <summary>
    /// class RTISignalRXTXSettings
    /// </summary>
    public class RTISignalRXTXSettings
    {

    }

    /// <summary>
    /// class DSRTISignalGenericVariableTemplate
    /// </summary>
    public class DSRTISignalGenericVariableTemplate
    {
        /// <summary>
        /// Variable Name
        /// </summary>
        [XmlAttribute("attName")]
        public string m_svariableName;
        /// <summary>
        /// Variable value
        /// </summary>
        [XmlAttribute("attValue")]
        public string m_sVal;

        /// <summary>
        /// variable fully qualified tracepath. 
        /// Is not stored in XML
        /// </summary>
        [XmlIgnore]
        public string s_FQTracePath;
    }
    /// <summary>
    /// class DSRTISignalGenericVariableNumericTemplate
    /// </summary>
    public class DSRTISignalGenericVariableNumericTemplate : DSRTISignalGenericVariableTemplate
    {
        /// <summary>
        /// Variable Type
        /// </summary>
        [XmlAttribute("attType")]
        public string m_svariableType;

        /// <summary>
        /// Variable multipleValues
        /// </summary>
        [XmlAttribute("attMultiValue")]
        public string m_sMultipleValues;

        /// <summary>
        /// variable fully qualified tracepath. 
        /// Is not stored in XML
        /// </summary>
        [XmlIgnore]
        public string s_FQTracePath;
    }

    /// <summary>
    /// DSRTISignalTXGenericSettingsContainer
    /// </summary>
    public class DSRTISignalTXGenericSettingsContainer
    {
        /// <summary>
        /// list of Generic Variables
        /// </summary>
        private List<DSRTISignalGenericVariableTemplate> m_GenericVariableList;
        /// <summary>
        /// Numeric variables are kept apart from plain ones and are written as SgnTXNVar rather
        /// than SgnTXVar. A name can therefore exist in both lists.
        /// </summary>
        private List<DSRTISignalGenericVariableNumericTemplate> m_GenericNumericalVariableList;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTISignalTXGenericSettingsContainer()
        {
            m_GenericVariableList = new List<DSRTISignalGenericVariableTemplate>();
            m_GenericNumericalVariableList = new List<DSRTISignalGenericVariableNumericTemplate>();
        }

        /// <summary>
        /// indexer to acccess the database variables
        /// </summary>
        [XmlIgnore]
        public DSRTISignalGenericVariableTemplate this[string a_varName]
        {
            get
            {
                foreach (DSRTISignalGenericVariableTemplate genericVar in m_GenericVariableList)
                {
                    // Searches only the plain list, ignoring case; numeric entries are reached
                    // through the two-key indexer.
                    if (genericVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        return genericVar;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// indexer to acccess the database variables
        /// </summary>
        [XmlIgnore]
        public DSRTISignalGenericVariableNumericTemplate this[string a_varName, string a_varType]
        {
            get
            {
                foreach (DSRTISignalGenericVariableNumericTemplate genericVar in m_GenericNumericalVariableList)
                {
                    // Both name and type must match, each ignoring case. A null m_svariableType on
                    // a checked entry throws.
                    if ((genericVar.m_svariableName.ToUpper() == a_varName.ToUpper()) &&
                        (genericVar.m_svariableType.ToUpper() == a_varType.ToUpper()))
                    {
                        return genericVar;
                    }
                }
                // No entry with that name and type gives null.
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set GlobalVariableList in serialized mode
        /// </summary>
        [XmlElement("SgnTXVar")]
        public DSRTISignalGenericVariableTemplate[] GlobalVariableList
        {
            get
            {
                DSRTISignalGenericVariableTemplate[] genericVariables = new DSRTISignalGenericVariableTemplate[m_GenericVariableList.Count];
                m_GenericVariableList.CopyTo(genericVariables);
                return genericVariables;
            }
            set
            {
                // A null value keeps the current plain list.
                if (value == null)
                    return;

                // Full replacement of the plain list only; the numeric list is untouched.
                m_GenericVariableList.Clear();
                foreach (DSRTISignalGenericVariableTemplate genericVariable in value)
                    m_GenericVariableList.Add(genericVariable);
            }
        }

        /// <summary>
        /// Getter/Setter to return/set GlobalNumericVariableList in serialized mode
        /// </summary>
        [XmlElement("SgnTXNVar")]
        public DSRTISignalGenericVariableNumericTemplate[] GlobalNumericVariableList
        {
            get
            {
                DSRTISignalGenericVariableNumericTemplate[] genericVariables = new DSRTISignalGenericVariableNumericTemplate[m_GenericNumericalVariableList.Count];
                m_GenericNumericalVariableList.CopyTo(genericVariables);
                return genericVariables;
            }
            set
            {
                // A null value keeps the current numeric list.
                if (value == null)
                    return;

                // Full replacement of the numeric list only.
                m_GenericNumericalVariableList.Clear();
                foreach (DSRTISignalGenericVariableNumericTemplate genericVariable in value)
                    m_GenericNumericalVariableList.Add(genericVariable);
            }
        }

        /// <summary>
        /// AddSgnTxVar
        /// </summary>
        /// <param name="dsSigGenericVarTemp"></param>
        public void AddSgnTxVar(DSRTISignalGenericVariableTemplate dsSigGenericVarTemp)
        {
            // The argument is dereferenced without a check, so null throws. The same-named entry
            // is removed first so a name appears at most once, and the new entry goes last.
            DeleteSgnTXVar(dsSigGenericVarTemp.m_svariableName);
            m_GenericVariableList.Add(dsSigGenericVarTemp);
        }

        /// <summary>
        /// AddSgnTXNVar
        /// </summary>
        /// <param name="dsSigGenericNumericVarTemp"></param>
        public void AddSgnTXNVar(DSRTISignalGenericVariableNumericTemplate dsSigGenericNumericVarTemp)
        {
            // Removal matches by name only, not type. Adding a numeric variable replaces any
            // existing one with that name whatever its type, even though the indexer looks up by
            // name and type.
            DeleteSgnTXNVar(dsSigGenericNumericVarTemp.m_svariableName);
            m_GenericNumericalVariableList.Add(dsSigGenericNumericVarTemp);
        }

        /// <summary>
        /// DeleteSgnTXNVar
        /// </summary>
        /// <param name="sSgnTXNVarName"></param>
        public void DeleteSgnTXNVar(string sSgnTXNVarName)
        {
            DSRTISignalGenericVariableNumericTemplate dsGVar = null;
            if (m_GenericNumericalVariableList != null)
            {
                foreach (DSRTISignalGenericVariableNumericTemplate dsGVarTemp in m_GenericNumericalVariableList)
                {
                    // Matching ignores case; only the first match is removed.
                    if (dsGVarTemp.m_svariableName.ToUpper() == sSgnTXNVarName.ToUpper())
                    {
                        dsGVar = dsGVarTemp;
                        // The break must come before the removal so the enumerator is not
                        // invalidated.
                        break;
                    }
                }
                if (dsGVar != null) m_GenericNumericalVariableList.Remove(dsGVar);
            }
        }

        /// <summary>
        /// DeleteSgnTXVar
        /// </summary>
        /// <param name="sSgnTXVarName"></param>
        public void DeleteSgnTXVar(string sSgnTXVarName)
        {
            DSRTISignalGenericVariableTemplate dsGVar = null;
            if (m_GenericVariableList != null)
            {
                foreach (DSRTISignalGenericVariableTemplate dsGVarTemp in m_GenericVariableList)
                {
                    // Matching ignores case; only the first match is removed.
                    if (dsGVarTemp.m_svariableName.ToUpper() == sSgnTXVarName.ToUpper())
                    {
                        dsGVar = dsGVarTemp;
                        // The break must come before the removal so the enumerator is not
                        // invalidated.
                        break;
                    }
                }
                if (dsGVar != null) m_GenericVariableList.Remove(dsGVar);
            }
        }
    }

    /// <summary>
    /// class DSRTISignalTXSettings
    /// </summary>
    public class DSRTISignalTXSettings
    {
        /// <summary>
        /// Is active
        /// </summary>
        [XmlElement("A")]
        public string m_sIsActive;
        /// <summary>
        /// Constant
        /// </summary>
        [XmlElement("Const")]
        public string m_sConstant;
        /// <summary>
        /// Gateway
        /// </summary>
        [XmlElement("GW")]
        public string m_sGateway;
        /// <summary>
        /// GatewaySwitch
        /// </summary>
        [XmlElement("GWSw")]
        public string m_sGatewaySwitch;
        /// <summary>
        /// Switch
        /// </summary>
        [XmlElement("Sw")]
        public string m_sSwitch;
        /// <summary>
        /// DynaValue
        /// </summary>
        [XmlElement("DynVal")]
        public string m_sDynaValue;
        /// <summary>
        /// Dyanvalue cntd
        /// </summary>
        [XmlElement("DynValCntd")]
        public string m_sDynaValueCntd;

        /// <summary>
        /// Variabes generic settings
        /// </summary>
        [XmlElement("Generics")]
        public DSRTISignalTXGenericSettingsContainer m_GenericContainer;
    }

    /// <summary>
    /// DSRTISignalRXGenericSettingsContainer
    /// </summary>
    public class DSRTISignalRXGenericSettingsContainer
    {
        /// <summary>
        /// list of Generic Variables
        /// </summary>
        private List<DSRTISignalGenericVariableTemplate> m_GenericVariableList;

        /// <summary>
        /// parameterless constructor
        /// </summary>
        public DSRTISignalRXGenericSettingsContainer()
        {
            // Backing store for the SgnRXVar elements. This container offers no add or delete
            // methods; its entries come only through GlobalVariableList.
            m_GenericVariableList = new List<DSRTISignalGenericVariableTemplate>();
        }

        /// <summary>
        /// indexer to acccess the database variables
        /// </summary>
        [XmlIgnore]
        public DSRTISignalGenericVariableTemplate this[string a_varName]
        {
            get
            {
                foreach (DSRTISignalGenericVariableTemplate genericVar in m_GenericVariableList)
                {
                    // Lookup ignores case and returns the first match, or null.
                    if (genericVar.m_svariableName.ToUpper() == a_varName.ToUpper())
                    {
                        return genericVar;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Getter/Setter to return/set GlobalVariableList in serialized mode
        /// </summary>
        [XmlElement("SgnRXVar")]
        public DSRTISignalGenericVariableTemplate[] GlobalVariableList
        {
            get
            {
                DSRTISignalGenericVariableTemplate[] genericVariables = new DSRTISignalGenericVariableTemplate[m_GenericVariableList.Count];
                m_GenericVariableList.CopyTo(genericVariables);
                return genericVariables;
            }
            set
            {
                // A null value keeps the current list.
                if (value == null)
                    return;

                // Full replacement: cleared before copying.
                m_GenericVariableList.Clear();
                foreach (DSRTISignalGenericVariableTemplate genericVariable in value)
                    m_GenericVariableList.Add(genericVariable);
            }
        }
    }

    /// <summary>
    /// class RTISignalRXSettings
    /// </summary>
    public class RTISignalRXSettings : RTISignalRXTXSettings
    {
        /// <summary>
        /// m_GenericVariableList
        /// </summary>
        [XmlElement("Generics")]
        public DSRTISignalRXGenericSettingsContainer m_Container;
    }
}
