/*
 * Builds a CAN bus-manager document from RTI documents and an SDF file, then prints what it holds.
 * It lists each controller, its main blocks and their messages with the TX and RX global
 * variables. It then saves the document and loads the saved file into a second manager to show
 * that it reads back. The arguments are positional: the SDF path, then the output path, then every
 * remaining argument is an RTI document. Exit code 0 means success, 1 means a failed create or
 * reload, and 2 means too few arguments.
 */
using System;
using torneTec.CANMMGUI.DSDocumentManager;
using torneTec.CANMMGUI.DSElements;

namespace torneTec.CANMMGUI.Example
{
    /// <summary>
    /// Loads RTI documents, lists their controllers and messages, saves the configuration and loads it back.
    /// </summary>
    public static class Program
    {
        #region Entry Point
        public static int Main(string[] a_sArgs)
        {
            // At least one RTI document must follow the SDF and output paths, so three arguments
            // is the minimum.
            if (a_sArgs.Length < 3)
            {
                Console.WriteLine("Usage: <SDF file> <output document> <RTI document>...");
                return 2;
            }

            // Every argument from index 2 on is an RTI document; for example, five arguments give
            // a three-element array copied from a_sArgs[2] to a_sArgs[4].
            string[] arrRTIDocuments = new string[a_sArgs.Length - 2];
            Array.Copy(a_sArgs, 2, arrRTIDocuments, 0, arrRTIDocuments.Length);

            DSCANMMDocumentManager oManager = new DSCANMMDocumentManager();
            if (!oManager.CreateDocument(DSCANMMDocumentManager.EDOCUMENTTYPE.ERTIDOCUMENT, arrRTIDocuments, a_sArgs[0]))
            {
                return ReportError(oManager);
            }

            foreach (DSRTICANMMControllerSettings oController in oManager.GetControllers())
            {
                Console.WriteLine("Controller " + oController.m_sName);
                foreach (DSRTICANMMMainBlock oMainBlock in oController.RTICANMMMainBlock)
                {
                    Console.WriteLine("  Main block " + oMainBlock.m_sName + " (" + oMainBlock.m_DBLink.m_sDBCName + ")");
                    // Blocks flagged as having no messages are skipped before
                    // m_Settings.m_Messages is read.
                    if (!oMainBlock.m_bHasMessages)
                    {
                        continue;
                    }
                    foreach (DSRTIMessage oMessage in oMainBlock.m_Settings.m_Messages.m_arrMsg)
                    {
                        Console.WriteLine("    Message " + oMessage.m_sName + " (" + oMessage.m_sID + ")");
                        // A message can lack TX or RX settings; null is then passed, and
                        // PrintVariables prints nothing for that direction.
                        PrintVariables("TX", oMessage.m_TXSettings == null ? null : oMessage.m_TXSettings.m_GenericContainer.GlobalVariableList);
                        PrintVariables("RX", oMessage.m_RXSettings == null ? null : oMessage.m_RXSettings.m_GenericContainer.GlobalVariableList);
                    }
                }
            }

            // The name is read back after saving because the stored name can differ from the
            // argument; the tests show ".xml" appended to a name without it.
            oManager.SaveDocument(a_sArgs[1]);
            Console.WriteLine("Saved " + oManager.CANMMDocumentName);

            DSCANMMDocumentManager oReloaded = new DSCANMMDocumentManager();
            // A separate manager is used so that the reload reflects only what was written to
            // disk, not the state of oManager.
            if (!oReloaded.LoadCANMMDocument(new string[] { oManager.CANMMDocumentName }))
            {
                return ReportError(oReloaded);
            }
            Console.WriteLine("Reloaded " + oReloaded.GetControllers().Length + " controller(s)");
            return 0;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Prints one indented line per variable, with its short name and its fully qualified trace
        /// name.
        /// </summary>
        private static void PrintVariables(string a_sDirection, DSRTIGenericVariableTemplate[] a_arrVariables)
        {
            if (a_arrVariables == null)
            {
                return;
            }
            foreach (DSRTIGenericVariableTemplate oVariable in a_arrVariables)
            {
                Console.WriteLine("      " + a_sDirection + " " + oVariable.m_svariableName + ": " + oVariable.m_sFQVariableName);
            }
        }

        /// <summary>
        /// Prints both the outer and the inner error message and returns exit code 1 for Main to
        /// pass back.
        /// </summary>
        private static int ReportError(DSCANMMDocumentManager a_oManager)
        {
            Console.WriteLine("Load failed: " + a_oManager.LastErrorMessage);
            Console.WriteLine(a_oManager.LastInnerErrorMessage);
            return 1;
        }
        #endregion
    }
}
