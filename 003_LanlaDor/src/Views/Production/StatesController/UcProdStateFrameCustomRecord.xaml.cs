/*
 * Displays the recorded BLE tag frames during a production state-machine step and logs each
 * decoded sensor value. The state machine drives the control through startProcess,
 * reportProcessProgression, update or set, and completedProcess. A progression tuple carries tag
 * keys, the last device readings, completion flags, data-validity flags and a message. From it,
 * updateMeasurement rebuilds stackedDynamicConfig with one validity row per tag, then a header row
 * per tag followed by its decoded values. Rows copy m_currentTheme when they are built, so the
 * constructor applies the configured theme before any row can exist.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateFrameCustomRecord.xaml
    /// </summary>
    public partial class UcProdStateFrameCustomRecord : UserControl,IUserControlBase,IUserTheme,IStateMachineUserControl
    {
        #region Interoperability 
        /// <summary>
        /// These strings appear verbatim as the row labels of decoded sensor values and in the
        /// production log lines written for them.
        /// </summary>
        private const string STR_KEY_TEMPERATURE = "Temperature";
        private const string STR_KEY_HUMIDITY = "humidity";
        private const string STR_KEY_MAGNETIC = "Magnetic";
        private const string STR_KEY_MOVEMENT = "Movement";
        private const string STR_KEY_ANGULAR_X = "ANG X";
        private const string STR_KEY_ANGULAR_Y = "ANG Y";
        private const string STR_KEY_ANGULAR_Z = "ANG Z";
        private const string STR_KEY_DIGITAL_INPUT = "Digital Input";
        private const string STR_KEY_ANALOG_INPUT = "ANALOG Input";
        private const string STR_KEY_DIGITAL_OUTPUT = "Digital Output";
        private const string STR_KEY_PIR = "PIR";
            

        #endregion

        /// <summary>
        /// Last state object received through set or update; get returns it to the caller.
        /// </summary>
        private StateMachineStateObject m_currentStateMachineObject;
        /// <summary>
        /// Built by a field initializer, so it exists before the constructor body runs; its
        /// ButtonReload is placed in the parameters section header, and startProcess binds it to an
        /// advertising flow.
        /// </summary>
        private BluetoothReloadCircleButton btnReloadBluetooth = new BluetoothReloadCircleButton();
        public UcProdStateFrameCustomRecord()
        {
            // Must run first, because the two calls below use elements declared in the XAML such
            // as wTitle and progressState.
            InitializeComponent();
            
            initializeInternalComponents();
            localizeComponents();

        }

        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setTitle(Properties.Resources.UcProdStateBleRecords_BleRecords);
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.Tag);

            sectionParameters.SectionTitle = Properties.Resources.UcProdStateBleRecords_section_ble_record;

            // Stays hidden until reportProcessProgression receives a Stopwatch while the current
            // user is a Superuser or an Administrator.
            llBleWaitingTiming.Visibility = Visibility.Collapsed;
            

            btnReloadBluetooth.evPrepareReload += BtnReloadBluetooth_evPrepareReload;
            sectionParameters.addFeatures(btnReloadBluetooth.ButtonReload);
            // Besides colouring the fixed parts, this replaces m_currentTheme, which every
            // dynamically built row copies later.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);

            progressState.reset();

        }

        public void localizeComponents()
        {
            sectionValues.SectionTitle = Properties.Resources.UcProdStateBleRecords_records_values;
            progressState.setDisplayresultMessage(Properties.Resources.Generic_result_valid_recods, Properties.Resources.Generic_result_unvalid_records, Properties.Resources.Generic_result_unvalid_name);

            llCurrBleDevice.setDisplayLabel(Properties.Resources.UcProdStateBleRecords_currBleDevice);

            llBleWaitingTiming.setDisplayLabel(Properties.Resources.UcProdStateBleRecords_llBleWaitingTiming);

        }

        /// <summary>
        /// Handles the reload button's prepare event by only informing the user; the popup is
        /// disposed as soon as notifyUser returns.
        /// </summary>
        private void BtnReloadBluetooth_evPrepareReload(object sender)
        {
            using (NotificationPopup np = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                np.setMessage(Properties.Resources.BtnBleReload_NotifyUser);
                np.notifyUser();
            }
        }

        #region STATEMACHINEUSERCONTROL_IMPLEMENTATION
        /// <summary>
        /// Dispatches on runtime type: a five-element tuple rebuilds the measurement rows from its
        /// first four items, and a StateMachineStateObject is stored for get; any other object is
        /// ignored.
        /// </summary>
        public void @set(object o)
        {

            if (o is Tuple<List<int>, List<BleDevice>,List<bool>,List<bool>, string>)
                updateMeasurement((o as Tuple<List<int>, List<BleDevice>,List<bool>,List<bool>, string>).Item1, (o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>).Item2, 
                    (o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>).Item3, (o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>).Item4);

            if (o is StateMachineStateObject)
                m_currentStateMachineObject = o as StateMachineStateObject;

        }

        /// <summary>
        /// Clears the panel first, so each call replaces the previous rows. The four lists are
        /// aligned by index, and nothing is rebuilt unless lLastValues is non-null and has as many
        /// entries as lTagKey. The two flag lists must hold at least that many items. With two
        /// tags, A and B, the panel shows a validity row for A, one for B, then A's header and
        /// values, then B's header and values.
        /// </summary>
        private void updateMeasurement(List<int> lTagKey,List<BleDevice> lLastValues, List<bool> lIsCompleted, List<bool> ldataValid)
        {
            stackedDynamicConfig.Children.Clear();

            if (lLastValues != null && lLastValues.Count == lTagKey.Count)
            {
                // First pass: one summary row per tag showing its completion and data-validity
                // state.
                for (int i = 0; i < lTagKey.Count; i++)
                {
                    string sLabel = TagProductionController.getInstance().getTagName(lTagKey[i]);
                    addTagInformation(sLabel, lIsCompleted[i], ldataValid[i]);

                }

                // Second pass: a header row per tag, followed by one row per sensor value decoded
                // from that tag's last frame.
                for (int i = 0; i < lLastValues.Count; i++)
                {
                    

                    string sLabel = TagProductionController.getInstance().getTagName(lTagKey[i]);

                    LabelizedLabel llTemp = new LabelizedLabel();

                    llTemp.HorizontalAlignment = HorizontalAlignment.Right;
                    llTemp.updateUserTheme(m_currentTheme);
                    // The larger top margin of 25 visually separates each tag's group from the
                    // rows above it.
                    llTemp.Margin = new Thickness(10, 25, 10, 5);
                    llTemp.setDisplayLabel(sLabel);
                    llTemp.setColumValidityVisible(false);
                    stackedDynamicConfig.Children.Add(llTemp);

                    // When the stored JSON is empty, decoding is skipped and the fresh object is
                    // kept; sensor rows are then added only if its payload is non-null.
                    var jalnotor_base_object = new JalnotorBaseData();

                    if(!lLastValues[i].jalnotor_base_object_json.Equals(string.Empty))
                    {
                        jalnotor_base_object.fromJson(lLastValues[i].jalnotor_base_object_json);
                    }
                    
                    // The tag's configuration is read as TagElasonBase, and its custom_frame value
                    // is required because its string form selects how the BLE payload is decoded.
                    if(jalnotor_base_object.payload!= null && (TagProductionController.getInstance().getTagFromKey(lTagKey[i]).config as TagElasonBase).custom_frame != null && (TagProductionController.getInstance().getTagFromKey(lTagKey[i]).config as TagElasonBase).custom_frame.value != null)
                    {
                        var interopdata = InteroperableDeviceFactory.getInstance().get(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Ble, jalnotor_base_object.payload, (TagProductionController.getInstance().getTagFromKey(lTagKey[i]).config as TagElasonBase).custom_frame.value.ToString());
                        // When no decoder result or no sensor block comes back, the tag keeps only
                        // its header row.
                        if (interopdata != null && interopdata.sensor != null)
                        {
                            if (interopdata.sensor.temperature != null)
                            {
                                // Each numeric value is converted to text and parsed back; values
                                // that fail to parse are skipped. A value of 21.456 is shown as
                                // "21.46", with the current culture's decimal separator.
                                double val_double;
                                if (double.TryParse(interopdata.sensor.temperature.value.ToString(), out val_double))
                                    addAdditionnalInformations(lTagKey[i], STR_KEY_TEMPERATURE, val_double.ToString("0.00"));
                            }

                            if (interopdata.sensor.humidity != null)
                            {
                                double val_double;
                                if (double.TryParse(interopdata.sensor.humidity.value.ToString(), out val_double))
                                    addAdditionnalInformations(lTagKey[i], STR_KEY_HUMIDITY, val_double.ToString("0.00"));
                            }

                            if (interopdata.sensor.analoginput != null)
                            {
                                double val_double;
                                if (double.TryParse(interopdata.sensor.analoginput.value.ToString(), out val_double))
                                    addAdditionnalInformations(lTagKey[i], STR_KEY_ANALOG_INPUT, val_double.ToString("0.00"));
                            }

                            // The angular list must hold at least three entries, mapped by index
                            // to X, Y and Z; with fewer entries no angular row is added, and each
                            // null entry is skipped on its own.
                            if (interopdata.sensor.angular != null && 3 <= interopdata.sensor.angular.Count())
                            {
                                if (interopdata.sensor.angular[0] != null)
                                {
                                    double val_double;
                                    if (double.TryParse(interopdata.sensor.angular[0].value.ToString(), out val_double))
                                        addAdditionnalInformations(lTagKey[i], STR_KEY_ANGULAR_X, val_double.ToString("0.00"));
                                }

                                if (interopdata.sensor.angular[1] != null)
                                {
                                    double val_double;
                                    if (double.TryParse(interopdata.sensor.angular[1].value.ToString(), out val_double))
                                        addAdditionnalInformations(lTagKey[i], STR_KEY_ANGULAR_Y, val_double.ToString("0.00"));
                                }

                                if (interopdata.sensor.angular[2] != null)
                                {
                                    double val_double;
                                    if (double.TryParse(interopdata.sensor.angular[2].value.ToString(), out val_double))
                                        addAdditionnalInformations(lTagKey[i], STR_KEY_ANGULAR_Z, val_double.ToString("0.00"));
                                }
                            }
                            
                            // Level and counter are shown without parsing; level 1 with counter 12
                            // becomes "State:1 / Count:12".
                            if (interopdata.sensor.digitaloutput != null)
                            {
                                addAdditionnalInformations(lTagKey[i], STR_KEY_DIGITAL_OUTPUT, string.Format("State:{0} / Count:{1}",interopdata.sensor.digitaloutput.level,interopdata.sensor.digitaloutput.counter));
                            }
                            if (interopdata.sensor.magnetic != null)
                            {
                                addAdditionnalInformations(lTagKey[i], STR_KEY_MAGNETIC, string.Format("State:{0} / Count:{1}", interopdata.sensor.magnetic.level, interopdata.sensor.magnetic.counter));
                            }

                            if (interopdata.sensor.movement != null)
                            {
                                addAdditionnalInformations(lTagKey[i], STR_KEY_MOVEMENT, string.Format("State:{0} / Count:{1}", interopdata.sensor.movement.level, interopdata.sensor.movement.counter));
                            }

                            if (interopdata.sensor.digitalinput != null)
                            {
                                addAdditionnalInformations(lTagKey[i], STR_KEY_DIGITAL_INPUT, string.Format("State:{0} / Count:{1}", interopdata.sensor.digitalinput.level, interopdata.sensor.digitalinput.counter));
                            }

                            if (interopdata.sensor.pir != null)
                            {
                                addAdditionnalInformations(lTagKey[i], STR_KEY_PIR, string.Format("State:{0} / Count:{1}", interopdata.sensor.pir.level, interopdata.sensor.pir.counter));
                            }
                        }

                    }
                }

              
            }
                

           

        }


        /// <summary>
        /// Picks the validity display in priority order: a tag that is not completed is marked
        /// invalid; a completed tag whose data is not valid gets a warning pictogram; only when
        /// both flags are true is it marked valid.
        /// </summary>
        public void addTagInformation(string _strDisplayLabel, bool bValid,bool bDataValid)
        {
           

            LabelizedLabel llTemp = new LabelizedLabel();

            llTemp.HorizontalAlignment = HorizontalAlignment.Right;
            llTemp.updateUserTheme(m_currentTheme);
            llTemp.Margin = new Thickness(10, 5, 10, 5);
            llTemp.setDisplayLabel(_strDisplayLabel);
            llTemp.setColumValidityVisible(true);

            if(!bValid)
                llTemp.setValidationState(false);
            else if(!bDataValid)
                llTemp.setValidationPictogram(SyvoMex.Icons.SegeoPictogram.Warning);
            else
                llTemp.setValidationState(true);

            stackedDynamicConfig.Children.Add(llTemp);
        }
        /// <summary>
        /// Adds a value row and writes an Info log event for it, so every rebuild logs the values
        /// again. Tag key 5 with temperature "21.46" logs "5 : TAG measurement Temperature : value
        /// = 21.46".
        /// </summary>
        public void addAdditionnalInformations(int tagKey,string _strDisplayLabel, string _strInformationValue)
        {
           

            LabelizedLabel llTemp = new LabelizedLabel();

            llTemp.HorizontalAlignment = HorizontalAlignment.Right;
            llTemp.updateUserTheme(m_currentTheme);
            llTemp.Margin = new Thickness(10, 5, 10, 5);
            llTemp.setDisplayLabel(_strDisplayLabel);
            llTemp.setValue(_strInformationValue);
            stackedDynamicConfig.Children.Add(llTemp);

            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("{0} : TAG measurement {1} : value = {2}", tagKey,_strDisplayLabel, _strInformationValue),LogEventType.Info));

        }
        #endregion

        #region IUSERCONTROLBASE_IMPLEMENTATION

        /// <summary>
        /// Returns null until set or update has supplied a state object.
        /// </summary>
        public object? @get()
        {
            return m_currentStateMachineObject;
        }

        /// <summary>
        /// Leaves the title unchanged; the title is set from resources in
        /// initializeInternalComponents.
        /// </summary>
        public void setTitle(string title)
        {

        }
        #endregion


        /// <summary>
        /// Copy of the latest component theme, taken by each row as it is built; rows that already
        /// exist are not re-themed when it changes.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        /// <summary>
        /// Applies only the component part of the user theme, through the overload below.
        /// </summary>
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
            // A new UITheme is built from the argument, and later rows use this copy.
            m_currentTheme = new UITheme(uitheme);

            progressState.updateUserTheme(uitheme);

            btnReloadBluetooth.updateUserTheme(uitheme);
        }
        #region PRODUCTION GLOBAL GUI STATES FUNCTIONS
        /// <summary>
        /// Resets the progress display and sets the result to unknown; the rows in
        /// stackedDynamicConfig are left in place.
        /// </summary>
        public void clear()
        {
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
        /// Clears the rows, stores the given state object, then forwards its current state object
        /// to set. If that object is a tuple, the rows are rebuilt; if it is a state object, it
        /// replaces the one just stored.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            stackedDynamicConfig.Children.Clear();
            m_currentStateMachineObject = so;
            set(m_currentStateMachineObject.OCurrentStateObject);
        }
        /// <summary>
        /// Resets progress and result; the reload button is bound only when the start object is a
        /// BluetoothAdvertisingFlow, so any other start object keeps the earlier binding.
        /// </summary>
        public void startProcess(object startObject)
        {
            clear();

            if (startObject != null && startObject is BluetoothAdvertisingFlow)
                btnReloadBluetooth.bind(startObject as BluetoothAdvertisingFlow);

            
        }
        /// <summary>
        /// Dispatches on the progression object's type. A tuple rebuilds the rows and sets the
        /// percentage and the message from Item5; a string shows the current BLE device; a
        /// Stopwatch shows elapsed time. The percentage is applied only for tuple reports.
        /// </summary>
        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            if (progressionObject is Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>)
            {
                set(progressionObject as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>);
                setProgressionPurcentage(purcentage);
                setProgressionMessage((progressionObject as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>).Item5);
            }
                

            if (progressionObject is string)
                llCurrBleDevice.setValue(progressionObject as string);

            if (progressionObject is System.Diagnostics.Stopwatch)
            {
                // Only Superuser and Administrator roles see the waiting time; for other roles the
                // row keeps its current visibility and value.
                if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Superuser) || DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator))
                {
                    llBleWaitingTiming.Visibility = Visibility.Visible;
                    // TimeSpan's default text is used, so 3.25 seconds appears as
                    // "00:00:03.2500000".
                    llBleWaitingTiming.setValue((progressionObject as System.Diagnostics.Stopwatch).Elapsed.ToString());
                }

            }
                
        }
        /// <summary>
        /// Only the boolean result is shown; the completed object is not used.
        /// </summary>
        public void completedProcess(bool bResult, object completedObject)
        {
            setResultState(bResult);
        }
        #endregion

        #region GUI TEMPLATE DEBUG
        public void templateComponent()
        {
            // Debug title built from the full type name, e.g. "Template
            // LanlaDor.Views.Production.StatesController.UcProdStateFrameCustomRecord".
            wTitle.setTitle(string.Format("Template {0}", GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {

        }

        #endregion
    }
}
