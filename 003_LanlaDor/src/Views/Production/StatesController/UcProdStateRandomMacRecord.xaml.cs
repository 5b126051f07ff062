/*
 * Shows the sensor readings of one tag at a time for a production state machine step, along with a
 * progress bar and a result verdict. The state machine drives it through startProcess, then
 * repeated reportProcessProgression calls, then completedProcess. reportProcessProgression acts on
 * the runtime type of its object. A Tuple<JalnotorBaseData, int, bool> rebuilds the value panel
 * and moves the progress bar, a string fills llCurrBleDevice, and a Stopwatch shows elapsed time
 * to Manufacturer and Developer users only. Rows created at runtime are styled from
 * m_currentTheme, which updateUserTheme keeps current, and every reading shown is also written to
 * ProductionLogger.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateRandomMacRecord.xaml
    /// </summary>
    public partial class UcProdStateRandomMacRecord : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        #region CONSTANTES
        /// <summary>
        /// Row labels for the readings; the same text is also used in the production log line, so
        /// changing a key changes both the screen and the log.
        /// </summary>
        private const string STR_KEY_TEMPERATURE            = "Temperature";
        private const string STR_KEY_HUMIDITY               = "humidity";
        private const string STR_KEY_MAGNETIC               = "Magnetic";
        private const string STR_KEY_MOVEMENT               = "Movement";
        private const string STR_KEY_ANGULAR_X              = "ANG X";
        private const string STR_KEY_ANGULAR_Y              = "ANG Y";
        private const string STR_KEY_ANGULAR_Z              = "ANG Z";
        private const string STR_KEY_DIGITAL_INPUT          = "Digital Input";
        private const string STR_KEY_ANALOG_INPUT           = "ANALOG Input";
        private const string STR_KEY_DIGITAL_OUTPUT         = "Digital Output";
        private const string STR_KEY_PIR                    = "PIR";
        #endregion

        #region VARIABLES
        /// <summary>
        /// Last state object passed to set or update, returned by get; stays null until one of
        /// those runs.
        /// </summary>
        private StateMachineStateObject m_currentStateMachineObject = null;
        /// <summary>
        /// Created in code rather than XAML; its ButtonReload is placed in sectionParameters during
        /// initialization and bound to a flow in startProcess.
        /// </summary>
        private BluetoothReloadCircleButton btnReloadBluetooth = new BluetoothReloadCircleButton();
        /// <summary>
        /// Copy of the theme last applied, used to style the labels that updateMeasurement builds
        /// at runtime.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();
        #endregion

        #region CONSTRUCTEUR
        public UcProdStateRandomMacRecord()
        {
            // Must run before the other two calls, which use XAML-named elements such as wTitle
            // and progressState.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region METHODES
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setTitle(Properties.Resources.UcProdStateBleRecords_BleRecords);
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.Tag);
            sectionParameters.SectionTitle = Properties.Resources.UcProdStateBleRecords_section_ble_record;
            // Made visible only by reportProcessProgression when a Stopwatch arrives for a
            // Manufacturer or Developer user; nothing in this class hides it again.
            llBleWaitingTiming.Visibility  = Visibility.Hidden;
            // This handler only shows an information popup to the user; it does not start any
            // reload work itself.
            btnReloadBluetooth.evPrepareReload += BtnReloadBluetooth_evPrepareReload;
            sectionParameters.addFeatures(btnReloadBluetooth.ButtonReload);

            // Applying the configured theme here also sets m_currentTheme before any dynamic rows
            // are built.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);

            progressState.reset();
        }

        public void localizeComponents()
        {
            sectionValues.SectionTitle = Properties.Resources.UcProdStateBleRecords_records_values;
            progressState.setDisplayresultMessage(Properties.Resources.Generic_result_valid_recods, 
                Properties.Resources.Generic_result_unvalid_records, Properties.Resources.Generic_result_unvalid_name);
            llCurrBleDevice.setDisplayLabel(Properties.Resources.UcProdStateBleRecords_currBleDevice);
            llBleWaitingTiming.setDisplayLabel(Properties.Resources.UcProdStateBleRecords_llBleWaitingTiming);
        }

        private void BtnReloadBluetooth_evPrepareReload(object sender)
        {
            // The using declaration disposes the popup when the handler returns, after notifyUser.
            using var _notification = new BraviRen.Dialog.NotificationPopup(
                BraviRen.Dialog.EnuPopupNotificationLevel.Information);
            _notification.setMessage(Properties.Resources.BtnBleReload_NotifyUser);
            _notification.notifyUser();
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionValues.updateUserTheme(uitheme);

            llBleWaitingTiming.updateUserTheme(uitheme);
            llCurrBleDevice.updateUserTheme(uitheme);

            // Stored so that rows added later by addTagInformation and addAdditionnalInformations
            // follow the new theme; rows already shown are not restyled.
            m_currentTheme = new UITheme(uitheme);
            progressState.updateUserTheme(uitheme);
            btnReloadBluetooth.updateUserTheme(uitheme);
        }

        public void clear()
        {
            // Resets the progress display only; the tag rows in stackedDynamicConfig stay until
            // the next updateMeasurement or update.
            progressState.reset();
            setResultUnknownState();
        }

        public void setResultUnknownState()
        { 
            progressState.setResultUnknownState();
        }

        public void setResultState(bool bResultValid)
        {
            progressState.setResultState(bResultValid, true);
        }

        public void setProgressionPurcentage(double dCurrentPurcentage)
        {
            progressState.setProgressionPurcentage(dCurrentPurcentage);
        }


        public void setProgressionMessage(string displayMessage)
        {
            progressState.setProgressionMessage(displayMessage);
        }

        /// <summary>
        /// Rebuilds the whole value panel for one tag, so only the latest tag is ever shown. Each
        /// reading that is present is displayed and logged under iTagKey. A null jalnotorData or a
        /// null sensor leaves just the tag name rows.
        /// </summary>
        private void updateMeasurement(JalnotorBaseData jalnotorData, int iTagKey, bool bValid)
        {
            // Clearing first means the panel only ever holds the rows of the tag passed in this
            // call.
            stackedDynamicConfig.Children.Clear();

            // The display name is looked up from the integer key and used for both the validity
            // row and the heading row below.
            string strDisplayTagName = TagProductionController.getInstance().getTagName(iTagKey);
            addTagInformation(strDisplayTagName, bValid);

            // Second row with the same name, a larger top margin of 25 and no validity column,
            // acting as a heading above the readings.
            var llMacSettings = new LabelizedLabel();
            llMacSettings.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            llMacSettings.updateUserTheme(m_currentTheme);
            llMacSettings.Margin = new System.Windows.Thickness(10, 25, 10, 5);
            llMacSettings.setDisplayLabel(strDisplayTagName);
            llMacSettings.setColumValidityVisible(false);
            stackedDynamicConfig.Children.Add(llMacSettings);


            if (jalnotorData != null && jalnotorData.sensor != null)
            {
                //TEMPERATURE
                if (jalnotorData.sensor.temperature != null)
                {
                    double dTemperature;
                    // The value is turned into text and parsed back; if parsing fails the row is
                    // silently left out. A parsed 21.456 is shown as "21.46".
                    if (Double.TryParse(jalnotorData.sensor.temperature.value.ToString(), out dTemperature))
                        addAdditionnalInformations(iTagKey, STR_KEY_TEMPERATURE, dTemperature.ToString("0.00"));
                }

                //HYMIDITY
                if (jalnotorData.sensor.humidity != null)
                {
                    double dHumidity;
                    if (Double.TryParse(jalnotorData.sensor.humidity.value.ToString(), out dHumidity))
                        addAdditionnalInformations(iTagKey, STR_KEY_HUMIDITY, dHumidity.ToString("0.00"));
                }

                //ANALOG INPUT
                if (jalnotorData.sensor.analoginput != null)
                {
                    double dAnalog;
                    if (Double.TryParse(jalnotorData.sensor.analoginput.value.ToString(), out dAnalog))
                        addAdditionnalInformations(iTagKey, STR_KEY_ANALOG_INPUT, dAnalog.ToString("0.00"));
                }

                //ANGULAR
                if (jalnotorData.sensor.angular != null && 3 <= jalnotorData.sensor.angular.Length)
                {
                    // Entries 0, 1 and 2 map to X, Y and Z; a null entry skips only its own row.
                    double dAngX;
                    if (jalnotorData.sensor.angular[0] != null)
                    {
                        if (Double.TryParse(jalnotorData.sensor.angular[0].value.ToString(), out dAngX))
                            addAdditionnalInformations(iTagKey, STR_KEY_ANGULAR_X, dAngX.ToString("0.00"));
                    }
                    //ANG Y
                    double dAngY;
                    if (jalnotorData.sensor.angular[1] != null)
                    {
                        if (Double.TryParse(jalnotorData.sensor.angular[1].value.ToString(), out dAngY))
                            addAdditionnalInformations(iTagKey, STR_KEY_ANGULAR_Y, dAngY.ToString("0.00"));
                    }
                    //ANG Z
                    double dAngZ;
                    if (jalnotorData.sensor.angular[2] != null)
                    {
                        if (Double.TryParse(jalnotorData.sensor.angular[2].value.ToString(), out dAngZ))
                            addAdditionnalInformations(iTagKey, STR_KEY_ANGULAR_Z, dAngZ.ToString("0.00"));
                    }
                }

                //DIGITAL OUTPUT
                if (jalnotorData.sensor.digitaloutput != null)
                {
                    // Level/counter readings are shown as text with no parsing, for example a
                    // level L and counter 3 give "State:L / Count:3".
                    addAdditionnalInformations(iTagKey, STR_KEY_DIGITAL_OUTPUT, String.Format("State:{0} / Count:{1}", 
                        jalnotorData.sensor.digitaloutput.level, jalnotorData.sensor.digitaloutput.counter));
                }

                // MAGNETIC
                if (jalnotorData.sensor.magnetic != null)
                {
                    // Rows are added in a fixed order: temperature, humidity, analog, angular,
                    // digital output, magnetic, movement, digital input, PIR.
                    addAdditionnalInformations(iTagKey, STR_KEY_MAGNETIC, String.Format("State:{0} / Count:{1}",
                        jalnotorData.sensor.magnetic.level, jalnotorData.sensor.magnetic.counter));
                }

                //MOVEMENT
                if (jalnotorData.sensor.movement != null)
                {
                    addAdditionnalInformations(iTagKey, STR_KEY_MOVEMENT, String.Format("State:{0} / Count:{1}",
                        jalnotorData.sensor.movement.level, jalnotorData.sensor.movement.counter));
                }

                //DIGITAL INPUT
                if (jalnotorData.sensor.digitalinput != null)
                {
                    addAdditionnalInformations(iTagKey, STR_KEY_DIGITAL_INPUT, String.Format("State:{0} / Count:{1}",
                        jalnotorData.sensor.digitalinput.level, jalnotorData.sensor.digitalinput.counter));
                }

                //PIR
                if (jalnotorData.sensor.pir != null)
                {
                    addAdditionnalInformations(iTagKey, STR_KEY_PIR, String.Format("State:{0} / Count:{1}",
                        jalnotorData.sensor.pir.level, jalnotorData.sensor.pir.counter));
                }
            }
        }

        /// <summary>
        /// Adds the tag name row with its validity column visible, marked valid or invalid from
        /// bValid.
        /// </summary>
        public void addTagInformation(string strDisplayLabel, bool bValid)
        {
            var llMacSettings                   = new LabelizedLabel();
            llMacSettings.HorizontalAlignment   = System.Windows.HorizontalAlignment.Center;
            llMacSettings.updateUserTheme(m_currentTheme);
            llMacSettings.Margin                = new System.Windows.Thickness(10, 5, 10, 5);
            llMacSettings.setDisplayLabel(strDisplayLabel);
            llMacSettings.setColumValidityVisible(true);
            //RESULT                          
            if (!bValid)
            {
                llMacSettings.setValidationState(false);
            }
            else
            {
                llMacSettings.setValidationState(true); 
            }
            stackedDynamicConfig.Children.Add(llMacSettings);
        }

        /// <summary>
        /// Adds one value row and logs it as an Info event, e.g. key 5, "Temperature", "21.46"
        /// gives "5 : TAG measurement Temperature : value = 21.46".
        /// </summary>
        public void addAdditionnalInformations(int tagKey, string strDisplayLabel, string strInformationValue)
        {
            var llMacSettings                   = new LabelizedLabel();
            llMacSettings.HorizontalAlignment   = System.Windows.HorizontalAlignment.Center;
            llMacSettings.updateUserTheme(m_currentTheme);
            llMacSettings.Margin                = new System.Windows.Thickness(10, 5, 10, 5);
            llMacSettings.setDisplayLabel(strDisplayLabel);
            llMacSettings.setValue(strInformationValue);
            stackedDynamicConfig.Children.Add(llMacSettings);

            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(
                String.Format("{0} : TAG measurement {1} : value = {2}", 
                tagKey, strDisplayLabel, strInformationValue), LogEventType.Info));
        }

        /// <summary>
        /// Returns whatever set or update stored last, or null if neither has run.
        /// </summary>
        public object get()
        {
            return m_currentStateMachineObject;
        }

        public void set(object o)
        {
            // The as cast yields null for any other type, so non-tuple objects skip the rebuild.
            Tuple<JalnotorBaseData, int, bool> _tupleResult = o as Tuple<JalnotorBaseData, int, bool>;
            if (_tupleResult != null)
                updateMeasurement(_tupleResult.Item1, _tupleResult.Item2, _tupleResult.Item3);

            // Any StateMachineStateObject replaces the stored object; objects of other types leave
            // it unchanged.
            if (o is StateMachineStateObject)
                m_currentStateMachineObject = o as StateMachineStateObject;
        }

        public void setTitle(string title)
        {
        }

        /// <summary>
        /// Clears the panel and stores so before forwarding its current object to set; so must not
        /// be null.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            stackedDynamicConfig.Children.Clear();
            m_currentStateMachineObject = so;
            this.set(m_currentStateMachineObject.OCurrentStateObject);
        }

        public void startProcess(object startObject)
        {
            // Every start resets progress and result; only a BluetoothAdvertisingFlow also binds
            // the reload button.
            clear();
            if (startObject != null && startObject is BluetoothAdvertisingFlow )
            {
                btnReloadBluetooth.bind(startObject as BluetoothAdvertisingFlow);
            }
        }

        /// <summary>
        /// The percentage is applied only together with a tag tuple; strings and stopwatches leave
        /// the progress bar as it is.
        /// </summary>
        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            Tuple<JalnotorBaseData, int, bool> _tupleResult = progressionObject as Tuple<JalnotorBaseData, int, bool>;
            if(_tupleResult != null)
            {
                set(_tupleResult);
                setProgressionPurcentage(purcentage);
            }

            if (progressionObject is string)
            {
                llCurrBleDevice.setValue(progressionObject as string);
            }
          
            if (progressionObject is Stopwatch)
            {
                // The role is read from the configuration on every Stopwatch report, so a user
                // change takes effect at the next report.
                if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(SyvoMex.Model.Users.EnuUserType.Manufacturer) || 
                    DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(SyvoMex.Model.Users.EnuUserType.Developer))
                {
                    llBleWaitingTiming.Visibility = Visibility.Visible;
                    // The default TimeSpan text is shown, for example 2.5 seconds gives
                    // "00:00:02.5000000".
                    llBleWaitingTiming.setValue((progressionObject as Stopwatch).Elapsed.ToString());
                }
            }

        }

        /// <summary>
        /// completedObject is ignored; only the boolean verdict reaches the progress display.
        /// </summary>
        public void completedProcess(bool bResult, object completedObject)
        {
            this.setResultState(bResult);
        }

        public void templateComponent()
        {
            // Puts the runtime type name in the title, e.g. "Template
            // LanlaDor.Views.Production.StatesController.UcProdStateRandomMacRecord".
            wTitle.setTitle(String.Format("Template {0}", this.GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {
        }
        #endregion
    }
}
