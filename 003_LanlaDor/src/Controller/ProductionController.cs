using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Model.Production.Groups;
using SyvoMex.Model.Users;

namespace LanlaDor.Controller
{
    /// <summary>
    /// Holds the sequence being edited or run: every step by its key, the header, the record
    /// files and the tag configuration they give, and the current production. Opens and saves a
    /// sequence file, and drives the run: a finished step starts the steps that follow it.
    /// </summary>
    public class ProductionController
    {
        public const string FILE_EXTENTION = "xml";

        private static ProductionController m_oInstance = null;

        private readonly Dictionary<string, StateMachineStep> m_dicSteps = new Dictionary<string, StateMachineStep>();
        private readonly List<string> m_lstrStepKeys = new List<string>();
        private readonly Mutex m_mutThreadSafe = new Mutex();

        // the header, records and tag settings of the sequence, as its file holds them
        private ProductionStateMachineFile m_sequence = new ProductionStateMachineFile();

        private Tuple<object, object> m_tagConfiguration = new Tuple<object, object>(null, null);
        private Tuple<object, object> m_savedTagConfiguration = new Tuple<object, object>(null, null);

        private MassProduction m_currentInfo = new MassProduction();
        private SmiTimeStatistics m_stepStatistics = new SmiTimeStatistics { StrKey = string.Empty };
        private UserBase m_user = null;

        private bool m_bAutomaticTester = false;
        private bool m_bDbRecordNeeded = false;
        private bool m_bProductionRunning = false;
        private bool m_bVirtualMacAddressUse = false;
        private string m_strMacAddressFile = string.Empty;
        private FrameCustomConfiguration m_customFrame = null;
        private EnuIncrementalVariable m_eMainIncrementalVariable = EnuIncrementalVariable.name_ble;

        public event ProductionControllerFinishedEventHandler evProductionControllerFinished;
        public event ProductionControllerUpdateTitleEventHandler evProductionControllerUpdateTitle;

        private ProductionController()
        {
        }

