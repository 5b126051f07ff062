/*
 * Loads and maintains the production setup: a production ini file, plus lists of state machine XML
 * files found in a local production folder, a shared folder and the shared folder's validation
 * subfolder. initiFileSystem derives every folder path from the two roots it is given, then runs
 * the folder scans and the ini load. It (or the two-argument constructor) must therefore run
 * before any method that builds a path. The ini load fills the ordered state machine names, the
 * automation values, the hardware types and the hardware production settings. The add, clear and
 * save methods write back to that same ini file. saveLocalStateMachineFile and
 * shareStateMachineFile copy a state machine and its configuration files between the local and
 * shared folders, reading them through the ProductionController instance.
 */
using LanlaDor.Controller;
using LanlaDor.Error;
using LanlaDor.Model;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog;
using SyvoMex.Log;
using SyvoMex.Model.Users;
using SyvoMex.Tools.Files.Ini;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace LanlaDor.Configuration
{
#pragma warning disable
    public class ConfigurationProduction
    {
        //Folder
        public static readonly string STR_FILE_PRODUCTION_CONFIG = "production.ini";
        /// <summary>
        /// Lives in the same folder as the state machine XML files; getStateMachineFromFolder skips
        /// any path containing this name.
        /// </summary>
        public static readonly string STR_FILE_GROUP_DEFINITION = "GroupsDefinition.xml";

        /// <summary>
        /// Folder names end with '/' because paths are built by plain concatenation; the roots
        /// passed to initiFileSystem must end with a separator too, e.g. "S:/share/" gives
        /// "S:/share/StateMachines/Validation/".
        /// </summary>
        public static readonly string STR_FOLDER_STATE_MACHINES = "StateMachines/";
        public static readonly string STR_FOLDER_STATE_FILES = "Files/";
        public static readonly string STR_FOLDER_SATE_TO_VALIDATE = "Validation/";

        //FileKeySection
        //State machines
        public static readonly string SECTION_STATE_MACHINES = "state machines";
        /// <summary>
        /// Count key; entries are read as trustedStateMachines0 up to count minus one, so the count
        /// and the numbered keys must stay in step.
        /// </summary>
        public static readonly string KEY_TRUSTED_STATE_MACHINE = "numTrustedStateMachines";
        public static readonly string KEY_TRUSTED_STATE_MACHINE_N = "trustedStateMachines{0}";

        //Automation
        public static readonly string SECTION_AUTOMATION = "automation";
        public static readonly string KEY_STATE_MACHINE_AUTOMATION_TESTING = "automaticSelfTesting";

        //Hardware
        public static readonly string SECTION_HARDWARE = "hardware";
        /// <summary>
        /// Count of hardware types; per-type keys are built from this prefix, e.g.
        /// hardwareType0.Name, hardwareType0.Number, hardwareType0.Version2 and
        /// hardwareType0.ProductName2.
        /// </summary>
        public static readonly string KEY_HARDWARE_NUMBER = "hardwareType";
        public static readonly string KEY_HARDWARE_TYPE_NAME = "Name";
        public static readonly string KEY_HARDWARE_TYPE_VERSION = "Version";
        public static readonly string KEY_HARDWARE_TYPE_PRODUCT_NAME = "ProductName";
        public static readonly string KEY_HARDWARE_TYPE_NUMBER = "Number";

        //Hardware Production
        public static readonly string SECTION_HARDWARE_PRODUCTION = "hardware production";
        /// <summary>
        /// Read in loadProductionConfiguration together with the translated technology names, and
        /// served through getHardwareConfiguration.
        /// </summary>
        public static readonly string KEY_HARDWARE_MS_BROKER_IP = "MicroserviceBrokerIp";
        public static readonly string KEY_HARDWARE_MS_BROKER_PORT = "MicroserviceBrokerPort";
        // Production web server the records are sent to
        public static readonly string KEY_PRODUCTION_SERVER_IP = "ProductionServerIp";
        public static readonly string KEY_PRODUCTION_SERVER_PORT = "ProductionServerPort";

        private bool m_bAutomatedTesting = false;
        private int m_iHardwareNumber = 0;

        /// <summary>
        /// Production root exactly as passed in; getProductionInifilePath appends the ini file name
        /// to it, so it stays empty until initiFileSystem runs.
        /// </summary>
        private string m_strTargetProductionFolder = string.Empty;
        private string m_strTargetSharedSMFolder = string.Empty;
        private string m_strToValidateSharedSMFolder = string.Empty;
        /// <summary>
        /// Shared folder holding the configuration files that state machines reference; files are
        /// matched there by bare file name when copying.
        /// </summary>
        private string m_strSharedSMFileFolder = string.Empty;
        /// <summary>
        /// Local StateMachines folder under the production root; local copies are written here and
        /// shareStateMachineFile saves here.
        /// </summary>
        private string m_strConfigurationStateMachineFolder = string.Empty;

        /// <summary>
        /// Names in ini order from the state machines section, cleared and refilled on each load.
        /// </summary>
        private List<string> m_lTrustedStateMachinesProduction = new List<string>();
        /// <summary>
        /// File names only (no directory), rebuilt by each folder scan.
        /// </summary>
        private List<string> m_lTrustedStateMachinesFolder = new List<string>();
        private List<string> m_lTrustedStateMachinesShared = new List<string>();
        private List<string> m_lToValidateStateMachines = new List<string>();

        private List<ProductionHardwareType> m_lAvailableHardware = new List<ProductionHardwareType>();

        /// <summary>
        /// Keyed by the four automation keys; never cleared, so each load overwrites the values of
        /// the same keys.
        /// </summary>
        private Dictionary<string, string> m_AutomatedStateMachineItems = new Dictionary<string, string>();
        /// <summary>
        /// Holds only non-empty values from the hardware production section; never cleared, so a
        /// key later emptied or removed in the file keeps its earlier value.
        /// </summary>
        private Dictionary<string, string> m_dicHardwareConfiguration = new Dictionary<string, string>();

        /// <summary>
        /// Loads nothing; initiFileSystem must be called before any path-based method, otherwise
        /// paths fall back to bare relative names such as "production.ini".
        /// </summary>
        public ConfigurationProduction()
        {
        }
        public ConfigurationProduction(string folderProduction, string folderSharedSM)
        {
            initiFileSystem(folderProduction, folderSharedSM);
        }

        /// <summary>
        /// Setters let callers replace derived paths after initiFileSystem; the copy and share
        /// methods use whatever value is set at call time.
        /// </summary>
        public string StrTargetSharedSMFolder { get => m_strTargetSharedSMFolder; set => m_strTargetSharedSMFolder = value; }
        public string StrToValidateSharedSMFolder { get => m_strToValidateSharedSMFolder; set => m_strToValidateSharedSMFolder = value; }
        public string StrConfigurationStateMachineFolder { get => m_strConfigurationStateMachineFolder; set => m_strConfigurationStateMachineFolder = value; }

        /// <summary>
        /// Loads clear and refill the current list instance, so a list assigned here is the one
        /// that gets overwritten.
        /// </summary>
        public List<string> LTrustedStateMachinesProduction { get => m_lTrustedStateMachinesProduction; set => m_lTrustedStateMachinesProduction = value; }
        public List<string> LTrustedStateMachinesFolder { get => m_lTrustedStateMachinesFolder; set => m_lTrustedStateMachinesFolder = value; }
        public List<string> LTrustedStateMachinesShared { get => m_lTrustedStateMachinesShared; set => m_lTrustedStateMachinesShared = value; }
        public List<string> LToValidateStateMachines { get => m_lToValidateStateMachines; set => m_lToValidateStateMachines = value; }

        public bool BAutomatedTesting { get => m_bAutomatedTesting; set => m_bAutomatedTesting = value; }

        public Dictionary<string, string> AutomatedStateMachineItems { get => m_AutomatedStateMachineItems; set => m_AutomatedStateMachineItems = value; }

        public List<ProductionHardwareType> LAvailableHardware { get => m_lAvailableHardware;}
        public Dictionary<string, string> DicHardwareConfiguration { get => m_dicHardwareConfiguration;}

        /// <summary>
        /// The hardware production setting under the key, or the default when the file has none.
        /// </summary>
        public string getHardwareConfiguration(string key, string defaultValue)
        {
            string value;
            return m_dicHardwareConfiguration.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Creates only the production root; the shared folders and the local StateMachines folder
        /// must already exist, or the matching scan fails and the result is false.
        /// </summary>
        public bool initiFileSystem(string folderProduction, string folderSharedSM)
        {
            try
            {

                if (!Directory.Exists(folderProduction))
                {
                    Directory.CreateDirectory(folderProduction);
                }
                m_strTargetSharedSMFolder = folderSharedSM + STR_FOLDER_STATE_MACHINES; 
                m_strToValidateSharedSMFolder = folderSharedSM + STR_FOLDER_STATE_MACHINES + STR_FOLDER_SATE_TO_VALIDATE;
                m_strSharedSMFileFolder = folderSharedSM + STR_FOLDER_STATE_FILES; 

                m_strTargetProductionFolder = folderProduction;
                m_strConfigurationStateMachineFolder = folderProduction + STR_FOLDER_STATE_MACHINES;



                // Single & evaluates all three calls, so every list and the ini data are loaded
                // even when an earlier step fails; the result is true only if all three succeed.
                return
                    getStateMachineFromFolder(m_strTargetProductionFolder + STR_FOLDER_STATE_MACHINES)
                    & getStateMachineFromShared(m_strTargetSharedSMFolder)
                    & loadProductionConfiguration(m_strTargetProductionFolder + STR_FILE_PRODUCTION_CONFIG);
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e.Message, EnuLogLevel.Error));
                return false;
            }
        }

        /// <summary>
        /// Each call re-reads the whole file section by section; an exception stops the read part
        /// way, leaving sections already read updated and the rest as before, and returns false.
        /// </summary>
        public bool loadProductionConfiguration(string configurationFilePath)
        {
            try
            {

                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Loading production configuration file : {0}", configurationFilePath), EnuLogLevel.EnuDEBUG));

                InifileParser inifileParser = new InifileParser(configurationFilePath);

                int intValue;

                // The count alone drives the loop, e.g. 3 reads trustedStateMachines0,
                // trustedStateMachines1 and trustedStateMachines2 in that order.
                intValue = (int)inifileParser.getInteger(SECTION_STATE_MACHINES, KEY_TRUSTED_STATE_MACHINE);

                m_lTrustedStateMachinesProduction.Clear();
                for (int i = 0; i < intValue; i++)
                {
                    string keyName = string.Format(KEY_TRUSTED_STATE_MACHINE_N, i);
                    string itemValue = inifileParser.get(SECTION_STATE_MACHINES, keyName);

                    m_lTrustedStateMachinesProduction.Add(itemValue);
                }

                // Only the value 1 turns automated testing on; 0, 2 or any other number leaves it
                // off.
                m_bAutomatedTesting = (int)inifileParser.getInteger(SECTION_AUTOMATION, KEY_STATE_MACHINE_AUTOMATION_TESTING) == 1;
                // Fixed set of four automation keys from ProductionTesterConfigurationTools; other
                // keys in the automation section are not read.
                List<string> lAutomaticSMKeys = new List<string>();

                lAutomaticSMKeys.Add(ProductionTesterConfigurationTools.KEY_BLE_RECORD_SENSOR_DATA);
                lAutomaticSMKeys.Add(ProductionTesterConfigurationTools.KEY_QP_MACADDR_HTTP_REQUEST);
                lAutomaticSMKeys.Add(ProductionTesterConfigurationTools.KEY_WLE_RECORD_SENSOR_DATA);
                lAutomaticSMKeys.Add(ProductionTesterConfigurationTools.KEY_LORA_RECORD_SENSOR_DATA);


                foreach (string key in lAutomaticSMKeys)
                {
                    // Update or add, so repeated loads reuse the same entries instead of failing
                    // on a duplicate key.
                    if (m_AutomatedStateMachineItems.ContainsKey(key))
                    {
                        m_AutomatedStateMachineItems[key] = inifileParser.get(SECTION_AUTOMATION, key);
                    }
                    else
                    {
                        m_AutomatedStateMachineItems.Add(key, inifileParser.get(SECTION_AUTOMATION, key));
                    }
                }

                // Rebuilt from scratch; each type gets its name, then Number pairs of version and
                // product name.
                m_lAvailableHardware.Clear();
                m_iHardwareNumber = (int)inifileParser.getInteger(SECTION_HARDWARE, KEY_HARDWARE_NUMBER);
                for (int i = 0; i < m_iHardwareNumber; i++)
                {
                    ProductionHardwareType productionHardwareType = new ProductionHardwareType();
                    string keyTechnoName = string.Format("{0}{1}.{2}", KEY_HARDWARE_NUMBER, i, KEY_HARDWARE_TYPE_NAME);
                    string keyTechnoNumber = string.Format("{0}{1}.{2}", KEY_HARDWARE_NUMBER, i, KEY_HARDWARE_TYPE_NUMBER);
                    string technoName = inifileParser.get(SECTION_HARDWARE, keyTechnoName);
                    int technoNumber = (int)inifileParser.getInteger(SECTION_HARDWARE, keyTechnoNumber);
                    productionHardwareType.updateTechnoType(technoName);

                    // Example: hardwareType1.Number = 2 reads hardwareType1.Version0 with
                    // hardwareType1.ProductName0, then hardwareType1.Version1 with
                    // hardwareType1.ProductName1, and adds both pairs to the type.
                    for (int j = 0; j < technoNumber; j++)
                    {
                        string keyHardwareVersionWithArg = string.Format("{0}{1}.{2}{3}", KEY_HARDWARE_NUMBER, i, KEY_HARDWARE_TYPE_VERSION, j);
                        string keyHardwareNameWithArg = string.Format("{0}{1}.{2}{3}", KEY_HARDWARE_NUMBER, i, KEY_HARDWARE_TYPE_PRODUCT_NAME, j);

                        string hardwareVersion = inifileParser.get(SECTION_HARDWARE, keyHardwareVersionWithArg);
                        string hardwareName = inifileParser.get(SECTION_HARDWARE, keyHardwareNameWithArg);

                        productionHardwareType.addHardwareAvailable(hardwareVersion, hardwareName);
                    }
                    m_lAvailableHardware.Add(productionHardwareType);
                }

                // Keys are the translated technology names followed by the broker and production
                // server keys, so the key spelling in the ini file must match what
                // AvailableTechnoTranslate returns.
                List<string> lKeyHardwareProductionConfig = new List<string>();
                lKeyHardwareProductionConfig.Add(AvailableTechnoTranslate.getTranslatedValue(EnuAvailableTechno.Nfc));
                lKeyHardwareProductionConfig.Add(AvailableTechnoTranslate.getTranslatedValue(EnuAvailableTechno.Bluetooth));
                lKeyHardwareProductionConfig.Add(AvailableTechnoTranslate.getTranslatedValue(EnuAvailableTechno.Url));
                lKeyHardwareProductionConfig.Add(AvailableTechnoTranslate.getTranslatedValue(EnuAvailableTechno.Wirepas));
                lKeyHardwareProductionConfig.Add(AvailableTechnoTranslate.getTranslatedValue(EnuAvailableTechno.Lora));
                lKeyHardwareProductionConfig.Add(KEY_HARDWARE_MS_BROKER_IP);
                lKeyHardwareProductionConfig.Add(KEY_HARDWARE_MS_BROKER_PORT);
                lKeyHardwareProductionConfig.Add(KEY_PRODUCTION_SERVER_IP);
                lKeyHardwareProductionConfig.Add(KEY_PRODUCTION_SERVER_PORT);

                foreach (string key in lKeyHardwareProductionConfig)
                {
                    string itemValue = inifileParser.get(SECTION_HARDWARE_PRODUCTION, key);

                    // Null or empty values are skipped, which keeps any earlier value and lets
                    // getHardwareConfiguration fall back to its default.
                    if (itemValue != null && !itemValue.Equals(string.Empty))
                    {
                        if (m_dicHardwareConfiguration.ContainsKey(key))
                        {
                            m_dicHardwareConfiguration[key] = itemValue;
                        }
                        else
                        {
                            m_dicHardwareConfiguration.Add(key, itemValue);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Exception in loadProductionConfiguration : {0}", e.Message), EnuLogLevel.Error));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lists the .xml files directly in the folder, without descending into subfolders, except
        /// the group definition file, and keeps bare file names; a missing folder ends in the catch
        /// and returns false.
        /// </summary>
        public bool getStateMachineFromFolder(string productionFolderPath)
        {
            try
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Loading state machine from production folder : {0}", productionFolderPath), EnuLogLevel.EnuDEBUG));

                var lFolderStateMachines = Directory.EnumerateFiles(
                productionFolderPath,
                "*.xml").
                Where(file => !file.Contains(STR_FILE_GROUP_DEFINITION));

                m_lTrustedStateMachinesFolder.Clear();
                foreach (string filePath in lFolderStateMachines)
                {
                    string fileName = Path.GetFileName(filePath);
                    m_lTrustedStateMachinesFolder.Add(fileName);
                }
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Exception in getStateMachineFromFolder : {0}", e.Message), EnuLogLevel.Error));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same scan over the shared StateMachines folder, filling the shared list with bare file
        /// names.
        /// </summary>
        public bool getStateMachineFromShared(string productionFolderPath)
        {
            try
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Loading state machine from shared folder : {0}", productionFolderPath), EnuLogLevel.EnuDEBUG));

                var lFolderStateMachines = Directory.EnumerateFiles(
                productionFolderPath,
                "*.xml").
                Where(name => name != productionFolderPath);

                m_lTrustedStateMachinesShared.Clear();
                foreach (string filePath in lFolderStateMachines)
                {
                    string fileName = Path.GetFileName(filePath);
                    m_lTrustedStateMachinesShared.Add(fileName);
                }
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Exception in getStateMachineFromFolder : {0}", e.Message), EnuLogLevel.Error));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the current user from DmConfiguration; only Supervisor, DamValidation and
        /// Administrator scan the validation folder, while other roles leave the list as it was and
        /// still get true.
        /// </summary>
        public bool getStateMachineToValidate(string productionFolderPath)
        {
            if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Supervisor)
                || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.DamValidation)
                || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator))
            {
                try
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Loading state machine from to validate shared folder : {0}", productionFolderPath), EnuLogLevel.EnuDEBUG));

                    var lFolderStateMachines = Directory.EnumerateFiles(
                    productionFolderPath,
                    "*.xml").
                    Where(name => name != productionFolderPath);

                    m_lToValidateStateMachines.Clear();
                    foreach (string filePath in lFolderStateMachines)
                    {
                        string fileName = Path.GetFileName(filePath);
                        m_lToValidateStateMachines.Add(fileName);
                    }
                }
                catch (Exception e)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Exception in getStateMachineFromFolder : {0}", e.Message), EnuLogLevel.Error));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Joined without a separator, so it relies on the production root ending with one.
        /// </summary>
        public string getProductionInifilePath() {
            return this.m_strTargetProductionFolder+ STR_FILE_PRODUCTION_CONFIG;
        }

        /// <summary>
        /// Appends under the next numbered key and raises the count in the file; returns false for
        /// an empty name or one already in the loaded list. Only the file changes, so the in-memory
        /// list shows the new name after the next load.
        /// </summary>
        public bool addStateMachineToIniFile(string name)
        {
            if (name.Equals(string.Empty)) {
                return false;
            }
            foreach (string trustState in this.m_lTrustedStateMachinesProduction) {
                if (trustState.Equals(name)) {
                    return false;
                }
            }
            InifileParser inifileParser = new InifileParser(getProductionInifilePath());
            int intNumberLine = (int)inifileParser.getInteger(SECTION_STATE_MACHINES, KEY_TRUSTED_STATE_MACHINE) ;
            // Names are stored with the suffix, e.g. "Test" is written as "Test.xml".
            if (!name.Contains(".xml")) {
                name += ".xml";
            }
            // The current count is the next free index: with a count of 2 the name goes to
            // trustedStateMachines2 and the count becomes 3.
            string keyName = string.Format(KEY_TRUSTED_STATE_MACHINE_N, intNumberLine);
            inifileParser.write(SECTION_STATE_MACHINES, keyName, name);     
            
            intNumberLine++;
            inifileParser.write(SECTION_STATE_MACHINES, KEY_TRUSTED_STATE_MACHINE, intNumberLine);

            return true;
        }
        
        /// <summary>
        /// Drops the whole section, then rewrites just the count at 0, so later loads read no
        /// entries and additions start again at index 0.
        /// </summary>
        public void clearStateMachineFromIniFile()
        {
            InifileParser inifileParser = new InifileParser(getProductionInifilePath());
            inifileParser.RemoveSection(SECTION_STATE_MACHINES);
            inifileParser.write(SECTION_STATE_MACHINES, KEY_TRUSTED_STATE_MACHINE, 0);
        } 

        /// <summary>
        /// Writes each key/value pair to the hardware production section; the cached dictionary is
        /// updated only for keys it already holds, so a new key reaches getHardwareConfiguration
        /// after the next load.
        /// </summary>
        public void saveHardwareConfiguration(List<Tuple<string,string>> lHardware)
        {
            InifileParser inifileParser = new InifileParser(getProductionInifilePath());

            foreach (Tuple<string,string> hardware in lHardware) {
                inifileParser.write(SECTION_HARDWARE_PRODUCTION, hardware.Item1, hardware.Item2);
                if (this.m_dicHardwareConfiguration.ContainsKey(hardware.Item1))
                {
                    this.m_dicHardwareConfiguration[hardware.Item1] = hardware.Item2;
                }
            }       

        }

        /// <summary>
        /// Pulls a state machine from the shared side into the local StateMachines folder,
        /// replacing the local copy, then refreshes its configuration files from the shared Files
        /// folder. Validated entries come from the shared StateMachines folder and others from
        /// Validation. Nothing happens when the shared file or the local folder is missing.
        /// </summary>
        public void saveLocalStateMachineFile(StateMachineEntry entry) {
            string strLocalStateMachineFolder = this.m_strConfigurationStateMachineFolder;
            string strLocalStateMachineToValidatePath = strLocalStateMachineFolder + entry.StrStateMachineKey + ".xml";
            string strSharedStateMachineFolder = string.Empty;
            if (!entry.BIsValidated)
            {
                strSharedStateMachineFolder = this.m_strToValidateSharedSMFolder;
            }
            else
            {
                strSharedStateMachineFolder = this.m_strTargetSharedSMFolder;
            }

            string strLocalStateMachineTrustedPath = strSharedStateMachineFolder + entry.StrStateMachineKey + ".xml";

            if (File.Exists(strLocalStateMachineTrustedPath) && Directory.Exists(strLocalStateMachineFolder))
            {
                if (File.Exists(strLocalStateMachineToValidatePath))
                {
                    File.Delete(strLocalStateMachineToValidatePath);
                }
                // File.Copy without the overwrite flag throws when the destination exists, which
                // is why the local file is deleted first.
                File.Copy(strLocalStateMachineTrustedPath, strLocalStateMachineToValidatePath);

                //Gestion des fichiers 
                ProductionController.getInstance().open(strLocalStateMachineTrustedPath);

                    // The controller keeps whatever was opened last, so this list belongs to the
                    // shared copy just opened.
                    List<string> files = ProductionController.getInstance().getAllConfigurationFiles();
                    foreach (string sFile in files)
                    {
                        // Takes the name after the last '/' or '\', e.g. "C:/prod/Files/cal.bin"
                        // gives "cal.bin"; with no separator, or one at the end, the name stays
                        // empty, the check below tests the bare folder path, and File.Exists is
                        // false for a folder, so the entry is skipped.
                        int separatorIndex = sFile.LastIndexOfAny("/\\".ToCharArray());
                        string file = string.Empty;
                        if (-1 != separatorIndex && (sFile.Length > (separatorIndex + 1)))
                        {
                            file = sFile.Substring(separatorIndex + 1);
                        }

                        // Only files present in the shared Files folder are pulled, each replacing
                        // the local path the state machine references.
                        if (File.Exists(m_strSharedSMFileFolder + file))
                        {
                            if (File.Exists(sFile))
                            {
                                File.Delete(sFile);
                            }
                            File.Copy(m_strSharedSMFileFolder + file, sFile);
                        }

                    }

              
            }

        }

        /// <summary>
        /// Pushes a local state machine and its configuration files to the shared side with a
        /// raised version. A Manager sends to Validation; DamValidation, Administrator and
        /// Supervisor send straight to the shared StateMachines folder. For any other role the
        /// target stays empty, the directory check fails and nothing is done.
        /// </summary>
        public void shareStateMachineFile(string name, int version ) {
            if (!name.Contains(".xml"))
            {
                name += ".xml";
            }
            string strLocalStateMachineSharedPath = string.Empty;
            string strLocalStateMachineSharedFilePath = string.Empty;
            string strLocalStateMachinePath = this.m_strConfigurationStateMachineFolder + name;

            if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Manager))
            {
                strLocalStateMachineSharedFilePath = this.m_strToValidateSharedSMFolder;
            }
            else if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.DamValidation)
                || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator)
                || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Supervisor))
            {
                strLocalStateMachineSharedFilePath = this.m_strTargetSharedSMFolder;
            }
            strLocalStateMachineSharedPath = strLocalStateMachineSharedFilePath + name;


            if (File.Exists(strLocalStateMachinePath) && Directory.Exists(strLocalStateMachineSharedFilePath))
            {
                // The new version is the caller's value plus one, e.g. 3 becomes 4.
                version++;

                if (File.Exists(strLocalStateMachineSharedPath))
                {
                    ProductionController.getInstance().open(strLocalStateMachineSharedPath);

                    // Refuses a push that would not raise the shared version: with new version 4,
                    // a shared header at 4 or above shows the modal error and returns before any
                    // file changes.
                    if (version <= ProductionController.getInstance().Header.IVersion)
                    {
                        BaseError baseError = new BaseError();
                        baseError.StrErrorMessage = Resources.ConfigurationProduction_SharedVersionError;

                        Views.Dialog.WizardSheet.WizardFactory.getInstance().getErrorDisplay(baseError, null).ShowDialog();
                        return;
                    }
                    File.Delete(strLocalStateMachineSharedPath);
                }
                // Order matters: the local file is reopened, stamped with the new version and
                // saved before the copy, so the shared copy carries that version; the controller
                // now holds the local machine, so the file list below is the local one.
                ProductionController.getInstance().open(strLocalStateMachinePath);
                ProductionController.getInstance().Header.IVersion = version;
                ProductionController.getInstance().save(m_strConfigurationStateMachineFolder);
                File.Copy(strLocalStateMachinePath, strLocalStateMachineSharedPath);


                List<string> files = ProductionController.getInstance().getAllConfigurationFiles();
                foreach (string sFile in files)
                {
                    int separatorIndex = sFile.LastIndexOfAny("/\\".ToCharArray());
                    string file = string.Empty;
                    if (-1 != separatorIndex && (sFile.Length > (separatorIndex + 1)))
                    {
                        file = sFile.Substring(separatorIndex + 1);
                    }

                    // Only local files that exist are pushed, each overwriting the same-named file
                    // in the shared Files folder.
                    if (File.Exists(sFile))
                    {
                        if (File.Exists(m_strSharedSMFileFolder + file))
                        {
                            File.Delete(m_strSharedSMFileFolder + file);
                        }
                        File.Copy(sFile, m_strSharedSMFileFolder + file);
                    }

                }



            }
        }
    }
}
