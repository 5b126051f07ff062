/*
 * Shows a tag's configuration in a WPF control as a cascade of editable items, where each item's
 * value decides which items come after it. A configuration arrives through the public
 * updateNfcConfiguration overloads or a loaded file and is kept in m_tagConfiguration. The stack
 * is then built in stages: the private updateNfcConfiguration, then updateAfterFormat, then
 * updateAfterMode, then updateAfterDT1 or updateAfterDT2. Each stage appends its items to
 * stackedConfgiure and, where the values allow, hands on to the next stage. When the user changes
 * a cascading item, its handler stores the new value, trims every item after it with clearValues,
 * and reruns the following stage. Write and save read values back from the displayed items through
 * get(), not from m_tagConfiguration.
 */
namespace BraviRen.Components.Hardware.Configuration
{
    using BraviRen.Components.Basics;
    using BraviRen.Components.Hardware.Configuration.NfcAdapter;
    using BraviRen.Components.Hardware.Configuration.NfcDisplay;
    using BraviRen.Tools;
    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Log;
    using SyvoMex.Model.Themes;
    using JalnotorTagClassLibrary.JalnotorTags;
    using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
    using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
    using JalnotorTagClassLibrary.JalnotorTags.Elason;
    using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
    using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
    using Formats = JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants.ID2s.Formats;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Logique d'interaction pour TagIntelligentMode.xaml
    /// </summary>
    public partial class TagIntelligentMode : UserControl, IUserControlBase, IUserTheme
    {
        #region fields

        /// <summary>
        /// Sentinel level for clearValues. Passing it empties the version boxes and the whole
        /// stack. Because the stack is empty by the time the trimming step runs, that step then
        /// finds nothing to remove.
        /// </summary>
        private const string KEY_CLEAR_ALL = "All";
        /// <summary>
        /// Bare extension with no leading dot. Both file dialogs prepend "*." to build their
        /// filter, so a value that starts with a dot would produce a filter of the form "*..ext".
        /// </summary>
        public static string KEY_IM_FILE_EXTENSION = "elaim";

        #endregion

        #region members

        /// <summary>
        /// Lower bound in milliseconds for every period item created by updateAfterMode (100 ms).
        /// It applies only when a default field is built there.
        /// </summary>
        private int I_100 = 100;
        /// <summary>
        /// 24*60*60*1000 = 86,400,000 ms. This is the upper bound of each of the three period-2
        /// items.
        /// </summary>
        private int I_DAY = 24 * 60 * 60 * 1000;
        /// <summary>
        /// 10*1000 = 10,000 ms. It is the starting value of a period-2 item when its period-1
        /// counterpart has no value, and the default value of event_tx_ms.
        /// </summary>
        private int I_10_SEC = 10 * 1000;
        /// <summary>
        /// 60*60*1000 = 3,600,000 ms. This is the upper bound of event_tx_ms only.
        /// </summary>
        private int I_HOUR = 60 * 60 * 1000;
        /// <summary>
        /// Threshold range bounds read by getThreshold, written as products: -40*100 = -4000 and
        /// 85*100 = 8500. Thresholds are parsed to int and compared against these numbers directly,
        /// with no scaling in this control.
        /// </summary>
        private int I_T_MIN = -40 * 100;
        private int I_T_MAX = 85 * 100;
        private int I_RH_MIN = 0;
        private int I_RH_MAX = 100;
        /// <summary>
        /// The remaining pairs follow the same pattern: -2000..2000, 0..5000, -80*100 = -8000 to
        /// 200*100 = 20000, and 30..2000. Each pair belongs to one sensor format in getThreshold.
        /// </summary>
        private int I_ANG_MIN = -2000;
        private int I_ANG_MAX = 2000;
        private int I_AI_MIN = 0;
        private int I_AI_MAX = 5000;
        private int I_TPROBE_MIN = -80 * 100;
        private int I_TPROBE_MAX = 200 * 100;
        private int I_PROXIR_MIN = 30;
        private int I_PROXIR_MAX = 2000;

        /// <summary>
        /// Created at field initialisation so that initializeInternalComponents can set their
        /// pictograms, attach the click handlers and place them in the main section.
        /// </summary>
        private CircleButton m_btnRefresh = new CircleButton();
        private CircleButton m_btnWrite = new CircleButton();
        private CircleButton m_btnLoad = new CircleButton();
        private CircleButton m_btnSave = new CircleButton();
        /// <summary>
        /// Two error panels that are added into stackedConfgiure itself. m_errorWrongVersion is
        /// used when the input is a non-null object of another type. m_error is used for null
        /// input, a failed file load, or any exception. While one is shown, the stack holds a child
        /// that is not a NfcConfigurationDisplayItem, so checkValues returns false and get()
        /// returns null.
        /// </summary>
        private TagReadError m_errorWrongVersion = new TagReadError();
        private TagReadError m_error = new TagReadError();
        #endregion

        #region constructor

        //---------------------------------------------------------------------
        public TagIntelligentMode(System.Windows.Window parent = null)
        //---------------------------------------------------------------------
        {
            // InitializeComponent must run first because it creates the named XAML elements
            // (wTitle, sectionMain, the version boxes) that the next two calls use. m_owner is
            // assigned afterwards. That is harmless because it is read only later, when
            // getDisplayItem builds items.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            m_owner = parent;

        }

        #endregion

        #region attributes

        /// <summary>
        /// Working configuration that the cascade reads for choices and defaults, and that
        /// value-changed handlers write into. It is null until a configuration is passed in or
        /// loaded, so get() and the stage methods depend on one of those happening first.
        /// </summary>
        private JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase m_tagConfiguration;


        /// <summary>
        /// Theme applied to each display item built after the last theme change. The constructor
        /// sets it through initializeInternalComponents, so the null checks before use only matter
        /// if that call is skipped.
        /// </summary>
        private UITheme m_currentUitheme;

        /// <summary>
        /// Owner window handed to getDisplayItem for each item created. It is null when the control
        /// is built without a parent.
        /// </summary>
        private System.Windows.Window m_owner;

        /// <summary>
        /// When true, the sensor format item is locked each time the stack is rebuilt from scratch.
        /// The items after it are not affected by this flag.
        /// </summary>
        private bool m_bLockSensor;

        //---------------------------------------------------------------------
        public event ReadRequestClickHandler evReadRequestClickHandler;
        //---------------------------------------------------------------------

        //---------------------------------------------------------------------
        public event WriteRequestClickHandler evWriteRequestClickHandler;
        //---------------------------------------------------------------------

        #endregion

        #region methods
        //---------------------------------------------------------------------
        public void initializeInternalComponents()
        //---------------------------------------------------------------------
        {

            // The title bar hides its unpin button and shows an education pictogram. The four
            // circle buttons below each get their pictogram and click handler before being added
            // to the main section.
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Education);

            m_btnRefresh.setPictogram(SegeoPictogram.Refresh);
            m_btnRefresh.evCircleButtonClick += BtnRefresh_evCircleButtonClick;

