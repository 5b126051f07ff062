/*
 * Edits one WleSensorExpectation through a set of labelled text boxes, one box per field. Each
 * box's change handler parses its text, marks the box valid or invalid, stores the parsed value or
 * a per-field default, then calls onNotifyComponentChange. That method puts the expectation object
 * into the production step stored under m_strKey, if that step is an SmiWirepasRecord, and raises
 * evNotifyComponentChange. setValues loads an expectation by writing text into the boxes with
 * notification switched off, and getValues hands back the object being edited. The step only
 * receives edits made after setSMStepKey has stored its key.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using LanlaDor.Controller.StateMachine.Wirepas;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Interaction logic for UcSmcProdStateRecordWleSensor.xaml
    /// </summary>
    public partial class UcSmcProdStateRecordWleSensor : System.Windows.Controls.UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        /// <summary>
        /// Raised after an edit is parsed, with this control as sender, but only once construction
        /// has finished and not while setValues is filling the boxes.
        /// </summary>
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;

        /// <summary>
        /// The one expectation instance this control edits. Handlers change its fields in place,
        /// and onNotifyComponentChange and getValues hand out this same reference. The step and
        /// callers therefore share one object with the control.
        /// </summary>
        WleSensorExpectation m_expectation = new WleSensorExpectation();

        /* State machine */
        String m_strKey = String.Empty;

        /* Internals */
        bool m_bComponentInitialized = false;
        /// <summary>
        /// Both flags gate onNotifyComponentChange. m_bComponentNotifyMode is turned off only for
        /// the span of setValues, so handlers still parse text into m_expectation but neither
        /// update the step nor raise the event.
        /// </summary>
        bool m_bComponentNotifyMode = false;

        #region construction
        /// <summary>
        /// Order matters: InitializeComponent creates the boxes that the next call wires up. The
        /// flags are set last, so a text change during setup can update m_expectation but cannot
        /// notify anyone.
        /// </summary>
        public UcSmcProdStateRecordWleSensor()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            this.m_bComponentInitialized = true;
            this.m_bComponentNotifyMode = true;
        }

        /// <summary>
        /// Every box gets its validity column shown and its own change handler. The current user
        /// theme is applied after the wiring.
        /// </summary>
        public void initializeInternalComponents()
        {
            this.ltbMinT.setColumValidityVisible(true);
            this.ltbMinT.evTextChanged += LtbMinT_evTextChanged;

            this.ltbMaxT.setColumValidityVisible(true);
            this.ltbMaxT.evTextChanged += LtbMaxT_evTextChanged;

            this.ltbMinRhTemperature.setColumValidityVisible(true);
            this.ltbMinRhTemperature.evTextChanged += LtbMinRhTemperature_evTextChanged;

            this.ltbMaxRhTemperature.setColumValidityVisible(true);
            this.ltbMaxRhTemperature.evTextChanged += LtbMaxRhTemperature_evTextChanged;

            this.ltbMinRhumidity.setColumValidityVisible(true);
            this.ltbMinRhumidity.evTextChanged += LtbMinRhumidity_evTextChanged;

            this.ltbMaxRhumidity.setColumValidityVisible(true);
            this.ltbMaxRhumidity.evTextChanged += LtbMaxRhumidity_evTextChanged;

            this.ltbMinMag.setColumValidityVisible(true);
            this.ltbMinMag.evTextChanged += LtbMinMag_evTextChanged;

            this.ltbMinAt.setColumValidityVisible(true);
            this.ltbMinAt.evTextChanged += LtbMinAt_evTextChanged;

            this.ltbMinMov.setColumValidityVisible(true);
            this.ltbMinMov.evTextChanged += LtbMinMov_evTextChanged;

            this.ltbMinAngX.setColumValidityVisible(true);
            this.ltbMinAngX.evTextChanged += ltbMinAngX_evTextChanged;

            this.ltbMaxAngX.setColumValidityVisible(true);
            this.ltbMaxAngX.evTextChanged += ltbMaxAngX_evTextChanged;

            this.ltbMinAngY.setColumValidityVisible(true);
            this.ltbMinAngY.evTextChanged += ltbMinAngY_evTextChanged;

            this.ltbMaxAngY.setColumValidityVisible(true);
            this.ltbMaxAngY.evTextChanged += ltbMaxAngY_evTextChanged;

            this.ltbMinAngZ.setColumValidityVisible(true);
            this.ltbMinAngZ.evTextChanged += ltbMinAngZ_evTextChanged;

            this.ltbMaxAngZ.setColumValidityVisible(true);
            this.ltbMaxAngZ.evTextChanged += ltbMaxAngZ_evTextChanged;

            this.ltbMinAnalogIn.setColumValidityVisible(true);
            this.ltbMinAnalogIn.evTextChanged += ltbMinAnalogIn_evTextChanged;

            this.ltbMaxAnalogIn.setColumValidityVisible(true);
            this.ltbMaxAnalogIn.evTextChanged += ltbMaxAnalogIn_evTextChanged;

            this.ltbMinDi.setColumValidityVisible(true);
            this.ltbMinDi.evTextChanged += LtbMinDi_evTextChanged;

            this.ltbMinDo.setColumValidityVisible(true);
            this.ltbMinDo.evTextChanged += LtbMinDo_evTextChanged;

            this.ltbMinPir.setColumValidityVisible(true);
            this.ltbMinPir.evTextChanged += LtbMinPir_evTextChanged;

            this.ltbMinTouch.setColumValidityVisible(true);
            this.ltbMinTouch.evTextChanged += LtbMinTouch_evTextChanged;

            // Applies the theme saved in the user configuration, the same way an external theme
            // change would through updateUserTheme.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// Sets section titles and box labels from the resource strings.
        /// </summary>
        public void localizeComponents()
        {
            this.sectionTemperature.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionTemperature);
            this.sectionHumidity.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionHumidity);
            this.sectionMag.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionMag);
            this.sectionAt.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionAt);
            this.sectionMov.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionMov);
            this.sectionAng.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionAng);
            this.sectionAnalogIn.setSectionName(Properties.Resources.UcSmcProdStateRecordWleSensor_sectionAnalogIn);

            this.ltbMinT.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinTemp);
            this.ltbMaxT.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxTemp);
            // The humidity section's temperature bounds reuse the plain temperature min and max
            // labels, so both sections show the same captions.
            this.ltbMinRhTemperature.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinTemp);
            this.ltbMaxRhTemperature.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxTemp);
            this.ltbMinRhumidity.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinRhumidity);
            this.ltbMaxRhumidity.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxRhumidity);
            this.ltbMinMag.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinMag);
            this.ltbMinAt.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinAt);
            this.ltbMinMov.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinMov);
            this.ltbMinAngX.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinAngX);
            this.ltbMaxAngX.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxAngX);
            this.ltbMinAngY.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinAngY);
            this.ltbMaxAngY.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxAngY);
            this.ltbMinAngZ.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinAngZ);
            this.ltbMaxAngZ.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxAngZ);
            this.ltbMinAnalogIn.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinAnalogIn);
            this.ltbMaxAnalogIn.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMaxAnalogIn);
            this.ltbMinDi.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinDi);
            this.ltbMinDo.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinDo);
            this.ltbMinPir.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinPir);
            this.ltbMinTouch.setDisplayLabel(Properties.Resources.UcSmcProdStateRecordWleSensor_ltbMinTouch);
        }
        /// <summary>
        /// Only the main part of the user theme is used. It goes to the overload below.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }
        /// <summary>
        /// Passes one UI theme to every section header and every box, so all of them restyle
        /// together.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            this.sectionTemperature.updateUserTheme(uitheme);
            this.sectionHumidity.updateUserTheme(uitheme);
            this.sectionMag.updateUserTheme(uitheme);
            this.sectionAt.updateUserTheme(uitheme);
            this.sectionMov.updateUserTheme(uitheme);
            this.sectionAng.updateUserTheme(uitheme);
            this.sectionAnalogIn.updateUserTheme(uitheme);

            this.ltbMinT.updateUserTheme(uitheme);
            this.ltbMaxT.updateUserTheme(uitheme);
            this.ltbMinRhTemperature.updateUserTheme(uitheme);
            this.ltbMaxRhTemperature.updateUserTheme(uitheme);
            this.ltbMinRhumidity.updateUserTheme(uitheme);
            this.ltbMaxRhumidity.updateUserTheme(uitheme);
            this.ltbMinMag.updateUserTheme(uitheme);
            this.ltbMinAt.updateUserTheme(uitheme);
            this.ltbMinMov.updateUserTheme(uitheme);
            this.ltbMinAngX.updateUserTheme(uitheme);
            this.ltbMaxAngX.updateUserTheme(uitheme);
            this.ltbMinAngY.updateUserTheme(uitheme);
            this.ltbMaxAngY.updateUserTheme(uitheme);
            this.ltbMinAngZ.updateUserTheme(uitheme);
            this.ltbMaxAngZ.updateUserTheme(uitheme);
            this.ltbMinAnalogIn.updateUserTheme(uitheme);
            this.ltbMaxAnalogIn.updateUserTheme(uitheme);
            this.ltbMinDi.updateUserTheme(uitheme);
            this.ltbMinDo.updateUserTheme(uitheme);
            this.ltbMinPir.updateUserTheme(uitheme);
            this.ltbMinTouch.updateUserTheme(uitheme);
        }
        #endregion

        #region NotifyChange
        /// <summary>
        /// Called by every field handler after m_expectation has been updated. The two guards let
        /// construction and setValues change fields silently.
        /// </summary>
        protected void onNotifyComponentChange(Object sender)
        {
            if (!this.m_bComponentInitialized)
            {
                return;
            }

            if (!this.m_bComponentNotifyMode)
            {
                return;
            }

            // With an empty or unknown key, such as before setSMStepKey is called, the step is
            // left alone and only the event is raised.
            if (ProductionController.getInstance().isStepKeyContained(this.m_strKey))
            {
                // Steps of any other type are ignored. A matching step is given the shared
                // m_expectation reference itself, so it follows every later edit too.
                if (ProductionController.getInstance().getStepFromKey(this.m_strKey) is SmiWirepasRecord)
                {
                    (ProductionController.getInstance().getStepFromKey(this.m_strKey) as SmiWirepasRecord).Expectation = this.m_expectation;
                }
            }

            // Raised whether or not a step was updated.
            evNotifyComponentChange?.Invoke(sender);
        }

        /// <summary>
        /// Key of the production step that receives the expectation.
        /// </summary>
        public String getSMStepKey()
        {
            return this.m_strKey;
        }

        /// <summary>
        /// Only stores the key. The current expectation reaches that step at the next edit that
        /// notifies.
        /// </summary>
        public void setSMStepKey(String key)
        {
            this.m_strKey = key;
        }

        /// <summary>
        /// Returns the live object the control edits, not a copy, so later edits show through it.
        /// </summary>
        public Object getValues()
        {
            return m_expectation;
        }

        /// <summary>
        /// Copies values by way of box text, so m_expectation keeps its identity and is not
        /// replaced by the object passed in. Input of another type, or null, leaves the boxes
        /// unchanged. Notify mode is restored either way.
        /// </summary>
        public void setValues(Object o)
        {
            // Turned off so that the handlers fired by the writes below do not push a half-loaded
            // expectation into the step or raise the event.
            this.m_bComponentNotifyMode = false;
            if (o is WleSensorExpectation)
            {
                WleSensorExpectation cfg = o as WleSensorExpectation;
                // Each field is written as text and parsed back by its handler. A
                // value that does not parse back is replaced by that handler's default and its box
                // is flagged invalid.
                this.ltbMinT.setValue(XmlConvert.ToString(cfg.DTempMin));
                this.ltbMaxT.setValue(XmlConvert.ToString(cfg.DTempMax));

                this.ltbMinRhTemperature.setValue(XmlConvert.ToString(cfg.DRhTempMin));
                this.ltbMaxRhTemperature.setValue(XmlConvert.ToString(cfg.DRhTempMax));
                this.ltbMinRhumidity.setValue(XmlConvert.ToString(cfg.DRhumidityMin));
                this.ltbMaxRhumidity.setValue(XmlConvert.ToString(cfg.DRhumidityMax));

                // The count fields are written as plain digits, which uint.TryParse in
                // updateUIntegerInput reads back.
                this.ltbMinMag.setValue(cfg.UiMagCount.ToString());
                this.ltbMinMov.setValue(cfg.UiMovCount.ToString());
                this.ltbMinAngX.setValue(XmlConvert.ToString(cfg.DAngXMin));
                this.ltbMaxAngX.setValue(XmlConvert.ToString(cfg.DAngXMax));
                this.ltbMinAngY.setValue(XmlConvert.ToString(cfg.DAngYMin));
                this.ltbMaxAngY.setValue(XmlConvert.ToString(cfg.DAngYMax));
                this.ltbMinAngZ.setValue(XmlConvert.ToString(cfg.DAngZMin));
                this.ltbMaxAngZ.setValue(XmlConvert.ToString(cfg.DAngZMax));

                this.ltbMinAnalogIn.setValue(XmlConvert.ToString(cfg.DAnalogInMin));
                this.ltbMaxAnalogIn.setValue(XmlConvert.ToString(cfg.DAnalogInMax));

                this.ltbMinAt.setValue(cfg.UiAtStatus.ToString());

                this.ltbMinDi.setValue(cfg.UiDICount.ToString());
                this.ltbMinDo.setValue(cfg.UiDOCount.ToString());

                this.ltbMinPir.setValue(cfg.UiPirCount.ToString());
                this.ltbMinTouch.setValue(cfg.UiTouchStatus.ToString());
            }
            // Turned back on only after every box has been written, so editing by the user
            // notifies again.
            this.m_bComponentNotifyMode = true;
        }
        #endregion

        #region inputParsing
        private double updateDoubleInput(BraviRen.Components.Basics.LabelizedTextbox tb, double defaultValue)
        {
            double value = 0;
            try
            {
                value = XmlConvert.ToDouble(tb.getValue());
                tb.setValidationState(true);
            }
            catch
            {
                value = defaultValue;
                tb.setValidationState(false);
            }

            return value;
        }

        /// <summary>
        /// Accepts only text that uint.TryParse reads as a whole number from 0 to 4294967295. For
        /// example, "-1", "1.5", "" and "4294967296" all return defaultValue and flag the box
        /// invalid.
        /// </summary>
        private uint updateUIntegerInput(BraviRen.Components.Basics.LabelizedTextbox tb, uint defaultValue)
        {
            uint value = 0;
            if (uint.TryParse(tb.getValue(), out value))
            {
                tb.setValidationState(true);
            }
            else
            {
                value = defaultValue;
                tb.setValidationState(false);
            }

            return value;
        }
        #endregion

        #region Event TEMP
        private void LtbMinT_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // An invalid minimum becomes double.MinValue, the lowest value a double can hold. The
            // maximum below falls back to double.MaxValue in the same way.
            this.m_expectation.DTempMin = updateDoubleInput(this.ltbMinT, double.MinValue);
            this.onNotifyComponentChange(this);
        }

        private void LtbMaxT_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DTempMax = updateDoubleInput(this.ltbMaxT, double.MaxValue);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinRhTemperature_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // The humidity section's temperature bounds use the same widest-value fallbacks as the
            // plain temperature bounds.
            this.m_expectation.DRhTempMin = updateDoubleInput(this.ltbMinRhTemperature, double.MinValue);
            this.onNotifyComponentChange(this);
        }

        private void LtbMaxRhTemperature_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DRhTempMax = updateDoubleInput(this.ltbMaxRhTemperature, double.MaxValue);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinRhumidity_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Invalid humidity bounds fall back to 0 for the minimum and 100.0 for the maximum.
            this.m_expectation.DRhumidityMin = updateDoubleInput(this.ltbMinRhumidity, 0);
            this.onNotifyComponentChange(this);
        }

        private void LtbMaxRhumidity_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DRhumidityMax = updateDoubleInput(this.ltbMaxRhumidity, 100.0);
            this.onNotifyComponentChange(this);
        }
        #endregion

        #region EventSecond
        private void LtbMinMag_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Invalid count fields fall back to 1.
            this.m_expectation.UiMagCount = updateUIntegerInput(this.ltbMinMag, 1);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinAt_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // This field falls back to 0 when invalid, unlike the counts around it.
            this.m_expectation.UiAtStatus = updateUIntegerInput(this.ltbMinAt, 0);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinMov_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.UiMovCount = updateUIntegerInput(this.ltbMinMov, 1);
            this.onNotifyComponentChange(this);
        }

        private void ltbMinAngX_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Every angle bound, minimum and maximum alike, falls back to 0. So if both boxes of
            // one axis are invalid, that axis gets the range 0 to 0.
            this.m_expectation.DAngXMin = updateDoubleInput(this.ltbMinAngX, 0);
            this.onNotifyComponentChange(this);
        }

        private void ltbMaxAngX_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DAngXMax = updateDoubleInput(this.ltbMaxAngX, 0);
            this.onNotifyComponentChange(this);
        }

        private void ltbMinAngY_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DAngYMin = updateDoubleInput(this.ltbMinAngY, 0);
            this.onNotifyComponentChange(this);
        }

        private void ltbMaxAngY_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DAngYMax = updateDoubleInput(this.ltbMaxAngY, 0);
            this.onNotifyComponentChange(this);
        }

        private void ltbMinAngZ_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DAngZMin = updateDoubleInput(this.ltbMinAngZ, 0);
            this.onNotifyComponentChange(this);
        }

        private void ltbMaxAngZ_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DAngZMax = updateDoubleInput(this.ltbMaxAngZ, 0);
            this.onNotifyComponentChange(this);
        }
        #endregion

        #region ThirdEvent
        private void ltbMinAnalogIn_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Both analog input bounds fall back to 100, so invalid text in both boxes gives the
            // range 100 to 100.
            this.m_expectation.DAnalogInMin = updateDoubleInput(this.ltbMinAnalogIn, 100);
            this.onNotifyComponentChange(this);
        }

        private void ltbMaxAnalogIn_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.DAnalogInMax = updateDoubleInput(this.ltbMaxAnalogIn, 100);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinDi_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Invalid digital input and output counts fall back to 1.
            this.m_expectation.UiDICount = updateUIntegerInput(this.ltbMinDi, 1);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinDo_evTextChanged(object sender, TextChangedEventArgs e)
        {
            this.m_expectation.UiDOCount = updateUIntegerInput(this.ltbMinDo, 1);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinPir_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Falls back to 1 when the text is not a valid unsigned integer.
            this.m_expectation.UiPirCount = updateUIntegerInput(this.ltbMinPir, 1);
            this.onNotifyComponentChange(this);
        }

        private void LtbMinTouch_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Falls back to 1, whereas the similar field edited in ltbMinAt falls back to 0.
            this.m_expectation.UiTouchStatus = updateUIntegerInput(this.ltbMinTouch, 1);
            this.onNotifyComponentChange(this);
        }
        #endregion
    }
}