        public static ProductionController getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new ProductionController();
            }
            return m_oInstance;
        }

        #region accessor

        public StateMachineHeader Header { get => m_sequence.Header; set => m_sequence.Header = value; }
        public List<string> LstrRecords { get => m_sequence.LstrRecords; set => m_sequence.LstrRecords = value; }
        public JalnotorTagTechno ETechno { get => m_sequence.ETechno; set => m_sequence.ETechno = value; }
        public TagIncrementalEntries TagIncrementalEntries { get => m_sequence.TagIncrementalEntries; set => m_sequence.TagIncrementalEntries = value; }
        public string StrVersionFirmware { get => m_sequence.StrVersionFirmware; set => m_sequence.StrVersionFirmware = value; }
        public List<EnuTagBleFormat> TagFormat { get => m_sequence.TagFormat; set => m_sequence.TagFormat = value; }
        public List<EnuTagWleFormat> TagWleFormat { get => m_sequence.TagWleFormat; set => m_sequence.TagWleFormat = value; }
        public List<EnuTagRole> TagRoles { get => m_sequence.TagRoles; set => m_sequence.TagRoles = value; }
        public MassProduction CurrentInfo { get => m_currentInfo; set => m_currentInfo = value; }
        public SmiTimeStatistics StepStatistics { get => m_stepStatistics; set => m_stepStatistics = value; }
        public UserBase User { get => m_user; set => m_user = value; }

        /// <summary>
        /// Every step of the sequence, in the order they were added.
        /// </summary>
        public List<StateMachineStep> States
        {
            get { return m_lstrStepKeys.Select(key => m_dicSteps[key]).ToList(); }
        }

        #endregion

        #region steps

        public bool checkKeyUnicity(string strKey)
        {
            return !m_dicSteps.ContainsKey(strKey);
        }

        public void addStep(StateMachineStep step)
        {
            if (step == null)
                return;

            if (!m_dicSteps.ContainsKey(step.StrKey))
            {
                m_lstrStepKeys.Add(step.StrKey);
            }
            m_dicSteps[step.StrKey] = step;
        }

        /// <summary>
        /// Removes the step, and with a container every step it holds.
        /// </summary>
        public void removeStep(string strKey)
        {
            if (!isStepKeyContained(strKey))
                return;

            StateMachineStep step = m_dicSteps[strKey];
            m_dicSteps.Remove(strKey);
            m_lstrStepKeys.Remove(strKey);

            if (step is StateMachineContainer)
            {
                foreach (string strChild in m_lstrStepKeys.Where(key => m_dicSteps[key].StrKeyParent.Equals(strKey)).ToList())
                {
                    removeStep(strChild);
                }
            }
        }

        public bool isStepKeyContained(string strKey)
        {
            return strKey != null && m_dicSteps.ContainsKey(strKey);
        }

        /// <summary>
        /// The step of the key, or null for an unknown key.
        /// </summary>
        public StateMachineStep getStepFromKey(string strKey)
        {
            if (!isStepKeyContained(strKey))
                return null;
            return m_dicSteps[strKey];
        }

        public List<string> getStepsKey()
        {
            return new List<string>(m_lstrStepKeys);
        }

        /// <summary>
        /// Keys of the top-level steps (depth 0), in their order of addition.
        /// </summary>
        public List<string> getPrimarySteps()
        {
            return m_lstrStepKeys.Where(key => m_dicSteps[key].IDepth == 0).ToList();
        }

        /// <summary>
        /// Every group named by a step, once each.
        /// </summary>
        public List<string> getStepsGroups()
        {
            List<string> lstrGroups = new List<string>();
            foreach (string strKey in m_lstrStepKeys)
            {
                foreach (string strGroup in m_dicSteps[strKey].LGroupTag)
                {
                    if (!lstrGroups.Contains(strGroup))
                        lstrGroups.Add(strGroup);
                }
            }
            return lstrGroups;
        }

        /// <summary>
        /// The hardware assigned to the steps, each map item once.
        /// </summary>
        public List<ObjectMapItem> getHardwareMapItems()
        {
            List<ObjectMapItem> lItems = new List<ObjectMapItem>();
            foreach (string strKey in m_lstrStepKeys)
            {
                if (m_dicSteps[strKey] is StateMachineItem item && item.isHardwareAssociated() && !lItems.Contains(item.OMapItem))
                {
                    lItems.Add(item.OMapItem);
                }
            }
            return lItems;
        }

        /// <summary>
        /// The files the sequence names: its record files, the GUI adapter files of its steps and
        /// the images of its transitions.
        /// </summary>
        public List<string> getAllConfigurationFiles()
        {
            List<string> lstrFiles = new List<string>();
            foreach (string strRecord in LstrRecords)
            {
                addFile(lstrFiles, strRecord);
            }
            foreach (string strKey in m_lstrStepKeys)
            {
                StateMachineStep step = m_dicSteps[strKey];
                if (step is StateMachineItem item)
                {
                    addFile(lstrFiles, item.StrGuiAdapterFile);
                }
                if (step.TransitionConfiguration != null)
                {
                    addFile(lstrFiles, step.TransitionConfiguration.StrTransitionImagePath);
                }
            }
            return lstrFiles;
        }

        private static void addFile(List<string> lstrFiles, string strFile)
        {
            if (!string.IsNullOrEmpty(strFile) && !lstrFiles.Contains(strFile))
                lstrFiles.Add(strFile);
        }

        /// <summary>
        /// Number of steps that transform a tag.
        /// </summary>
        public int getTagTransformationNumber()
        {
            return m_lstrStepKeys.Count(key => m_dicSteps[key].EStepAction.Equals(EnuTagTransformation.TagTransformation));
        }

        /// <summary>
        /// Number of transforming steps that this production does not play, their groups being
        /// unused.
        /// </summary>
        public int getTransformationNotDone()
        {
            return m_lstrStepKeys.Count(key => m_dicSteps[key].EStepAction.Equals(EnuTagTransformation.TagTransformation)
                                               && !GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(m_dicSteps[key]));
        }

        /// <summary>
        /// Takes the editor's model: its header, records and tag settings, and its containers.
        /// </summary>
        public void updateFromStateMachine(LanlaDor.Controller.StateMachine.StateMachine stateMachine)
        {
            Header = new StateMachineHeader(stateMachine.Header);
            LstrRecords = new List<string>(stateMachine.LstrRecord);
            ETechno = stateMachine.ETechno;
            TagIncrementalEntries = new TagIncrementalEntries(stateMachine.TagIncrementalEntries);
            TagFormat = new List<EnuTagBleFormat>(stateMachine.TagFormat);
            TagWleFormat = new List<EnuTagWleFormat>(stateMachine.TagWleFormat);
            StrVersionFirmware = stateMachine.StrVersionFirmware;
            TagRoles = new List<EnuTagRole>(stateMachine.TagRoles);
            foreach (StateMachineContainer container in stateMachine.Containers)
            {
                addStep(container);
            }
        }

        #endregion

        #region file

        /// <summary>
        /// Writes the sequence to folder + header key + ".xml" (the key is made from the name when
        /// it has none).
        /// </summary>
        public bool save(string strFolderPath)
        {
            try
            {
                if (!Directory.Exists(strFolderPath))
                    return false;

                if (string.IsNullOrEmpty(Header.StrStateMachineKey))
                {
                    Header.StrStateMachineKey = Header.StrStateMachineName;
                }

                m_sequence.Steps = States;

                string strPath = Path.Combine(strFolderPath, Header.StrStateMachineKey + "." + FILE_EXTENTION);
                XmlSerializer xs = new XmlSerializer(typeof(ProductionStateMachineFile));
                using (StreamWriter writer = new StreamWriter(strPath))
                {
                    xs.Serialize(writer, m_sequence);
                }
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return false;
            }
        }

        /// <summary>
        /// Replaces the sequence held by the sequence of the file, then reads the tag
        /// configuration from its record files. A file that cannot be read leaves the held
        /// sequence as it was.
        /// </summary>
        public bool open(string strFilePath)
        {
            try
            {
                if (!File.Exists(strFilePath))
                    return false;

                ProductionStateMachineFile file;
                XmlSerializer xs = new XmlSerializer(typeof(ProductionStateMachineFile));
                using (StreamReader reader = new StreamReader(strFilePath))
                {
                    file = xs.Deserialize(reader) as ProductionStateMachineFile;
                }
                if (file == null)
                    return false;

                m_dicSteps.Clear();
                m_lstrStepKeys.Clear();

                m_sequence = file;

                foreach (StateMachineStep step in file.Steps)
                {
                    addStep(step);
                }
                // A container's list of steps is not in the file: each step is given back to the
                // container its parent key names, in the order of the file.
                foreach (StateMachineStep step in file.Steps)
                {
                    if (getStepFromKey(step.StrKeyParent) is StateMachineContainer container)
                    {
                        container.addStateMachineStep(step.StrKey);
                    }
                }

                extractTagConfig();
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return false;
            }
        }

        #endregion

        #region tag configuration

        /// <summary>
        /// Configuration (Item1) and values (Item2) of the tags to produce.
        /// </summary>
        public Tuple<object, object> getTagConfiguration()
        {
            return m_tagConfiguration;
        }

        public void setTagConfiguration(Tuple<object, object> tagConfiguration)
        {
            m_tagConfiguration = tagConfiguration ?? new Tuple<object, object>(null, null);
        }

        /// <summary>
        /// Reads the tag configuration from the record files: the first gives the configuration,
        /// the second, when there is one, its values.
        /// </summary>
        public void extractTagConfig()
        {
            try
            {
                string strConfig = (LstrRecords.Count > 0 && File.Exists(LstrRecords[0])) ? File.ReadAllText(LstrRecords[0]) : string.Empty;
                string strValues = (LstrRecords.Count > 1 && File.Exists(LstrRecords[1])) ? File.ReadAllText(LstrRecords[1]) : string.Empty;

                if (strConfig.Equals(string.Empty))
                {
                    m_tagConfiguration = new Tuple<object, object>(null, null);
                    return;
                }
                m_tagConfiguration = TagFactory.getInstance().getTagProperties(strConfig, strValues) ?? new Tuple<object, object>(null, null);
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                m_tagConfiguration = new Tuple<object, object>(null, null);
            }
        }

        /// <summary>
        /// Takes the techno and firmware of the sequence from its tag configuration. False when
        /// there is no configuration.
        /// </summary>
        public bool checkTagConfiguration()
        {
            object target = m_tagConfiguration?.Item1;
            if (target == null)
                return false;

            if (target is TagBleBase300)
            {
                StrVersionFirmware = (target as TagBle).title;
                ETechno = JalnotorTagTechno.Ble;
            }
            else if (target is TagQp)
            {
                StrVersionFirmware = (target as TagQp).title;
                ETechno = JalnotorTagTechno.Quuppa;
            }
            else if (target is TagWleConfig)
            {
                StrVersionFirmware = (target as TagWleConfig).FirmwareVersion;
                ETechno = JalnotorTagTechno.Wirepas;
            }
            else if (target is TagWle)
            {
                StrVersionFirmware = (target as TagWle).title;
                ETechno = JalnotorTagTechno.Wirepas;
            }
            else if (target is TagElasonBase)
            {
                StrVersionFirmware = TagFactory.getInstance().getTagVersion(target as TagElasonBase);
                ETechno = TagFactory.getInstance().getTagTechno(target as TagElasonBase);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the tag configuration of the run: each tag of the production starts from it.
        /// </summary>
        public void saveTagConfig()
        {
            m_savedTagConfiguration = new Tuple<object, object>(m_tagConfiguration?.Item1, m_tagConfiguration?.Item2);
        }

        public Tuple<object, object> getSavedTagConfig()
        {
            return m_savedTagConfiguration;
        }

        /// <summary>
        /// Keeps in the sequence only the tag formats the production targets (the target type
        /// chosen in the wizard), when that type is one of them.
        /// </summary>
        public void feetTagFormat()
        {
            if (ETechno.Equals(JalnotorTagTechno.Wirepas))
            {
                TagWirepasEntry entry = m_currentInfo.Informations.TagWirepasEntry;
                if (entry != null && TagWleFormat.Contains(entry.ETagTargetType))
                {
                    TagWleFormat = new List<EnuTagWleFormat> { entry.ETagTargetType };
                }
            }
            else
            {
                TagIncrementalEntry entry = m_currentInfo.Informations.TagBluetoothEntry;
                if (entry != null && TagFormat.Contains(entry.ETagTargetType))
                {
                    TagFormat = new List<EnuTagBleFormat> { entry.ETagTargetType };
                }
            }
        }

        /// <summary>
        /// The sensor types of the sequence as one line, e.g. "TEMP, MAG".
        /// </summary>
        public string getFormattedTagTypes()
        {
            if (ETechno.Equals(JalnotorTagTechno.Wirepas))
            {
                return string.Join(", ", TagWleFormat.Select(format => TagWleFormatTranslate.getFirmwareKey(format)));
            }
            return string.Join(", ", TagFormat.Select(format => TagBleFormatTranslate.getFirmwareKey(format)));
        }

        public string getDataBaseTechno()
        {
            return ETechno.ToString().ToLower();
        }

        public void setCustomFrame(FrameCustomConfiguration customFrame)
        {
            m_customFrame = customFrame;
        }

        public FrameCustomConfiguration getCustomFrame()
        {
            return m_customFrame;
        }

        public void setMacAddressFile(string strFile)
        {
            m_strMacAddressFile = strFile;
        }

        public string getMacAddressFile()
        {
            return m_strMacAddressFile;
        }

        public void setVirtualMacAddressUse(bool bUse)
        {
            m_bVirtualMacAddressUse = bUse;
        }

        public bool getVirtualMacAddressUse()
        {
            return m_bVirtualMacAddressUse;
        }

        /// <summary>
        /// True when the virtual MAC address file holds at least one address per tag to produce
        /// (one address a line, empty lines skipped).
        /// </summary>
        public bool checkTagVirtualMacAddressNumber(uint uiNumberTag)
        {
            if (!File.Exists(m_strMacAddressFile))
                return false;
            uint uiAddresses = (uint)File.ReadAllLines(m_strMacAddressFile).Count(line => !string.IsNullOrWhiteSpace(line));
            return uiAddresses >= uiNumberTag;
        }

        /// <summary>
        /// Takes the main incremental variable of the run: the first one given for the Bluetooth
        /// tags, else the BLE name.
        /// </summary>
        public void updateMainBleIncrementalVariable()
        {
            TagIncrementalEntry entry = m_currentInfo.Informations.TagBluetoothEntry;
            if (entry != null && entry.LVariableSpecific.Count > 0)
            {
                m_eMainIncrementalVariable = entry.LVariableSpecific[0].EIncrementalVar;
            }
            else
            {
                m_eMainIncrementalVariable = EnuIncrementalVariable.name_ble;
            }
        }

        public EnuIncrementalVariable getMainIncrementalVariable()
        {
            return m_eMainIncrementalVariable;
        }

        /// <summary>
        /// Refreshes the main incremental variable and returns it.
        /// </summary>
        public EnuIncrementalVariable getIncrementVariable()
        {
            updateMainBleIncrementalVariable();
            return m_eMainIncrementalVariable;
        }

        #endregion

        #region run

        public bool getAutomaticTester()
        {
            return m_bAutomaticTester;
        }

        public void setAutomaticTester(bool bAutomatic)
        {
            m_bAutomaticTester = bAutomatic;
        }

        public bool getDbRecordNeeded()
        {
            return m_bDbRecordNeeded;
        }

        public void setDbRecordNeeded(bool bNeeded)
        {
            m_bDbRecordNeeded = bNeeded;
        }

        public bool getProductionRunning()
        {
            return m_bProductionRunning;
        }

        public void setProductionRunning(bool bRunning)
        {
            m_bProductionRunning = bRunning;
        }

        /// <summary>
        /// Takes the lock on the steps and returns the step of the key; releaseThreadSafe must
        /// follow.
        /// </summary>
        public StateMachineStep getThreadSafe(string strKey)
        {
            m_mutThreadSafe.WaitOne();
            return getStepFromKey(strKey);
        }

        public void releaseThreadSafe()
        {
            m_mutThreadSafe.ReleaseMutex();
        }

        /// <summary>
        /// Listens to the completion of every step, and selects the NFC reader the wizard gave
        /// the steps: the NFC steps work on the current reader.
        /// </summary>
        public void initItemEvents()
        {
            foreach (string strKey in m_lstrStepKeys)
            {
                if (m_dicSteps[strKey] is StateMachineItem item)
                {
                    item.evProgressCompleted -= Step_evProgressCompleted;
                    item.evProgressCompleted += Step_evProgressCompleted;
                    if (item.OMapItem?.EAssociatedtechno == Model.EnuAvailableTechno.Nfc)
                        NFCReaderController.getInstance().setCurrentReader(item.OMapItem.StrObjectName);
                }
            }
        }

        /// <summary>
        /// Keys of the steps running now (running or active), at the given depth or at any depth.
        /// </summary>
        public List<string> getCurrents(int iDepth = -1)
        {
            List<string> lstrCurrents = new List<string>();
            foreach (string strKey in m_lstrStepKeys)
            {
                StateMachineStep step = m_dicSteps[strKey];
                EnuStateRunning state = step.getRunningState();
                if ((iDepth < 0 || step.IDepth == iDepth)
                    && (state.Equals(EnuStateRunning.state_running) || state.Equals(EnuStateRunning.state_runningWithError)
                        || state.Equals(EnuStateRunning.state_active) || state.Equals(EnuStateRunning.state_activeWithError)))
                {
                    lstrCurrents.Add(strKey);
                }
            }
            return lstrCurrents;
        }

        /// <summary>
        /// The first step to run for the key: the key itself, or for a container the first step
        /// it holds that the production plays.
        /// </summary>
        public string getNextItemToDo(string strKey)
        {
            StateMachineStep step = getStepFromKey(strKey);
            if (step is StateMachineContainer container)
            {
                string strFirst = container.getFirstStep();
                StateMachineStep first = getStepFromKey(strFirst);
                while (first != null && !GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(first))
                {
                    first = getNextInContainer(first);
                }
                return first == null ? null : getNextItemToDo(first.StrKey);
            }
            return step == null ? null : strKey;
        }

        /// <summary>
        /// The step after the given one in the same container, or null when it is the last.
        /// </summary>
        private StateMachineStep getNextInContainer(StateMachineStep step)
        {
            foreach (string strNext in step.LKeyNext)
            {
                StateMachineStep next = getStepFromKey(strNext);
                if (next != null && next.StrKeyParent.Equals(step.StrKeyParent))
                    return next;
            }
            return null;
        }

        /// <summary>
        /// The steps that follow the key and that the production plays; inside a container only
        /// those of the same container.
        /// </summary>
        private List<StateMachineStep> getNextSteps(StateMachineStep step)
        {
            List<StateMachineStep> lNext = new List<StateMachineStep>();
            foreach (string strNext in step.LKeyNext)
            {
                StateMachineStep next = getStepFromKey(strNext);
                if (next != null && next.StrKeyParent.Equals(step.StrKeyParent))
                {
                    // a step whose groups are not played is passed over to the one after it
                    while (next != null && !GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(next))
                    {
                        next = getNextInContainer(next);
                    }
                    if (next != null && !lNext.Contains(next))
                        lNext.Add(next);
                }
            }
            return lNext;
        }

        /// <summary>
        /// The next step of the main line after the key, the one to display once the key is
        /// left: the following step, the first step of its container again while the container
        /// has not met its condition (a batch: while a tag is left), else the step after the
        /// container. Null at the end.
        /// </summary>
        public string getNextMainStep(string strKey)
        {
            StateMachineStep step = getStepFromKey(strKey);
            if (step == null)
                return null;

            foreach (StateMachineStep next in getNextSteps(step))
            {
                if (next.EParallelStateMachine.Equals(EnuParallelStateMachine.Main) || next.EParallelStateMachine.Equals(EnuParallelStateMachine.Both))
                {
                    string strItem = getNextItemToDo(next.StrKey);
                    if (strItem != null)
                        return strItem;
                }
            }

            if (getStepFromKey(step.StrKeyParent) is StateMachineContainer parent)
            {
                // a batch that draws its tags from the production runs again only while one is left
                bool bTagLeft = !parent.ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)
                                || (getStepFromKey(parent.StrKeyParent) as StateMachineContainer)?.ERepeatCondition == EnuContainerRepeatCondition.Batch
                                || TagProductionController.getInstance().isTagLeft();
                if (!parent.isConditionSucceed() && bTagLeft)
                {
                    return getNextItemToDo(parent.StrKey);
                }
                return getNextMainStep(parent.StrKey);
            }
            return null;
        }

        /// <summary>
        /// Starts the steps that follow the key once it is left. At the end of a container, the
        /// container runs again until its condition is met, then the steps after it start. When
        /// the last top-level step of the main line is left, the production is finished.
        /// </summary>
        public void nextStepRequest(string strKey)
        {
            StateMachineStep step = getStepFromKey(strKey);
            if (step == null)
                return;

            if (step is StateMachineItem item)
            {
                item.updateRunningState(true);
            }

            List<StateMachineStep> lNext = getNextSteps(step);
            if (lNext.Count > 0)
            {
                startStep(lNext.Select(next => next.StrKey).ToList());
                return;
            }

            if (getStepFromKey(step.StrKeyParent) is StateMachineContainer parent)
            {
                if (!parent.isConditionSucceed())
                {
                    startStep(new List<string> { parent.StrKey });
                }
                else
                {
                    parent.setRunningState(EnuStateRunning.state_finish);
                    nextStepRequest(parent.StrKey);
                }
                return;
            }

            if (step.EParallelStateMachine.Equals(EnuParallelStateMachine.Main) || step.EParallelStateMachine.Equals(EnuParallelStateMachine.Both))
            {
                finishProduction(true);
            }
        }

        /// <summary>
        /// Starts the steps of the keys, each under the lock.
        /// </summary>
        public void startStep(List<string> lstrKeys)
        {
            foreach (string strKey in lstrKeys)
            {
                StateMachineStep step = getThreadSafe(strKey);
                releaseThreadSafe();
                if (step != null)
                {
                    // the container follows the step it runs, for its end test
                    if (getStepFromKey(step.StrKeyParent) is StateMachineContainer parent)
                        parent.StrCurrent = strKey;
                    step.StartProcess();
                }
            }
        }

        /// <summary>
        /// Completion of a step: a parallel step or a container moves on by itself, a step of the
        /// main line waits for the operator (nextStepRequest).
        /// </summary>
        public void Step_evProgressCompleted(string strStateKey, bool bResult, object oEvent)
        {
            StateMachineStep step = getStepFromKey(strStateKey);
            if (step == null)
                return;

            if (step is StateMachineContainer || step.EParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                nextStepRequest(strStateKey);
            }
        }

        /// <summary>
        /// A tag the left step still had pending is set unvalid, the step having not finished it.
        /// </summary>
        public void updateTagResult(string strKey)
        {
            StateMachineStep step = getStepFromKey(strKey);
            if (step == null)
                return;

            List<int> liTagKeys = (getStepFromKey(step.StrKeyParent) is StateMachineContainer parent) ? parent.TagBatch.liTagKeys : step.TagBatch.liTagKeys;
            foreach (int iTagKey in liTagKeys.ToList())
            {
                TagProduction tag = TagProductionController.getInstance().getTagFromKey(iTagKey);
                if (tag == null)
                    continue;
                if (tag.mutTag.WaitOne())
                {
                    if (tag.prodResult.CurrentSmi == strKey && tag.prodResult.ResultState.Equals(ProdResult.EnuProdResultState.Pending))
                    {
                        tag.prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Tag {0} left pending by step {1}", TagProductionController.getInstance().getIdentifierFromKey(iTagKey), strKey), LogEventType.Warning));
                    }
                    tag.mutTag.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Forgets the tags of the run and ends it.
        /// </summary>
        public void clearTags()
        {
            TagProductionController.getInstance().clearTags();
            m_bProductionRunning = false;
        }

        /// <summary>
        /// The production's title (the tag in production) changes.
        /// </summary>
        public void updateTitle(string strTitle)
        {
            evProductionControllerUpdateTitle?.Invoke(this, strTitle);
        }

        private void finishProduction(bool bShow)
        {
            m_bProductionRunning = false;
            evProductionControllerFinished?.Invoke(this, bShow);
        }

        #endregion
    }
}
