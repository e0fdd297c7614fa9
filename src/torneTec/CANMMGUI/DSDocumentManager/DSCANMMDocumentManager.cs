/*
 * Keeps one deserialized configuration document (DSDocumentRoot) in memory and serves every read
 * and edit of it. LoadDocument, CreateDocument or LoadCANMMDocument must run first. They read the
 * base XML and, for RTI documents, merge further sources into it by controller and block name.
 * They then link RTI messages and signals to database entries and fill each variable's fully
 * qualified trace name from the block's prefixes. Most other members dereference m_DocumentRoot
 * and throw when nothing is loaded; edits stay in memory until SaveDocument serializes the tree,
 * and guarded members take m_DocWriteLock and record caught exceptions in m_GeneralException
 * instead of throwing.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using torneTec.CANMMGUI.DSElements;
using System.Threading;

namespace torneTec.CANMMGUI.DSDocumentManager
{
    /// <summary>
    /// Owns the loaded document root and the last-error state. Dispose only drops the document
    /// through ResetDocument and holds no other resource, so the same instance can be loaded again
    /// after it.
    /// </summary>
    public sealed class DSCANMMDocumentManager : IDisposable
    {
        #region DocumentTypes
        /// <summary>
        /// Chooses how LoadDocument treats the sources after the first. ERTIDOCUMENT merges them
        /// into the base and stamps the given SDF path and its last write time into the bus manager
        /// settings. ECANMMDOCUMENT ignores extra sources and resolves the SDF path already stored
        /// in the document.
        /// </summary>
        public enum EDOCUMENTTYPE
        {
            ERTIDOCUMENT = 0,
            ECANMMDOCUMENT = 1
        }
        #endregion

        #region MessageDirectionTypes
        /// <summary>
        /// These numeric values are cast to short and compared with each RTI message's m_iDirection
        /// when trace names are built. EBoth (3) follows the same branch as ETX (2) and builds both
        /// TX and RX names; RX (1) builds only RX names.
        /// </summary>
        public enum EMESSAGEDIRECTION
        {
            ERX = 1,
            ETX = 2,
            EBoth = 3
        }
        #endregion

        #region VariableTypes
        /// <summary>
        /// Selects which variable list GetVariables returns and which prefix GetTRCVariable puts in
        /// front of a variable: the message's TX or RX settings, or the main block's global
        /// settings. ESearchAll selects no list, so GetVariables returns null for it.
        /// </summary>
        public enum EVARIABLETYPE
        {
            EMessageTX = 0,
            EMessageRX = 1,
            EGlobal = 2,
            ESearchAll = 3
        }
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Guards reads and edits of m_DocumentRoot. A C# lock (Monitor) is reentrant, so a method
        /// that holds it and then calls another locking method on the same thread, such as
        /// GetController or GetOpenViewDBIndex, does not deadlock.
        /// </summary>
        private readonly object m_DocWriteLock = new object();
        /// <summary>
        /// Taken only by CreateDocument, outside m_DocWriteLock, so two CreateDocument calls run
        /// one after the other; the lock order there is m_InstanceLock first, then m_DocWriteLock.
        /// </summary>
        private readonly object m_InstanceLock = new object();
        /// <summary>
        /// A filter setting whose controller name, upper-cased, equals this text is treated as the
        /// physical channel; its items are then checked against every controller using each item's
        /// own controller name.
        /// </summary>
        private const string ROOT_CAN_HW = "RT-CAN HW";
        /// <summary>
        /// Last exception caught by a guarded member. It is only ever assigned here, never cleared,
        /// so the Last* and IsErrorOccured properties keep describing the most recent recorded
        /// exception even after later calls succeed.
        /// </summary>
        private Exception m_GeneralException;
        /// <summary>
        /// Set to false at the start of each guarded call and to true when that call catches an
        /// exception, so unlike m_GeneralException it describes only the latest guarded call.
        /// </summary>
        private bool m_isLastErrorValid;

        // Document Root Member Variables
        private DSDocumentRoot m_DocumentRoot;
        /// <summary>
        /// Source paths given to the last LoadDocument call; cleared by ResetDocument.
        /// </summary>
        private String[] m_sRTIDocSource;
        /// <summary>
        /// Path of the current configuration file. It is set after a successful LoadCANMMDocument
        /// or SaveDocument, set by SaveDocumentAs before saving, set through CANMMDocumentName, and
        /// cleared by ResetDocument.
        /// </summary>
        private String m_sCANMMGUIDocument;
        /// <summary>
        /// Set to the process's current directory by GetCANMMGUIDocumentName and cleared by
        /// ResetDocument.
        /// </summary>
        private String m_sCANMMDocumentPath;
        #endregion
        // Document Root Filter Setting Member Variable

        private DSBusMonitorFilterSetting m_oDSBusMonitorFilterSetting;

        /// <summary>
        /// Intermediate document root list
        /// </summary>
        private List<DSDocumentRoot> m_InterimDocRootList = null;

        /// <summary>
        /// Source SDF used in Experiment
        /// </summary>
        private string m_sSourceSDF = "";

        /// <summary>
        /// Leaves the document null; a load method must run before any member that dereferences
        /// m_DocumentRoot.
        /// </summary>
        public DSCANMMDocumentManager()
        {
        }

        private DSCANMMDocumentManager(EDOCUMENTTYPE a_docType, string[] a_sDocSource, string a_sSDFFile)
        {
        }

        /// <summary>
        /// Gets the default file path for Platform and Configuration.
        /// </summary>
        private void GetCANMMGUIDocumentName()
        {
            // Environment.CurrentDirectory is process-wide and changes whenever any code changes
            // the working directory, so the stored value depends on when this runs.
            m_sCANMMDocumentPath = System.Environment.CurrentDirectory;
        }

        /// <summary>
        /// Creates an xml reader that does not resolve external resources
        /// </summary>
        /// <param name="a_oTextReader">Source text reader</param>
        /// <returns>Xml reader</returns>
        private static XmlReader CreateSafeXmlReader(TextReader a_oTextReader)
        {
            // Wraps the caller's TextReader; callers close that TextReader themselves after
            // deserializing.
            XmlTextReader oXmlReader = new XmlTextReader(a_oTextReader);
            // With a null XmlResolver the reader does not fetch external DTDs or entities, so only
            // the given text is read.
            oXmlReader.XmlResolver = null;
            // Significant keeps whitespace that is content, such as inside xml:space="preserve",
            // and drops whitespace that only separates elements.
            oXmlReader.WhitespaceHandling = WhitespaceHandling.Significant;
            // Normalization makes the reader normalize attribute values and reject characters
            // outside the legal XML range with an XmlException.
            oXmlReader.Normalization = true;
            return oXmlReader;
        }

        /// <summary>
        /// Combines the multiple Document Roots into single Document Roots
        /// </summary>
        /// <param name="a_arrDocRoot">Documents Roots to be combined</param>
        private void CombineDocRoots(DSDocumentRoot[] a_arrDocRoot)
        {
            // Appends every database and every controller of each source with no name check of its
            // own, so a controller present in two sources ends up listed twice;
            // CombineDocRootsDeep merges controllers by name instead.
            foreach (DSDocumentRoot oDocRoot in a_arrDocRoot)
            {
                foreach(DSDatabase oDataBase in oDocRoot.DatabaseList.CANContainer.DatabaseList)
                {
                    m_DocumentRoot.DatabaseList.CANContainer.AddDatabase(oDataBase);
                }
                
                foreach (DSRTICANMMControllerSettings oSettings in oDocRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                {
                    m_DocumentRoot.RTIList.m_RTICANMMContainer.AddController(oSettings);
                }
            }
        }

        /// <summary>
        /// Combines the multiple Document Roots into single Document Roots
        /// </summary>
        /// <param name="a_arrDocRoot">Documents Roots to be combined</param>
        private void CombineDocRootsDeep(DSDocumentRoot[] a_arrDocRoot)
        {
            // Set when the current source controller matched a base controller by name; cleared
            // after each controller so the next one starts unmatched.
            bool bIsController = false; 
            
            int iControllerCntr;

            //Combine RTI Document Roots
            //First iterate through the list elements
            foreach (DSDocumentRoot oDocRoot in a_arrDocRoot)
            {
                // Databases are appended in this loop with no name check, unlike controllers
                // below.
                foreach (DSDatabase oDataBase in oDocRoot.DatabaseList.CANContainer.DatabaseList)
                {
                    m_DocumentRoot.DatabaseList.CANContainer.AddDatabase(oDataBase);
                }

                foreach (DSRTICANMMControllerSettings oSettings in oDocRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                {
                    // The bound is re-read on every pass, and the list includes controllers
                    // appended from earlier sources, so a controller found in two merged sources
                    // is combined rather than added twice. Names compare exactly and
                    // case-sensitively.
                    for (iControllerCntr = 0; iControllerCntr < m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList.GetLength(0); iControllerCntr++)
                    {
                        if (oSettings.m_sName == m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList[iControllerCntr].m_sName)
                        {
                            // Example: the base has controllers CAN1 and CAN2 and a source has
                            // CAN2 and CAN3. CAN2's new main blocks are folded into base index 1
                            // here, and CAN3 is appended by the branch below.
                            CombineControllers(oSettings, iControllerCntr);
                            bIsController = true;
                            break;
                        }
                    }
                    if (!bIsController)
                    {
                        m_DocumentRoot.RTIList.m_RTICANMMContainer.AddController(oSettings);
                    }
                    else
                    {
                        bIsController = false;
                    }
                }
                // Only the first monitoring entry and the first gateway block of each merged
                // document are added, once per merged document.
                if (oDocRoot.RTIList.m_RTICANMMContainer.CANMonitoringList.Length > 0)
                {
                    m_DocumentRoot.RTIList.m_RTICANMMContainer.AddCANMonitorVar(oDocRoot.RTIList.m_RTICANMMContainer.CANMonitoringList[0]);
                }
                if (oDocRoot.RTIList.m_RTICANMMContainer.CANMMGatewayBlockList.Length > 0)
                {
                    m_DocumentRoot.RTIList.m_RTICANMMContainer.AddCANMMGatewayBlock(oDocRoot.RTIList.m_RTICANMMContainer.CANMMGatewayBlockList[0]);
                }
            }
        }

        /// <summary>
        /// Adds to the controller at iControllerIndex every main block whose name is not already
        /// there, comparing names exactly. It always returns true.
        /// </summary>
        private bool CombineControllers(DSRTICANMMControllerSettings a_Controller, int iControllerIndex)
        {
            // Tracks whether the current incoming block's name already exists on the target
            // controller; reset after each block.
            bool bIsMainBlock = false;

            foreach (DSRTICANMMMainBlock oBlock in a_Controller.RTICANMMMainBlock)
            {
                // The bound is re-read each pass, so a block appended for an earlier incoming
                // block also counts as present; an incoming controller that lists one block name
                // twice adds it only once.
                for (int j = 0; j < m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList[iControllerIndex].RTICANMMMainBlock.GetLength(0); j++)
                {
                    if (oBlock.m_sName == m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList[iControllerIndex].RTICANMMMainBlock[j].m_sName)
                    {
                        bIsMainBlock = true;
                        break;
                    }
                }
                if (!bIsMainBlock)
                {
                    m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList[iControllerIndex].AddMainBlock(oBlock);
                }
                else
                {
                    bIsMainBlock = false;
                } 
                
            }
            return true;
        }

        /// <summary>
        /// Open the document and load the configuration
        /// </summary>
        /// <param name="a_docType">Type of Document</param>
        /// <param name="a_sDocSource">Document Sources</param>
        /// <param name="a_sSDFFile">SDF File</param>
        public bool LoadDocument(EDOCUMENTTYPE a_docType, string[] a_sDocSource, string a_sSDFFile)
        {
            // Clears the previous tree and paths before anything is read, so after a failed load
            // the old document is gone.
            ResetDocument();
            m_sRTIDocSource = a_sDocSource;
            m_sSourceSDF = a_sSDFFile;

            // Fresh list holding only the extra roots of this load; the base root is not in it.
            m_InterimDocRootList = new List<DSDocumentRoot>();
            // Declared outside the try so the finally block can close whichever reader is still
            // open when an exception interrupts reading.
            TextReader oTextReader = null;

            try
            {
                // Reset error
                m_isLastErrorValid = false;
                // XmlSerializer reports XML errors as InvalidOperationException with the
                // XmlException as InnerException. That is why only that type is caught below and
                // why IsXMLFormatError inspects the inner type.
                XmlSerializer oSerializer = new XmlSerializer(typeof(DSDocumentRoot));

                // The first source is the base document.
                oTextReader = new StreamReader(a_sDocSource[0]);                
                // a_sDocSource must hold at least one path. An empty array throws
                // IndexOutOfRangeException and a missing file throws FileNotFoundException;
                // neither is caught here, so both reach the caller after the finally block runs.
                m_DocumentRoot = (DSDocumentRoot)oSerializer.Deserialize(CreateSafeXmlReader(oTextReader));
                // Closed at once; the finally block may close it again, which a StreamReader
                // allows.
                oTextReader.Close();
                // Source type, merging and SDF handling all need BusManagerSettings; a document
                // without it skips them and goes straight to the message linking below.
                if ((m_DocumentRoot != null) && (m_DocumentRoot.BusManagerSettings != null))
                {
                    // default file source
                    m_DocumentRoot.BusManagerSettings.m_sSrcType = "SDF";
                    if (a_docType == EDOCUMENTTYPE.ERTIDOCUMENT)
                    {
                        // Append the full path of the xml string
                        // RTI Documents are same as the Bus Manager Document
                        for (int i = 1; i < a_sDocSource.Length; i++)
                        {
                            // Each extra source is parsed with the same serializer and only
                            // collected. Merging starts after every file has been read, so a file
                            // that fails to parse stops the load before any merge has changed the
                            // base.
                            oTextReader = new StreamReader(a_sDocSource[i]);                           
                            DSDocumentRoot oDocumentRoot = (DSDocumentRoot)oSerializer.Deserialize(CreateSafeXmlReader(oTextReader));
                            oTextReader.Close();
                            m_InterimDocRootList.Add(oDocumentRoot);
                        }
                        // Merges the extra roots into m_DocumentRoot in source order.
                        CombineDocRootsDeep(m_InterimDocRootList.ToArray());
                        m_sSourceSDF = a_sSDFFile;
                        m_DocumentRoot.BusManagerSettings.m_sSrcFile = a_sSDFFile;
                        DateTime dtLastModifiedDate = File.GetLastWriteTimeUtc(a_sSDFFile);
                        // DateTime.ToString() uses the current culture, so the stored text depends
                        // on the machine's regional settings.
                        m_DocumentRoot.BusManagerSettings.m_sModDate = dtLastModifiedDate.ToString();
                    }
                    else
                    {
                        // For a CANMM document the SDF path comes from the document itself.
                        // GetSDFName makes the stored m_sSrcFile absolute against the current
                        // directory, or returns an empty string if that fails.
                        m_sSourceSDF = GetSDFName();
                        // If the resolved path does not exist, the stored relative path is tried
                        // instead; when neither exists, the resolved path is kept.
                        if(!File.Exists(m_sSourceSDF))
                        {
                            // to handle if the SDF file present in RTI File is modified.
                            m_sSourceSDF = File.Exists(SourceFileRelativePath)? SourceFileRelativePath : m_sSourceSDF;
                        }
                    }
                }
                // Linking and trace naming run for both document types whenever the RTI container
                // exists, even when BusManagerSettings was missing.
                if (m_DocumentRoot !=null && m_DocumentRoot.RTIList != null && m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
                {
                    // read DB from sdf and insert db messages
                    InitDBMessageLoad();
                    // InitializeActiveDatabase fills the fully qualified trace names of every main
                    // block of every controller.
                    InitializeActiveDatabase();
                }
            }
            catch (InvalidOperationException e)
            {
                // Only deserialization failures land here. Other exceptions, such as a missing
                // file or a FormatException from a database id, propagate to the caller after the
                // finally block closes the reader.
                m_isLastErrorValid = true;
                m_GeneralException = e;
                return false;
            }
            finally
            {
                if (oTextReader != null)
                {
                    oTextReader.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Resets the configuration document
        /// </summary>
        public void ResetDocument()
        {
            // Does not clear m_GeneralException, the interim root list or the remembered bus
            // monitor filter setting.
            m_DocumentRoot = null;
            m_sCANMMDocumentPath = null;
            m_sCANMMGUIDocument = null;
            m_sRTIDocSource = null;
            m_sSourceSDF = null;
            // Forces a full garbage collection so the dropped document tree can be reclaimed at
            // once; this blocks the calling thread while it runs.
            GC.Collect();
        }

        /// <summary>
        /// Initializes the active database
        /// </summary>
        public void InitializeActiveDatabase()
        {
            // Needs a loaded RTI container; a null container, block list or DB link throws
            // NullReferenceException here. Each main block is looked up again by controller, DBC
            // and block name inside PopulateFQTraceNames.
            foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
            {
                foreach(DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                {
                    PopulateFQTraceNames(oController.m_sName, oMainBlock.m_DBLink.m_sDBCName, oMainBlock.m_sName);
                }
            }
        }

        /// <summary>
        /// Load CANMM Configuration File
        /// </summary>
        /// <param name="a_sCANMMDocument">Document Source File</param>
        /// <returns>True - Success False - Failure</returns>
        public bool LoadCANMMDocument(string[] a_sCANMMDocument)
        {
            bool bISCANMMDocLoaded = false;
            
            // The lock covers both loading and storing the name, so other members that take
            // m_DocWriteLock see either the state before the load or the loaded document together
            // with its name.
            lock (m_DocWriteLock)
            {
                //Load the Configuration File
                bISCANMMDocLoaded = LoadDocument(EDOCUMENTTYPE.ECANMMDOCUMENT, a_sCANMMDocument, "");

                //Store the config file name if the document loaded successfully
                if (bISCANMMDocLoaded)
                {
                    // The first path is the base document and becomes the current name. On failure
                    // the name is left alone, although LoadDocument has already reset the old
                    // document.
                    m_sCANMMGUIDocument = a_sCANMMDocument[0];
                }
            }

            //Return the Completion Status
            return bISCANMMDocLoaded;
        }

        /// <summary>
        /// Initialize the Database message loading process
        /// </summary>
        private void InitDBMessageLoad()
        {
                // A null controller or block list throws NullReferenceException; LoadDocument and
                // SyncRTICANMMModels only call this after checking that the RTI container exists.
                foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                {
                    foreach (DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                    {
                        // m_bHasMessages records whether the block carries an RTI message array at
                        // all, even an empty one.
                        if ((oMainBlock.m_Settings != null) && (oMainBlock.m_Settings.m_Messages != null) && (oMainBlock.m_Settings.m_Messages.m_arrMsg != null))
                        {
                            oMainBlock.m_bHasMessages = true;
                            // Convert.ToInt32 turns a null database id into 0 and throws
                            // FormatException for non-numeric text. That exception is caught
                            // neither here nor by LoadDocument.
                            DSRTIMessage[] dsMessages = oMainBlock.m_Settings.m_Messages.m_arrMsg;
                            //Load Database Messages associated with the RTI Message
                            LoadDBMessages(Convert.ToInt32(oMainBlock.m_DBLink.m_sDBId), dsMessages, oMainBlock.m_DBLink.m_sDBCName);
                        }
                        else
                        {
                            oMainBlock.m_bHasMessages = false;
                        }
                    }
                }
        }
        
        /// <summary>
        /// Load the Database Messages to the RTI Messages
        /// </summary>
        /// <param name="a_DBID">Database ID</param>
        /// <param name="a_arrRTIMessages">RTI Messages Array</param>
        /// <param name="dbName">Database Name</param>
        private void LoadDBMessages(int a_DBID, DSRTIMessage[] a_arrRTIMessages, String dbName)
        {
            // Any exception, including a database that is not found, is recorded and ends linking
            // for this whole message array; messages already linked keep their links.
            try
            {
                // Reset error
                m_isLastErrorValid = false;

                // Get the appropriate Database
                DSDatabase dsDatabase = GetDatabase(m_DocumentRoot.DatabaseList.CANContainer.DatabaseList, a_DBID, dbName);
                // GetDatabase returns null when no database matches both id and name; the
                // NullReferenceException from this line is then caught below.
                DSMessage[] arrDBMessage = dsDatabase.MessageList.m_arrMsg;
                
                foreach (DSRTIMessage oRTIMsg in a_arrRTIMessages)
                {
                    foreach(DSMessage oDBMessage in arrDBMessage)
                    {  
                        // A message whose DBC name and DBC id are both exactly empty is matched on
                        // its own id. Any other message, including one whose fields are null, is
                        // matched on m_sDBCID. Example: RTI id '0x101' with empty DBC fields links
                        // to the database message with id '0x101'.
                        if((oRTIMsg.m_sDBCName == string.Empty) && (oRTIMsg.m_sDBCID == String.Empty))
                        {
                            if(oDBMessage.m_sMsgID != oRTIMsg.m_sID)
                            {
                                continue;
                            }
                            oRTIMsg.m_DBMessage = oDBMessage;
                            LoadDBSignals(oDBMessage, oRTIMsg);
                            // The first matching database message wins; its signals are linked
                            // before the next RTI message is processed.
                            break;
                        }
                        else
                        {
                            if (oDBMessage.m_sMsgID == oRTIMsg.m_sDBCID)
                            {
                                oRTIMsg.m_DBMessage = oDBMessage;
                                LoadDBSignals(oDBMessage, oRTIMsg);
                                break;
                            } 
                        }                       
                    }
                }
            }
            catch (Exception oGenEx)
            {
                m_isLastErrorValid = true;
                m_GeneralException = oGenEx;
            }
        }

        /// <summary>
        /// Load the RTI Signal info for DBC Signals
        /// </summary>
        /// <param name="a_DBMessage">DB Message</param>
        /// <param name="a_RTIMessage">RTI Message</param>
        private void LoadDBSignals(DSMessage a_DBMessage, DSRTIMessage a_RTIMessage)
        {
            // For each RTI signal, a database signal matches when the start bits are equal and the
            // names are equal ignoring case (current-culture ToUpper). There is no break, so when
            // several database signals match, the last one stays linked; unmatched signals keep
            // their previous link.
            foreach (DSRTISignal oRTISignal in a_RTIMessage.m_Signals.SignalList)
            {
                foreach (DSSignal oDBSig in a_DBMessage.SignalList.m_arrSig)
                {
                    if ((oRTISignal.m_iStartBit == oDBSig.m_iStartBit) && (oRTISignal.m_sName.ToUpper() == oDBSig.m_sSigName.ToUpper()))
                    {
                        oRTISignal.m_DBSignal = oDBSig;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a list of controllers from the configuration document
        /// </summary>
        /// <returns> An array of controllers if any or null if error/none</returns>
        public DSRTICANMMControllerSettings[] GetControllers()
        {
            // Null when no document or RTI container is loaded.
            DSRTICANMMControllerSettings[] arrControllers = null;

            lock (m_DocWriteLock)
            {
                if ((m_DocumentRoot != null) && (m_DocumentRoot.RTIList != null) && (m_DocumentRoot.RTIList.m_RTICANMMContainer != null))
                {
                    arrControllers = m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList;
                }
            }

            return arrControllers;
        }

        /// <summary>
        /// Gets a list of CANMM blocks for a given controller from the configuration document
        /// </summary>
        /// <param name="a_sControllerName">Name of the controller</param>
        /// <returns>An array of main CANMM blocks if any or null if error/none</returns>
        public DSRTICANMMMainBlock[] GetCANMMMainBlocks(String a_sControllerName)
        {
            DSRTICANMMMainBlock[] arrCANMMBlocks = null;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // Controller names compare exactly; with several controllers of one name the
                    // first wins. Returns null when nothing matches, when no document is loaded,
                    // or after a recorded exception.
                    if ((m_DocumentRoot != null) && (m_DocumentRoot.RTIList != null) && (m_DocumentRoot.RTIList.m_RTICANMMContainer != null))
                    {
                        foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                        {
                            if (oController.m_sName == a_sControllerName)
                            {
                                arrCANMMBlocks = oController.RTICANMMMainBlock;
                                break;
                            }
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            return arrCANMMBlocks;
        }

        /// <summary>
        /// Gets the controller details for a given controller name in the configuration document
        /// </summary>
        /// <param name="a_ControllerName">Name of the controller</param>
        /// <returns>controller if exists else null </returns>
        public DSRTICANMMControllerSettings GetController(String a_ControllerName)
        {
            DSRTICANMMControllerSettings Controller = null;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // Exact, case-sensitive name match, first wins. A null controller list throws
                    // inside the try, is recorded, and gives null.
                    if ((m_DocumentRoot != null) && (m_DocumentRoot.RTIList != null) && (m_DocumentRoot.RTIList.m_RTICANMMContainer != null))
                    {
                        foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                        {
                            if (oController.m_sName == a_ControllerName)
                            {
                                Controller = oController;
                                break;
                            }
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            //Returns the controller
            return Controller;
        }

        /// <summary>
        /// Gets the RTI CANMM main block for a given controller name and DBC Name (Database File)
        /// </summary>
        /// <param name="a_sControllerName">Controller Name</param>
        /// <param name="a_sDBCName">DBC Name</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <returns></returns>
        public DSRTICANMMMainBlock GetMainBlock(String a_sControllerName, String a_sDBCName, String a_sMainBlockName)
        {
            //Try getting the Controller
            DSRTICANMMControllerSettings oController = GetController(a_sControllerName);

            //If Controller could not be found, return null
            if (oController == null)
            {
                return null;
            }

            // The controller is fetched before this lock is taken; only the block search runs
            // under the lock.
            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    foreach (DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                    {
                        // DBC name and block name both compare ignoring case (current-culture
                        // ToUpper), unlike GetMainBlockByName and GetRTIMessages, which compare
                        // exactly. Example: 'Body.dbc' matches 'BODY.DBC'. A block with a null DB
                        // link or a null argument throws; the exception is recorded and null is
                        // returned.
                        if ((oMainBlock.m_DBLink.m_sDBCName.ToUpper() == a_sDBCName.ToUpper()) && (oMainBlock.m_sName.ToUpper() == a_sMainBlockName.ToUpper()))
                        {
                            return oMainBlock;
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Gets the RTI CANMM main block for a given controller name and main block name
        /// </summary>
        /// <param name="a_sControllerName">Controller Name</param>
        /// <param name="a_sDBName">Main Block Name</param>
        /// <returns></returns>
        public DSRTICANMMMainBlock GetMainBlockByName(String a_sControllerName, String a_sDBName)
        {
            //Try getting the Controller
            DSRTICANMMControllerSettings oController = GetController(a_sControllerName);

            //If Controller could not be found, return null
            if (oController == null)
            {
                return null;
            }

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    foreach (DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                    {
                        // Only the block name is compared, exactly; the DBC link is ignored, so
                        // with two blocks of one name the first wins.
                        if (oMainBlock.m_sName == a_sDBName)
                        {
                            return oMainBlock;
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the RTI information of a CANMM message
        /// </summary>
        /// <param name="a_ControllerName">Controller Name</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <param name="a_sMessageID">Message ID</param>
        /// <param name="a_rRTIMessage">Returns the RTI information</param>
        /// <returns>True if the message was found</returns>
        public bool GetRTIMessage(String a_ControllerName, String a_sDBCName, String a_sMainBlockName, String a_sMessageID, ref DSRTIMessage a_rRTIMessage)
        {
            bool bRetVal = false;

            //Get CANMM main block
            DSRTICANMMMainBlock oMainBlock = GetMainBlock(a_ControllerName, a_sDBCName, a_sMainBlockName);

            if (oMainBlock != null)
            {
                lock (m_DocWriteLock)
                {
                    try
                    {
                        // Reset error
                        m_isLastErrorValid = false;

                        // Null settings, message holder or message array throw
                        // NullReferenceException, which is recorded; the method then returns false
                        // and leaves a_rRTIMessage unchanged.
                        foreach (DSRTIMessage oMessage in oMainBlock.m_Settings.m_Messages.m_arrMsg)
                        {
                            // Ids compare as exact strings, so '0x1A' and '0x1a' are different
                            // messages.
                            if (oMessage.m_sID == a_sMessageID)
                            {
                                a_rRTIMessage = oMessage;
                                bRetVal = true;
                                break;
                            }
                        }
                    }
                    catch (Exception oGenSerializerEx)
                    {
                        m_isLastErrorValid = true;
                        m_GeneralException = oGenSerializerEx;
                    }
                }
            }
            
            return bRetVal;
        }

        /// <summary>
        /// Gets the RTI information of a CANMM message
        /// </summary>
        /// <param name="a_ControllerName">Controller Name</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <param name="a_sMessageName">Message Name</param>
        /// <param name="a_rRTIMessage">Returns the RTI information</param>
        /// <returns>True if the message was found</returns>
        public bool GetRTIMessageByName(String a_ControllerName, String a_sDBCName, String a_sMainBlockName, String a_sMessageName, ref DSRTIMessage a_rRTIMessage)
        {
            bool bRetVal = false;

            //Get CANMM main block
            DSRTICANMMMainBlock oMainBlock = GetMainBlock(a_ControllerName, a_sDBCName, a_sMainBlockName);

            if (oMainBlock != null)
            {
                lock (m_DocWriteLock)
                {
                    try
                    {
                        // Reset error
                        m_isLastErrorValid = false;

                        foreach (DSRTIMessage oMessage in oMainBlock.m_Settings.m_Messages.m_arrMsg)
                        {
                            // Both sides are lower-cased before comparing, so a null name on
                            // either side throws; the exception is recorded and false is returned.
                            if (oMessage.m_sName.ToLower() == a_sMessageName.ToLower())
                            {
                                a_rRTIMessage = oMessage;
                                bRetVal = true;
                                break;
                            }
                        }
                    }
                    catch (Exception oGenSerializerEx)
                    {
                        m_isLastErrorValid = true;
                        m_GeneralException = oGenSerializerEx;
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Gets the RTI message TX settings for a given message
        /// </summary>
        /// <param name="a_ControllerName">Controller Name</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <param name="a_sMessageID">Message ID</param>
        /// <returns></returns>
        public DSRTIMessageTXSettings GetMessageTXSettings(String a_ControllerName, String a_sDBCName, String a_sMainBlockName, String a_sMessageID)
        {
            //Get CANMM main block
            DSRTICANMMMainBlock oMainBlock = GetMainBlock(a_ControllerName, a_sDBCName, a_sMainBlockName);

            if (oMainBlock == null)
            {
                return null;
            }

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // Same exact id match as GetRTIMessage; returns the first matching message's
                    // TX settings, which may themselves be null.
                    foreach (DSRTIMessage oMessage in oMainBlock.m_Settings.m_Messages.m_arrMsg)
                    {
                        if (oMessage.m_sID == a_sMessageID)
                        {
                            return oMessage.m_TXSettings;
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the RTI message RX settings for a given message
        /// </summary>
        /// <param name="a_ControllerName">Controller Name</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <param name="a_sMessageID">Message ID</param>
        /// <returns></returns>
        public DSRTIMessageRXSettings GetMessageRXSettings(String a_ControllerName, String a_sDBCName, String a_sMainBlockName, String a_sMessageID)
        {
            //Get CANMM main block
            DSRTICANMMMainBlock oMainBlock = GetMainBlock(a_ControllerName, a_sDBCName, a_sMainBlockName);

            if (oMainBlock == null)
            {
                return null;
            }

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // Same exact id match as GetRTIMessage; returns the first matching message's
                    // RX settings, which may themselves be null.
                    foreach (DSRTIMessage oMessage in oMainBlock.m_Settings.m_Messages.m_arrMsg)
                    {
                        if (oMessage.m_sID == a_sMessageID)
                        {
                            return oMessage.m_RXSettings;
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            return null;
        }

        /// <summary>
        /// RTI Signal Information
        /// </summary>
        /// <param name="a_ControllerName">Controller Name</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <param name="a_sMessageID">Message ID</param>
        /// <param name="a_sSignalName">Signal Name</param>
        /// <param name="a_rRTISignal">RTI Signal</param>
        /// <returns>True/False</returns>
        public bool GetRTISignal(String a_ControllerName, String a_sDBCName, String a_sMainBlockName, String a_sMessageID, String a_sSignalName, ref DSRTISignal a_rRTISignal)
        {
            DSRTIMessage oMessage = null;
            // Reuses the id-based message lookup; when it fails, a_rRTISignal is left unchanged.
            bool bRetVal = GetRTIMessage(a_ControllerName, a_sDBCName, a_sMainBlockName, a_sMessageID, ref oMessage);

            if (!bRetVal)
            {
                return bRetVal;
            }

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;
                    // Cleared because it still holds the true from GetRTIMessage; it becomes true
                    // again only if a signal name matches.
                    bRetVal = false;

                    foreach (DSRTISignal oSignal in oMessage.m_Signals.SignalList)
                    {
                        // No break: when two signals share a name, the last one is returned.
                        if (oSignal.m_sName == a_sSignalName)
                        {
                            a_rRTISignal = oSignal;
                            bRetVal = true;
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Gets all the RTI messages of the CANMM block
        /// </summary>
        /// <param name="a_sControllerName"> Controller Name</param>
        /// <param name="a_sDBCName">Database File Name</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block Name</param>
        /// <returns></returns>
        public DSRTIMessage[] GetRTIMessages(String a_sControllerName, String a_sDBCName, String a_sMainBlockName)
        {
            DSRTICANMMControllerSettings oController = GetController(a_sControllerName);

            if (oController == null)
            {
                return null;
            }

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    foreach (DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                    {
                        // DBC name and block name compare exactly and case-sensitively here,
                        // unlike GetMainBlock. Returns null when no block matches.
                        if ((oMainBlock.m_DBLink.m_sDBCName == a_sDBCName) && (oMainBlock.m_sName == a_sMainBlockName))
                        {
                            return oMainBlock.m_Settings.m_Messages.m_arrMsg;
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the database details for the given DB ID and Name
        /// </summary>
        /// <param name="a_arrDatabases">List of Databases</param>
        /// <param name="a_DBID">Database Id</param>
        /// <param name="dbName">Database Name</param>
        /// <returns></returns>
        public DSDatabase GetDatabase(DSDatabase[] a_arrDatabases, int a_DBID, String dbName)
        {
            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    foreach (DSDatabase oDatabase in a_arrDatabases)
                    {
                        // Both must match: the numeric id exactly and the name ignoring case.
                        // Example: id 3 with 'Body.dbc' matches a database stored as 3 and
                        // 'BODY.DBC', but not one stored as 4 and 'Body.dbc'. A null name argument
                        // throws, is recorded and gives null.
                        if (oDatabase.m_iDBID == a_DBID && oDatabase.m_sDBName.ToUpper() == dbName.ToUpper())
                        {
                            return oDatabase;
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the RTI-CANMM Main Block Settings in the document. Please call SaveDocument to save the changes to the xml file
        /// </summary>
        /// <param name="a_sControllerName">Controller Name</param>
        /// <param name="a_MainBlock">Main Block Data</param>
        public void SetMainBlock(String a_sControllerName, DSRTICANMMMainBlock a_MainBlock)
        {
            // Does nothing when the controller is not found.
            DSRTICANMMControllerSettings oController = GetController(a_sControllerName);
            if (oController == null)
            {
                return;
            }

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // The inner try lets one malformed block, for example one with a null DB link,
                    // be skipped without ending the search; its exception is discarded, not
                    // recorded.
                    for (int i = 0; i < oController.RTICANMMMainBlock.Length; i++ )
                    {
                        try
                        {
                            // The block with the same DBC name and block name is replaced.
                            if (oController.RTICANMMMainBlock[i].m_DBLink.m_sDBCName == a_MainBlock.m_DBLink.m_sDBCName
                                && oController.RTICANMMMainBlock[i].m_sName == a_MainBlock.m_sName)
                            {
                                // Taking m_DocWriteLock again on the same thread succeeds, because
                                // lock is reentrant.
                                lock (m_DocWriteLock)
                                {
                                    // Replaces the matching slot, writes the array back through
                                    // the controller's property, then stores the controller in the
                                    // document's controller list by name. Only the first matching
                                    // slot is replaced, and nothing is added when no block
                                    // matches.
                                    DSRTICANMMMainBlock[] arrMainBlocks = oController.RTICANMMMainBlock;
                                    arrMainBlocks[i] = a_MainBlock;
                                    oController.RTICANMMMainBlock = arrMainBlocks;
                                    SetController(oController);
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
            }
        }

        /// <summary>
        /// Sets the RTI Controller Settings in the document. Please call SaveDocument to save the changes to the xml file
        /// </summary>
        /// <param name="a_Controller"></param>
        private void SetController(DSRTICANMMControllerSettings a_Controller)
        {
            // Replaces the first controller with the same exact name; when none matches, nothing
            // is added.
            if ((m_DocumentRoot != null) && (m_DocumentRoot.RTIList != null) && (m_DocumentRoot.RTIList.m_RTICANMMContainer != null))
            {
                for (int i = 0; i < m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList.Length; i++)
                {
                    if (m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList[i].m_sName == a_Controller.m_sName)
                    {
                        m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList[i] = a_Controller;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or Sets the CANMM Document name
        /// </summary>
        public String CANMMDocumentName
        {
            get { return m_sCANMMGUIDocument; }
            set
            {
                // A null value is ignored, so the name cannot be cleared through this setter;
                // ResetDocument clears it.
                if (value == null)
                {
                    return;
                }

                m_sCANMMGUIDocument = value;
            }
        }

        /// <summary>
        /// Create a new configuration document. 
        /// </summary>
        ///<param name="a_docType">Type of Document</param>
        ///<param name="a_sDocSource">Current Application String</param>       
        public bool CreateDocument(EDOCUMENTTYPE a_docType, string[] a_sDocSource, string a_sSDFFile)
        {
            bool bRetVal = false;
            // Runs before m_InstanceLock is taken; LoadDocument resets once more inside the locks.
            ResetDocument();

            lock (m_InstanceLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    lock (m_DocWriteLock)
                    {
                        //Load the Configuration File
                        bRetVal = LoadDocument(a_docType, a_sDocSource, a_sSDFFile);
                    }
                }
                catch (OutOfMemoryException oGenEx)
                {
                    // Only OutOfMemoryException is caught here; the file and parse errors that
                    // LoadDocument does not catch itself reach the caller.
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Saves the configuration document
        /// </summary>
        /// <param name="a_sDocFileName">Full Document File name</param>
        public void SaveDocument(String a_sDocFileName)
        {
            //find file extension
            int iLastIndex = a_sDocFileName.LastIndexOf(".");
            string sFileExt = "";
            // Any extension other than xml, in any case, gets '.xml' appended: 'cfg.txt' becomes
            // 'cfg.txt.xml' and 'cfg.XML' stays. A name with no dot, or whose only dot is its
            // first character, is used as is. A dot in a folder name also counts: 'v1.2\cfg'
            // becomes 'v1.2\cfg.xml'.
            if (iLastIndex > 0 && iLastIndex < a_sDocFileName.Length)
            {
                sFileExt = a_sDocFileName.Substring(iLastIndex + 1);
                if (sFileExt.ToUpper() != "XML")
                {
                    a_sDocFileName = a_sDocFileName + ".xml";
                }
            }

            lock (m_DocWriteLock)
            {
                XmlSerializer oSerializer = null;
                TextWriter oTextWriter = null;
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;
                    oSerializer = new XmlSerializer(typeof(DSDocumentRoot));
                    // StreamWriter creates the file or overwrites an existing one; if
                    // serialization fails partway, the finally block still closes the writer and
                    // the file may be left partly written.
                    oTextWriter = new StreamWriter(a_sDocFileName);
                    oSerializer.Serialize(oTextWriter, m_DocumentRoot);
                    // The document name changes only after serialization has succeeded.
                    m_sCANMMGUIDocument = a_sDocFileName;
                }
                catch (Exception oGenSerializerEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenSerializerEx;
                }
                finally
                {
                    if (oTextWriter != null)
                    {
                        oTextWriter.Close();
                        oTextWriter = null;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the configuration file with the new document name
        /// </summary>
        /// <param name="a_sDocumentName"> Document Name</param>
        public void SaveDocumentAs(String a_sDocumentName)
        {
            // The name is set before saving and stays set even if the save fails; SaveDocument may
            // then store the name with '.xml' appended.
            m_sCANMMGUIDocument = a_sDocumentName;
            SaveDocument(a_sDocumentName);
        }

        /// <summary>
        /// Sets the active database
        /// </summary>
        /// <param name="a_sControllerID">Controller ID</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        /// <param name="a_bIsUDDB">True/False</param>
        public bool SetActiveDatabase(String a_sControllerID, String a_sDBCName, String a_sMainBlockName, bool a_bIsUDDB)
        {
            int index = -1;
            // Returns true in every case, including when the settings chain is missing and nothing
            // is stored.
            if ((m_DocumentRoot != null) && (m_DocumentRoot.BusManagerSettings != null) && (m_DocumentRoot.BusManagerSettings.UserActions != null) && (m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer != null))
            {
                // With a_bIsUDDB the match needs both controller and main block; otherwise the
                // first entry for the controller matches. Example: with entry (CAN1, A.dbc, Blk1),
                // a call (CAN1, B.dbc, Blk2, false) rewrites that entry to B.dbc/Blk2, while the
                // same call with true finds no (CAN1, Blk2) entry and appends one. Lookup and
                // write take the lock separately.
                index = CheckActiveDatabase(a_sControllerID, a_sMainBlockName, a_bIsUDDB);
                if (-1 == index)
                {
                    // New controller with active db
                    DSActiveDBSettings oDBSettings = new DSActiveDBSettings();
                    oDBSettings.m_sController = a_sControllerID;
                    oDBSettings.m_sDBCName = a_sDBCName;
                    oDBSettings.m_sMainBlockName = a_sMainBlockName;
                    lock (m_DocWriteLock)
                    {
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.AddToList(oDBSettings);
                    }
                }
                else
                {
                    // Controller exists
                    lock (m_DocWriteLock)
                    {
                        // Only the DBC and block names are rewritten; the entry keeps its
                        // controller and its position.
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList[index].m_sDBCName = a_sDBCName;
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList[index].m_sMainBlockName = a_sMainBlockName;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the active database
        /// </summary>
        /// <param name="a_sControllerID">Controller ID</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        /// <param name="a_bIsUDDB">True/False</param>
        /// <returns></returns>
        public int CheckActiveDatabase(String a_sControllerID, String a_sMainBlockName, bool a_bIsUDDB)
        {
            int iRetVal = -1;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // A missing settings chain throws NullReferenceException, which is recorded;
                    // the result is then -1, as for no match.
                    int iCount = m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList.Length;
                    if (a_bIsUDDB)
                    {
                        for (int i = 0; i < iCount; i++)
                        {
                            DSActiveDBSettings oActiveDBSetting = m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList[i];
                            if ((a_sControllerID == oActiveDBSetting.m_sController) && (a_sMainBlockName == oActiveDBSetting.m_sMainBlockName))
                            {
                                iRetVal = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < iCount; i++)
                        {
                            DSActiveDBSettings oActiveDBSetting = m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList[i];
                            if (a_sControllerID == oActiveDBSetting.m_sController)
                            {
                                iRetVal = i;
                                break;
                            }
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }
            return iRetVal;
        }


        /// <summary>
        /// Removes Active Database
        /// </summary>
        /// <param name="a_sControllerID">Controller ID</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI Main CANMM Block</param>
        public void RemoveActiveDataBase(string a_sControllerID, string a_sDBCName, string a_sMainBlockName)
        {
            // Builds a settings object from the three names and hands it to RemoveFromList. No
            // lock is taken, and a missing settings chain throws.
            DSActiveDBSettings oDBSettings = new DSActiveDBSettings();
            oDBSettings.m_sController = a_sControllerID;
            oDBSettings.m_sDBCName = a_sDBCName;
            oDBSettings.m_sMainBlockName = a_sMainBlockName;
            
            m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.RemoveFromList(oDBSettings);
        }

        /// <summary>
        /// Gets the active databases
        /// </summary>
        /// <param name="a_sControllerID">Controller ID</param>
        /// <param name="a_sDBCName">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        /// <returns></returns>
        public bool GetActiveDatabase(String a_sControllerID, out String a_sDBCName, out String a_sMainBlockName)
        {
            //Variable that hold the return status
            bool bRetVal = false;
            a_sDBCName = null;
            a_sMainBlockName = null;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // No break: with several entries for the controller, the last one's names are
                    // returned. When none match, both outputs stay null and the result is false.
                    foreach (DSActiveDBSettings oSettings in m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList)
                    {
                        if (oSettings.m_sController == a_sControllerID)
                        {
                            a_sDBCName = oSettings.m_sDBCName;
                            a_sMainBlockName = oSettings.m_sMainBlockName;
                            bRetVal = true;
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Gets a list of ActiveDBs from the configuration document
        /// </summary>
        /// <returns> An array of active databases if any</returns>
        public DSActiveDBSettings[] GetActiveDatabases()
        {
            // No lock and no null checks; a missing settings chain throws NullReferenceException.
            return m_DocumentRoot.BusManagerSettings.UserActions.m_ActiveDBContainer.ActiveDatabaseList;
        }

        /// <summary>
        /// Gets the current Variable Filter Settings
        /// </summary>
        /// <param name="a_arrVFSettings">Variable Filter Settings</param>
        /// <returns>True/False</returns>
        public bool GetVFSettings(ref DSVFSettings[] a_arrVFSettings)
        {
            bool bRetVal = false;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // True whenever the settings chain exists, even if the list is null or empty.
                    a_arrVFSettings = m_DocumentRoot.BusManagerSettings.UserActions.m_VFSettingsContainer.VFSettingsList;
                    bRetVal = true;
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }

            }
            return bRetVal;
        }

        /// <summary>
        /// Sets the Variable Filter Settings
        /// </summary>
        /// <param name="a_VFSetting">Variable Filter Setting</param>
        public void SetVFSetting(DSVFSettings a_VFSetting)
        {
            // A null setting is ignored; otherwise it is added without taking the lock.
            if(a_VFSetting != null)
            {
                m_DocumentRoot.BusManagerSettings.UserActions.m_VFSettingsContainer.AddVFSetting(a_VFSetting);
            }
        }

        /// <summary>
        /// Sets the variable filter settings
        /// </summary>
        /// <param name="a_arrVFSettings">An array of VarFilterSettings</param>
        public void SetVFSettings(DSVFSettings[] a_arrVFSettings)
        {
            if (a_arrVFSettings != null)
            {
                // Each element is added to what is already there; nothing is cleared first.
                foreach (DSVFSettings oVFSettings in a_arrVFSettings)
                {
                    m_DocumentRoot.BusManagerSettings.UserActions.m_VFSettingsContainer.AddVFSetting(oVFSettings);
                }
            }
        }

        /// <summary>
        /// Gets the Open views
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">DBC Name</param>
        /// <param name="a_rGlobalOpen">Global Open Window</param>
        /// <param name="a_arrOpenViews">Open Views</param>
        /// <returns>True/False</returns>
        public bool GetOpenViewDetails(String a_sController, String a_sDBC, ref String a_rGlobalOpen, ref DSOpenViewSettings[] a_arrOpenViews)
        {
            DSOpenViewSettings[] arrOpenViews = null;
            bool bRetVal = false;
            int dbIndex = -1;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // Both outputs are set whenever the controller/DBC entry exists, but true is
                    // returned only if it holds at least one open view, so a caller wanting the
                    // global-view flag must read a_rGlobalOpen rather than the return value.
                    if (GetOpenViewDBIndex(a_sController, a_sDBC, ref dbIndex))
                    {
                        arrOpenViews = m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[dbIndex].m_OpenViewContainer.OpenViewList;
                        a_arrOpenViews = arrOpenViews;
                        a_rGlobalOpen = m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[dbIndex].m_sIsGlobalViewOpen;

                        if ((arrOpenViews != null) && (arrOpenViews.GetLength(0) > 0))
                        {
                            bRetVal = true;
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Finds the view entry whose DBC name and controller both match exactly. On success the
        /// index points at it; on failure it ends equal to the list length, or keeps the caller's
        /// value when the container is null. Callers already hold m_DocWriteLock, and taking it
        /// again here is allowed.
        /// </summary>
        private bool GetOpenViewDBIndex(String a_sController, String a_sDBC, ref int a_rOpenViewDBIndex)
        {
            bool bRetVal = false;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    if (m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer != null)
                    {
                        a_rOpenViewDBIndex = 0;

                        //Find out the view database index
                        while (a_rOpenViewDBIndex < m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList.Length)
                        {
                            if ((m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[a_rOpenViewDBIndex].m_sDBCName == a_sDBC) &&
                                (m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[a_rOpenViewDBIndex].m_sController == a_sController))
                            {
                                bRetVal = true;
                                break;
                            }

                            a_rOpenViewDBIndex++;
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Sets the Global View details
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">DBC Name (Database File)</param>
        /// <param name="a_GlobalOpen">Global Open Window</param>
        public void SetGlobalViewDetails(String a_sController, String a_sDBC, String a_GlobalOpen)
        {
            int index = -1;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    //If Previous View Settings are not found then create one

                    if (!GetOpenViewDBIndex(a_sController, a_sDBC, ref index))
                    {
                        // A missing entry is created only when the global view is being opened.
                        if (a_GlobalOpen == "YES")
                        {
                            // Reached only for exactly 'YES' (case-sensitive); the container is
                            // created on first use before the new entry is added.
                            if (m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer == null)
                            {
                                m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer = new DSViewSettingsDBContainer();
                            }
                            AddNewOpenViewSettings(a_sController, a_sDBC, a_GlobalOpen, null);
                        }
                    }
                    else
                    {
                        // An existing entry takes any value, including 'NO'.
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_sIsGlobalViewOpen = a_GlobalOpen;
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }

        }

        /// <summary>
        /// Revokes the Open View
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">DBC Name (Database File)</param>
        /// <param name="a_GlobalOpen">Global Open Window</param>
        /// <param name="a_OpenViewDetails">Open View Details</param>
        public bool RevokeOpenViewDetails(String a_sController, String a_sDBC, String a_GlobalOpen, DSOpenViewSettings a_OpenViewDetails)
        {
            // Starts true, so a missing entry, a view not present in it, or a recorded exception
            // all still report success; only RemoveOpenViewSetting can return false.
            bool bRetVal = true;
            int index = -1;


            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    if (GetOpenViewDBIndex(a_sController, a_sDBC, ref index))
                    {
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_sIsGlobalViewOpen = a_GlobalOpen;

                        // Exists receives the view by ref, so the object then passed to
                        // RemoveOpenViewSetting is whatever Exists leaves in that variable.
                        if (m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_OpenViewContainer.Exists(ref a_OpenViewDetails))
                        {
                            bRetVal = m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_OpenViewContainer.RemoveOpenViewSetting(a_OpenViewDetails);
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Cleans up the Open View details
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">DBC Name (Database File)</param>
        public bool CleanupOpenViewDetails(String a_sController, String a_sDBC)
        {
            bool bRetVal = false;
            int index = -1;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    if (GetOpenViewDBIndex(a_sController, a_sDBC, ref index))
                    {
                        // Clears every open view of the entry and marks its global view closed;
                        // the result is false only when no entry matches or an exception is
                        // recorded.
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_OpenViewContainer.RemoveAll();
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_sIsGlobalViewOpen = "NO"; // Global View was closed
                        bRetVal = true;
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Removes every controller/DBC view entry; a null container throws NullReferenceException,
        /// which is recorded.
        /// </summary>
        public void CleanupOpenViewDatabases()
        {            
            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;
                    m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.RemoveAll();                   
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }
        }

        /// <summary>
        /// Reterives all the open views
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBName">DBC Name (Database File)</param>
        /// <param name="a_rGlobalOpen">Returns the status of global open as YES/NO</param>
        /// <returns></returns>
        public bool IsGlobalOpen(String a_sController, String a_sDBName, out String a_rGlobalOpen)
        {
            // 'NO' is the answer when no entry exists. The returned bool is GetOpenViewDetails'
            // open-view result, not the global flag, which the caller reads from a_rGlobalOpen.
            a_rGlobalOpen = "NO";
            DSOpenViewSettings[] arr = null;

            return GetOpenViewDetails(a_sController, a_sDBName, ref a_rGlobalOpen, ref arr);
        }

        /// <summary>
        /// Sets the Open View details
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">DBC Name (Database File)</param>
        /// <param name="a_GlobalOpen">Is Global Open window</param>
        /// <param name="a_OpenViewDetails">Open View Details</param>
        public void SetOpenViewDetails(String a_sController, String a_sDBC, String a_GlobalOpen, DSOpenViewSettings a_OpenViewDetails)
        {
            int index = -1;

            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    // An existing entry gets the view appended (a null view is skipped) and its
                    // global flag overwritten; otherwise the container is created if needed and a
                    // new entry holds both.
                    if (GetOpenViewDBIndex(a_sController, a_sDBC, ref index))
                    {
                        if (a_OpenViewDetails != null)
                        {
                            m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_OpenViewContainer.AddOpenViewSetting(a_OpenViewDetails);
                        }
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[index].m_sIsGlobalViewOpen = a_GlobalOpen;
                    }
                    else
                    {
                        if (m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer == null)
                        {
                            m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer = new DSViewSettingsDBContainer();
                        }

                        AddNewOpenViewSettings(a_sController, a_sDBC, a_GlobalOpen, a_OpenViewDetails);
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }
        }

        /// <summary>
        /// Add a new Open View Settings
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">DBC Name</param>
        /// <param name="a_GlobalOpen">Global Open Window</param>
        /// <param name="a_OpenViewDetails">Open Views Details</param>
        private void AddNewOpenViewSettings(String a_sController, String a_sDBC, String a_GlobalOpen, DSOpenViewSettings a_OpenViewDetails)
        {
            DSViewsDBSettings DBView = new DSViewsDBSettings();

            DBView.m_sController = a_sController;
            DBView.m_sDBCName = a_sDBC;
            DBView.m_sIsGlobalViewOpen = a_GlobalOpen;
            // Requires m_DatabaseContainer to exist; both callers create it before calling.
            m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.AddDatabase(DBView);

            if (a_OpenViewDetails != null)
            {
                DBView.m_OpenViewContainer.AddOpenViewSetting(a_OpenViewDetails);
            }
        }

        /// <summary>
        /// Drops the document through ResetDocument; the instance can be loaded again afterwards.
        /// </summary>
        public void Dispose()
        {
            ResetDocument();
        }

        #region Variable Search Routines
        /// <summary>
        /// Gets the trace file path
        /// </summary>
        /// <param name="a_sMsgID">message ID</param>
        /// <param name="a_varName">Variable Name</param>
        /// <param name="a_varType">variable type - Message TX / Message RX / Controller/ Database / Global</param>
        /// <returns></returns>
        private String GetTRCFile(String a_sMsgID, String a_varName, EVARIABLETYPE a_varType)
        {
            bool bFound = false;
            bool bDone = false;

            foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
            {
                if (bDone == true)
                {
                    break;
                }

                foreach(DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                {
                    if (bFound == true)
                    {
                        bDone = true;
                        break;
                    }

                    foreach(DSRTIMessage oMessage in oMainBlock.m_Settings.m_Messages.m_arrMsg)
                    {
                        if (a_sMsgID == oMessage.m_sID)
                        {
                            bFound = true;
                            break;
                        }
                    }

                }
            }

            return "";
        }

        /// <summary>
        /// Gets the TRC Info Setting
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBCFile">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        /// <returns>RTI TRC Info</returns>
        public DSRTITRCInfoSettings GetTRCSettings(String a_sController, String a_sDBCFile, String a_sMainBlockName)
        {           
            //Retrive the Main Block
            DSRTICANMMMainBlock oMainBlock = GetMainBlock(a_sController, a_sDBCFile, a_sMainBlockName);

            // Null when the block is not found; otherwise the block's TRC info, which may itself
            // be null.
            if (oMainBlock == null)
            {
                return null;
            }

            return oMainBlock.m_TRCInfo;
        }

        /// <summary>
        /// Gets the Trace Varible
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBCFile">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        /// <param name="a_sMsgID">Message ID</param>
        /// <param name="a_varName">Variable Name</param>
        /// <param name="a_varType">Variable Type</param>
        /// <returns>Variable Name</returns>
        public String GetTRCVariable(String a_sController, String a_sDBCFile, String a_sMainBlockName, String a_sMsgID, String a_varName, EVARIABLETYPE a_varType)
        {
            String sRetVal = null;
            String sTRCInfo = null;

            //Retrive the Main Block
            DSRTITRCInfoSettings oTRCInfo = GetTRCSettings(a_sController, a_sDBCFile, a_sMainBlockName);

            if (oTRCInfo == null)
            {
                return null;
            }

            //Retrive RTI Message
            DSRTIMessage oMessage = null;
            // The message must exist even for global variables, because TX and RX lists and
            // prefixes are read from it.
            bool bRetVal = GetRTIMessage(a_sController, a_sDBCFile, a_sMainBlockName, a_sMsgID, ref oMessage);

            if (!bRetVal)
            {
                return null;
            }

            //Retrieve the Variables
            DSRTIGenericVariableTemplate[] arrGVT = GetVariables(a_sController, a_sDBCFile, a_sMainBlockName, ref oMessage, a_varType);

            if (arrGVT == null)
            {
                return null;
            }

            //Search for the Variable in the Controller Block
            foreach (DSRTIGenericVariableTemplate oGVT in arrGVT)
            {
                // Variable names compare exactly; the first match's TRC name is used.
                if (a_varName == oGVT.m_svariableName)
                {
                    sRetVal = oGVT.m_sTRCVarName;
                    bRetVal = true;
                    break;
                }
            }

            if (sRetVal == null)
            {
                return null;
            }

            switch (a_varType)
            {
                case EVARIABLETYPE.EGlobal:
                    sTRCInfo = oTRCInfo.m_sTRCGlobalPrefix;
                    break;
                case EVARIABLETYPE.EMessageRX:
                    // Exactly 'ON' selects the capture prefix; any other value, including null,
                    // uses the normal RX prefix. Only %MsgName% is replaced on this path.
                    if (oMessage.m_sIsCaptureMsg == "ON")
                    {
                        sTRCInfo = oTRCInfo.m_trcMsgPrefixSettings.m_sTRCCaptMsgPrefix;
                    }
                    else
                    {
                        sTRCInfo = oTRCInfo.m_trcMsgPrefixSettings.m_sTRCRXMsgPrefix;
                    }
                    sTRCInfo = ReplaceToken(sTRCInfo, "%MsgName%", oMessage.m_sName);
                    break;
                case EVARIABLETYPE.EMessageTX:
                    sTRCInfo = oTRCInfo.m_trcMsgPrefixSettings.m_sTRCTXMsgPrefix;
                    sTRCInfo = ReplaceToken(sTRCInfo, "%MsgName%", oMessage.m_sName);
                    break;
                case EVARIABLETYPE.ESearchAll:
                    break;
            }
            // Example: RX prefix 'Model/RX/%MsgName%', message 'Speed' and TRC name 'Value' give
            // 'Model/RX/Speed/Value'; for EGlobal with prefix 'Model/Global' the result is
            // 'Model/Global/Value'.
            sTRCInfo = sTRCInfo + "/" + sRetVal;

            return sTRCInfo;
        }

        /// <summary>
        /// Replace the token within a string with a specific char/string
        /// </summary>
        /// <param name="a_SrcString">Source string</param>
        /// <param name="a_sToken">Token string to be replaced</param>
        /// <param name="a_sToReplace">Replacement char/string</param>
        /// <returns>Targate string</returns>
        public String ReplaceToken(String a_SrcString, String a_sToken, String a_sToReplace)
        {
            // StringBuilder treats a null source as empty and replaces every occurrence,
            // case-sensitively. A null replacement removes the token, while a null token throws
            // ArgumentNullException and an empty one ArgumentException.
            StringBuilder strTRCInfo = new StringBuilder(a_SrcString);
            strTRCInfo.Replace(a_sToken, a_sToReplace);
            return strTRCInfo.ToString();
        }

        /// <summary>
        /// Gets the variables for a given variable type
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBCFile">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        /// <param name="a_rMessage">RTI Message</param>
        /// <param name="a_varType">Variable Type</param>
        /// <returns>Variable</returns>
        public DSRTIGenericVariableTemplate[] GetVariables(String a_sController, String a_sDBCFile, String a_sMainBlockName, ref DSRTIMessage a_rMessage, EVARIABLETYPE a_varType)
        {
            //Variable to hold the return array of variables
            DSRTIGenericVariableTemplate[] arrGVT = null;

            //Retrive the Main Block
            DSRTICANMMMainBlock oMainBlock = GetMainBlock(a_sController, a_sDBCFile, a_sMainBlockName);

            if (oMainBlock == null)
            {
                return null;
            }

            // EGlobal ignores a_rMessage; the TX and RX cases dereference the message and its
            // settings without null checks, so callers pass a message that was found.
            switch (a_varType)
            {
                case EVARIABLETYPE.EGlobal:
                    arrGVT = oMainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList;
                    break;
                case EVARIABLETYPE.EMessageRX:
                    arrGVT = a_rMessage.m_RXSettings.m_GenericContainer.GlobalVariableList;
                    break;
                case EVARIABLETYPE.EMessageTX:
                    arrGVT = a_rMessage.m_TXSettings.m_GenericContainer.GlobalVariableList;
                    break;
                case EVARIABLETYPE.ESearchAll:
                    break;
            }
            return arrGVT;
        }

        /// <summary>
        /// Populates the Traces Path for Global, ECU and Message Variables
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBCFile">DBC Name (Database File)</param>
        /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
        private void PopulateFQTraceNames(String a_sController, String a_sDBCFile, String a_sMainBlockName)
        {
            // Needs both the TRC settings and the main block; if either is missing, nothing
            // changes. The block is looked up twice, each time through GetController, and the
            // updated block is written back through SetMainBlock at the end.
            DSRTITRCInfoSettings TRCSettings = GetTRCSettings(a_sController, a_sDBCFile, a_sMainBlockName);
            if (TRCSettings == null)
            {
                return;
            }

            DSRTICANMMMainBlock MainBlock = GetMainBlock(a_sController, a_sDBCFile, a_sMainBlockName);
            if (MainBlock == null)
            {
                return;
            }

            //Updates the Global Variables
            for (int iCount = 0; iCount < MainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList.Length; iCount++)
            {
                // Globals get a '/' between prefix and name: prefix 'Model/Global' and 'Enable'
                // give 'Model/Global/Enable'. This loop has no try, so a missing global list
                // throws out of this method to its caller.
                string sTRCVar = MainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList[iCount].m_sTRCVarName;
                string sFQTraceName = TRCSettings.m_sTRCGlobalPrefix + "/" + sTRCVar;
                MainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList[iCount].m_sFQVariableName = sFQTraceName;
            }

            //Updates ECU - Node Variables
            PopulateFQTraceNamesForECU(TRCSettings, MainBlock);

            //Updates Messages (TX/RX/TXRX) Variables
            try
            {
                // Each message has its own try, so one malformed message is skipped while the rest
                // continue. For TX and both directions, a TX failure also skips that message's RX
                // names, because both calls sit in one try.
                for (int iMsgCount = 0; iMsgCount < MainBlock.m_Settings.m_Messages.m_arrMsg.Length; iMsgCount++)
                {
                    try
                    {
                        // TX and both directions build both TX and RX paths. A value other than
                        // the three directions builds nothing for that message.
                        switch (MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgCount].m_iDirection)
                        {
                            case (short)EMESSAGEDIRECTION.ETX:
                            case (short)EMESSAGEDIRECTION.EBoth:
                                DSRTITXGenericSettingsContainer TXVariables = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgCount].m_TXSettings.m_GenericContainer;
                                DSRTIRXGenericSettingsContainer RXVariables = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgCount].m_RXSettings.m_GenericContainer;
                                PrepareTXFQTraceNames(TRCSettings, ref MainBlock, iMsgCount, ref TXVariables);
                                PrepareRXFQTraceNames(TRCSettings, ref MainBlock, iMsgCount, ref RXVariables);
                                break;
                            case (short)EMESSAGEDIRECTION.ERX:
                                DSRTIRXGenericSettingsContainer RXVar = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgCount].m_RXSettings.m_GenericContainer;
                                PrepareRXFQTraceNames(TRCSettings, ref MainBlock, iMsgCount, ref RXVar);
                                break;
                        }
                    }
                    catch { }
                }
            }
            catch { }

            //Update the settings in the tool config
            SetMainBlock(a_sController, MainBlock);
        }

        /// <summary>
        /// Populates the Traces Path for ECU Variables
        /// </summary>
        /// <param name="TRCSettings">TRC Info Settings</param>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        private void PopulateFQTraceNamesForECU(DSRTITRCInfoSettings TRCSettings, DSRTICANMMMainBlock MainBlock)
        {
            try
            {
                // ECU variables use the global prefix and '/' too. One failure ends the whole
                // scan, leaving earlier ECUs updated and later ones untouched.
                for (int iECUindx = 0; iECUindx < MainBlock.m_Settings.m_ECUSettings.ECUList.Length; iECUindx++)
                {
                    for (int iECUVarindx = 0; iECUVarindx < MainBlock.m_Settings.m_ECUSettings.ECUList[iECUindx].m_GenericContainer.ECUVarList.Length; iECUVarindx++)
                    {                        
                        string sTRCVar = MainBlock.m_Settings.m_ECUSettings.ECUList[iECUindx].m_GenericContainer.ECUVarList[iECUVarindx].m_sTRCVarName;
                        string sFQTraceName = TRCSettings.m_sTRCGlobalPrefix + "/" + sTRCVar;
                        MainBlock.m_Settings.m_ECUSettings.ECUList[iECUindx].m_GenericContainer.ECUVarList[iECUVarindx].m_sFQVariableName = sFQTraceName;
                    }
                }
            }
            catch
            {
                //Do nothing!
            }
        }

        /// <summary>
        /// Prepares Traces Signal Path for RX Messages
        /// </summary>
        /// <param name="sTRCRXPreFix">RX Message Prefix</param>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        /// <param name="iMsgIndex">Index of the message</param>
        private void PrepareRXSignalTraceNames(string sTRCRXPreFix, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex)
        {
            try
            {
                // Each signal's RX trace variables get the prefix followed directly by m_sVal,
                // with no separator added; a signal lacking the container is skipped by the inner
                // try. The message is then written back into its slot.
                DSRTIMessage oMessage = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex];
                for (int i = 0; i < oMessage.m_Signals.SignalList.Length; i++)
                {
                    try
                    {
                        for (int j = 0; j < oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalRXSettings.m_Container.GlobalVariableList.Length; j++)
                        {
                            oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalRXSettings.m_Container.GlobalVariableList[j].s_FQTracePath = sTRCRXPreFix + oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalRXSettings.m_Container.GlobalVariableList[j].m_sVal;
                        }
                    }
                    catch { }
                }
                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex] = oMessage;
            }
            catch { }
        }

        /// <summary>
        /// Prepares Trace Path Names for RX Messages
        /// </summary>
        /// <param name="TRCSettings">TRC Info Settings</param>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        /// <param name="iMsgIndex">Index of the message</param>
        /// <param name="oRXVariables">RX Messages</param>
        private void PrepareRXFQTraceNames(DSRTITRCInfoSettings TRCSettings, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, ref DSRTIRXGenericSettingsContainer oRXVariables)
        {
            try
            {
                String TRCRXPrefix = null;
                // Exactly 'ON' selects the capture prefix; any other value uses the RX prefix.
                if (MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sIsCaptureMsg == "ON")
                {
                    TRCRXPrefix = TRCSettings.m_trcMsgPrefixSettings.m_sTRCCaptMsgPrefix;
                }
                else
                {
                    TRCRXPrefix = TRCSettings.m_trcMsgPrefixSettings.m_sTRCRXMsgPrefix;
                }

                TRCRXPrefix = ReplaceToken(TRCRXPrefix, "%MsgName%", MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sName);
                String sReceivingECUName = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sRecECU;
                // With no receiving ECU the method returns here, so RX variables, raw byte map and
                // signals keep whatever full names they had.
                if (string.IsNullOrEmpty(sReceivingECUName))
                {
                    return;
                }
                // Only the first non-empty comma-separated ECU is used: 'ECU1,,ECU2' splits into
                // ECU1 and ECU2, and %ReceiveECU% becomes ECU1.
                String[] arrstrReceivingECUName = sReceivingECUName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if ((null == arrstrReceivingECUName) || (arrstrReceivingECUName.Length < 1))
                {
                    return;
                }
                // No separator is added after this prefix, so any '/' before variable names must
                // come from the configured prefix. Example: 'Model/RX/%MsgName%/%ReceiveECU%/'
                // with 'Speed', 'ECU1' and 'Enable' gives 'Model/RX/Speed/ECU1/Enable'.
                String strCurrRxdNode = TRCRXPrefix = ReplaceToken(TRCRXPrefix, "%ReceiveECU%", arrstrReceivingECUName[0]);

                for (int i = 0; i < oRXVariables.GlobalVariableList.Length; i++)
                {
                    string sFQTraceName = strCurrRxdNode + oRXVariables.GlobalVariableList[i].m_sTRCVarName;
                    oRXVariables.GlobalVariableList[i].m_sFQVariableName = sFQTraceName;
                }

                // The raw byte map is handled first; if it throws, the catch below also skips the
                // write-back and the signal names that follow.
                PrepareRXRawBytemapTraceNames(ref MainBlock, iMsgIndex, strCurrRxdNode);

                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_RXSettings.m_GenericContainer = oRXVariables;
                PrepareRXSignalTraceNames(strCurrRxdNode, ref MainBlock, iMsgIndex);
            }
            catch
            {
                //Do nothing!
            }
        }

        /// <summary>
        /// Prepares Trace Path Names for Raw Messages
        /// </summary>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        /// <param name="iMsgIndex">Index of the message</param>
        /// <param name="sTRCRXPreFix">RX Message Prefix</param>
        private void PrepareRXRawBytemapTraceNames(ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, String sTRCRXPreFix)
        {
            DSRTIMessageRXSettings oRXSetting = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_RXSettings;
            if (oRXSetting != null)
            {
                DSRTIRawDataSettings oRawdataSettings = oRXSetting.m_RawDataSettings;
                if (oRawdataSettings != null)
                {
                    DSRTIRawDataTRCSettings oRawDataTRCSetings = oRawdataSettings.m_RawDataTRCSettings;
                    // Null RX or raw-data settings skip this step; null TRC settings or a null
                    // byte map throw to the caller.
                    for (int iCntr = 0; iCntr < oRawDataTRCSetings.ByteMap.Length; iCntr++)
                    {
                        string sFQTraceName = sTRCRXPreFix + oRawDataTRCSetings.ByteMap[iCntr].m_sTRCVarName;
                        oRawDataTRCSetings.ByteMap[iCntr].m_sFQVariableName = sFQTraceName;
                    }
                    MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_RXSettings.m_RawDataSettings.m_RawDataTRCSettings = oRawDataTRCSetings;
                }
            }
        }

        /// <summary>
        /// Prepares Traces Signal Path for TX Messages
        /// </summary>
        /// <param name="sTRCTXPreFix">TX Message Prefix</param>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        /// <param name="iMsgIndex">Index of the message</param>
        private void PrepareTXSignalTraceNames(string sTRCTXPreFix, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex)
        {
            try
            {
                // TX counterpart of PrepareRXSignalTraceNames, reading each signal's
                // m_SignalTXSettings; the prefix is again followed directly by m_sVal.
                DSRTIMessage oMessage = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex];
                for (int i = 0; i < oMessage.m_Signals.SignalList.Length; i++)
                {
                    try
                    {
                        for (int j = 0; j < oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalTXSettings.m_GenericContainer.GlobalVariableList.Length; j++)
                        {
                            oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalTXSettings.m_GenericContainer.GlobalVariableList[j].s_FQTracePath = sTRCTXPreFix + oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalTXSettings.m_GenericContainer.GlobalVariableList[j].m_sVal;
                        }
                    }
                    catch { }
                }
                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex] = oMessage;
            }
            catch { }
        }

        /// <summary>
        /// Prepares Trace Path Names for TX Messages
        /// </summary>
        /// <param name="TRCSettings">TRC Info Settings</param>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        /// <param name="iMsgIndex">Index of the message</param>
        /// <param name="oTXVariables">TX Messages</param>
        private void PrepareTXFQTraceNames(DSRTITRCInfoSettings TRCSettings, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, ref DSRTITXGenericSettingsContainer oTXVariables)
        {
            // No try here; exceptions go to the per-message try in PopulateFQTraceNames.
            String TRCTXPrefix = TRCSettings.m_trcMsgPrefixSettings.m_sTRCTXMsgPrefix;
            TRCTXPrefix = ReplaceToken(TRCTXPrefix, "%MsgName%", MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sName);
            String strCurrTxdNode = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sECU;
            // Without a sending ECU, the %SendECU% token stays in the names unchanged.
            if (!string.IsNullOrEmpty(strCurrTxdNode))
            {
                TRCTXPrefix = ReplaceToken(TRCTXPrefix, "%SendECU%", strCurrTxdNode);
            }
            for (int i = 0; i < oTXVariables.GlobalVariableList.Length; i++)
            {
                string sFQTraceName = TRCTXPrefix + oTXVariables.GlobalVariableList[i].m_sTRCVarName;
                oTXVariables.GlobalVariableList[i].m_sFQVariableName = sFQTraceName;
            }

            // The raw byte map and switch use this same prefix; then the container is written
            // back, then the signal trace paths are built.
            PrepareTXRawBytemapTraceNames(MainBlock, iMsgIndex, TRCTXPrefix);

            //Updates the complete trace path names
            MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_TXSettings.m_GenericContainer = oTXVariables;
            //prepare the tx signal trace paths
            PrepareTXSignalTraceNames(TRCTXPrefix, ref MainBlock, iMsgIndex);
        }

        /// <summary>
        /// Prepares Trace Path Names for Raw Messages
        /// </summary>
        /// <param name="MainBlock">RTI Main CANMM Block</param>
        /// <param name="iMsgIndex">Index of the message</param>
        /// <param name="sTRCTXPreFix">TX Message Prefix</param>
        private void PrepareTXRawBytemapTraceNames(DSRTICANMMMainBlock MainBlock, int iMsgIndex, String sTRCTXPreFix)
        {
            DSRTIMessageTXSettings oTXSetting = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_TXSettings;

            if (oTXSetting != null)
            {
                DSRTIEditRawDataSettings oEditRawDataSettings = oTXSetting.m_EditRawDataSettings;

                if (oEditRawDataSettings != null)
                {
                    DSRTIRawDataTRCSettings oRawDataTRCSetings = oEditRawDataSettings.m_RawDataSettings;
                    String sFQTraceName;

                    // The raw-data switch variable gets a full name as well; a null switch or byte
                    // map throws to the caller.
                    sFQTraceName = sTRCTXPreFix + oEditRawDataSettings.m_Switch.m_sTRCVarName;
                    oEditRawDataSettings.m_Switch.m_sFQVariableName = sFQTraceName;

                    for (int iCntr = 0; iCntr < oRawDataTRCSetings.ByteMap.Length; iCntr++)
                    {
                        sFQTraceName = sTRCTXPreFix + oRawDataTRCSetings.ByteMap[iCntr].m_sTRCVarName;
                        oRawDataTRCSetings.ByteMap[iCntr].m_sFQVariableName = sFQTraceName;
                    }
                    MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_TXSettings.m_EditRawDataSettings.m_RawDataSettings = oRawDataTRCSetings;
                }
            }
        }
        #endregion Variable Search Routines

        #region Config Platform Information
        /// <summary>
        /// Gets the Configured platforms
        /// </summary>
        /// <returns>An array of platforms configured</returns>
        public String[] GetConfiguredPlatforms()
        {
            List<string> lsBoardList = new List<string>();
            String[] sBoardList = null;

            foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
            {
                // Distinct board numbers as strings, in first-seen order: boards 1, 2, 1 give
                // ['1', '2']. No lock is taken, and a loaded RTI container is required.
                if (!(lsBoardList.Contains(oController.m_COntrollerGeneralSettings.m_iBoardNo.ToString())))
                {
                    lsBoardList.Add(oController.m_COntrollerGeneralSettings.m_iBoardNo.ToString());
                }
            }
            sBoardList = new String[lsBoardList.Count];
            lsBoardList.CopyTo(sBoardList);
            return sBoardList;
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Gets the last error value
        /// </summary>
        public bool IsLastErrorValid
        {
            get { return m_isLastErrorValid; }
        }

        /// <summary>
        /// Gets the last error type
        /// </summary>
        public System.Type LastErrorType
        {
            get
            {
                Type oType = null;
                if (m_GeneralException != null)
                {
                    // Type of the last recorded exception, even if later calls succeeded.
                    oType = m_GeneralException.GetType();
                }

                return oType;
            }
        }

        /// <summary>
        /// Gets the last inner error type
        /// </summary>
        public System.Type LastInnerErrorType
        {
            get
            {
                Type oType = null;
                if (m_GeneralException != null && (m_GeneralException.InnerException != null))
                {
                    oType = m_GeneralException.InnerException.GetType();
                }

                return oType;
            }
        }

        /// <summary>
        /// Gets error status
        /// </summary>
        public bool IsErrorOccured
        {
            get
            {
                if (m_GeneralException == null)
                    return false;
                // True once any exception has been recorded, not only after the latest call.
                return true;
            }
        }

        /// <summary>
        /// Gets the xml format error
        /// </summary>
        public bool IsXMLFormatError
        {
            get
            {
                bool bRetVal = false;

                // False when there is no inner exception, even if the recorded exception is itself
                // an XmlException. Otherwise either level being an XmlException gives true; the
                // full type names compare as text, so subclasses do not count.
                if ((null == LastInnerErrorType) || (null == LastErrorType))
                {
                    return bRetVal;
                }

                if (LastInnerErrorType.FullName == "System.Xml.XmlException" || LastErrorType.FullName == "System.Xml.XmlException")
                {
                    bRetVal = true;
                }

                return bRetVal;
            }
        }

        /// <summary>
        /// Gets the last error message
        /// </summary>
        public String LastErrorMessage
        {
            get
            {
                string message = "";
                if (m_GeneralException != null)
                {
                    message = m_GeneralException.Message;
                }
                return message;
            }
        }

        /// <summary>
        /// Inner error message
        /// </summary>
        public String LastInnerErrorMessage
        {
            get
            {
                string message = "";
                if (m_GeneralException != null && (m_GeneralException.InnerException != null))
                {
                    message = m_GeneralException.InnerException.Message;
                }
                return message;
            }
        }

        /// <summary>
        /// Last error status
        /// </summary>
        public String LastErrorSource
        {
            get
            {
                string source = "";
                if (m_GeneralException != null)
                {
                    // Formatted as '<Source>::<TargetSite>'; TargetSite is the throwing method as
                    // rendered by its ToString, and a null one adds nothing after the separator.
                    source = m_GeneralException.Source + "::" + m_GeneralException.TargetSite;
                }
                return source;
            }
        }

        /// <summary>
        /// Inner Error Status
        /// </summary>
        public String LastInnerErrorSource
        {
            get
            {
                string source = "";
                if (m_GeneralException != null && (m_GeneralException.InnerException != null))
                {
                    source = m_GeneralException.InnerException.Source + "::" + m_GeneralException.InnerException.TargetSite;
                }
                return source;
            }
        }

        /// <summary>
        /// Checks whether the RTI file belongs to BM
        /// </summary>
        /// <param name="a_sFileName">File Name</param>
        /// <returns>True if it belongs to BM</returns>
        public bool IsBusManagerFile(String a_sFileName)
        {
            bool bRetVal = false;
            TextReader oTextReader = null;
            try
            {
                // Reset error
                m_isLastErrorValid = false;
                oTextReader = new StreamReader(a_sFileName);
                // CanDeserialize only checks whether the root element fits DSDocumentRoot; it does
                // not read or validate the rest of the file. Open or read errors are recorded and
                // give false.
                bRetVal = new XmlSerializer(typeof(DSDocumentRoot)).CanDeserialize(CreateSafeXmlReader(oTextReader));
            }
            catch (Exception oGenEx)
            {
                m_isLastErrorValid = true;
                m_GeneralException = oGenEx;
            }
            finally
            {
                if (oTextReader != null)
                {
                    oTextReader.Close();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Sets the owning parent Experiment name
        /// </summary>
        /// <param name="a_sExperimentName">Experiment Name</param>
        public void SetOwningExperiment(String a_sExperimentName)
        {
            // Marks the document as owned with the flag text 'YES', which GetOwningExperiment
            // compares exactly.
            m_DocumentRoot.BusManagerSettings.m_sOwningExpName = a_sExperimentName;
            m_DocumentRoot.BusManagerSettings.m_sBelongsToExp = "YES";
        }

        /// <summary>
        /// Sets the Parent Experimen Open Status
        /// </summary>
        /// <param name="a_sExpOpenStatus">Open Status</param>
        public void SetOwningOpenStatus(String a_sExpOpenStatus)
        {
            m_DocumentRoot.BusManagerSettings.m_sOwningExpOpen = a_sExpOpenStatus;
        }

        /// <summary>
        /// Gets the parent Experiment name
        /// </summary>
        /// <param name="a_sExperimentName">Experiment Name</param>
        /// <returns></returns>
        public bool GetOwningExperiment(ref string a_sExperimentName)
        {
            bool bOwningExpFound = false;
            // Exactly 'YES' counts as owned; otherwise the name output is left untouched and false
            // is returned.
            if (m_DocumentRoot.BusManagerSettings.m_sBelongsToExp == "YES")
            {
                bOwningExpFound = true;
                a_sExperimentName = m_DocumentRoot.BusManagerSettings.m_sOwningExpName;
            }

            return bOwningExpFound;
        }

        /// <summary>
        /// Gets the current parent Experiment Open Status
        /// </summary>
        /// <returns></returns>
        public bool GetOwningOpenStatus()
        {
            bool bOwningExpOpen = false;
            // Exactly 'YES' counts as open; any other value, including null, gives false.
            if (m_DocumentRoot.BusManagerSettings.m_sOwningExpOpen == "YES")
            {
                bOwningExpOpen = true;
            }

            return bOwningExpOpen;
        }

        /// <summary>
        /// Reset the Owning parent experiment details
        /// </summary>
        public void ResetOwningExperiment()
        {
            // Writes the 'NO' and empty values that the getters treat as not owned and not open.
            m_DocumentRoot.BusManagerSettings.m_sBelongsToExp = "NO";
            m_DocumentRoot.BusManagerSettings.m_sOwningExpName = "";
            m_DocumentRoot.BusManagerSettings.m_sOwningExpOpen = "NO";
        }

        #region Doc Migration / Integration
        /// <summary>
        /// Sync the base doc with the given RTI documents
        /// </summary>
        /// <param name="a_arrRTIDocuments">RTI documents location</param>
        public bool ComplyWithSDF(string[] a_arrRTIDocuments)
        {
            bool bIsComplied = false;
            TextReader oTextReader = null;
            List<DSDocumentRoot> lsRTIBusManager = new List<DSDocumentRoot>();
            XmlSerializer oSerializer = new XmlSerializer(typeof(DSDocumentRoot));

            try
            {
                // All files are read before anything is merged, so a file that fails to open or
                // parse ends the call with false and leaves the document unchanged. Such
                // exceptions are swallowed without being recorded; null or empty paths are
                // skipped.
                foreach (string strCntlFilePath in a_arrRTIDocuments)
                {
                    if (!string.IsNullOrEmpty(strCntlFilePath))
                    {
                        oTextReader = new StreamReader(strCntlFilePath);
                        DSDocumentRoot oTempDocumentRoot = (DSDocumentRoot)oSerializer.Deserialize(CreateSafeXmlReader(oTextReader));
                        oTextReader.Close();
                        oTextReader = null;
                        if (null != oTempDocumentRoot)
                        {
                            lsRTIBusManager.Add(oTempDocumentRoot);
                        }
                    }
                }

                if (lsRTIBusManager.Count > 0)
                {
                    // The first parsed file becomes the new base and the others are merged into
                    // it.
                    bIsComplied = SyncRTICANMMModels(lsRTIBusManager);
                }
            }
            catch (Exception)
            {
                //ignore
            }
            finally
            {
                if (null != oTextReader)
                {
                    oTextReader.Close();
                    oTextReader = null;
                }
            }
            return bIsComplied;
        }

        /// <summary>
        /// Gets/Sets the Platform in which LET system was closed
        /// </summary>
        public String AssignedPlatform
        {
            get { return m_DocumentRoot.BusManagerSettings.m_sPlatform; }
            set
            {
                // A null value is ignored and leaves the stored platform unchanged.
                if (value == null)
                {
                    return;
                }

                m_DocumentRoot.BusManagerSettings.m_sPlatform = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Platform Type in which LET system was closed
        /// </summary>
        public String AssignedPlatformType
        {
            get { return m_DocumentRoot.BusManagerSettings.m_sPlatformType; }
            set
            {
                if (value == null)
                {
                    // A null value is ignored and leaves the stored platform type unchanged.
                    return;
                }

                m_DocumentRoot.BusManagerSettings.m_sPlatformType = value;
            }
        }

        /// <summary>
        /// Syncs the loaded RTI model with the read RTI files
        /// </summary>
        /// <param name="a_rRTIModel">RTI File Model</param>
        /// <returns>True/False</returns>
        public bool SyncRTICANMMModels(List<DSDocumentRoot> a_rRTIModel)
        {
            bool bRetVal = true;
            try
            {
                lock (m_DocWriteLock)
                {
                    // The first model's database and RTI lists replace the current ones wholesale;
                    // bus manager settings, views and filters are kept and pruned below.
                    m_DocumentRoot.DatabaseList = a_rRTIModel[0].DatabaseList;
                    m_DocumentRoot.RTIList = a_rRTIModel[0].RTIList;

                    // Removes from the caller's list, which is one element shorter afterwards. An
                    // empty list throws ArgumentOutOfRangeException here; it is recorded and gives
                    // false.
                    a_rRTIModel.RemoveAt(0);
                    CombineDocRootsDeep(a_rRTIModel.ToArray());

                    if (m_DocumentRoot != null && m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
                    {
                        // read DB from sdf and insert db messages
                        InitDBMessageLoad();
                        InitializeActiveDatabase();
                    }

                    // Once the new messages are in place, open views and bus monitor filters that
                    // name messages, nodes or controllers no longer present are dropped.
                    UpdateViewSettings();
                    UpdateUserFilterSettings();
                }
            }
            catch (Exception oSyncEx)
            {
                bRetVal = false;
                m_isLastErrorValid = true;
                m_GeneralException = oSyncEx;
            }

            return bRetVal;
        }

        /// <summary>
        /// Update the view settings after SDF changes
        /// </summary>
        /// <returns></returns>
        public bool UpdateViewSettings()
        {
            if (m_DocumentRoot != null
                && m_DocumentRoot.RTIList != null
                && m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
            {
                foreach (DSRTICANMMControllerSettings controller in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                {
                    foreach (DSRTICANMMMainBlock mainBlock in controller.RTICANMMMainBlock)
                    {
                        // Migration only if the settings are set 
                        if (mainBlock.m_Settings.m_Messages != null
                            && mainBlock.m_Settings.m_Messages.m_arrMsg.Length > 0)
                        {
                            // Each block's name is passed in the DBC position, so view entries are
                            // matched by comparing it with their m_sDBCName.
                            UpdateViewSettings(controller.m_sName, mainBlock.m_sName, mainBlock.m_Settings.m_Messages.m_arrMsg);
                        }
                    }
                }
            }

            // Always returns true.
            return true;
        }

        /// <summary>
        /// Update the view settings after SDF changes
        /// </summary>
        /// <param name="a_sController">Controller Name</param>
        /// <param name="a_sDBC">RTI Main CANMM Block</param>
        /// <param name="a_arrRTIMsg">Array Of RTI Messages</param>
        /// <returns></returns>
        public void UpdateViewSettings(String a_sController, String a_sDBC, DSRTIMessage[] a_arrRTIMsg)
        {
            // The block's message names, compared exactly and case-sensitively against each open
            // view's message name.
            List<String> lsRTIMessgaes = new List<string>();

            foreach(DSRTIMessage oMsg in a_arrRTIMsg)
            {
                lsRTIMessgaes.Add(oMsg.m_sName);
            }
            if (m_DocumentRoot.BusManagerSettings != null
            && m_DocumentRoot.BusManagerSettings.UserActions != null
            && m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings != null
            && m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer != null)
            {
                // Search for database
                for (int iDataBase = 0; iDataBase < m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList.Length; iDataBase++)
                {
                    if (  (a_sController == m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[iDataBase].m_sController)
                       && (a_sDBC == m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[iDataBase].m_sDBCName))
                       {
                           for (int iOpenView = 0; iOpenView < m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[iDataBase].m_OpenViewContainer.OpenViewList.Length; iOpenView++)
                           {
                               if (false == lsRTIMessgaes.Contains(m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[iDataBase].m_OpenViewContainer.OpenViewList[iOpenView].m_sMessageName))
                               {
                                   m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[iDataBase].m_OpenViewContainer.RemoveOpenViewSetting(
                                       m_DocumentRoot.BusManagerSettings.UserActions.m_ViewSettings.m_DatabaseContainer.DatabaseList[iDataBase].m_OpenViewContainer.OpenViewList[iOpenView]);

                                   // After a removal the index is set to -1 so the loop's
                                   // increment restarts the scan at 0; the entry is finished only
                                   // after a full pass removes nothing. Example: views Speed, Old
                                   // and Rpm with messages Speed and Rpm remove Old, restart, and
                                   // keep Speed and Rpm.
                                   iOpenView = -1;
                               }
                           }
                       }
                }
            }
        }

        /// <summary>
        /// Updates bus monitor filter, check whether the filter item exists in tool.
        /// If it is not exists, that filter item will be removed from data holder and will not be written in savedocument method.
        /// </summary>
        private void UpdateUserFilterSettings()
        {
            if (m_DocumentRoot.BusManagerSettings.UserActions != null
                 && m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter != null
                 && m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer != null
                 && m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList != null)
            {
                List<DSBusMonitorFilterSetting> lsFilterSetting = m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList;
                // Invalid settings are collected first and removed afterwards, because removing
                // from a List<T> while a foreach enumerates it throws InvalidOperationException.
                List<DSBusMonitorFilterSetting> lsFilterSettingToRemove = new List<DSBusMonitorFilterSetting>();

                foreach (DSBusMonitorFilterSetting oFilter in lsFilterSetting)
                {
                    // IsFilterSettingValid also rewrites each setting's items, so every setting
                    // that is kept holds only its valid, renumbered items.
                    if (!IsFilterSettingValid(oFilter))
                    {
                        lsFilterSettingToRemove.Add(oFilter);
                    }
                }
                if (lsFilterSettingToRemove.Count > 0)
                {
                    foreach (DSBusMonitorFilterSetting oFilter in lsFilterSettingToRemove)
                    {
                        m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList.Remove(oFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Method to verify whether the filtersetting is valid or not.
        /// It will return false, if there is no filter item or the filter item doesnt exist in tool. 
        /// </summary>
        /// <param name="filterSetting"></param>
        /// <returns></returns>
        private bool IsFilterSettingValid(DSBusMonitorFilterSetting filterSetting)
        {
            if (filterSetting == null)
            {
                return false;
            }

            // Side effect: the setting's FilterItemData is replaced by the surviving items. The
            // setting is kept only if at least one item survives.
            List<DsFilterItemData> lsFilterItemData = GetUpdatedFilterItemData(filterSetting.m_ControllerID, filterSetting.FilterItemData);
            DsFilterItemData[] arrFilterItems = new DsFilterItemData[lsFilterItemData.Count];
            lsFilterItemData.CopyTo(arrFilterItems);
            filterSetting.FilterItemData = arrFilterItems;

            return filterSetting.FilterItemData != null && filterSetting.FilterItemData.Length > 0;
        }

        /// <summary>
        /// Gets the Rearranged/updated filter item datas.
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="filterItemData"></param>
        /// <returns></returns>
        private List<DsFilterItemData> GetUpdatedFilterItemData(string controllerName, DsFilterItemData[] filterItemData)
        {
            if (filterItemData == null && filterItemData.Length < 1)
            {
                return null;
            }
            // Valid items keep their order, then priorities are renumbered from 1. Example: A, B
            // and C with B invalid leave A at '1' and C at '2'.
            List<DsFilterItemData> lsFilterItemData = new List<DsFilterItemData>();
            foreach (DsFilterItemData oData in filterItemData)
            {
                if (IsFilterItemValid(controllerName, oData))
                {
                    lsFilterItemData.Add(oData);
                }
            }
            ReArrangeFilterItemPriority(ref lsFilterItemData);

            return lsFilterItemData;
        }

        /// <summary>
        /// Method to validate the filter item for existence in the tool.
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="filterItem"></param>
        /// <returns></returns>
        private bool IsFilterItemValid(string controllerName, DsFilterItemData filterItem)
        {
            bool bItemFound = false;
            try
            {
                // An upper-cased controller name equal to 'RT-CAN HW' means the physical channel:
                // the item is checked against every controller using its own controller name.
                // Other settings are checked only against the main blocks of their named
                // controller. Any exception, such as a null name, gives false.
                if (controllerName.ToUpper() == ROOT_CAN_HW)
                {
                    bItemFound = CompareFilterItem(filterItem.m_sControllerName, filterItem.m_sFilterItemName, filterItem.m_sFilterType);
                }
                else
                {
                    DSRTICANMMMainBlock[] arrCANMMBlock = null;
                    bool result = GetCANMMBlockForFilterUpdate(controllerName, out arrCANMMBlock);
                    if (!result)
                    {
                        return false;
                    }
                    bItemFound = CompareFilterItem(filterItem.m_sFilterItemName, filterItem.m_sFilterType, arrCANMMBlock);
                }
            }
            catch
            {
            }

            return bItemFound;
        }

        /// <summary>
        /// Method to compare the filter item node/message with the tool configuration, 
        /// in case of non physical channel
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="filterItemType"></param>
        /// <param name="canMMBlocks"></param>
        /// <returns></returns>
        private bool CompareFilterItem(string messageName, string filterItemType, DSRTICANMMMainBlock[] canMMBlocks)
        {
            if (canMMBlocks == null && canMMBlocks.Length < 1)
            {
                return false;
            }
            DSRTIMessage[] rtiMessage;
            bool bFound = false;
            // The first block whose messages contain the item ends the search; blocks with no
            // messages are skipped.
            foreach (DSRTICANMMMainBlock oCANMMBlock in canMMBlocks)
            {
                rtiMessage = GetCANMMBlockMessages(oCANMMBlock);
                if (rtiMessage != null && rtiMessage.Length > 0)
                {
                    bFound = IsFilterItemExists(messageName, filterItemType, rtiMessage);
                    if (bFound)
                    {
                        break;
                    }
                }
            }

            return bFound;
        }

        /// <summary>
        /// Method to compare the filter item node/message with the tool Configuration, 
        /// in case of physical channels
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="messageName"></param>
        /// <param name="filterItemType"></param>
        /// <returns></returns>
        private bool CompareFilterItem(string controllerName, string messageName, string filterItemType)
        {
            bool bFound = false;
            if (m_DocumentRoot != null
               && m_DocumentRoot.RTIList != null
               && m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
            {
                DSRTIMessage[] rtiMessage;
                foreach (DSRTICANMMControllerSettings oController in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMControllerList)
                {
                    foreach (DSRTICANMMMainBlock oCANMMBlock in oController.RTICANMMMainBlock)
                    {
                        rtiMessage = GetCANMMBlockMessages(oCANMMBlock);
                        // Controller names compare ignoring case. The break leaves only the block
                        // loop; controllers with other names cannot clear bFound, because their
                        // blocks fail the name test.
                        if ((rtiMessage != null && rtiMessage.Length > 0) && (oController.m_sName.ToUpper() == controllerName.ToUpper()))
                        {
                            bFound = IsFilterItemExists(messageName, filterItemType, rtiMessage);
                            if (bFound)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return bFound;
        }

        /// <summary>
        /// Method to get the canmm block messages
        /// </summary>
        /// <param name="canMMBlock"></param>
        /// <returns></returns>
        private DSRTIMessage[] GetCANMMBlockMessages(DSRTICANMMMainBlock canMMBlock)
        {
            DSRTIMessage[] arrRTIMessage = null;
            try
            {
                // Any null along the chain gives null instead of an exception.
                arrRTIMessage = canMMBlock.m_Settings.m_Messages.m_arrMsg;
            }
            catch
            {
                arrRTIMessage = null;
            }
            return arrRTIMessage;
        }

        /// <summary>
        /// Method to verify the existence of the node/message.
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="filterItemType"></param>
        /// <param name="rtiMessages"></param>
        /// <returns></returns>
        private bool IsFilterItemExists(string messageName, string filterItemType, DSRTIMessage[] rtiMessages)
        {
            // Type names compare ignoring case. NODE checks the messages' sending ECUs, RANGE
            // passes whenever the block has any message, and MESSAGE matches message names
            // ignoring case; any other type gives false.
            if (IsNode(filterItemType))
            {
                return IsECUPresent(messageName, rtiMessages);
            }
            if (IsRange(filterItemType))
            {
                return IsValidRange(rtiMessages);
            }
            foreach (DSRTIMessage rtiMessage in rtiMessages)
            {
                if (IsMessage(filterItemType))
                {
                    if (rtiMessage.m_sName.ToUpper() == messageName.ToUpper())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rearranges the filter item priority
        /// </summary>
        /// <param name="filterItemData"></param>
        private void ReArrangeFilterItemPriority(ref List<DsFilterItemData> filterItemData)
        {
            if (filterItemData.Count == 0)
            {
                return;
            }
            int filterItemPriority = 1;
            foreach (DsFilterItemData oData in filterItemData)
            {
                // Priorities are stored as decimal strings '1', '2', and so on, in list order.
                oData.m_sFilterItemPriority = Convert.ToString(filterItemPriority);
                filterItemPriority++;
            }
        }


        /// <summary>
        /// Method to get the CANMMBlock to update the filter settings
        /// </summary>
        /// <param name="controllerName"></param>
        /// <param name="rtiCANMMBlocks"></param>
        /// <returns></returns>
        private bool GetCANMMBlockForFilterUpdate(string controllerName, out DSRTICANMMMainBlock[] rtiCANMMBlocks)
        {
            rtiCANMMBlocks = null;
            if (m_DocumentRoot != null
                   && m_DocumentRoot.RTIList != null
                   && m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
            {
                // True only for an existing controller with at least one main block; for a
                // controller with an empty block array the out value is that empty array, and the
                // result is false.
                DSRTICANMMControllerSettings controller = GetController(controllerName);
                if (controller == null)
                {
                    return false;
                }

                rtiCANMMBlocks = controller.RTICANMMMainBlock;
                if (rtiCANMMBlocks != null && rtiCANMMBlocks.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method to check whether the filter item is node or not.
        /// </summary>
        /// <param name="ecuName"></param>
        /// <param name="rtiMessages"></param>
        /// <returns></returns>
        private bool IsECUPresent(string ecuName, DSRTIMessage[] rtiMessages)
        {
            foreach (DSRTIMessage rtiMessage in rtiMessages)
            {
                // A message without an ECU is skipped.
                if (rtiMessage.m_sECU != null && rtiMessage.m_sECU.ToUpper() == ecuName.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method to validate the message count for the range.
        /// </summary>
        /// <param name="rtiMessages"></param>
        /// <returns></returns>
        private bool IsValidRange(DSRTIMessage[] rtiMessages)
        {
            return rtiMessages != null && rtiMessages.Length > 0;
        }

        /// <summary>
        /// Method to identify the filter item is message ?
        /// </summary>
        /// <param name="filterItemType"></param>
        /// <returns></returns>
        private bool IsMessage(string filterItemType)
        {
            // Current-culture ToUpper; a null type throws, which the catch in IsFilterItemValid
            // turns into false.
            return filterItemType.ToUpper() == "MESSAGE";
        }

        /// <summary>
        /// Method to identify the filter item is node ?
        /// </summary>
        /// <param name="filterItemType"></param>
        /// <returns></returns>
        private bool IsNode(string filterItemType)
        {
            return filterItemType.ToUpper() == "NODE";
        }

        /// <summary>
        /// Method to identify the filter item is range ?
        /// </summary>
        /// <param name="filterItemType"></param>
        /// <returns></returns>
        private bool IsRange(string filterItemType)
        {
            return filterItemType.ToUpper() == "RANGE";
        }
        #endregion Doc Integration/Migration

        /// <summary>
        /// Leads to the updation of SDF File name from RTI
        /// </summary>
        /// <returns>SDF Name</returns>
        public string GetSourceSDF()
        {
            // Filled lazily only while null. ResetDocument sets it to null, so the next call
            // resolves m_sSrcFile again; with no document loaded, GetSDFName's catch yields an
            // empty string.
            if (m_sSourceSDF == null)
            {
                m_sSourceSDF = GetSDFName();
            }

            return m_sSourceSDF;
        }

        /// <summary>
        /// Sets the SDF File
        /// </summary>
        /// <param name="strSourceSDF">Source SDF File</param>
        public void SetSourceSDF(string strSourceSDF)
        {
            m_DocumentRoot.BusManagerSettings.m_sSrcFile = strSourceSDF;
            // Stores the path as given in the document, then caches its absolute form resolved
            // against the current directory.
            m_sSourceSDF = GetSDFName();
        }

        /// <summary>
        /// Gets the SDF Name from the RTI File
        /// </summary>
        /// <returns>SDF Name</returns>
        private string GetSDFName()
        {
            string strSDFname = string.Empty;
            try
            {
                // Path.GetFullPath resolves relative paths against the process's current
                // directory. A null or invalid path, or a missing document, throws and gives an
                // empty string.
                strSDFname = Path.GetFullPath(m_DocumentRoot.BusManagerSettings.m_sSrcFile);
            }
            catch
            {
                strSDFname = string.Empty;
            }

            return strSDFname;
        }

        /// <summary>
        /// Gets the SDF File location
        /// </summary>
        public string SourceFileRelativePath
        {
            get
            {
                // No null checks; requires a loaded document with BusManagerSettings.
                return m_DocumentRoot.BusManagerSettings.m_sSrcFileRelativePath;
            }
            set
            {
                m_DocumentRoot.BusManagerSettings.m_sSrcFileRelativePath = value;
            }
        }

        /// <summary>
        /// Get the variation block settings for particular controller if any
        /// </summary>
        /// <param name="a_strControllerName">controller name</param>
        /// <param name="a_oVariationSettings">variation block settings</param>
        /// <returns>Boolean - </returns>
        public bool GetVariationBlockSettings(string a_strControllerName, out DSRTICANMMVariationBlockSettings a_oVariationSettings)
        {
            bool bOutput = false;
            a_oVariationSettings = null;

            DSRTICANMMControllerSettings oControllerSetting = GetController(a_strControllerName);
            if (null == oControllerSetting)
            {
                return bOutput;
            }

            // True only when the controller exists and has variation settings; null general
            // settings on the controller throw.
            a_oVariationSettings = oControllerSetting.m_COntrollerGeneralSettings.m_VariationBlockSettings;
            if (null != a_oVariationSettings)
            {
                bOutput = true;
            }
            return bOutput;
        }
        #endregion

        #region DocInfo

        /// <summary>
        /// Set the doc info details
        /// </summary>
        /// <param name="a_strAuthor"></param>
        /// <param name="a_strDesc"></param>
        /// <param name="a_strRes1"></param>
        /// <param name="a_strRes2"></param>
        /// <returns></returns>
        public bool SetDocumentInfo(string a_strAuthor, string a_strDesc, string a_strRes1, string a_strRes2)
        {
            lock (m_DocWriteLock)
            {
                // The info object is created on first use; the method always returns true.
                if (m_DocumentRoot.BusManagerSettings.docinfo == null)
                {
                    m_DocumentRoot.BusManagerSettings.docinfo = new DSDocInfo();
                }
                m_DocumentRoot.BusManagerSettings.docinfo.m_sAuth = a_strAuthor;
                m_DocumentRoot.BusManagerSettings.docinfo.m_sDesc = a_strDesc;
                m_DocumentRoot.BusManagerSettings.docinfo.m_sRes1 = a_strRes1;
                m_DocumentRoot.BusManagerSettings.docinfo.m_sRes2 = a_strRes2;
            }

            return true;
        }

        /// <summary>
        /// Gets the doc info details
        /// </summary>
        /// <param name="a_strAuthor"></param>
        /// <param name="a_strDesc"></param>
        /// <param name="a_strRes1"></param>
        /// <param name="a_strRes2"></param>
        /// <returns></returns>
        public bool GetDocumentInfo(out string a_strAuthor, out string a_strDesc, out string a_strRes1, out string a_strRes2)
        {
            bool bRetStatus;
            a_strAuthor = a_strDesc = a_strRes1 = a_strRes2 = null;

            bRetStatus = false;
            // All four outputs stay null and false is returned when no info was stored.
            if (m_DocumentRoot.BusManagerSettings.docinfo == null)
            {
                return bRetStatus;
            }
            a_strAuthor = m_DocumentRoot.BusManagerSettings.docinfo.m_sAuth;
            a_strDesc = m_DocumentRoot.BusManagerSettings.docinfo.m_sDesc;
            a_strRes1 = m_DocumentRoot.BusManagerSettings.docinfo.m_sRes1;
            a_strRes2 = m_DocumentRoot.BusManagerSettings.docinfo.m_sRes2;
            bRetStatus = true;

            return bRetStatus;
        }


        #endregion DocInfo

        #region BMFilter
        #region Get and Set Methods for DSBusMonitorFilter

        #region Set Methods
        /// <summary>
        /// Optionally clears all existing filter settings, then appends the given ones, null
        /// elements included. The clear runs before the lock is taken.
        /// </summary>
        public void SetBusMonitorFilterSettings(DSBusMonitorFilterSetting[] oFilterSetting, bool isDelete)
        {
            if (isDelete)
            {
                RemoveBusMonitorFilterSettings();
            }
            lock (m_DocWriteLock)
            {
                if (oFilterSetting != null)
                {
                    foreach (DSBusMonitorFilterSetting oSetting in oFilterSetting)
                    {
                        m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList.Add(oSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Single-setting form that also remembers the added setting for BusMonitorFilterSettings;
        /// a null setting adds nothing, but the clear has already happened.
        /// </summary>
        public void SetBusMonitorFilterSettings(DSBusMonitorFilterSetting oFilterSetting, bool isDelete)
        {
            if (isDelete)
            {
                RemoveBusMonitorFilterSettings();
            }
            lock (m_DocWriteLock)
            {
                if (oFilterSetting != null)
                {
                    m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList.Add(oFilterSetting);
                    m_oDSBusMonitorFilterSetting = oFilterSetting;
                }
            }
        }

        #endregion Set Methods

        #region Get Methods

        public void GetBusMonitorFilterSettings(string sControllerID, string sFilterID, ref DSBusMonitorFilterSetting oDSBusMonitorFilter)
        {
            // Delegates to the container's indexer keyed by controller and filter id; there are no
            // null checks on the settings chain.
            oDSBusMonitorFilter = m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer[sControllerID, sFilterID];
        }

        public void GetBusMonitorFilterSettings(bool isController, string sControllerID, ref DSBusMonitorFilterSetting[] oDSBusMonitorFilter)
        {
            // Delegates to the container's indexer keyed by the controller flag and controller id.
            oDSBusMonitorFilter = m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer[isController, sControllerID];
        }

        public DSBusMonitorFilterSetting[] GetBusMonitorFilterSettings(bool isController, string sControllerID)
        {
            return m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer[isController, sControllerID];
        }

        public DSBusMonitorFilterSetting[] GetBusMonitorFilterSettings()
        {
            // All stored filter settings, through the container's FilterSetting property.
            return m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.FilterSetting;
        }

        /// <summary>
        /// Last setting passed to the single-setting overload; it is not read from the file and not
        /// cleared by ResetDocument.
        /// </summary>
        public DSBusMonitorFilterSetting BusMonitorFilterSettings
        {
            get { return m_oDSBusMonitorFilterSetting; }
        }

        #endregion Get Methods

        /// <summary>
        /// Clears the list in place without taking the lock.
        /// </summary>
        private void RemoveBusMonitorFilterSettings()
        {
            if (m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList != null
                && m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList.Count > 0)
            {
                m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSBusMonitorFilterContainer.m_FilterSettingList.Clear();
            }

        }

        #endregion Get and Set Methods for DSBusMonitorFilter
        #endregion BMFilter

        #region CAN Variation Infromation
        /// <summary>
        /// Null when the controller is not found.
        /// </summary>
        public DSRTICANMMMainBlock[] GetControllerCANMMMainBlock(String a_sControllerName)
        {
            DSRTICANMMMainBlock[] arrRTICANMMMainBlock = null;
            DSRTICANMMControllerSettings oController = GetController(a_sControllerName);
            if (oController != null)
            {
                arrRTICANMMMainBlock = oController.RTICANMMMainBlock;
            }
            return arrRTICANMMMainBlock;
        }

        /// <summary>
        /// Gets the list of Messages from the SDF which are not present in RTI document for the particular controller
        /// and specific database file i.e. provided as SRC = <DBC/>
        /// </summary>
        /// <param name="tRTICANMMBlock"></param>
        /// <param name="ecuName"></param>
        /// <param name="sDbName"></param>
        /// <returns></returns>
        public DSMessage[] GetDBCMessages(DSRTICANMMMainBlock tRTICANMMBlock, string ecuName, string sDbName)
        {
            // Returns null, never an empty array, when nothing qualifies.
            DSMessage[] arrDSMessage = null;
            List<DSMessage> lsMessages = null;
            if (tRTICANMMBlock.m_Settings != null && tRTICANMMBlock.m_Settings.m_Messages != null && tRTICANMMBlock.m_Settings.m_Messages.m_arrMsg != null)
            {
                DSRTIMessage[] arrRTIMessage = tRTICANMMBlock.m_Settings.m_Messages.m_arrMsg;
                // Exact-name database lookup; a database that is not found makes the next line
                // throw NullReferenceException, which is not caught here.
                DSDatabase oDataBase = GetDataBaseForECU(m_DocumentRoot.DatabaseList.CANContainer.DatabaseList, sDbName);  //getting the specific database file as asssigned in RTI = <DBC/>
                DSMessage[] arrDSDataBase = oDataBase.MessageList.m_arrMsg;
                lsMessages = new List<DSMessage>();

                foreach (DSMessage oMsg in arrDSDataBase)
                {
                    if (null != oMsg)
                    {
                        bool bFound = false;

                        // A database message is left out when any RTI message of the block has the
                        // same id string. Example: database ids 0x10, 0x20 and 0x30 with RTI id
                        // 0x20, all assigned to the ECU, give 0x10 and 0x30.
                        for (int i = 0; i < arrRTIMessage.Length; i++)
                        {
                            if (arrRTIMessage[i].m_sID == oMsg.m_sMsgID)
                            {
                                bFound = true;
                                break;
                            }
                        }

                        // A candidate must also carry an ECU config parameter naming ecuName.
                        if (!bFound && ValidateECUOnMessgeConfigParam(oMsg.MessageConfigParameters, ecuName))
                        {
                            lsMessages.Add(oMsg);
                        }
                        bFound = false;
                    }
                }
            }

            if (lsMessages != null && lsMessages.Count > 0)
            {
                arrDSMessage = new DSMessage[lsMessages.Count];
                lsMessages.CopyTo(arrDSMessage);
            }
            return arrDSMessage;
        }

        /// <summary>
        /// Validates whether the current ECU is assigned on Message Config Parameter
        /// </summary>
        /// <param name="dsMessageConfigParams"></param>
        /// <param name="sEcuName"></param>
        /// <returns></returns>
        private bool ValidateECUOnMessgeConfigParam(DSMessageConfigParameter[] dsMessageConfigParams, string sEcuName)
        {
            bool bEcuFound = false;
            foreach (DSMessageConfigParameter oMsgConfgParam in dsMessageConfigParams)
            {
                // The parameter name compares ignoring case and the value exactly; a null
                // parameter array throws.
                if (oMsgConfgParam.m_sParamName.ToUpper() == "ECU" && oMsgConfgParam.m_sParamValue == sEcuName)
                {
                    bEcuFound = true;
                    break;
                }
            }

            return bEcuFound;         
        }

        public DSECUData[] GetFilterSettingECUList(string dbName, string sDBID)
        {
            int id = 0;
            // Unparsable id text leaves id at 0.
            Int32.TryParse(sDBID, out id);
            DSDatabase[] arrDsDataBase = m_DocumentRoot.DatabaseList.CANContainer.DatabaseList;
            foreach (DSDatabase oDSDataBase in arrDsDataBase)
            {
                // Either name or id suffices, and the first match wins; with id text 'abc', a
                // database with id 0 matches whatever its name.
                if (oDSDataBase.m_sDBName == dbName || oDSDataBase.m_iDBID == id)
                {
                    return oDSDataBase.m_ECUContainer.ECUList;
                }
            }

            return null;
        }

        public DSRTIMessage[] GetMessagesForECU(string ecuName, string dbName, string controllerName, string MainBlockName)
        {
            DSRTIMessage[] arrDSMessage = null;
            List<DSRTIMessage> lsRTIMessages = null;
            try
            {
                // Reset error
                m_isLastErrorValid = false;

                DSDatabase oDataBase = GetDataBaseForECU(m_DocumentRoot.DatabaseList.CANContainer.DatabaseList, dbName);
                // A null result from GetRTIMessages makes the foreach below throw; the exception
                // is recorded and null is returned.
                DSRTIMessage[] arrRTIMessage = GetRTIMessages(controllerName, dbName, MainBlockName);
                lsRTIMessages = new List<DSRTIMessage>();
                
                foreach (DSRTIMessage oMsg in arrRTIMessage)
                {
                    // ECU names compare exactly.
                    if (null != oMsg && oMsg.m_sECU == ecuName)
                    {
                       lsRTIMessages.Add(oMsg);
                    }
                }
                // Null instead of an empty array when no message matches.
                if (lsRTIMessages.Count > 0)
                {
                    arrDSMessage = new DSRTIMessage[lsRTIMessages.Count];
                    lsRTIMessages.CopyTo(arrDSMessage);
                }
            }
            catch (Exception oGenSerializerEx)
            {
                m_isLastErrorValid = true;
                m_GeneralException = oGenSerializerEx;
            }
            return arrDSMessage;
        }


        /// <summary>
        /// Gets the DataBase Info for the DbName
        /// </summary>
        /// <param name="arrDsDataBase">List of Databases</param>
        /// <param name="dbName">Database Name</param>
        /// <returns></returns>
        public DSDatabase GetDataBaseForECU(DSDatabase[] arrDsDataBase, String dbName)
        {
            lock (m_DocWriteLock)
            {
                try
                {
                    // Reset error
                    m_isLastErrorValid = false;

                    foreach (DSDatabase oDatabase in arrDsDataBase)
                    {
                        // Exact, case-sensitive name; the id is not checked, so the first database
                        // of that name wins.
                        if (oDatabase.m_sDBName == dbName)
                        {
                            return oDatabase;
                        }
                    }
                }
                catch (Exception oGenEx)
                {
                    m_isLastErrorValid = true;
                    m_GeneralException = oGenEx;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a user defined database
        /// </summary>
        /// <param name="dsDatabase">Database</param>
        public void AddUDDB(DSDatabase dsDatabase)
        {
            if (m_DocumentRoot != null)
            {
                // Only the document is null-checked; a null DatabaseList or container throws.
                m_DocumentRoot.DatabaseList.CANContainer.AddDatabase(dsDatabase);
            }
        }

        /// <summary>
        /// Adds a CANMM main block to the controller
        /// </summary>
        /// <param name="sControllerName">Controller Name</param>
        /// <param name="dsCANMMMainBlock">RTI CANMM Main Block</param>
        public void AddRTICANMMBlock(string sControllerName, DSRTICANMMMainBlock dsCANMMMainBlock)
        {
            DSRTICANMMControllerSettings oController = GetController(sControllerName);
            if (oController != null && dsCANMMMainBlock != null)
            {
                // Ignored when the controller is not found or the block is null.
                oController.AddMainBlock(dsCANMMMainBlock);
            }
        }

        /// <summary>
        /// Inserts a CANMM main block into the controller at the given index
        /// </summary>
        /// <param name="sControllerName">Controller Name</param>
        /// <param name="dsCANMMMainBlock">RTI CANMM Main Block</param>
        /// <param name="Indx">Index</param>
        public void InsertRTICANMMBlock(string sControllerName, DSRTICANMMMainBlock dsCANMMMainBlock, int Indx)
        {
            DSRTICANMMControllerSettings oController = GetController(sControllerName);
            if (oController != null && dsCANMMMainBlock != null)
            {
                // Ignored when the controller is not found or the block is null; otherwise the
                // block goes in at Indx.
                oController.InsertMainBlock(dsCANMMMainBlock, Indx);
            }
        }

        /// <summary>
        /// Deletes a CANMM main block from the controller
        /// </summary>
        /// <param name="sControllerName">Controller Name</param>
        /// <param name="dsCANMMMainBlock">RTI CANMM Main Block</param>
        /// <returns>Index of the deleted block, -1 if not deleted</returns>
        public int DeleteRTICANMMBlock(string sControllerName, DSRTICANMMMainBlock dsCANMMMainBlock)
        {
            int iIndex = -1;
            DSRTICANMMControllerSettings oController = GetController(sControllerName);
            if (oController != null && dsCANMMMainBlock != null)
            {
                // -1 when the controller is not found or the block is null; otherwise the index
                // DeleteMainBlock returns.
                iIndex = oController.DeleteMainBlock(dsCANMMMainBlock);
            }
            return iIndex;
        }

        /// <summary>
        /// Gets the CAN names of all main blocks of the controller
        /// </summary>
        /// <param name="sControllerName">Controller Name</param>
        /// <returns>Table of CAN names</returns>
        public Hashtable GetControllerCANNames(string sControllerName)
        {
            DSRTICANMMMainBlock[] arrMainBlocks = GetCANMMMainBlocks(sControllerName);
            Hashtable htCANNames = null;
            if (arrMainBlocks != null && arrMainBlocks.Length > 0)
            {
                htCANNames = new Hashtable();
                foreach (DSRTICANMMMainBlock oMainBlock in arrMainBlocks)
                {
                    // Hashtable keys must be unique. Two blocks with the same CAN name make Add
                    // throw ArgumentException, and a null name, which passes the empty-string
                    // test, throws ArgumentNullException; neither is caught here.
                    if (oMainBlock != null && oMainBlock.m_GeneralInfo.m_sCANName != string.Empty)
                    {
                        htCANNames.Add(oMainBlock.m_GeneralInfo.m_sCANName, oMainBlock.m_GeneralInfo.m_sCANName);
                    }
                }
            }
            return htCANNames;
        }

        /// <summary>
        /// Gets the number of databases in the document
        /// </summary>
        /// <returns>Database count</returns>
        public int GetDatabaseCount()
        {
            int iCount = 0;
            if (m_DocumentRoot != null)
            {
                // Requires non-null DatabaseList and CAN container once a document is loaded; with
                // no document the count is 0.
                iCount = m_DocumentRoot.DatabaseList.CANContainer.DatabaseList.Length;
            }
            return iCount;
        }

        public DSDatabase GetExportDataBase(String dbName, Int32 dbID)
        {
            DSDatabase[] arrDsDataBase = m_DocumentRoot.DatabaseList.CANContainer.DatabaseList;
            foreach (DSDatabase oDSDataBase in arrDsDataBase)
            {
                // Both the exact name and the id must match, unlike GetFilterSettingECUList, which
                // accepts either.
                if (oDSDataBase.m_sDBName == dbName && oDSDataBase.m_iDBID == dbID)
                {
                    return oDSDataBase;
                }
            }

            return null;
        }
        public DSRTICANMMMainBlock GetRTICANMMMainBlock(String a_sControllerName, String a_sDBName)
        {
            //Try getting the Controller
            DSRTICANMMControllerSettings oController = GetController(a_sControllerName);

            //If Controller could not be found, return null
            if (oController == null)
            {
                return null;
            }

            foreach (DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
            {
                // Only the DBC name is compared, exactly; the block name is ignored, so the first
                // block linked to that DBC wins.
                if (oMainBlock.m_DBLink.m_sDBCName == a_sDBName)
                {
                    return oMainBlock;
                }
            }
            return null;
        }

        /// <summary>
        /// Delete Message for the particular Signal selected from the SDF file
        /// </summary>
        /// <param name="a_oMsg"></param>
        /// <param name="sControllerName"></param>
        /// <param name="sDbcName"></param>
        public bool DeleteRTIMessage(DSRTIMessage a_oMsg, string sControllerName, string sDbcName)
        {
            bool bRetVal = false;
            int index = -1;
            if (m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
            {
                 // Controller and DBC name select the block through the container's indexers. The
                 // index reported by DeleteRTIMessage is discarded, and true is returned whenever
                 // the container exists.
                 m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDbcName].m_Settings.m_Messages.DeleteRTIMessage(a_oMsg, out index);
                 bRetVal = true;
            }
            return bRetVal;
        }

        /// <summary>
        /// Fetching DBC messages from the database
        /// </summary>
        /// <param name="sMessageID"></param>
        /// <param name="sMessageName"></param>
        /// <param name="sDBCName"></param>
        /// <returns></returns>
        public DSMessage GetDBCMessage(string sMessageID, string sMessageName, string sDBCName)
        {
            // Looks up the database by DBC name, then the message by name and id, through
            // indexers; the database is not null-checked.
            DSDatabase oDatabase = m_DocumentRoot.DatabaseList.CANContainer[sDBCName];
            return oDatabase.MessageList[sMessageName, sMessageID];
        }

        public DSRTIGenericVariableTemplate[] GetSelectedCANMMBlockGlobalVarList(String a_sControllerName, String a_sDBName, string a_sVariationIndex)
        {
            DSRTIGenericVariableTemplate[] dsRTIGenericVariableTemplate = null;
            DSRTICANMMMainBlock oMainBlock = GetRTICANMMMainBlock(a_sControllerName, a_sDBName);
            // The block must be the first one linked to the DBC name, and its variation text must
            // equal a_sVariationIndex exactly; otherwise the result is null.
            if (oMainBlock != null && oMainBlock.m_GeneralInfo.m_sVariation == a_sVariationIndex)
            {
                    dsRTIGenericVariableTemplate = oMainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList;
            }

            return dsRTIGenericVariableTemplate;
        }

        public DSRTITRCInfoSettings GetSelectedCANMMBlockTRCInfo(String a_sControllerName, String a_sDBName, string a_sVariationIndex)
        {
            DSRTITRCInfoSettings oSelectedTRCInfo = null;
            DSRTICANMMMainBlock oMainBlock = GetRTICANMMMainBlock(a_sControllerName, a_sDBName);

            // Same block and variation rule as GetSelectedCANMMBlockGlobalVarList.
            if (oMainBlock != null && oMainBlock.m_GeneralInfo.m_sVariation == a_sVariationIndex)
            {
                oSelectedTRCInfo = oMainBlock.m_TRCInfo;
            }

            return oSelectedTRCInfo;
        }

        public DSRTITRCInfoSettings GetSelectedCANMMBlockTRCInfo(String a_sControllerName, String a_sDBName)
        {
            DSRTITRCInfoSettings oSelectedTRCInfo = null;
            DSRTICANMMMainBlock oMainBlock = GetRTICANMMMainBlock(a_sControllerName, a_sDBName);

            // Same block lookup without the variation check.
            if (oMainBlock != null)
            {
                oSelectedTRCInfo = oMainBlock.m_TRCInfo;
            }

            return oSelectedTRCInfo;
        }

        public DSRTICRCSettings[] GetSelectedCANMMBlockCRCInfo(String a_sControllerName, String a_sDBName, string a_sVariationIndex)
        {
            DSRTICRCSettings[] dsRTICRCSetting = null;
            DSRTICANMMMainBlock oMainBlock = GetRTICANMMMainBlock(a_sControllerName, a_sDBName);

            // The CRC list is returned only when the variation matches and the block has a CRC
            // container.
            if (oMainBlock != null && oMainBlock.m_GeneralInfo.m_sVariation == a_sVariationIndex && oMainBlock.m_GeneralInfo.m_CRCContainer != null)
            {
                dsRTICRCSetting = oMainBlock.m_GeneralInfo.m_CRCContainer.CRCList;
            }

            return dsRTICRCSetting;
        }
        #endregion CAN Variation Infromation

        #region Add/Update/Delete Messages and Signals
        /// <summary>
        /// Adds a Message to the database file i.e. Message Not present in SDF file, But included in RTI file
        /// </summary>
        /// <param name="dsMessages"></param>
        /// <param name="sDBCName"></param>
        /// <returns></returns>
        public bool AddMessage(DSMessage[] dsMessages, string sDBCName)
        {
            bool bRetVal = false;
            // True whenever the named database exists, even if every message is null.
            if (m_DocumentRoot != null && m_DocumentRoot.DatabaseList.CANContainer[sDBCName] != null)
            {
                foreach(var oMsg in dsMessages)
                {
                    if (null != oMsg)
                    {
                        // An existing message with the same name and id is passed, together with
                        // the new one, to InsertMessage; otherwise the new message is appended. A
                        // null array throws.
                        DSMessage oExistingMsg = m_DocumentRoot.DatabaseList.CANContainer[sDBCName].MessageList[oMsg.m_sMsgName, oMsg.m_sMsgID];
                        if (oExistingMsg != null)
                        {
                            m_DocumentRoot.DatabaseList.CANContainer[sDBCName].MessageList.InsertMessage(oExistingMsg, oMsg);
                        }
                        else
                        {
                            m_DocumentRoot.DatabaseList.CANContainer[sDBCName].MessageList.AddMessage(oMsg);
                        }
                    }
                }
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// Adds a Message to the CANMM Block i.e. Message does not exist in the RTI Document. 
        /// For example: During Variation switching its possiblity occur
        /// </summary>
        /// <param name="dsRTIMessages"></param>
        /// <param name="sControllerName"></param>
        /// <param name="sDBDCName"></param>
        public void AddRTIMessage(DSRTIMessage[] dsRTIMessages, string sControllerName, string sDBDCName)
        {
            if (m_DocumentRoot.RTIList.m_RTICANMMContainer != null)
            {
                foreach (DSRTIMessage oMsg in dsRTIMessages)
                {
                    if (null != oMsg)
                    {
                        // Null entries are skipped; the block is looked up again through the
                        // indexers for each message.
                        m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages.InsertMessage(oMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the Message Settings to the tool. Mainly used as part of Variation switching
        /// </summary>
        /// <param name="dsNewRTIMessages"></param>
        /// <param name="sControllerName"></param>
        /// <param name="sDBDCName"></param>
        public bool UpdateRTIMessage(DSRTIMessage dsNewRTIMessages, string sControllerName, string sDBDCName)
        {
            bool bRetVal = false;
            try
            {
                if (dsNewRTIMessages != null)
                {
                    // Looks the message up by name in the block selected by controller and DBC
                    // name.
                    if (m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages[dsNewRTIMessages.m_sName] != null)
                    {
                        // Replacement happens only when m_sIsReadOnly is set and parses as false,
                        // in any case. Null or 'True' leave the message untouched and return
                        // false; other text throws FormatException, which is swallowed below and
                        // also returns false.
                        if (m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages[dsNewRTIMessages.m_sName].m_sIsReadOnly != null
                            && !Convert.ToBoolean(m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages[dsNewRTIMessages.m_sName].m_sIsReadOnly))
                        {
                            DSRTIMessage tempmsg = m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages[dsNewRTIMessages.m_sName];
                            int index = -1;
                            // The delete reports the old position and the new message is inserted
                            // at that same index, so message order is kept: a message at index 2
                            // is replaced at index 2.
                            m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages.DeleteRTIMessage(tempmsg, out index);
                            if (index > -1)
                            {
                                m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages.InsertMessage(dsNewRTIMessages, index);
                                bRetVal = true;
                            }
                        }
                    }
                    else
                    {
                        // A name that is not found is appended at the end.
                        m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_Settings.m_Messages.AddMessage(dsNewRTIMessages);
                        bRetVal = true;
                    }
                }
            }
            catch (Exception)
            { }

            return  bRetVal;
        }

        /// <summary>
        /// Sets whether to store the Message UDDB details during close / save / save as as part of fix connect Message Configurator
        /// </summary>
        /// <param name="a_sControllerName">Controller Name</param>
        /// <param name="a_sDBName">DBC Name (Database File)</param>
        /// <param name="a_sIsFixConnection">yes/no</param>
        public void SetUDDBFixConnection(string a_sControllerName, string a_sDBName, string a_sIsFixConnection)
        {
            // Only user-defined blocks, whose m_sUDBB text parses as true, take the flag; null or
            // 'False' leave it as it is.
            if (m_DocumentRoot.RTIList.m_RTICANMMContainer != null
                && m_DocumentRoot.RTIList.m_RTICANMMContainer[a_sControllerName][a_sDBName].m_sUDBB != null
                && Convert.ToBoolean(m_DocumentRoot.RTIList.m_RTICANMMContainer[a_sControllerName][a_sDBName].m_sUDBB))
            {
                m_DocumentRoot.RTIList.m_RTICANMMContainer[a_sControllerName][a_sDBName].m_IsDBCFixConnection = a_sIsFixConnection;
            }
        }

        /// <summary>
        /// Method to update the CAN_MM Block's CRC Setings
        /// </summary>
        /// <param name="dsRTICRCSetting"></param>
        /// <param name="sControllerName"></param>
        /// <param name="sDBDCName"></param>
        public void UpdateCANMMBlockCRCSettings(DSRTICRCSettings[] dsRTICRCSetting, string sControllerName, string sDBDCName)
        {
            if (dsRTICRCSetting != null)
            {
                foreach(DSRTICRCSettings oCRCSetting in dsRTICRCSetting)
                {
                    if (oCRCSetting != null)
                    {
                        // Appends each non-null CRC setting; nothing is cleared first here.
                        m_DocumentRoot.RTIList.m_RTICANMMContainer[sControllerName][sDBDCName].m_GeneralInfo.m_CRCContainer.AddCRCElement(oCRCSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the whole message details for which Message config param = TX in CANMM2 block and no message configured in RTI doc  for the particular controller
        /// </summary>
        /// <param name="sControllerName"></param>
        /// <param name="sDBCName"></param>
        /// <param name="dsRTICANMMBlock"></param>
        /// <returns></returns>
        public DSDatabase GetNonConfiguredMessagesDatabase(string sControllerName, string sDBCName, out DSRTICANMMMainBlock dsRTICANMMBlock)
        {
            dsRTICANMMBlock = null;
            DSDatabase oDatabase = null;
            try
            {
                // The block output is null when no block is linked to the DBC name; exceptions
                // reach the caller.
                dsRTICANMMBlock = GetRTICANMMMainBlock(sControllerName, sDBCName);
                oDatabase = m_DocumentRoot.DatabaseList.CANContainer[sDBCName];
            }
            catch (Exception oEx)
            {
                throw oEx;
            }
            return oDatabase;
        }

        /// <summary>
        /// Set the saved status
        /// </summary>
        /// <param name="sDBId"></param>
        /// <param name="sDBCName"></param>
        /// <param name="sCOnfigurationSatus"></param>
        /// <param name="sMessageName"></param>
        public void SetConfiguredStatus(string sDBId, string sDBCName, string sCOnfigurationSatus, string sMessageName)
        {
            if (m_DocumentRoot != null && m_DocumentRoot.DatabaseList.CANContainer != null)
            {
                foreach (DSDatabase oDsDataBase in m_DocumentRoot.DatabaseList.CANContainer.DatabaseList)
                {
                    // Every database with a matching id and case-insensitive name is updated, not
                    // only the first. sDBId is parsed for each database, and non-numeric text
                    // throws FormatException.
                    if (oDsDataBase.m_iDBID == Convert.ToInt32(sDBId) && oDsDataBase.m_sDBName.ToUpper() == sDBCName.ToUpper() && oDsDataBase.MessageList[sMessageName] != null)
                    {
                         oDsDataBase.MessageList[sMessageName].m_sConfigured = sCOnfigurationSatus;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes DataBase Info
        /// </summary>
        public bool DeleteDatabase(string DBName, int DBId)
        {
            bool bRetVal = false;
            if (m_DocumentRoot != null && m_DocumentRoot.DatabaseList != null && m_DocumentRoot.DatabaseList.CANContainer != null)
            {
                // True whenever the container exists, whether or not RemoveDatabase found a match.
                m_DocumentRoot.DatabaseList.CANContainer.RemoveDatabase(DBName,DBId);
                bRetVal = true;
            }
            return bRetVal;
        }
        #endregion Add/Update/Delete Messages and Signals

        #region "CAN MM Fixed Connect Receive ECU Processing"

        /// <summary>
        /// No null checks; requires a loaded RTI container.
        /// </summary>
        public DSCANMMGatewayBlockSettings[] GetCANMMGateWayBlocks()
        {
            return m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMGatewayBlockList;
        }

        public DsECUList[] GetAllECULists(string a_sGateWayBlockName)
        {
            // The first gateway with an exactly equal name wins; null when none matches.
            foreach (DSCANMMGatewayBlockSettings gatewayBlock in m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMGatewayBlockList)
            {
                if (gatewayBlock.m_sName == a_sGateWayBlockName)
                {
                    return gatewayBlock.ECUList;
                }
            }
            return null;
        }

        public DsECUList GetECUListForFilter(string a_sGateWayBlockName, string a_sDirection)
        {
            DsECUList[] elements = GetAllECULists(a_sGateWayBlockName);

            if (elements == null )
                return null;
            foreach (DsECUList ecuList in elements)
            {
                // Direction text compares exactly; null when there is no ECU list for that
                // direction.
                if (ecuList.m_sdirection == a_sDirection)
                    return ecuList;
            }
            return null;
        }

        public string GateWayTRCPrefixGlobal(string a_sGateWayBlocakName)
        {
            // Null when no gateway of that name exists; otherwise its global TRC prefix.
            DSCANMMGatewayBlockSettings gatewayBlock = m_DocumentRoot.RTIList.m_RTICANMMContainer.GetGateWayBlockSettings(a_sGateWayBlocakName);
            if (gatewayBlock == null)
            {
                return null;
            }
            return gatewayBlock.m_GatewayTRCInfo.m_sTRCPrefixGlobal;
        }

        public DSCANMMGatewayBlockSettings GetCANMMGateWayBlock(string sName, string sVersion)
        {
            DSCANMMGatewayBlockSettings[] arrGateWayBlocksettings = m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMGatewayBlockList;
            DSCANMMGatewayBlockSettings reqGateWayBlock = null;
            
            if (arrGateWayBlocksettings != null)
            {
                foreach (DSCANMMGatewayBlockSettings oGateWayBlockSettings in arrGateWayBlocksettings)
                {
                    // Name and version compare ignoring case; a null gateway list gives null.
                    if (oGateWayBlockSettings.m_sName.ToUpper() == sName.ToUpper() && oGateWayBlockSettings.m_sVersion.ToUpper() == sVersion.ToUpper())
                    {
                        reqGateWayBlock = oGateWayBlockSettings;
                        break;
                    }
                }
            }
            return reqGateWayBlock;
        }

        public bool IsGatewayBlockPresent()
        {
            // Requires a non-null RTI container and gateway list once a document is loaded.
            if (m_DocumentRoot != null && m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMMGatewayBlockList.Length > 0)
            {
                return true;
            }

            return false;
        }


        #endregion

        #region Dynamic Trace Related Functions
            /// <summary>
            /// Populates the Dynamic Traces Path for CAN MM 
            /// </summary>
            /// 
            /// <param name="a_sController">Controller Name</param>
            /// <param name="a_sDBCFile">DBC Name (Database File)</param>
            /// <param name="a_sMainBlockName">RTI CANMM Main Block</param>
            /// <param name="sDynamicTRCTXPreFix">TX trace path</param>
            /// <param name="sDynamicTRCRXPreFix">RX trace path</param>
            /// <returns></returns>
            public void PopulateDynamicFQTraceNames(String a_sController, String a_sDBCFile, String a_sMainBlockName, string sDynamicTRCTXPreFix, String sDynamicTRCRXPreFix)
            {
                // Same flow as PopulateFQTraceNames, except that messages get names from the
                // caller's dynamic TX and RX prefixes. There is no try here, so any null along the
                // way throws to the caller.
                DSRTITRCInfoSettings TRCSettings = GetTRCSettings(a_sController, a_sDBCFile, a_sMainBlockName);

                // A null TX prefix makes Trim below throw before anything is updated.
                string sPath = string.Empty;

                //spliting the TX trace path to get the correct path as dynamic prefix
                if (sDynamicTRCTXPreFix.Trim() != string.Empty)
                {
                    String[] arstrItemPath = sDynamicTRCTXPreFix.Split('/');
                    // This reads the fifth "/"-separated part of the dynamic TX prefix, when there
                    // is one. sPath is not used afterwards.
                    if (arstrItemPath.Length > 4)
                    {
                        sPath = arstrItemPath[4].Trim();
                    }
                }

                if (TRCSettings == null)
                {
                    return;
                }

                DSRTICANMMMainBlock MainBlock = GetMainBlock(a_sController, a_sDBCFile, a_sMainBlockName);

                if (MainBlock == null)
                {
                    return;
                }
                int iCount;
                //Updates the Global Variables
                for (iCount = 0; iCount < MainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList.Length; iCount++)
                {
                    string sTRCVar = MainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList[iCount].m_sTRCVarName;
                    string sFQTraceName = TRCSettings.m_sTRCGlobalPrefix + "/" + sTRCVar;
                    MainBlock.m_Settings.m_GlobalSettings.m_GenericContainer.GlobalVariableList[iCount].m_sFQVariableName = sFQTraceName;
                }

                //Updates ECU - Node Variables
                for (int iECUindx = 0; iECUindx < MainBlock.m_Settings.m_ECUSettings.ECUList.Length; iECUindx++)
                {
                    for (int iECUVarindx = 0; iECUVarindx < MainBlock.m_Settings.m_ECUSettings.ECUList[iECUindx].m_GenericContainer.ECUVarList.Length; iECUVarindx++)
                    {
                        string sTRCVar = MainBlock.m_Settings.m_ECUSettings.ECUList[iECUindx].m_GenericContainer.ECUVarList[iECUVarindx].m_sTRCVarName;
                        string sFQTraceName = TRCSettings.m_sTRCGlobalPrefix + "/" + sTRCVar;
                        MainBlock.m_Settings.m_ECUSettings.ECUList[iECUindx].m_GenericContainer.ECUVarList[iECUVarindx].m_sFQVariableName = sFQTraceName;
                    }
                }

                //Updates Messages (TX/RX/TXRX) Variables
                for (iCount = 0; iCount < MainBlock.m_Settings.m_Messages.m_arrMsg.Length; iCount++)
                {
                    // TX and both directions build TX and RX names, RX builds RX names, and any
                    // other value builds none.
                    switch (MainBlock.m_Settings.m_Messages.m_arrMsg[iCount].m_iDirection)
                    {
                        case (short)EMESSAGEDIRECTION.ETX:
                        case (short)EMESSAGEDIRECTION.EBoth:
                            DSRTITXGenericSettingsContainer TXVariables = MainBlock.m_Settings.m_Messages.m_arrMsg[iCount].m_TXSettings.m_GenericContainer;
                            DSRTIRXGenericSettingsContainer RXVariables = MainBlock.m_Settings.m_Messages.m_arrMsg[iCount].m_RXSettings.m_GenericContainer;
                            PrepareDynamicTXFQTraceNames(TRCSettings, ref MainBlock, iCount, ref TXVariables, sDynamicTRCTXPreFix);
                            PrepareDynamicRXFQTraceNames(TRCSettings, ref MainBlock, iCount, ref RXVariables, sDynamicTRCRXPreFix);
                            break;
                        case (short)EMESSAGEDIRECTION.ERX:
                            DSRTIRXGenericSettingsContainer RXVar = MainBlock.m_Settings.m_Messages.m_arrMsg[iCount].m_RXSettings.m_GenericContainer;
                            PrepareDynamicRXFQTraceNames(TRCSettings, ref MainBlock, iCount, ref RXVar, sDynamicTRCRXPreFix);
                            break;
                        default:
                            break;
                    }
                }

                //Update the settings in the tool config
                SetMainBlock(a_sController, MainBlock);
            }

            /// <summary>
            /// Prepares Traces Signal Path for RX Messages
            /// </summary>
            /// <param name="sTRCRXPreFix"></param>
            /// <param name="MainBlock"></param>
            /// <param name="iMsgIndex"></param>
            private void PrepareDynamicRXSignalTraceNames(string sTRCRXPreFix, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, String sDynamicTRCRXPreFix)
            {
                DSRTIMessage oMessage = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex];
                for (int i = 0; i < oMessage.m_Signals.SignalList.Length; i++)
                {
                    for (int j = 0; j < oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalRXSettings.m_Container.GlobalVariableList.Length; j++)
                    {
                        // Signals take the dynamic RX prefix followed directly by m_sVal, with no
                        // separator added.
                        oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalRXSettings.m_Container.GlobalVariableList[j].s_FQTracePath = sDynamicTRCRXPreFix + oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalRXSettings.m_Container.GlobalVariableList[j].m_sVal;
                    }
                }
                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex] = oMessage;
            }

            /// <summary>
            /// Prepares Trace Path Names for RX Messages
            /// </summary>
            /// <param name="TRCSettings"></param>
            /// <param name="MainBlock"></param>
            /// <param name="iMsgIndex"></param>
            /// <param name="oRXVariables"></param>
            private void PrepareDynamicRXFQTraceNames(DSRTITRCInfoSettings TRCSettings, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, ref DSRTIRXGenericSettingsContainer oRXVariables, String sDynamicTRCRXPreFix)
            {
                String TRCRXPrefix = null;
                if (MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sIsCaptureMsg == "ON")
                {
                    TRCRXPrefix = TRCSettings.m_trcMsgPrefixSettings.m_sTRCCaptMsgPrefix;
                }
                else
                {
                    TRCRXPrefix = TRCSettings.m_trcMsgPrefixSettings.m_sTRCRXMsgPrefix;
                }
                // RX variables and the raw byte map use the configured RX or capture prefix with
                // only %MsgName% replaced, so a %ReceiveECU% token stays in them; signals use the
                // dynamic prefix instead.
                TRCRXPrefix = ReplaceToken(TRCRXPrefix, "%MsgName%", MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sName);

                //FQ name
                for (int i = 0; i < oRXVariables.GlobalVariableList.Length; i++)
                {
                    string sFQTraceName = TRCRXPrefix + oRXVariables.GlobalVariableList[i].m_sTRCVarName;
                    oRXVariables.GlobalVariableList[i].m_sFQVariableName = sFQTraceName;
                }

                PrepareDynamicRXRawBytemapTraceNames(ref MainBlock, iMsgIndex, TRCRXPrefix);
                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_RXSettings.m_GenericContainer = oRXVariables;
                PrepareDynamicRXSignalTraceNames(TRCRXPrefix, ref MainBlock, iMsgIndex, sDynamicTRCRXPreFix);
            }

            /// <summary>
            /// Prepares Trace Path Names for Raw Messages
            /// </summary>
            /// <param name="MainBlock"></param>
            /// <param name="iMsgIndex"></param>
            /// <param name="sTRCRXPreFix"></param>
            private void PrepareDynamicRXRawBytemapTraceNames(ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, String sTRCRXPreFix)
            {
                DSRTIMessageRXSettings oRXSetting = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_RXSettings;
                if (oRXSetting != null)
                {
                    DSRTIRawDataSettings oRawdataSettings = oRXSetting.m_RawDataSettings;
                    if (oRawdataSettings != null)
                    {
                        DSRTIRawDataTRCSettings oRawDataTRCSetings = oRawdataSettings.m_RawDataTRCSettings;
                        for (int iCntr = 0; iCntr < oRawDataTRCSetings.ByteMap.Length; iCntr++)
                        {
                            string sFQTraceName = sTRCRXPreFix + oRawDataTRCSetings.ByteMap[iCntr].m_sTRCVarName;
                            oRawDataTRCSetings.ByteMap[iCntr].m_sFQVariableName = sFQTraceName;
                        }
                        MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_RXSettings.m_RawDataSettings.m_RawDataTRCSettings = oRawDataTRCSetings;
                    }
                }
            }

            /// <summary>
            /// Prepares Traces Signal Path for TX Messages
            /// </summary>
            /// <param name="sTRCTXPreFix"></param>
            /// <param name="MainBlock"></param>
            /// <param name="iMsgIndex"></param>
            private void PrepareDynamicTXSignalTraceNames(string sTRCTXPreFix, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, String sDynamicTRCTXPreFix)
            {
                DSRTIMessage oMessage = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex];

                for (int i = 0; i < oMessage.m_Signals.SignalList.Length; i++)
                {
                    for (int j = 0; j < oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalTXSettings.m_GenericContainer.GlobalVariableList.Length; j++)
                    {
                        // Signals get the rewritten dynamic prefix, a '/', then m_sVal, for
                        // example 'Root/Sub/TX/TP1/' followed by the value.
                        oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalTXSettings.m_GenericContainer.GlobalVariableList[j].s_FQTracePath = sDynamicTRCTXPreFix + "/" + oMessage.m_Signals.SignalList[i].m_TRCContainer.m_SignalTXSettings.m_GenericContainer.GlobalVariableList[j].m_sVal;
                    }
                }
                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex] = oMessage;
            }

            /// <summary>
            /// Prepares Trace Path Names for TX Messages
            /// </summary>
            /// <param name="TRCSettings"></param>
            /// <param name="MainBlock"></param>
            /// <param name="iMsgIndex">Index of the message</param>
            /// <param name="oTXVariables"></param>
            private void PrepareDynamicTXFQTraceNames(DSRTITRCInfoSettings TRCSettings, ref DSRTICANMMMainBlock MainBlock, int iMsgIndex, ref DSRTITXGenericSettingsContainer oTXVariables, String sDynamicTRCTXPreFix)
            {
                String TRCTXPrefix = TRCSettings.m_trcMsgPrefixSettings.m_sTRCTXMsgPrefix;
                TRCTXPrefix = ReplaceToken(TRCTXPrefix, "%MsgName%", MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_sName);
                // Quote characters become spaces, so the string length stays the same.
                sDynamicTRCTXPreFix = sDynamicTRCTXPreFix.Replace('"', ' ');
                // The touchpoint is the text after the last '/', or the whole string when there is
                // none. An empty touchpoint, from a trailing '/', makes the Replace below throw
                // ArgumentException.
                String sTouchpointName = sDynamicTRCTXPreFix.Substring(sDynamicTRCTXPreFix.LastIndexOf('/') + 1);
                // Every occurrence of the touchpoint text gets 'TX/' in front, not only the last:
                // 'Root/Sub/TP1' becomes 'Root/Sub/TX/TP1', but 'A/B/B' becomes 'A/TX/B/TX/B'.
                sDynamicTRCTXPreFix = sDynamicTRCTXPreFix.Replace(sTouchpointName, "TX/" + sTouchpointName);
                for (int i = 0; i < oTXVariables.GlobalVariableList.Length; i++)
                {
                    // Example: prefix 'Root/Sub/TX/TP1', touchpoint 'TP1' and variable 'Enable'
                    // give 'Root/Sub/TX/TP1/TP1Enable'.
                    string sFQTraceName = sDynamicTRCTXPreFix + "/" + sTouchpointName + oTXVariables.GlobalVariableList[i].m_sTRCVarName;
                    oTXVariables.GlobalVariableList[i].m_sFQVariableName = sFQTraceName;
                }
                // The raw byte map and switch use the configured TX prefix with %MsgName%
                // replaced, not the dynamic one; signals then use the rewritten dynamic prefix.
                PrepareDynamicTXRawBytemapTraceNames(MainBlock, iMsgIndex, TRCTXPrefix);
                //Updates the complete trace path names
                MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_TXSettings.m_GenericContainer = oTXVariables;
                PrepareDynamicTXSignalTraceNames(TRCTXPrefix, ref MainBlock, iMsgIndex, sDynamicTRCTXPreFix);
            }

            /// <summary>
            /// Prepares Trace Path Names for Raw Messages
            /// </summary>
            /// <param name="MainBlock"></param>
            /// <param name="iMsgIndex"></param>
            /// <param name="sTRCTXPreFix"></param>
            private void PrepareDynamicTXRawBytemapTraceNames(DSRTICANMMMainBlock MainBlock, int iMsgIndex, String sTRCTXPreFix)
            {

                DSRTIMessageTXSettings oTXSetting = MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_TXSettings;

                if (oTXSetting != null)
                {
                    DSRTIEditRawDataSettings oEditRawDataSettings = oTXSetting.m_EditRawDataSettings;

                    if (oEditRawDataSettings != null)
                    {
                        DSRTIRawDataTRCSettings oRawDataTRCSetings = oEditRawDataSettings.m_RawDataSettings;
                        String sFQTraceName; 

                        sFQTraceName = sTRCTXPreFix + oEditRawDataSettings.m_Switch.m_sTRCVarName;
                        oEditRawDataSettings.m_Switch.m_sFQVariableName = sFQTraceName;

                        for (int iCntr = 0; iCntr < oRawDataTRCSetings.ByteMap.Length; iCntr++)
                        {
                            sFQTraceName = sTRCTXPreFix + oRawDataTRCSetings.ByteMap[iCntr].m_sTRCVarName;
                            oRawDataTRCSetings.ByteMap[iCntr].m_sFQVariableName = sFQTraceName;
                        }
                        MainBlock.m_Settings.m_Messages.m_arrMsg[iMsgIndex].m_TXSettings.m_EditRawDataSettings.m_RawDataSettings = oRawDataTRCSetings;
                    }
                }
            }
        #endregion


        #region CAN Monitoring time

        /// <summary>
        /// Sets the current CAN Monitoring data
        /// </summary>
        /// <param name="a_strControllerName">Controller Name</param>
        /// <param name="a_canMonitoring">CAN Monitoring data</param>
        public void SetCANMonitorData(String a_strControllerName, CANMonitoring a_canMonitoring)
        {
            DSRTICANMMControllerSettings controller = GetController(a_strControllerName);
            if(controller != null)
            {
                // Copies only the host service and monitor data into the controller's existing
                // monitoring object, which must not be null; other fields of a_canMonitoring are
                // ignored.
                controller.m_oCanMonitoring.m_sHostService = a_canMonitoring.m_sHostService;
                controller.m_oCanMonitoring.m_oCanMonnitorGeneric.MonitorVarData = a_canMonitoring.m_oCanMonnitorGeneric.MonitorVarData;
            }
        }

        /// <summary>
        /// Gets the current CAN Monitoring data
        /// </summary>
        /// <param name="a_strControllerName">Controller Name</param>
        /// <returns></returns>
        public CANMonitoring GetCANMonitoringData(String a_strControllerName)
        {
            DSRTICANMMControllerSettings controller = GetController(a_strControllerName);

            CANMonitoring oCANMonitoring = null;

            if (controller != null)
            {
                // Null when the controller is not found.
                oCANMonitoring = controller.m_oCanMonitoring;
            }

            return oCANMonitoring;
        }

        /// <summary>
        /// Gets the current CAN Monitoring data
        /// </summary>
        /// <returns></returns>
        public CANMonitoring[] GetCANMonitoringData()
        {
            // No null checks; requires a loaded RTI container.
            return m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMonitoringList;           
        }

        /// <summary>
        /// Sets the current CAN Monitoring data
        /// </summary>
        /// <param name="a_arrCANMonitoring"></param>
        public void SetCANMonitorData(CANMonitoring[] a_arrCANMonitoring)
        {
            if (null != m_DocumentRoot)
            {
                // Replaces the whole list; a null RTI list or container still throws.
                m_DocumentRoot.RTIList.m_RTICANMMContainer.CANMonitoringList = a_arrCANMonitoring;
            }
        }

        /// <summary>
        /// Gets the CAN Monitoring details
        /// </summary>
        /// <returns></returns>
        public CANMonitoring[] GetCANMonitoring()
        {
            DSRTICANMMControllerSettings[] arrControllers = GetControllers();
            List<CANMonitoring> lstCANMonitoring = new List<CANMonitoring>();

            // GetControllers returns null when no document is loaded, which makes this foreach
            // throw NullReferenceException. Controllers without monitoring data are skipped.
            foreach (DSRTICANMMControllerSettings controller in arrControllers)
            {
                if (controller.m_oCanMonitoring != null)
                {
                    lstCANMonitoring.Add(controller.m_oCanMonitoring);
                }
            }

            CANMonitoring[] arrCanMonitor = new CANMonitoring[lstCANMonitoring.Count];
            lstCANMonitoring.CopyTo(arrCanMonitor);
            return arrCanMonitor;
        }
        #endregion

        #region Unfiltered Window Status

        /// <summary>
        /// Updates the Unfiltered CAN Monitor Window status
        /// </summary>
        /// <param name="a_sControllerName">Controller Name</param>
        /// <param name="windowStaus">True/False</param>
        public void UpdateUnFilteredCANMonitorWindowStatus(String a_sControllerName, bool windowStaus)
        {
            // Stored as bool.ToString(), that is 'True' or 'False'.
            m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSUnfilteredBMWStatusContainer[a_sControllerName] = windowStaus.ToString();
        }

        /// <summary>
        /// Gets the Unfiltered CAN Monitor Window status
        /// </summary>
        /// <param name="a_sControllerName">Controller Name</param>
        /// <returns>True/False</returns>
        public bool GetUnFilteredCANMonitorWindowStatus(String a_sControllerName)
        {
            string sWindowStatus = m_DocumentRoot.BusManagerSettings.UserActions.m_BusMonitorFilter.m_DSUnfilteredBMWStatusContainer[a_sControllerName];
            // Convert.ToBoolean reads null, meaning no stored entry, as false and accepts 'true'
            // or 'false' in any case; other text throws FormatException.
            return Convert.ToBoolean(sWindowStatus);
        }

        #endregion Unfiltered Window Status

        #region Layout Names

        public bool SetLayoutNameConfig(string a_strTXName, string a_strRXName)
        {
            lock (m_DocWriteLock)
            {
                // Created on first use; the method always returns true.
                if (m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig == null)
                {
                    m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig = new DSLayoutNameConfig();
                }
                m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig.m_sTXName = a_strTXName;
                m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig.m_sRXName = a_strRXName;

            }


            return true;
        }

        public bool GetLayoutNameConfig(out string a_strTXName, out string a_strRXName)
        {
            a_strTXName = a_strRXName = null;
            bool bRetVal = false;
            // Both outputs stay null and false is returned when no layout names were stored.
            if (m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig == null)
            {
                return bRetVal;
            }
            a_strTXName = m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig.m_sTXName;
            a_strRXName = m_DocumentRoot.BusManagerSettings.UserActions.m_LayoutNamesConfig.m_sRXName;
            bRetVal = true;

            return bRetVal;
        }

        #endregion Layout Names

        #region CAN Replay

        /// <summary>
        /// Method to set the CAN Replay settings.
        /// The Current CAN Replay setting will be removed, while sets the new values
        /// </summary>
        /// <param name="arrCANReplaySettings"></param>
        public void SetCANReplaySettings(DSCANReplaySettings[] arrCANReplaySettings)
        {
            // Clears before the lock is taken; a null array leaves the replay settings empty.
            RemoveCANReplaySettings();
            lock (m_DocWriteLock)
            {
                if (arrCANReplaySettings != null)
                {
                    foreach (DSCANReplaySettings oSetting in arrCANReplaySettings)
                    {
                        m_DocumentRoot.BusManagerSettings.UserActions.m_ReplaySettings.m_listCANReplaySettings.Add(oSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Returns all the CANReplay Settings
        /// </summary>
        /// <param name="CANReplaySettings"></param>
        public void GetCANReplaySettings(ref List<DSCANReplaySettings> CANReplaySettings)
        {
            // Sets the caller's variable to the document's replay list.
            CANReplaySettings = m_DocumentRoot.BusManagerSettings.UserActions.m_ReplaySettings.m_listCANReplaySettings;
        }

        /// <summary>
        /// Returns the controller based CAN Replay Settings
        /// </summary>
        /// <param name="a_sControllerName"></param>
        /// <returns></returns>
        public DSCANReplaySettings[] GetCANReplaySettings(string a_sControllerName)
        {
            // Delegates to the replay settings' indexer keyed by controller name.
            return m_DocumentRoot.BusManagerSettings.UserActions.m_ReplaySettings[a_sControllerName];
        }

        /// <summary>
        /// Method to remove the CANReplay Settings
        /// </summary>
        private void RemoveCANReplaySettings()
        {
            // Clears the list in place without taking the lock.
            if (m_DocumentRoot.BusManagerSettings.UserActions.m_ReplaySettings.m_listCANReplaySettings != null
                && m_DocumentRoot.BusManagerSettings.UserActions.m_ReplaySettings.m_listCANReplaySettings.Count > 0)
            {
                m_DocumentRoot.BusManagerSettings.UserActions.m_ReplaySettings.m_listCANReplaySettings.Clear();
            }

        }
        #endregion

        #region GUID

        /// <summary>
        /// Checks whether the given GUID complies with the document
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>True/False</returns>
        public bool CheckGUIDComplience(string guid)
        {
            // Delegates to the document root; throws when no document is loaded.
            return m_DocumentRoot.IsGUIDComplient(guid);
        }

        /// <summary>
        /// Sets the GUID of the document
        /// </summary>
        /// <param name="sguid">GUID</param>
        public void SetGUID(string sguid)
        {
            // Delegates to the document root; throws when no document is loaded.
            m_DocumentRoot.SetGUID(sguid);
        }

        #endregion GUID
    }
}