            m_btnWrite.setPictogram(SegeoPictogram.Edit);
            m_btnWrite.evCircleButtonClick += BtnWrite_evCircleButtonClick;

            m_btnLoad.setPictogram(SegeoPictogram.OpenFile);
            m_btnLoad.evCircleButtonClick += BtnLoad_evCircleButtonClick;

            m_btnSave.setPictogram(SegeoPictogram.Save);
            m_btnSave.evCircleButtonClick += BtnSave_evCircleButtonClick;


            // The buttons are added in this order: refresh, write, load, save.
            sectionMain.addFeatures(m_btnRefresh);
            sectionMain.addFeatures(m_btnWrite);
            sectionMain.addFeatures(m_btnLoad);
            sectionMain.addFeatures(m_btnSave);

            // Applying the default theme here stores m_currentUitheme during construction, before
            // any configuration item can be built.
            sectionConfigure.updateUserTheme(new UserTheme().component);
            updateUserTheme(new UserTheme().component);

        }
        //---------------------------------------------------------------------
        public void localizeComponents()
        //---------------------------------------------------------------------
        {
            // Sets the shared dictionary's locale from the current thread's culture before any
            // lookup. Because of this, calling the method again after a culture change refreshes
            // every text below in the new language.
            LibLocalization.getInstance().TranslationDictionnary
                .setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // Every label and tooltip is fetched by key on each call. A key missing from the
            // dictionary yields whatever the dictionary's get returns for it.
            wTitle.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagIntelligentMode_Title"));
            sectionMain.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagIntelligentMode_section"));

            m_btnRefresh.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Read"));
            m_btnRefresh.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_Read_explanation"));
            m_btnWrite.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_btnWrite"));
            m_btnWrite.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_btnWrite_explanation"));
            m_btnLoad.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_OpenFile"));
            m_btnLoad.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_OpenFile_explanation"));
            m_btnSave.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_SaveFile"));
            m_btnSave.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_SaveFile_explanation"));

            // Labels for the two read-only version boxes and the configure section header.
            ltbFirmwareVersion.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_TagVersion"));
            ltbTagTechno.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_TagTechno"));
            sectionConfigure.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagIntelligentMode_sectionConfigure"));

            // Only the wrong-version panel receives a localized message here. m_error is given no
            // text by this method.
            m_errorWrongVersion.updateErrorMessage(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Wrong_Tag_Version"));
        }

        //---------------------------------------------------------------------
        public void updateUserTheme(UserTheme theme)
        //---------------------------------------------------------------------
        {
            // Unwraps the UserTheme and forwards its component to the UITheme overload, which does
            // the work.
            updateUserTheme(theme.component);
        }
        //---------------------------------------------------------------------
        public void updateUserTheme(UITheme uitheme)
        //---------------------------------------------------------------------
        {
            // Keeps its own UITheme constructed from the argument, so later changes to the
            // caller's object do not affect items built afterwards. Display items already in the
            // stack are not passed to updateUserTheme here. They pick up a theme only when rebuilt
            // or through sectionConfigure.
            m_currentUitheme = new UITheme(uitheme);
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionMain.updateUserTheme(uitheme);
            ltbFirmwareVersion.updateUserTheme(uitheme);
            ltbTagTechno.updateUserTheme(uitheme);
            m_error.updateUserTheme(uitheme);
            m_errorWrongVersion.updateUserTheme(uitheme);
            sectionConfigure.updateUserTheme(uitheme);

            // The circle buttons are outside the XAML tree of named elements, so each must be
            // themed explicitly.
            m_btnRefresh.updateUserTheme(uitheme);
            m_btnWrite.updateUserTheme(uitheme);
            m_btnLoad.updateUserTheme(uitheme);
            m_btnSave.updateUserTheme(uitheme);

        }

        //---------------------------------------------------------------------
        void BtnSave_evCircleButtonClick(object sender)
        //---------------------------------------------------------------------
        {
            // The save dialog is filtered on the intelligent mode extension. The file is written
            // only after a confirmed choice.
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Intelligent Mode Files | *." + KEY_IM_FILE_EXTENSION;
            // ShowDialog returns a nullable bool. Only true counts, so cancelling or closing the
            // dialog writes nothing.
            if (saveFileDialog.ShowDialog() == true)
            {
                // get() returns null after any exception, for example when no configuration was
                // ever loaded or an error panel fills the stack; in that case no file is written.
                // Otherwise WriteAllText replaces any existing file at the chosen path.
                var json = get()?.toJson();
                if (json != null)
                    System.IO.File.WriteAllText(saveFileDialog.FileName, json);
            }
        }

        //---------------------------------------------------------------------
        void BtnLoad_evCircleButtonClick(object sender)
        //---------------------------------------------------------------------
        {
            // The load dialog uses the same extension as save, so files written by BtnSave can be
            // reopened here.
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Custom Frame Files | *." + KEY_IM_FILE_EXTENSION;
            if (openFileDialog.ShowDialog() == true)
            {
                try
                {
                    string json = System.IO.File.ReadAllText(openFileDialog.FileName);
                    // A fresh TagElasonBase replaces the working copy before fromJson runs. If
                    // fromJson throws, m_tagConfiguration already points to the new object, and
                    // the catch below empties the view.
                    m_tagConfiguration = new JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase();
                    m_tagConfiguration.fromJson(json);
                    clearValues(KEY_CLEAR_ALL);
                    // Rebuilds the whole stack from the loaded object. Unlike the public overload,
                    // this path leaves the stackedVersions visibility as it was.
                    updateNfcConfiguration();
                }
                catch (Exception ex)
                {
                    // Read, parse and build failures all end here: the exception is logged, the
                    // stack is emptied, and the generic error panel takes the stack's place.
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                    clearValues(KEY_CLEAR_ALL);
                    stackedConfgiure.Children.Add(m_error);
                }
            }
        }

        //---------------------------------------------------------------------
        void BtnRefresh_evCircleButtonClick(object sender)
        //---------------------------------------------------------------------
        {
            // The view is emptied before the read request is raised. The stack is rebuilt only
            // when one of the public updateNfcConfiguration overloads is later called, so with no
            // handler attached the view stays empty.
            clearValues(KEY_CLEAR_ALL);
            evReadRequestClickHandler?.Invoke(sender);
        }

        //---------------------------------------------------------------------
        void BtnWrite_evCircleButtonClick(object sender)
        //---------------------------------------------------------------------
        {
            // The write request is raised only when every displayed item passes checkValues. It
            // passes this control, the configuration assembled by get() from the displayed items,
            // and null as the third argument.
            if (checkValues() == true)
            {
                evWriteRequestClickHandler?.Invoke(this, this.get(), null);
            }
        }


        //---------------------------------------------------------------------
        void SensorFormat_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // Stores a copy of the item's field rather than the item's own object. clearValues
                // then drops every item after the format item, and updateAfterFormat rebuilds from
                // the transmit mode onward, so the mode choices match the new format.
                m_tagConfiguration.properties.sensor_format = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
                clearValues(TagElasonConstants.KEY_TAG_SENSOR_FORMAT);
                updateAfterFormat();
            }
        }

        //---------------------------------------------------------------------
        void TransmitMode_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // After trimming everything below the mode item, updateAfterMode recreates the
                // later items. Their values still stored in m_tagConfiguration are reused where
                // the rebuild allows, so switching the mode back and forth keeps earlier edits.
                m_tagConfiguration.properties.data_transmit_mode = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
                clearValues(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE);
                updateAfterMode();
            }
        }

        //---------------------------------------------------------------------
        void InfoDetect_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                m_tagConfiguration.properties.dt_sensor_info_detect = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
                // The threshold range depends on the detect choice, so only the threshold items
                // are rebuilt. In mode 1, the items after edge detect 01 are dropped and
                // updateAfterDT1 rebuilds them. In mode 2, the same happens after edge detect 02
                // through updateAfterDT2. Example for the RHT format: detect 1 gives 0..100, and
                // any other choice gives -4000..8500. In any other mode only the value is stored.
                if (m_tagConfiguration.properties.data_transmit_mode.value.Equals(1))
                {
                    clearValues(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01);
                    updateAfterDT1();
                    return;
                }
                if (m_tagConfiguration.properties.data_transmit_mode.value.Equals(2))
                {
                    clearValues(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02);
                    updateAfterDT2();
                    return;
                }

            }
        }

        //---------------------------------------------------------------------
        void EmitPeriod2_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // No item depends on the emit period, so this handler only stores the value and
                // does not trim or rebuild anything.
                m_tagConfiguration.properties.tx_emit_period_2_ms = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
            }
        }

        //---------------------------------------------------------------------
        void SensorMeasurementPeriod2_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // The stored value survives later rebuilds of the mode stage, because
                // updateAfterMode builds a default for this field only when it is null.
                m_tagConfiguration.properties.sensor_measurement_period_2_ms = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
            }
        }

        //---------------------------------------------------------------------
        void SensorDatalogPeriod2_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // Same rule as the measurement period: once this field is set, rebuilds reuse it
                // instead of copying sensor_datalog_period again.
                m_tagConfiguration.properties.sensor_datalog_period_2_ms = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
            }
        }

        //---------------------------------------------------------------------
        void EdgeDetect1_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // Edge detect 01 sits directly before the first threshold. Trimming after it and
                // calling updateAfterDT1 recreates that threshold item, keeping the stored
                // threshold if it is still within range.
                m_tagConfiguration.properties.sensor_edge_detect_01 = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
                clearValues(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01);
                updateAfterDT1();
            }
        }

        //---------------------------------------------------------------------
        void EdgeDetect2_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // For edge detect 02, choosing 3 or 4 makes updateAfterDT2 add a second threshold
                // item. Any other choice rebuilds the stack without it.
                m_tagConfiguration.properties.sensor_edge_detect_02 = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
                clearValues(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02);
                updateAfterDT2();
            }
        }

        //---------------------------------------------------------------------
        void EventTx_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // Only the value is stored. updateAfterMode keeps a non-null event_tx_ms as it is,
                // including its range.
                m_tagConfiguration.properties.event_tx_ms = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
            }
        }

        //---------------------------------------------------------------------
        void Threshold1_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // On rebuild, updateAfterDT1 and updateAfterDT2 keep this value only while it lies
                // inside the new range; otherwise they replace it with the range maximum.
                m_tagConfiguration.properties.sensor_threshold_01 = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
            }
        }

        //---------------------------------------------------------------------
        void Threshold2_evConfigurationItemValueChanged(object sender)
        //---------------------------------------------------------------------
        {
            if (sender is NfcConfigurationDisplayItem)
            {
                // Kept across rebuilds under the same in-range rule, but the item itself appears
                // only while edge detect 02 holds 3 or 4.
                m_tagConfiguration.properties.sensor_threshold_02 = new JsonField((sender as NfcConfigurationDisplayItem).getJsonfield());
            }
        }

        //---------------------------------------------------------------------
        bool checkValues()
        //---------------------------------------------------------------------
        {
            // Validation for the write button: each displayed item is checked by
            // TagFactory.matchValue against its tag, value, minimum, maximum and allowed items.
            try
            {
                bool bSuccess = true;

                #region mandatories fields for "standard" Bump like functions

                // The foreach casts each child explicitly. A TagReadError in the stack throws
                // InvalidCastException, which the catch turns into false, so writing is blocked
                // while an error panel is shown.
                foreach (NfcConfigurationDisplayItem iControl in stackedConfgiure.Children)
                {
                    var jsonfield = iControl.getJsonfield();

                    // &= on bool evaluates both sides, so every item is checked even after a
                    // failure, and a single false makes the result false. An empty stack returns
                    // true.
                    bSuccess &= TagFactory.getInstance().matchValue
                        (iControl.Tag.ToString(),
                        jsonfield.value,
                        jsonfield.minimum,
                        jsonfield.maximum,
                        jsonfield.items);
                }


                #endregion

                return bSuccess;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //---------------------------------------------------------------------
        void clearValues(string strLevel = KEY_CLEAR_ALL)
        //---------------------------------------------------------------------
        {

            // Clearing everything also blanks the firmware and techno boxes. Every other level
            // keeps those boxes and only trims the stack.
            if (strLevel.Equals(KEY_CLEAR_ALL))
            {
                ltbFirmwareVersion.setValue(string.Empty);
                ltbTagTechno.setValue(string.Empty);
                stackedConfgiure.Children.Clear();
            }

            // Maps each display item's tag to its index in the stack; TagReadError children are
            // skipped. Dictionary.Add throws on a repeated key and this method has no catch, so
            // each tag may appear only once in the stack.
            Dictionary<string, int> dictControls = new Dictionary<string, int>();

            for (int i = 0; i < stackedConfgiure.Children.Count; i++)
            {
                if (stackedConfgiure.Children[i] is NfcConfigurationDisplayItem)
                {
                    dictControls.Add((stackedConfgiure.Children[i] as NfcConfigurationDisplayItem).Tag.ToString(), i);
                }
            }

            // Removes every child after the one carrying strLevel. Example: with a stack of
            // [format, mode, period2], clearValues(mode) finds index 1; since the count 3 is
            // greater than 2, RemoveRange(2, 1) leaves [format, mode]. A level not found in the
            // stack leaves the stack unchanged.
            if (dictControls.ContainsKey(strLevel))
            {
                if (stackedConfgiure.Children.Count > dictControls[strLevel] + 1)
                {
                    stackedConfgiure.Children.RemoveRange(dictControls[strLevel] + 1, stackedConfgiure.Children.Count - (dictControls[strLevel] + 1));
                }
            }
        }

        //---------------------------------------------------------------------
        void updateNfcConfiguration()
        //---------------------------------------------------------------------
        {
            // Rebuilds from scratch: the stack and version boxes are emptied before anything is
            // added.
            clearValues(KEY_CLEAR_ALL);

            // Nothing is shown when the working copy is null or has no firmware value, and the
            // stack then stays empty.
            if (m_tagConfiguration?.version_firm?.value != null)
            {
                ltbFirmwareVersion.setValue(m_tagConfiguration.version_firm.value.ToString());
                // The technology label comes from the configuration's getTechno translated for
                // display, not from a stored property.
                ltbTagTechno.setValue(AvailableTechnoTagsTranslator.getTranslation(m_tagConfiguration.getTechno()));

                // Without a sensor format field the cascade stops after the version boxes, because
                // every later stage depends on the format.
                if (m_tagConfiguration.properties?.sensor_format != null)
                {
                    stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                        (TagElasonConstants.KEY_TAG_SENSOR_FORMAT,
                        EnuDisplayType.type_int_array,
                        m_tagConfiguration.properties.sensor_format,
                        false,
                        m_owner) as UIElement);
                    // Trims anything that follows the item just added. Right after a full clear
                    // there is nothing after it, but the same add-then-trim pattern repeats in the
                    // other stages.
                    clearValues(TagElasonConstants.KEY_TAG_SENSOR_FORMAT);
                    // Finishing step shared by every stage. Matching items get the current theme,
                    // collapsed full configuration, and user settings looked up by tag; the sensor
                    // format reads from the general section. Each item is then subscribed to its
                    // value-changed handler. Emit period 2 also reads from the general section,
                    // threshold 1 from the sensor section, and all other items from the
                    // intelligent mode section.
                    foreach (var iItem in stackedConfgiure.Children)
                    {
                        if (iItem is NfcConfigurationDisplayItem &&
                            (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_FORMAT))
                        {
                            if (m_currentUitheme != null)
                            {
                                (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                            }
                            (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                            EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                                TagFactoryElasonWrapper.KEY_SECTION_GENERAL,
                                (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                            if (settingsEntry != null)
                            {
                                (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                            }

                            // Locking applies only to the sensor format item, after the user
                            // settings have been applied.
                            if (m_bLockSensor == true)
                            {
                                (iItem as NfcConfigurationDisplayItem).lockConfigurationItem();
                            }

                            (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += SensorFormat_evConfigurationItemValueChanged;
                        }
                    }

                    // Continues the cascade with the transmit mode choices, which depend on the
                    // format just shown.
                    updateAfterFormat();
                }
            }
        }

        //---------------------------------------------------------------------
        void updateAfterFormat()
        //---------------------------------------------------------------------
        {
            // Builds a new mode field whose choices depend on the format. If the format value is
            // null, the field keeps an empty choice list and a null value, but the item is still
            // added below.
            var jsonGenericDTMode = new JsonField();
            jsonGenericDTMode.items = new List<object>();
            jsonGenericDTMode.items.Clear();
            if (m_tagConfiguration.properties.sensor_format.value != null)
            {
                int iFormat = 0;
                // Modes 0, 1 and 2 are offered for any integer format other than NONE, ID,
                // IBEACON, EDDYSTONE and DIGI_OUT. Those formats, and a format that does not
                // parse, get only mode 0.
                if (int.TryParse(m_tagConfiguration.properties.sensor_format.value.ToString(), out iFormat) == true &&
                    iFormat.Equals(Formats.FORMAT_NONE) == false &&
                    iFormat.Equals(Formats.FORMAT_ID) == false &&
                    iFormat.Equals(Formats.FORMAT_IBEACON) == false &&
                    iFormat.Equals(Formats.FORMAT_EDDYSTONE) == false &&
                    iFormat.Equals(Formats.FORMAT_DIGI_OUT) == false)

                {
                    jsonGenericDTMode.items.Add(0);
                    jsonGenericDTMode.items.Add(1);
                    jsonGenericDTMode.items.Add(2);
                }
                else
                {
                    jsonGenericDTMode.items.Add(0);
                }

                int iMode;
                // The stored mode is kept only if it parses and is among the new choices. Example:
                // stored mode 2 is kept under a format outside the excluded list, but becomes 0
                // when the format changes to ID.
                if (m_tagConfiguration.properties.data_transmit_mode?.value != null
                    && int.TryParse(m_tagConfiguration.properties.data_transmit_mode.value.ToString(), out iMode) == true
                    && jsonGenericDTMode.items.Contains(iMode) == true)
                {
                    jsonGenericDTMode.value = m_tagConfiguration.properties.data_transmit_mode.value;
                }
                else
                {
                    jsonGenericDTMode.value = 0;
                }
            }

            // Only the choices and value built here are carried into the stored mode field; other
            // parts of the previously stored field are not kept.
            m_tagConfiguration.properties.data_transmit_mode = new JsonField(jsonGenericDTMode); ;
            stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                (TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE,
                EnuDisplayType.type_int_array,
                m_tagConfiguration.properties.data_transmit_mode,
                false,
                m_owner) as UIElement);
            // Trims anything after the new mode item before wiring it, using the same
            // add-then-trim pattern as the format stage.
            clearValues(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE);
            foreach (var iItem in stackedConfgiure.Children)
            {
                if (iItem is NfcConfigurationDisplayItem &&
                    (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE))
                {
                    if (m_currentUitheme != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                    }
                    (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                    EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                        TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                        (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                    if (settingsEntry != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                    }
                    (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += TransmitMode_evConfigurationItemValueChanged;
                }
            }
            // Always continues to updateAfterMode, which decides from the mode value whether
            // anything more is shown.
            updateAfterMode();
        }

        //---------------------------------------------------------------------
        void updateAfterMode()
        //---------------------------------------------------------------------
        {
            int iMode;

            // Mode 0, or a mode that does not parse, ends the cascade at the mode item. Any other
            // mode adds the period items, and for some formats the detect, edge and threshold
            // items too.
            if (int.TryParse(m_tagConfiguration.properties.data_transmit_mode.value.ToString(), out iMode) == true &&
                    iMode.Equals(0) == false)
            {
                int iFormat = 0;
                if (int.TryParse(m_tagConfiguration.properties.sensor_format.value.ToString(), out iFormat) == true)
                {
                    // The sensor info detect item is added only for the RHT and ANG formats.
                    if (iFormat.Equals(Formats.FORMAT_RHT) || iFormat.Equals(Formats.FORMAT_ANG))
                    {
                        var jsonSensorInfoDetect = new JsonField();
                        jsonSensorInfoDetect.items = new List<object>();
                        jsonSensorInfoDetect.items.Clear();
                        // When the format number equals 3 the choices are 0 and 1; otherwise they
                        // are 2, 3 and 4.
                        if (iFormat.Equals(3))
                        {
                            jsonSensorInfoDetect.items.Add(0);
                            jsonSensorInfoDetect.items.Add(1);
                        }
                        else
                        {
                            jsonSensorInfoDetect.items.Add(2);
                            jsonSensorInfoDetect.items.Add(3);
                            jsonSensorInfoDetect.items.Add(4);
                        }

                        int iDetect;
                        // The stored detect value is kept only when it parses and is one of the
                        // choices. Otherwise the first choice is used, giving 0 or 2 depending on
                        // the branch above.
                        if (m_tagConfiguration.properties.dt_sensor_info_detect?.value != null
                            && int.TryParse(m_tagConfiguration.properties.dt_sensor_info_detect.value.ToString(), out iDetect) == true
                            && jsonSensorInfoDetect.items.Contains(iDetect) == true)
                        {
                            jsonSensorInfoDetect.value = m_tagConfiguration.properties.dt_sensor_info_detect.value;
                        }
                        else
                        {
                            jsonSensorInfoDetect.value = jsonSensorInfoDetect.items[0];
                        }

                        m_tagConfiguration.properties.dt_sensor_info_detect = new JsonField(jsonSensorInfoDetect); ;
                        stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                            (TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT,
                            EnuDisplayType.type_int_array,
                            m_tagConfiguration.properties.dt_sensor_info_detect,
                            false,
                            m_owner) as UIElement);
                    }

                }

                // The emit period 2 field is created only when absent, so a loaded or edited value
                // and its range survive rebuilds. A new field uses the range 100..86,400,000 and
                // starts from tx_emit_period_1_ms, or 10,000 if that has no value. Example: period
                // 1 of 5000 gives a period 2 of 5000.
                if (m_tagConfiguration.properties.tx_emit_period_2_ms == null)
                {
                    var jsonEmitPeriod2 = new JsonField();
                    jsonEmitPeriod2.minimum = I_100;
                    jsonEmitPeriod2.maximum = I_DAY;
                    if (m_tagConfiguration.properties.tx_emit_period_1_ms?.value != null)
                    {
                        jsonEmitPeriod2.value = m_tagConfiguration.properties.tx_emit_period_1_ms.value;
                    }
                    else
                    {
                        jsonEmitPeriod2.value = I_10_SEC; //10 seconds
                    }

                    m_tagConfiguration.properties.tx_emit_period_2_ms = new JsonField(jsonEmitPeriod2); ;
                }

                // The item is added whether or not a default was just created. Unlike the earlier
                // stages, no clearValues follows these adds.
                stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                    (TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2,
                    EnuDisplayType.type_int,
                    m_tagConfiguration.properties.tx_emit_period_2_ms,
                    false,
                    m_owner) as UIElement);


                // Seeded from sensor_measurement_period, the field without the _ms suffix, when
                // that has a value; the same range and 10,000 fallback apply.
                if (m_tagConfiguration.properties.sensor_measurement_period_2_ms == null)
                {
                    var jsonSensorMeasurementPeriod2 = new JsonField();
                    jsonSensorMeasurementPeriod2.minimum = I_100;
                    jsonSensorMeasurementPeriod2.maximum = I_DAY;
                    if (m_tagConfiguration.properties.sensor_measurement_period?.value != null)
                    {
                        jsonSensorMeasurementPeriod2.value = m_tagConfiguration.properties.sensor_measurement_period.value;
                    }
                    else
                    {
                        jsonSensorMeasurementPeriod2.value = I_10_SEC; //10 seconds
                    }

                    m_tagConfiguration.properties.sensor_measurement_period_2_ms = new JsonField(jsonSensorMeasurementPeriod2); ;
                }

                stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                    (TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS,
                    EnuDisplayType.type_int,
                    m_tagConfiguration.properties.sensor_measurement_period_2_ms,
                    false,
                    m_owner) as UIElement);

                // Seeded from sensor_datalog_period under the same rule and range as the other two
                // period-2 fields.
                if (m_tagConfiguration.properties.sensor_datalog_period_2_ms == null)
                {
                    var jsonSensorDatalogPeriod2 = new JsonField();
                    jsonSensorDatalogPeriod2.minimum = I_100;
                    jsonSensorDatalogPeriod2.maximum = I_DAY;
                    if (m_tagConfiguration.properties.sensor_datalog_period?.value != null)
                    {
                        jsonSensorDatalogPeriod2.value = m_tagConfiguration.properties.sensor_datalog_period.value;
                    }
                    else
                    {
                        jsonSensorDatalogPeriod2.value = I_10_SEC; //10 seconds
                    }

                    m_tagConfiguration.properties.sensor_datalog_period_2_ms = new JsonField(jsonSensorDatalogPeriod2); ;
                }
                stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                    (TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS,
                    EnuDisplayType.type_int,
                    m_tagConfiguration.properties.sensor_datalog_period_2_ms,
                    false,
                    m_owner) as UIElement);
                // event_tx_ms has no first-period source. When absent it starts at 10,000 with the
                // range 100..3,600,000.
                if (m_tagConfiguration.properties.event_tx_ms == null)
                {
                    var jsonEventTx = new JsonField();
                    jsonEventTx.minimum = I_100;
                    jsonEventTx.maximum = I_HOUR;
                    jsonEventTx.value = I_10_SEC; //10 seconds

                    m_tagConfiguration.properties.event_tx_ms = new JsonField(jsonEventTx); ;
                }
                stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                    (TagElasonConstants.KEY_TAG_EVENT_TX,
                    EnuDisplayType.type_int,
                    m_tagConfiguration.properties.event_tx_ms,
                    false,
                    m_owner) as UIElement);

                // Wires the items added in this stage by matching on tag: up to five, since the
                // detect item exists only for RHT and ANG. The loop uses as-casts without a type
                // check on every child.
                foreach (var iItem in stackedConfgiure.Children)
                {
                    if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT))
                    {
                        if (m_currentUitheme != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                        }
                        (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                        EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                            TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                            (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                        if (settingsEntry != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                        }
                        (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += InfoDetect_evConfigurationItemValueChanged;
                    }

                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2))
                    {
                        if (m_currentUitheme != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                        }
                        (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                        EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                            TagFactoryElasonWrapper.KEY_SECTION_GENERAL,
                            (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                        if (settingsEntry != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                        }
                        (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += EmitPeriod2_evConfigurationItemValueChanged;
                    }


                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS))
                    {
                        if (m_currentUitheme != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                        }
                        (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                        EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                            TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                            (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                        if (settingsEntry != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                        }
                        (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += SensorMeasurementPeriod2_evConfigurationItemValueChanged;
                    }


                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS))
                    {
                        if (m_currentUitheme != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                        }
                        (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                        EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                            TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                            (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                        if (settingsEntry != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                        }
                        (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += SensorDatalogPeriod2_evConfigurationItemValueChanged;
                    }


                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_EVENT_TX))
                    {
                        if (m_currentUitheme != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                        }
                        (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                        EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                            TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                            (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                        if (settingsEntry != null)
                        {
                            (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                        }
                        (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += EventTx_evConfigurationItemValueChanged;
                    }
                }


                // Edge detect and thresholds are offered only for the seven formats that
                // getThreshold gives a range for, so each threshold built later has a valid range.
                if (iFormat.Equals(Formats.FORMAT_T) ||
                    iFormat.Equals(Formats.FORMAT_RHT) ||
                    iFormat.Equals(Formats.FORMAT_ANG) ||
                    iFormat.Equals(Formats.FORMAT_ANALOG_IN) ||
                    iFormat.Equals(Formats.FORMAT_T_EN) ||
                    iFormat.Equals(Formats.FORMAT_TF_EN) ||
                    iFormat.Equals(Formats.FORMAT_PROXIR))
                {
                    var jsonGenericDTMode = new JsonField();
                    jsonGenericDTMode.items = new List<object>();
                    jsonGenericDTMode.items.Clear();
                    // Mode 1 shows edge detect 01 followed by threshold 1.
                    if (iMode.Equals(1))
                    {

                        // Edge detect 01 is built only when absent; an existing field is kept as
                        // it is, including its choices. A new field offers 0, 1 and 3. Its value
                        // is copied from edge detect 02 when that holds 0, 1 or 2, and is 0
                        // otherwise.
                        if (m_tagConfiguration.properties.sensor_edge_detect_01 == null)
                        {
                            jsonGenericDTMode.items.Add(0);
                            jsonGenericDTMode.items.Add(1);
                            jsonGenericDTMode.items.Add(3);
                            int iDetectMode;
                            if (m_tagConfiguration.properties.sensor_edge_detect_02?.value != null
                                    && int.TryParse(m_tagConfiguration.properties.sensor_edge_detect_02.value.ToString(), out iDetectMode) == true
                                    && (iDetectMode.Equals(0) || iDetectMode.Equals(1) || iDetectMode.Equals(2)))
                            {
                                jsonGenericDTMode.value = m_tagConfiguration.properties.sensor_edge_detect_02.value;
                            }
                            else
                            {
                                jsonGenericDTMode.value = 0;
                            }

                            m_tagConfiguration.properties.sensor_edge_detect_01 = new JsonField(jsonGenericDTMode); ;
                        }

                        stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                            (TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01,
                            EnuDisplayType.type_int_array,
                            m_tagConfiguration.properties.sensor_edge_detect_01,
                            false,
                            m_owner) as UIElement);
                        // Trims anything after the edge detect 01 item, so the threshold stage
                        // always starts from it.
                        clearValues(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01);
                        foreach (var iItem in stackedConfgiure.Children)
                        {
                            if (iItem is NfcConfigurationDisplayItem &&
                                (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01))
                            {
                                if (m_currentUitheme != null)
                                {
                                    (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                                }
                                (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                                EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                                    TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                                    (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                                if (settingsEntry != null)
                                {
                                    (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                                }
                                (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += EdgeDetect1_evConfigurationItemValueChanged;
                            }
                        }

                        // Hands over to the threshold stage for mode 1, then returns so the mode-2
                        // branch below is never reached.
                        updateAfterDT1();
                        return;
                    }
                    else if (iMode.Equals(2))
                    {
                        // Mode 2 always offers 0 and 1. It adds 3 and 4 unless the format number
                        // is 4, 9 or 12.
                        jsonGenericDTMode.items.Add(0);
                        jsonGenericDTMode.items.Add(1);
                        if (iFormat.Equals(4) == false &&
                            iFormat.Equals(9) == false &&
                            iFormat.Equals(12) == false)
                        {
                            jsonGenericDTMode.items.Add(3);
                            jsonGenericDTMode.items.Add(4);
                        }

                        // Unlike mode 1, this field is rebuilt every time. An existing edge detect
                        // 02 is kept only if it is among the new choices. Example: with format
                        // number 9 and a stored value of 3, the choices are only 0 and 1, so the
                        // value resets to 0 and no second threshold follows.
                        if (m_tagConfiguration.properties.sensor_edge_detect_02 != null)
                        {
                            int iDetectMode;
                            if (m_tagConfiguration.properties.sensor_edge_detect_02?.value != null
                                && int.TryParse(m_tagConfiguration.properties.sensor_edge_detect_02.value.ToString(), out iDetectMode) == true
                                && jsonGenericDTMode.items.Contains(iDetectMode) == true)
                            {
                                jsonGenericDTMode.value = m_tagConfiguration.properties.sensor_edge_detect_02.value;
                            }
                            else
                            {
                                jsonGenericDTMode.value = 0;
                            }
                        }
                        else
                        {

                            // With no edge detect 02 yet, the value is copied from edge detect 01
                            // when that holds 0, 1 or 2, and is 0 otherwise.
                            int iDetectMode;
                            if (m_tagConfiguration.properties.sensor_edge_detect_01?.value != null
                                    && int.TryParse(m_tagConfiguration.properties.sensor_edge_detect_01.value.ToString(), out iDetectMode) == true
                                    && (iDetectMode.Equals(0) || iDetectMode.Equals(1) || iDetectMode.Equals(2)))
                            {
                                jsonGenericDTMode.value = m_tagConfiguration.properties.sensor_edge_detect_01.value;
                            }
                            else
                            {
                                jsonGenericDTMode.value = 0;
                            }
                        }

                        m_tagConfiguration.properties.sensor_edge_detect_02 = new JsonField(jsonGenericDTMode); ;
                        stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                            (TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02,
                            EnuDisplayType.type_int_array,
                            m_tagConfiguration.properties.sensor_edge_detect_02,
                            false,
                            m_owner) as UIElement);
                        // Trims anything after the new edge detect 02 item before it is wired.
                        clearValues(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02);
                        foreach (var iItem in stackedConfgiure.Children)
                        {
                            if (iItem is NfcConfigurationDisplayItem &&
                                (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02))
                            {
                                if (m_currentUitheme != null)
                                {
                                    (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                                }
                                (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                                EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                                    TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                                    (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                                if (settingsEntry != null)
                                {
                                    (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                                }
                                (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += EdgeDetect2_evConfigurationItemValueChanged;
                            }
                        }

                        // Builds threshold 1 and, for edge values 3 or 4, threshold 2.
                        updateAfterDT2();
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        void updateAfterDT1()
        //---------------------------------------------------------------------
        {

            // The range starts at 0..0 with no value, so a format that getThreshold does not
            // handle produces no threshold item.
            var jsonThreshold = new JsonField();
            jsonThreshold.minimum = 0;
            jsonThreshold.maximum = 0;
            bool bValidMode = false;
            jsonThreshold.value = null;

            int iValueFormat, iValueInfoDetect = 0;
            // A missing info detect counts as 0. An info detect that is present but does not parse
            // skips the threshold entirely.
            if (int.TryParse(m_tagConfiguration.properties.sensor_format.value.ToString(), out iValueFormat) == true &&
                (m_tagConfiguration.properties.dt_sensor_info_detect?.value == null || int.TryParse(m_tagConfiguration.properties.dt_sensor_info_detect.value.ToString(), out iValueInfoDetect) == true))
            {
                var ret = getThreshold(iValueFormat, iValueInfoDetect);
                bValidMode = ret.Item1;
                jsonThreshold.minimum = ret.Item2;
                jsonThreshold.maximum = ret.Item3;

            }
            if (bValidMode)
            {
                int iThreshold;
                // The stored threshold is kept only when it parses and lies in [min, max];
                // otherwise it is set to the maximum. Example for format T (-4000..8500): 2000 is
                // kept and 9000 becomes 8500. The bounds are reparsed from their string form
                // because the JsonField stores them as objects.
                if (m_tagConfiguration.properties.sensor_threshold_01?.value != null
                    && int.TryParse(m_tagConfiguration.properties.sensor_threshold_01.value.ToString(), out iThreshold) == true
                    && iThreshold <= int.Parse(jsonThreshold.maximum.ToString())
                    && iThreshold >= int.Parse(jsonThreshold.minimum.ToString()))
                {
                    jsonThreshold.value = m_tagConfiguration.properties.sensor_threshold_01.value;
                }
                else
                {
                    jsonThreshold.value = jsonThreshold.maximum;
                }
                m_tagConfiguration.properties.sensor_threshold_01 = new JsonField(jsonThreshold); ;
                stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                    (TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01,
                    EnuDisplayType.type_int,
                    m_tagConfiguration.properties.sensor_threshold_01,
                    false,
                    m_owner) as UIElement);
            }

            // Threshold 1 takes its user settings from the sensor section and its changes go to
            // Threshold1_evConfigurationItemValueChanged.
            foreach (var iItem in stackedConfgiure.Children)
            {
                if (iItem is NfcConfigurationDisplayItem &&
                    (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01))
                {
                    if (m_currentUitheme != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                    }
                    (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                    EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                        TagFactoryElasonWrapper.KEY_SECTION_SENSOR,
                        (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                    if (settingsEntry != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                    }
                    (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += Threshold1_evConfigurationItemValueChanged;
                }
            }
        }

        //---------------------------------------------------------------------
        void updateAfterDT2()
        //---------------------------------------------------------------------
        {
            // Same first-threshold logic as updateAfterDT1. In addition, bSuccess records whether
            // the info detect could be read, and the second threshold reuses it.
            var jsonThreshold = new JsonField();
            jsonThreshold.minimum = 0;
            jsonThreshold.maximum = 0;
            bool bValidMode = false;
            jsonThreshold.value = null;

            int iValueFormat, iValueInfoDetect = 0;
            if (int.TryParse(m_tagConfiguration.properties.sensor_format.value.ToString(), out iValueFormat) == true)
            {
                // True when info detect is absent, in which case it is treated as 0, or when it
                // parses as an integer.
                bool bSuccess = m_tagConfiguration.properties.dt_sensor_info_detect?.value == null || int.TryParse(m_tagConfiguration.properties.dt_sensor_info_detect.value.ToString(), out iValueInfoDetect);
                if (bSuccess == true)
                {
                    var ret = getThreshold(iValueFormat, iValueInfoDetect);
                    bValidMode = ret.Item1;
                    jsonThreshold.minimum = ret.Item2;
                    jsonThreshold.maximum = ret.Item3;

                }
                if (bValidMode)
                {
                    int iThreshold;
                    if (m_tagConfiguration.properties.sensor_threshold_01?.value != null
                               && int.TryParse(m_tagConfiguration.properties.sensor_threshold_01.value.ToString(), out iThreshold) == true
                               && iThreshold <= int.Parse(jsonThreshold.maximum.ToString())
                               && iThreshold >= int.Parse(jsonThreshold.minimum.ToString()))
                    {
                        jsonThreshold.value = m_tagConfiguration.properties.sensor_threshold_01.value;
                    }
                    else
                    {
                        jsonThreshold.value = jsonThreshold.maximum;
                    }
                    m_tagConfiguration.properties.sensor_threshold_01 = new JsonField(jsonThreshold); ;
                    stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                        (TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01,
                        EnuDisplayType.type_int,
                        m_tagConfiguration.properties.sensor_threshold_01,
                        false,
                        m_owner) as UIElement);
                }

                int iSendMode;
                // A second threshold exists only when edge detect 02 parses to 3 or 4. It gets the
                // same range as the first because getThreshold is called with the same arguments.
                if (int.TryParse(m_tagConfiguration.properties.sensor_edge_detect_02.value.ToString(), out iSendMode) == true && (iSendMode.Equals(3) || iSendMode.Equals(4)))
                {
                    var jsonThreshold2 = new JsonField();
                    bool bValidMode2 = false;
                    jsonThreshold2.value = null;
                    if (bSuccess == true)
                    {
                        var ret = getThreshold(iValueFormat, iValueInfoDetect);
                        bValidMode2 = ret.Item1;
                        jsonThreshold2.minimum = ret.Item2;
                        jsonThreshold2.maximum = ret.Item3;

                    }
                    if (bValidMode2)
                    {
                        int iThreshold;
                        // Threshold 2 follows the same rule as threshold 1: it is kept inside the
                        // range and set to the maximum otherwise.
                        if (m_tagConfiguration.properties.sensor_threshold_02?.value != null
                               && int.TryParse(m_tagConfiguration.properties.sensor_threshold_02.value.ToString(), out iThreshold) == true
                               && iThreshold <= int.Parse(jsonThreshold2.maximum.ToString())
                               && iThreshold >= int.Parse(jsonThreshold2.minimum.ToString()))
                        {
                            jsonThreshold2.value = m_tagConfiguration.properties.sensor_threshold_02.value;
                        }
                        else
                        {
                            jsonThreshold2.value = jsonThreshold2.maximum;
                        }
                        m_tagConfiguration.properties.sensor_threshold_02 = new JsonField(jsonThreshold2); ;
                        stackedConfgiure.Children.Add(TagFactoryWrapper.getInstance().getDisplayItem
                            (TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02,
                            EnuDisplayType.type_int,
                            m_tagConfiguration.properties.sensor_threshold_02,
                            false,
                            m_owner) as UIElement);
                    }
                }
            }

            // Threshold 1 reads its settings from the sensor section, as in updateAfterDT1, while
            // threshold 2 reads from the intelligent mode section.
            foreach (var iItem in stackedConfgiure.Children)
            {
                if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01))
                {
                    if (m_currentUitheme != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                    }
                    (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                    EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                        TagFactoryElasonWrapper.KEY_SECTION_SENSOR,
                        (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                    if (settingsEntry != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                    }
                    (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += Threshold1_evConfigurationItemValueChanged;
                }

                else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02))
                {
                    if (m_currentUitheme != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUserTheme(m_currentUitheme);
                    }
                    (iItem as NfcConfigurationDisplayItem).displayFullConfig(false);
                    EntrySettings settingsEntry = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON,
                        TagFactoryElasonWrapper.KEY_SECTION_INTELLIGENT_MODE,
                        (iItem as NfcConfigurationDisplayItem).Tag.ToString());
                    if (settingsEntry != null)
                    {
                        (iItem as NfcConfigurationDisplayItem).updateUI(settingsEntry);
                    }
                    (iItem as NfcConfigurationDisplayItem).evConfigurationItemValueChanged += Threshold2_evConfigurationItemValueChanged;
                }
            }
        }

        //---------------------------------------------------------------------
        Tuple<bool, int, int> getThreshold(int ivalueFormat, int ivalueInfoDetect)
        //---------------------------------------------------------------------
        {
            // Returns (found, min, max) for a sensor format. Unknown formats give (false, 0, 0),
            // which makes the callers skip the threshold.
            bool bSuccess = false;
            int iMin = 0;
            int iMax = 0;
            if (ivalueFormat.Equals(Formats.FORMAT_T))
            {
                iMin = I_T_MIN;
                iMax = I_T_MAX;
                bSuccess = true;
            }
            else if (ivalueFormat.Equals(Formats.FORMAT_RHT))
            {
                // For RHT the range depends on the detect choice: 1 gives 0..100, and every other
                // value gives -4000..8500.
                if (ivalueInfoDetect.Equals(1))
                {
                    iMin = I_RH_MIN;
                    iMax = I_RH_MAX;
                }
                else
                {
                    iMin = I_T_MIN;
                    iMax = I_T_MAX;
                }
                bSuccess = true;
            }
            else if (ivalueFormat.Equals(Formats.FORMAT_ANG))
            {
                iMin = I_ANG_MIN;
                iMax = I_ANG_MAX;
                bSuccess = true;
            }
            else if (ivalueFormat.Equals(Formats.FORMAT_ANALOG_IN))
            {
                iMin = I_AI_MIN;
                iMax = I_AI_MAX;
                bSuccess = true;
            }
            else if (ivalueFormat.Equals(Formats.FORMAT_T_EN))
            {
                iMin = I_T_MIN;
                iMax = I_T_MAX;
                bSuccess = true;
            }
            else if (ivalueFormat.Equals(Formats.FORMAT_TF_EN))
            {
                // Example: format TF_EN returns (true, -8000, 20000), and PROXIR returns (true,
                // 30, 2000).
                iMin = I_TPROBE_MIN;
                iMax = I_TPROBE_MAX;
                bSuccess = true;
            }
            else if (ivalueFormat.Equals(Formats.FORMAT_PROXIR))
            {
                iMin = I_PROXIR_MIN;
                iMax = I_PROXIR_MAX;
                bSuccess = true;
            }
            return new Tuple<bool, int, int>(bSuccess, iMin, iMax);


        }

        //---------------------------------------------------------------------
        public bool updateNfcConfiguration(object tag)
        //---------------------------------------------------------------------
        {
            try
            {
                // Only a TagElasonBase is shown. Any other non-null object gets the wrong-version
                // panel, and null gets the generic error panel. The return value tells the caller
                // which happened.
                if (tag is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase)
                {
                    // m_tagConfiguration is a new object filled by copy, not the caller's
                    // reference. Edits made through the handlers go into this working copy.
                    m_tagConfiguration = new JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase();
                    m_tagConfiguration.copy(tag as JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase);
                    // The version panel is made visible only on this path. Both error branches
                    // collapse it.
                    stackedVersions.Visibility = Visibility.Visible;
                    updateNfcConfiguration();

                    return true;
                }
                else if (tag != null)
                {
                    clearValues(KEY_CLEAR_ALL);
                    stackedVersions.Visibility = Visibility.Collapsed;
                    stackedConfgiure.Children.Add(m_errorWrongVersion);
                    return false;
                }
                else
                {
                    clearValues(KEY_CLEAR_ALL);
                    stackedVersions.Visibility = Visibility.Collapsed;
                    stackedConfgiure.Children.Add(m_error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from copying or building are logged and replaced by the generic error
                // panel. Here the version panel's visibility is left as it was.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                clearValues(KEY_CLEAR_ALL);
                stackedConfgiure.Children.Add(m_error);
                return false;
            }
        }

        //---------------------------------------------------------------------
        public bool updateNfcConfiguration(string config, string values)
        //---------------------------------------------------------------------
        {
            try
            {
                // Parses the raw config and values strings through TagFactory and passes Item1 to
                // the object overload. A tag of another type therefore ends up with the
                // wrong-version panel, and a parse exception with the generic error panel.
                var tuple = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getTagProperties(config, values);

                return updateNfcConfiguration(tuple.Item1);

            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                clearValues(KEY_CLEAR_ALL);
                stackedConfgiure.Children.Add(m_error);
                return false;
            }
        }

        //---------------------------------------------------------------------
        public JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase get()
        //---------------------------------------------------------------------
        {
            // Builds the configuration to write or save from the displayed items, not from
            // m_tagConfiguration. Any exception returns null; this includes no configuration
            // having been loaded, or an error panel sitting in the stack.
            try
            {
                var configuration = new JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase();

                // The firmware version and info_app come from the working copy, because no
                // displayed item carries them.
                configuration.version_firm = m_tagConfiguration.version_firm;
                configuration.info_app = m_tagConfiguration.info_app;
                // Fresh properties are created, so any property without a displayed item (for
                // example the first-period fields) is not carried over from the working copy.
                configuration.properties = new JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common.ElasonGenericProperties();

                foreach (var iItem in stackedConfgiure.Children)
                {
                    if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_FORMAT))
                    {
                        configuration.properties.sensor_format = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE))
                    {
                        configuration.properties.data_transmit_mode = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT))
                    {
                        configuration.properties.dt_sensor_info_detect = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2))
                    {
                        configuration.properties.tx_emit_period_2_ms = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if (configuration.version_firm?.value != null &&
                        (configuration.version_firm.value.ToString().StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0))
                        || configuration.version_firm.value.ToString().StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0))
                        || configuration.version_firm.value.ToString().StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
                        && (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS))
                    {
                        configuration.properties.sensor_measurement_period_2_ms = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if (configuration.version_firm?.value != null &&
                        (configuration.version_firm.value.ToString().StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0))
                        || configuration.version_firm.value.ToString().StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0))
                        || configuration.version_firm.value.ToString().StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
                        && (iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS))
                    {
                        configuration.properties.sensor_datalog_period_2_ms = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }

                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01))
                    {
                        configuration.properties.sensor_edge_detect_01 = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02))
                    {
                        configuration.properties.sensor_edge_detect_02 = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_EVENT_TX))
                    {
                        configuration.properties.event_tx_ms = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01))
                    {
                        configuration.properties.sensor_threshold_01 = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                    else if ((iItem as NfcConfigurationDisplayItem).Tag.Equals(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02))
                    {
                        configuration.properties.sensor_threshold_02 = (iItem as NfcConfigurationDisplayItem).getJsonfield();
                    }
                }


                return configuration;
            }
            catch (Exception)
            {
                return null;
            }
        }

        //---------------------------------------------------------------------
        public void updateForProduction()
        //---------------------------------------------------------------------
        {
            // Production mode hides the refresh and write buttons. Load and save stay available,
            // as does editing the displayed items.
            m_btnRefresh.Visibility = Visibility.Collapsed;
            m_btnWrite.Visibility = Visibility.Collapsed;
        }
        //---------------------------------------------------------------------
        #endregion
    }

}
