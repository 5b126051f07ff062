/*
 * A WPF control for the BLE record check of a production run, rebuilt on each progress report. A
 * report is a tuple of parallel lists: tag keys, the last BleDevice seen per tag, a completed flag
 * and a data-valid flag, plus a message. updateMeasurement uses them to redraw
 * stackedDynamicConfig with one status row per tag, then per-tag statistic rows checked against
 * m_mainExpectation, logging every key. Statistics build up in m_lBleStats across reports until
 * clear empties them. startProcess calls clear and binds the reload button,
 * reportProcessProgression feeds data, and completedProcess shows the final verdict.
 */
using System;
using System.Windows.Controls;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Icons;
using LanlaDor.Controller.Communication.Actionners;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using LanlaDor.Controller.Production;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using LanlaDor.Controller.Communication;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Error;
using JalnotorTagClassLibrary.JalnotorTags.Common;
using BraviRen.Components.Basics;
using System.Collections.Generic;
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen.Dialog;
using static BraviRen.Dialog.NotificationPopup;
using LanlaDor.Properties;
using SyvoMex.Model.Users;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateBleRecords.xaml
    /// </summary>
    public partial class UcProdStateBleRecords : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// Last state object given to update or set; get returns it.
        /// </summary>
        StateMachineStateObject m_currentStateMachineObject;
        /// <summary>
        /// This key and the French one below are in LForbidenKeys, so tag type values never get
        /// min/max rows.
        /// </summary>
        private const string KEY_TAG_TYPE = "Tag Type";
        private const string KEY_TAG_TYPE_FR = "Type du Tag";
        /// <summary>
        /// Handled the same way as the library's manufacturer id key in updateMeasurement.
        /// </summary>
        private const string KEY_MFR_ID = "AdvertisingValue_MFR_ID";
        
        /// <summary>
        /// Keys here skip the min/max range rows in updateMeasurement but are still written to the
        /// production log. Keys caught by an earlier branch, such as counters, are handled before
        /// this list is consulted.
        /// </summary>
        List<String> LForbidenKeys = new List<string>() { JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_EDDYSTONE_BID,
                                                          JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_EDDYSTONE_NID,
                                                          JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_IBEACON_MAJOR, 
                                                          JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_IBEACON_MINOR,
                                                          JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_IBEACON_UUID,
                                                          JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_DO,
                                                          KEY_TAG_TYPE,
                                                          KEY_TAG_TYPE_FR
                                                        };

        /// <summary>
        /// Limits used by getRange and the counter check. Replaced when set receives a
        /// BleSensorExpectation; until then the default instance applies.
        /// </summary>
        LanlaDor.Model.Production.BleSensorExpectation m_mainExpectation = new LanlaDor.Model.Production.BleSensorExpectation();
        /// <summary>
        /// One statistics accumulator per tag, matched by position in the lists passed to
        /// updateMeasurement. It is emptied by clear and otherwise only added to, so min and max
        /// build up across every progress report of a run.
        /// </summary>
        List<LanlaDor.Model.JalnotorTags.Bluetooth.BleStatisticsData> m_lBleStats = new List<Model.JalnotorTags.Bluetooth.BleStatisticsData>();
        /// <summary>
        /// Its ButtonReload is shown in the parameters section header, and it is bound to the
        /// advertising flow in startProcess.
        /// </summary>
        BluetoothReloadCircleButton btnReloeadBluetooth = new BluetoothReloadCircleButton();
        CircleButton btnForceTagValidation = new CircleButton();
        /// <summary>
        /// Theme handed to every label built at runtime, so rows created after a theme change use
        /// the new colours.
        /// </summary>
        UITheme m_currentTheme = new UITheme();
        public UcProdStateBleRecords()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }


        public void initializeInternalComponents()
        {
            this.wTitle.setUnpinButtonVisible(false);
            this.wTitle.setTitle(LanlaDor.Properties.Resources.UcProdStateBleRecords_BleRecords);
            this.wTitle.setPictogram(SegeoPictogram.Tag);
            this.sectionParameters.SectionTitle = LanlaDor.Properties.Resources.UcProdStateBleRecords_section_ble_record;

            // Stays hidden until a Stopwatch progress object arrives for a Developer or
            // Administrator user.
            this.llBleWaitingTiming.Visibility = System.Windows.Visibility.Hidden;

            btnReloeadBluetooth.evPrepareReload += BtnReloeadBluetooth_evPrepareReload;

            sectionParameters.addFeatures(btnReloeadBluetooth.ButtonReload);

            // Passes the UITheme component directly, matching the UITheme overload.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
            this.progressState.reset();
        }

        

        public void localizeComponents()
        {
            this.sectionValues.SectionTitle = LanlaDor.Properties.Resources.UcProdStateBleRecords_records_values;
            // Arguments are, in order, the valid-records, invalid-records and invalid-name
            // messages.
            this.progressState.setDisplayresultMessage(LanlaDor.Properties.Resources.Generic_result_valid_recods, LanlaDor.Properties.Resources.Generic_result_unvalid_records, LanlaDor.Properties.Resources.Generic_result_unvalid_name);
            this.llCurrBleDevice.setDisplayLabel(LanlaDor.Properties.Resources.UcProdStateBleRecords_currBleDevice);
            this.llBleWaitingTiming.setDisplayLabel(LanlaDor.Properties.Resources.UcProdStateBleRecords_llBleWaitingTiming);
        }

        private void BtnReloeadBluetooth_evPrepareReload(object sender)
        {
            // The popup is disposed at the end of the using block, once notifyUser has returned.
            using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                popup.setMessage(LanlaDor.Properties.Resources.BtnBleReload_NotifyUser);
                popup.notifyUser();
            }
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            this.wTitle.updateUserTheme(uitheme);
            this.sectionParameters.updateUserTheme(uitheme);
            this.sectionValues.updateUserTheme(uitheme);
            this.llBleWaitingTiming.updateUserTheme(uitheme);
            this.llCurrBleDevice.updateUserTheme(uitheme);
            // Kept for the labels that updateMeasurement, addTagInformation and
            // addAdditionnalIndormations create later.
            this.m_currentTheme = new UITheme(uitheme);
            this.progressState.updateUserTheme(uitheme);

            btnReloeadBluetooth.updateUserTheme(uitheme);

        }

        /// <summary>
        /// Emptying m_lBleStats makes min and max start again from the next report, so a new run
        /// does not inherit the extremes of the last one.
        /// </summary>
        public void clear()
        {
            this.progressState.reset();
            this.m_lBleStats.Clear();
            setResultUnknownState();
        }
        public void setResultUnknownState()
        {
            this.progressState.setResultUnknownState();
        }
        public void setResultState(bool bResultValid)
        {
            this.progressState.setResultState(bResultValid, true);
        }
        public void setProgressionPurcentage(double dCurrentPurcentage)
        {
            this.progressState.setProgressionPurcentage(dCurrentPurcentage);
        }
        public void setProgressionMessage(string displayMessage)
        {
            this.progressState.setProgressionMessage(displayMessage);
        }

        /// <summary>
        /// The four lists are parallel by index: entry i of each describes the same tag. The panel
        /// is cleared first, so each call redraws everything from scratch. The first loop adds one
        /// status row per tag. The second adds, per tag, a name header followed by a row for each
        /// statistic key, and logs every key. lIsCompleted and ldataValid are indexed like lTagKey,
        /// so they must be at least as long.
        /// </summary>
        private void updateMeasurement(List<int> lTagKey, List<BleDevice> lLastValues, List<bool> lIsCompleted, List<bool> ldataValid)
        {
            this.stackedDynamicConfig.Children.Clear();
            
            // If lLastValues is null or its count differs from lTagKey, the panel stays empty and
            // the statistics are not updated for this report.
            if (lLastValues != null && lLastValues.Count == lTagKey.Count)
            {
                for (int ti = 0; ti < lTagKey.Count; ti++)
                {
                    string strTagName = TagProductionController.getInstance().getTagName(lTagKey[ti]);
                    addTagInformation(strTagName, lIsCompleted[ti], ldataValid[ti]);
                }

                for (int bi = 0; bi < lLastValues.Count; bi++)
                {
                    string strTagName = TagProductionController.getInstance().getTagName(lTagKey[bi]);

                    LabelizedLabel tagNameInformation = new LabelizedLabel();
                    tagNameInformation.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tagNameInformation.updateUserTheme(m_currentTheme);
                    tagNameInformation.Margin = new System.Windows.Thickness(10, 25, 10, 5);
                    tagNameInformation.setDisplayLabel(strTagName);
                    tagNameInformation.setColumValidityVisible(false);
                    this.stackedDynamicConfig.Children.Add(tagNameInformation);


                    // Each tag starts a fresh AND-chain; any failing check below clears it.
                    bool bBasicValidity = true;
                    // Evaluation des différentes stat
                    if (m_lBleStats.Count <= bi)
                    {
                        // Statistics are tied to list position, not tag key. On the first report
                        // with three tags, three accumulators are created here at indexes 0 to 2.
                        m_lBleStats.Add(new Model.JalnotorTags.Bluetooth.BleStatisticsData());
                    }
                    // A device with an empty MacAdress adds nothing to the statistics, but keys
                    // gathered from earlier reports are still listed and logged.
                    if (!String.IsNullOrEmpty(lLastValues[bi].MacAdress))
                    {
                        m_lBleStats[bi].update(lLastValues[bi]);
                    }

                    var lavailableKey = m_lBleStats[bi].getAvailableKeys();
                    foreach (string skey in lavailableKey)
                    {
                        LanlaDor.Model.Mathematics.StatisticItem itemAnalyse = m_lBleStats[bi].getStatistics(skey);
                        // Level-counter keys are tested first. Only those that also pass isCounter
                        // get a row; the others are only logged.
                        if (isLevelCounter(skey))
                        {
                            if (isCounter(skey))
                            {
                                UInt32 uiMagChgCOunter = m_mainExpectation.UiMagMovMaxCount;
                                // Valid when the expected count is at most the truncated current
                                // value. With UiMagMovMaxCount 3, a value of 4.7 becomes 4 and
                                // passes, while 2.9 becomes 2 and fails.
                                bool bMagChgValidity = false || uiMagChgCOunter <= (UInt32)itemAnalyse.DCurrentValue;
                                
                                addAdditionnalIndormations(string.Format("{0}", skey), itemAnalyse.DCurrentValue.ToString("0.00"), bMagChgValidity);
                                bBasicValidity &= bMagChgValidity;
                            }
                        }
                        else if (skey.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_MANUF_ID) ||
							     skey.Equals(KEY_MFR_ID))
                        {
                            // Parsed from the device's JSON. If parsing fails or no manufacturer
                            // id is present, no row is added for this key.
                            var jsonData = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseData();
                            if (jsonData.fromJson(lLastValues[bi].jalnotor_base_object_json))
                            {
                                if (jsonData.identification.manufacturerId != null)
                                {
                                    bool bMfrIdValidity = false;
                                    // The expected id comes from the tag's configuration, either a
                                    // TagBleBase300 or else a TagElasonBase. If it is neither,
                                    // validity stays false. The comparison ignores case through
                                    // ToLower, so "AB12" and "ab12" match.
                                    TagBleBase300 tag = TagProductionController.getInstance().getTagFromKey(lTagKey[bi]).config as TagBleBase300;
                                    if (tag != null)
                                    {
										bMfrIdValidity = tag.properties.MfrID.value.ToString().ToLower().Equals(jsonData.identification.manufacturerId.ToString().ToLower());
									}
                                    else
                                    {
                                        TagElasonBase tagElason = TagProductionController.getInstance().getTagFromKey(lTagKey[bi]).config as TagElasonBase;
                                        if (tagElason != null)
                                        {
											bMfrIdValidity = tagElason.properties.manufacturer_data_number.value.ToString().ToLower().Equals(jsonData.identification.manufacturerId.ToString().ToLower());
										}
                                    }
                                    bBasicValidity &= bMfrIdValidity;

                                    addAdditionnalIndormations(string.Format("{0}", skey), jsonData.identification.manufacturerId.ToString(), bMfrIdValidity);
                                }
                            }
                        }
                        else if (skey.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.KEY_PROXIR_INTEGRITY))
                        {
                            // Starts false, so a failed parse or a missing proxir section counts
                            // as invalid even though no row is shown.
                            bool bProxirIntegrityValidity = false;
                            var jsonData = new JalnotorTagClassLibrary.JalnotorTags.Interoperability.JalnotorBaseData();
                            if (jsonData.fromJson(lLastValues[bi].jalnotor_base_object_json))
                            {
                                if (jsonData.sensor.proxir != null)
                                {
                                    // A set integrity flag means the check fails; the row displays
                                    // the flag as True or False.
                                    bProxirIntegrityValidity = !jsonData.sensor.proxir.integrity;

                                    addAdditionnalIndormations(string.Format("{0}", skey), jsonData.sensor.proxir.integrity.ToString(), bProxirIntegrityValidity);
                                }
                            }

                            bBasicValidity &= bProxirIntegrityValidity;
                        }
                        else if (!LForbidenKeys.Contains(skey))
                        {

                            // Both bounds are strict. With a temperature range of (-10, 50), a
                            // recorded minimum of exactly -10 fails. Keys with no configured range
                            // get the full double range from getRange.
                            Tuple<double, double> range = getRange(skey);
                            bool bMinValidity = itemAnalyse.DMinValue > range.Item1;
                            bool bMaxValidity = itemAnalyse.DMaxValue < range.Item2;

                            // Two rows per key, labelled with the key plus the short minimum or
                            // maximum text.
                            addAdditionnalIndormations(string.Format("{0} {1}", skey, LanlaDor.Properties.Resources.Generic_Short_Minimum), itemAnalyse.DMinValue.ToString("0.00"), bMinValidity);
                            addAdditionnalIndormations(string.Format("{0} {1}", skey, LanlaDor.Properties.Resources.Generic_Short_Maximum), itemAnalyse.DMaxValue.ToString("0.00"), bMaxValidity);

                            bBasicValidity &= bMinValidity & bMaxValidity;
                        }



                        // Runs for every available key, whichever branch handled it, writing the
                        // tag key with min, current and max to two decimals.
                        ProductionLogger.getInstance().addLogEvent(
                                        new ProductionLogEvent(
                                            string.Format("{0} : TAG measurement {1} : min = {2}, value = {3}, max = {4}",
                                                            lTagKey[bi],
                                                            skey,
                                                            itemAnalyse.DMinValue.ToString("0.00"),
                                                            itemAnalyse.DCurrentValue.ToString("0.00"),
                                                            itemAnalyse.DMaxValue.ToString("0.00")),
                                                            LogEventType.Info));
                    }

                }
            }
        }

        /// <summary>
        /// Lower-cased substring test, not equality: a key matches if it appears anywhere within
        /// the level-counter string.
        /// </summary>
        private bool isLevelCounter(string key)
        {
            if (JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyLevelCounter().ToLower().Contains(key.ToLower()))
                return true;
            return false;
        }

        /// <summary>
        /// Same substring test against the counter string. It is only reached for keys that already
        /// passed isLevelCounter.
        /// </summary>
        private bool isCounter(string key)
        {
            if (JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyCounter().ToLower().Contains(key.ToLower()))
                return true;
            return false;
        }

        /// <summary>
        /// Return double item with item 1 represente the minimum tolerance of given tag name, and item 2 the maximum
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Tuple<double, double> getRange(string key)
        {
            // Keys without a case below keep these bounds, so almost any finite value passes the
            // strict checks.
            double db_min = Double.MinValue;
            double db_max = Double.MaxValue;
            
            // Exact, case-sensitive matches. Temperature and health-thermometer keys share the
            // same temperature limits.
            if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyTemperature()))
            {
                db_min = m_mainExpectation.DTempMin;
                db_max = m_mainExpectation.DTempMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyRssi()))
            {
                db_min = m_mainExpectation.DMinRssi;
                db_max = m_mainExpectation.DMaxRssi;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyHealthThermometer()))
            {
                db_min = m_mainExpectation.DTempMin;
                db_max = m_mainExpectation.DTempMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyHumidity()))
            {
                db_min = m_mainExpectation.DRhumidityMin;
                db_max = m_mainExpectation.DRhumidityMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAngX()))
            {
                db_min = m_mainExpectation.DXMin;
                db_max = m_mainExpectation.DXMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAngY()))
            {
                db_min = m_mainExpectation.DYMin;
                db_max = m_mainExpectation.DYMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAngZ()))
            {
                db_min = m_mainExpectation.DZMin;
                db_max = m_mainExpectation.DZMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAnalog()))
            {
                db_min = m_mainExpectation.DAnaMin;
                db_max = m_mainExpectation.DAnaMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyProxirDistance()))
            {
                db_min = m_mainExpectation.DProxirMin;
                db_max = m_mainExpectation.DProxirMax;
            }


            return Tuple.Create(db_min, db_max);
        }

        /// <summary>
        /// Three states. Invalid data shows an invalid mark even if the tag is completed. Completed
        /// with valid data shows valid. Otherwise a question-mark pictogram marks the tag as still
        /// pending.
        /// </summary>
        public void addTagInformation(string _strDisplayLabel, bool bValid, bool bDataValid)
        {
            LabelizedLabel llTag = new LabelizedLabel();
            llTag.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            llTag.updateUserTheme(m_currentTheme);
            llTag.Margin = new System.Windows.Thickness(10, 5, 10, 5);
            llTag.setDisplayLabel(_strDisplayLabel);
            llTag.setColumValidityVisible(true);
            if(!bDataValid)
            {
                llTag.setValidationState(false);
            }
            else if (bValid)
                llTag.setValidationState(true);
            else
                llTag.setValidationPictogram(SegeoPictogram.StatusCircleQuestionMark);
            this.stackedDynamicConfig.Children.Add(llTag);
        }
        /// <summary>
        /// Adds one value row with a validity mark to the dynamic panel, styled with the stored
        /// theme.
        /// </summary>
        public void addAdditionnalIndormations(string _strDisplayLabel, string _strInformationValue, bool bValid)
        {
            LabelizedLabel tagInformation = new LabelizedLabel();
            tagInformation.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tagInformation.updateUserTheme(m_currentTheme);
            tagInformation.Margin = new System.Windows.Thickness(10, 5, 10, 5);
            tagInformation.setDisplayLabel(_strDisplayLabel);
            tagInformation.setValue(_strInformationValue);
            tagInformation.setColumValidityVisible(true);
            tagInformation.setValidationState(bValid);
            this.stackedDynamicConfig.Children.Add(tagInformation);
        }

        /// <summary>
        /// Appends a themed question-mark pictogram to the dynamic panel.
        /// </summary>
        public void addCompletion()
        {
            CirclePicto cp = new CirclePicto();
            cp.setPictogram(SegeoPictogram.StatusCircleQuestionMark);
            cp.updateUserTheme(m_currentTheme);
            this.stackedDynamicConfig.Children.Add(cp);
        }


        public object get()
        {
            return m_currentStateMachineObject;
        }
        /// <summary>
        /// Three independent type checks. The five-item measurement tuple redraws the panel, a
        /// state object is stored for get, and an expectation replaces m_mainExpectation with a new
        /// instance built from it. Other objects are ignored.
        /// </summary>
        public void set(object o)
        {
            if (o is Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>)
            {
                this.updateMeasurement((o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>).Item1,
                                        (o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>).Item2,
                                        (o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>).Item3,
                                        (o as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>).Item4);
            }
            if (o is StateMachineStateObject)
                m_currentStateMachineObject = o as StateMachineStateObject;

            if (o is LanlaDor.Model.Production.BleSensorExpectation)
                m_mainExpectation = new Model.Production.BleSensorExpectation(o as Model.Production.BleSensorExpectation);
        }
        public void setTitle(string title)
        {
            
        }
        /// <summary>
        /// The panel is cleared before set, so if the state's current object is not a measurement
        /// tuple, the panel stays empty.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            this.stackedDynamicConfig.Children.Clear();
            this.m_currentStateMachineObject = so;
            this.set(m_currentStateMachineObject.OCurrentStateObject);
        }
        /// <summary>
        /// Clearing first resets the progress view and the accumulated statistics. The reload
        /// button is bound only when the start object is a BluetoothAdvertisingFlow.
        /// </summary>
        public void startProcess(object startObject)
        {
            this.clear();
            if (startObject != null && startObject is BluetoothAdvertisingFlow)
            {
                btnReloeadBluetooth.bind(startObject as BluetoothAdvertisingFlow);
            }
        }
        /// <summary>
        /// Dispatches on the progress object's type. A measurement tuple redraws the rows and sets
        /// the percentage and the Item5 message. A string names the current BLE device. A Stopwatch
        /// shows the elapsed time in TimeSpan's default form, for example 00:00:12.3450000.
        /// </summary>
        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            if (progressionObject is Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>)
            {
                this.set(progressionObject as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>);
                this.setProgressionPurcentage(purcentage);
                this.setProgressionMessage((progressionObject as Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, String>).Item5);
            }
            if (progressionObject is string)
                this.llCurrBleDevice.setValue(progressionObject as string);

            if (progressionObject is System.Diagnostics.Stopwatch)
            {
                // Only Developer and Administrator users see the timing; for everyone else the
                // label stays hidden.
                if(DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Developer) ||
                   DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.Administrator))
                {
                    this.llBleWaitingTiming.Visibility = System.Windows.Visibility.Visible;
                    this.llBleWaitingTiming.setValue((progressionObject as System.Diagnostics.Stopwatch).Elapsed.ToString());
                }
            }
        }
        /// <summary>
        /// The final verdict comes from bResult alone.
        /// </summary>
        public void completedProcess(bool bResult, object completedObject)
        {
            this.setResultState(bResult);
        }

        public void templateComponent()
        {
            // Puts "Template" followed by the full type name in the title bar.
            this.wTitle.setTitle(string.Format("Template {0}", this.GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {
        }
    }
}
