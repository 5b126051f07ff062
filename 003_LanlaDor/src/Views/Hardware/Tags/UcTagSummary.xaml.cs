/*
 * Displays one Bluetooth device: its MAC address, local name, a pictogram for the sensor kind, and
 * one text line per sensor value parsed from the device's JSON payload. update is the main entry
 * point. It copies the device into its own field, rebuilds the value lines, picks the pictogram
 * through updatePictogramFromAllowedType, and resizes the card to the number of values; when no
 * value is recognized it shows the RSSI instead. The unpin button raises evUnpinSummary with the
 * stored MAC address so the owning list can remove this card. Theme colors apply to the elements
 * declared in the layout, not to the generated value lines.
 */
using DmCommonClassLibrary.Configuration;
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace LanlaDor.Views.Hardware.Tags
{
    /// <summary>
    /// Interaction logic for UcTagSummary.xaml
    /// </summary>
    public partial class UcTagSummary : UserControl, IUserControlBase, IUserTheme
    {
        public event UnpinTagSummary evUnpinSummary;

        /// <summary>
        /// Filled by clone in update and returned as-is by getDevice. It starts as a new BleDevice,
        /// so getDevice called before any update returns that fresh instance.
        /// </summary>
        private BleDevice m_lastBleDevice = new BleDevice();

        /// <summary>
        /// Holds the last type passed to updatePictogramFromAllowedType other than UNDEFINED.
        /// </summary>
        private EnuTagBleFormat m_eTypeTag = EnuTagBleFormat.UNDEFINED;

        String m_strMacAdress = String.Empty;
        /// <summary>
        /// The setter checks tbMacAdress for null, so the property can be assigned even when the
        /// named element does not exist yet.
        /// </summary>
        public String StrMacAdress
        {
            get { return m_strMacAdress;}
            set { 
                m_strMacAdress = value;
                if (tbMacAdress != null)
                    tbMacAdress.Text = m_strMacAdress;
            }
        }

        public UcTagSummary()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        /// <summary>
        /// this() already ran initializeInternalComponents with UNDEFINED, which changes nothing,
        /// so the pictogram for the given type is applied here.
        /// </summary>
        public UcTagSummary(EnuTagBleFormat type) : this()
        {
            m_eTypeTag = type;
            this.updatePictogramFromAllowedType(m_eTypeTag);
        }


        #region IUserControlBase members

        public void initializeInternalComponents() {
            this.updatePictogramFromAllowedType(m_eTypeTag);
            updateUserTheme(LanlaDor.Configuration.DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents() {
            
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // The inner ellipse and the grid take the background color, while the outer ellipse,
            // all text and the unpin button take text_main.
            elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            grdMain.Background = ColorAdapter.getBrush(uitheme.background);

            elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            lblPicto.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbMacAdress.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbValue.Foreground= ColorAdapter.getBrush(uitheme.text_main);
            btnUnpin.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnUnpin.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);

        }

        #endregion

        #region Stature methods

        /// <summary>
        /// Battery is checked on its own, so a later match in the else-if chain overrides it. Data
        /// that is both battery and thermometer gives Frigid, battery alone gives Battery5, and
        /// nothing recognized gives ContactInfo.
        /// </summary>
        public static SegeoPictogram getAssociatedPictorgam(String _strInputRawData)
        {
            SegeoPictogram result = SegeoPictogram.ContactInfo;

            if (AdvertisingTools.isBatteryInformations(_strInputRawData))
            {
                result = SegeoPictogram.Battery5;
            }

            if (AdvertisingTools.isHealthThermometer(_strInputRawData))
            {
                result = SegeoPictogram.Frigid;
            }
            else if (AdvertisingTools.isThermometer(_strInputRawData))
            {
                result = SegeoPictogram.Frigid;
            }
            else if (AdvertisingTools.isHumidity(_strInputRawData))
            {
                result = SegeoPictogram.Vibrate;
            }
            else if (AdvertisingTools.isMag(_strInputRawData))
            {
                result = SegeoPictogram.Streaming;
            }
            else if (AdvertisingTools.isMov(_strInputRawData))
            {
                result = SegeoPictogram.Streaming;
            }
            else if (AdvertisingTools.isAngle(_strInputRawData))
            {
                result = SegeoPictogram.Accept;
            }
            else if (AdvertisingTools.isAnalog(_strInputRawData))
            {
                result = SegeoPictogram.Shuffle;
            }
            else if (AdvertisingTools.isRainfall(_strInputRawData))
            {
                result = SegeoPictogram.LEDLight;
            }

            return result;
        }

        /// <summary>
        /// Uses independent ifs, so the last non-null sensor field wins, with priority pir,
        /// analoginput, angular, movement, magnetic, humidity, then temperature. With temperature
        /// and humidity both set the result is Drop; with no sensor block it stays ContactInfo.
        /// </summary>
        SegeoPictogram getAssociatedPictorgam(BleDevice _ble)
        {
            SegeoPictogram result = SegeoPictogram.ContactInfo;

            JalnotorBaseData jsonObject = new JalnotorBaseData();
            jsonObject.fromJson(_ble.jalnotor_base_object_json);

            if (jsonObject.sensor != null)
            {
                if (jsonObject.sensor.temperature != null)
                {
                    result = SegeoPictogram.Frigid;
                }

                if (jsonObject.sensor.humidity != null)
                {
                    result = SegeoPictogram.Drop;
                }

                if (jsonObject.sensor.magnetic != null)
                {
                    result = SegeoPictogram.Streaming;
                }

                if (jsonObject.sensor.movement != null)
                {
                    result = SegeoPictogram.Streaming;
                }

                if (jsonObject.sensor.angular != null)
                {
                    result = SegeoPictogram.Accept;
                }

                if (jsonObject.sensor.analoginput != null)
                {
                    result = SegeoPictogram.Shuffle;
                }

                if (jsonObject.sensor.pir != null)
                {
                    result = SegeoPictogram.LEDLight;
                }

            }

            return result;
        }

        void updatePictogramFromAllowedType(EnuTagBleFormat _eType)
        {
            // UNDEFINED leaves both the label and m_eTypeTag unchanged. A type with no branch
            // below still updates m_eTypeTag but leaves the label as it was. HUMIDITY and
            // ENVIRONMENTAL share Drop, while MAGMOTION, MOTION and JALNOTOR_BASE_OBJECT share
            // Streaming.
            if (!EnuTagBleFormat.UNDEFINED.Equals(_eType))
            {
                if (EnuTagBleFormat.THERMO.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Frigid.StrValue;
                }
                else if (EnuTagBleFormat.BROACAST_UNKNOWN.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.ContactInfo.StrValue;
                }
                else if (EnuTagBleFormat.HUMIDITY.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Drop.StrValue;
                }
                else if (EnuTagBleFormat.ENVIRONMENTAL.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Drop.StrValue;
                }
                else if (EnuTagBleFormat.MAGMOTION.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Streaming.StrValue;
                }
                else if (EnuTagBleFormat.MOTION.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Streaming.StrValue;
                }
                else if (EnuTagBleFormat.JALNOTOR_BASE_OBJECT.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Streaming.StrValue;
                }
                else if (EnuTagBleFormat.ANGLE.Equals(_eType))
                {
                    lblPicto.Content = SegeoPictogram.Accept.StrValue;
                }

                m_eTypeTag = _eType;
            }
        }

        #endregion

        #region Updates methods

        /// <summary>
        /// Rebuilds the card from one device. Each recognized value adds a line and calls
        /// updatePictogramFromAllowedType, so the pictogram ends up as the last matched category; a
        /// value that passes several checks adds several lines.
        /// </summary>
        public void update(BleDevice ble) {
            m_lastBleDevice.clone(ble);

            #region JSON

            Boolean hasOneRecognized = false;

            JalnotorBaseData jsonObject = new JalnotorBaseData();
            jsonObject.fromJson(ble.jalnotor_base_object_json);

            List<AdvertisingValue> lValues = AdvertisingTools.getAvailableData(jsonObject);

            // Cleared on every update so that lines from the previous reading do not pile up.
            stackedInformations.Children.Clear();
            foreach (AdvertisingValue value in lValues)
            {
                if (value.isThermometer())
                {
                    updatePictogramFromAllowedType(EnuTagBleFormat.THERMO);
                    updateValues(value);
                    hasOneRecognized = true;
                }

                if (value.isHumidity())
                {
                    updatePictogramFromAllowedType(EnuTagBleFormat.HUMIDITY);
                    updateValues(value);
                    hasOneRecognized = true;
                }

                if (value.isMag())
                {
                    updatePictogramFromAllowedType(EnuTagBleFormat.MAGMOTION);
                    updateValues(value);
                    hasOneRecognized = true;
                }
                else if (value.isMov())
                {
                    // Movement also uses MAGMOTION, so magnetic and movement values show the same
                    // pictogram.
                    updatePictogramFromAllowedType(EnuTagBleFormat.MAGMOTION);
                    updateValues(value);
                    hasOneRecognized = true;
                }

                if (value.isAngular())
                {
                    updatePictogramFromAllowedType(EnuTagBleFormat.ANGLE);
                    updateValues(value);
                    hasOneRecognized = true;
                }
            }

            tbMacAdress.Text = ble.MacAdress.ToString();
            // Sets the field directly; the text box was already set on the line above, so the
            // setter's side effect is not needed.
            m_strMacAdress = ble.MacAdress;

            tbName.Text = ble.LocalName;
            // Height grows by 20 per value beyond the first from a base of 130; for example, three
            // values give 130 + 2 * 20 = 170, and Min/Max pin it there. With one value or none,
            // the height set by an earlier update is kept. The count includes values that matched
            // no check.
            if (lValues.Count > 1)
            {
                this.Height = 130 + ((lValues.Count - 1) * 20);
                this.MaxHeight = 130 + ((lValues.Count - 1) * 20);
                this.MinHeight = 130 + ((lValues.Count - 1) * 20);
            }

            #endregion

            #region Legacy

            // Runs only when no value matched: tbValue shows the RSSI from the parsed JSON, so -70
            // gives "-70 dBm", and the pictogram becomes BROACAST_UNKNOWN. When values are
            // recognized, tbValue keeps its previous text.
            if (!hasOneRecognized)
            {
                tbValue.Text = String.Format("{0} dBm", jsonObject.rssi);
                updatePictogramFromAllowedType(EnuTagBleFormat.BROACAST_UNKNOWN);
            }
            #endregion
        }

        /// <summary>
        /// Each line shows DValue and StrDataUnit separated by a space. It uses fixed white text
        /// instead of the theme color, so updateUserTheme does not recolor these lines.
        /// </summary>
        void updateValues(AdvertisingValue value)
        {
            TextBlock tbValueTyped = new TextBlock();
            tbValueTyped.Text = String.Format("{0} {1}", value.DValue, value.StrDataUnit);
            tbValueTyped.Foreground = Brushes.White;
            tbValueTyped.FontFamily = new System.Windows.Media.FontFamily("Roboto Light");
            tbValueTyped.FontSize = 26;
            tbValueTyped.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbValueTyped.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            stackedInformations.Children.Add(tbValueTyped);
        }

        /// <summary>
        /// Returns the held instance itself rather than a new object.
        /// </summary>
        public BleDevice getDevice() {
            return m_lastBleDevice;
        }

        #endregion

        private void btnUnpin_Click(object sender, RoutedEventArgs e)
        {
            // The null check skips raising the event when no handler is attached. The owning list
            // uses the MAC string to find and remove this card.
            if (evUnpinSummary != null)
                evUnpinSummary(this, m_strMacAdress);
        }
    }
}
