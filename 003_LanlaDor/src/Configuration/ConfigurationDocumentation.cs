/*
 * Finds the PDF guides in one documentation folder and labels each one for display. The
 * constructor first fills a table that maps file-name fragments of known guides to their localized
 * labels, then scans the folder once. getFoundDocumentations hands back the resulting
 * label-to-filename dictionary, which later calls do not refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace LanlaDor.Configuration
{
    public class ConfigurationDocumentation
    {
        #region Constants
        private const string DOC_KNOWN_QUICK_START_CONNECTOR = "Quick_Start_Guide_Device_Manager_Connector_";
        private const string DOC_KNOWN_QUICK_START_DM = "Quick_Start_Guide_Device_Manager_v";

        private const string DOC_ALLOWED_EXTENTION =".pdf";
        #endregion

        /// <summary>
        /// Maps a fragment looked for inside a file path to the localized label shown for that
        /// guide.
        /// </summary>
        private Dictionary<string, string> dicKnownConfogurations = new Dictionary<string, string>();

        /// <summary>
        /// Maps a display label to the bare file name, without its folder.
        /// </summary>
        private Dictionary<string, string> dicFoundDocumentations = new Dictionary<string, string>();

        private string documentationFolder = string.Empty;

        public ConfigurationDocumentation(string targetDocumentationFolder)
        {
            this.documentationFolder = targetDocumentationFolder;
            this.initialize();
            this.searchDocumentations();
        }

        private void initialize()
        {
            // initialize dictionnary of known configuration
            this.dicKnownConfogurations.Clear();
            this.dicKnownConfogurations.Add(ConfigurationDocumentation.DOC_KNOWN_QUICK_START_CONNECTOR, LanlaDor.Properties.Resources.Docu_Quick_Start_Guide_Device_Manager_Connector);
            this.dicKnownConfogurations.Add(ConfigurationDocumentation.DOC_KNOWN_QUICK_START_DM, LanlaDor.Properties.Resources.Docu_Quick_Start_Guide_Device_Manager);
        }

        private void searchDocumentations()
        {
            // Counts only files that got no known label, so the first such PDF gets number 1 and
            // the second gets 2, whatever their position in the folder.
            int addtionnalFileNumber = 1;
            this.dicFoundDocumentations.Clear();

            // Lists the top folder only, not subfolders, and throws if the folder does not exist;
            // enumeration order decides which of two matching files gets the known label.
            foreach (string file in Directory.EnumerateFiles(this.documentationFolder))
            {
                // select only pdf files
                if (file.Contains(ConfigurationDocumentation.DOC_ALLOWED_EXTENTION))
                {
                    // Try to find known type first
                    bool bFound = false;

                    foreach (KeyValuePair<string, string> doc in this.dicKnownConfogurations)
                    {
                        // Fragments are tested against the whole path, not just the file name.
                        if (file.Contains(doc.Key) && !this.dicFoundDocumentations.ContainsKey(doc.Value))
                        {
                            string filename = Path.GetFileName(file);
                            bFound = true;

                            // The label is the dictionary key, so a second file matching the same
                            // known guide is listed with a numbered label instead.
                            this.dicFoundDocumentations.Add(doc.Value, filename);
                            break;
                        }
                    }

                    if (!bFound)
                    {
                        this.dicFoundDocumentations.Add(string.Format(Properties.Resources.Docu_Additionnal_Num, addtionnalFileNumber), Path.GetFileName(file));
                        addtionnalFileNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// Return liste of files detected
        /// with [0] = Document type set in view
        /// with [1] = Filename
        /// </summary>
        public Dictionary<string, string> getFoundDocumentations()
        {
            // Returns the live dictionary, so a caller that changes it changes what later calls
            // see.
            return this.dicFoundDocumentations;
        }
    }
}
