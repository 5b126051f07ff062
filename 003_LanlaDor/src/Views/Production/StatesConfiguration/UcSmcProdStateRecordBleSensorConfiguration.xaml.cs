/*
 * Edits the pass limits of a BLE sensor recording step: temperature, RH temperature and humidity
 * bounds, a mag/mov count, X, Y and Z bounds, analog bounds and proxir bounds, plus the RSSI and
 * advertising limits held by the embedded generic control. Every text box change is parsed into
 * the single BleSensorExpectation held in a field, with a bad entry flagged invalid and replaced
 * by a default. onNotifyComponentChange then assigns that expectation to the production step
 * stored under the key, if that step is an SmiBluePuckRecordBlutooth, and raises
 * evNotifyComponentChange. setValues loads an existing expectation into the boxes with
 * notification switched off, and setSMStepKey must be called before edits can reach a step.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// BLE sensor record step configuration
    /// </summary>
    public partial class UcSmcProdStateRecordBleSensorConfiguration : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        /// <summary>
        /// Stays false until the constructor has wired and localized everything, so change events
        /// raised while the XAML and handlers are set up never reach a step or a listener.
        /// </summary>
        bool m_bComponentInitialized;
        /// <summary>
        /// Cleared by setValues while it fills the boxes, so loading stored values is not reported
        /// as an edit; also set true at the end of construction.
        /// </summary>
        bool m_bComponentNotifyMode;
        /// <summary>
        /// One expectation object edited in place by every handler; it is never reassigned, so
        /// getValues always returns this same instance and onNotifyComponentChange assigns it to
        /// the step.
        /// </summary>
        BleSensorExpectation m_bleExpectation = new BleSensorExpectation();
        /// <summary>
        /// Key of the production step this control edits; empty until setSMStepKey is called, and
        /// onNotifyComponentChange only updates a step when the controller contains this key.
        /// </summary>
        string m_strKey = string.Empty;
        /// <summary>
        /// Raised with this control as sender after each change that passes both guards, once the
        /// step has been updated.
        /// </summary>
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        /// <summary>
        /// constructor
        /// </summary>
        public UcSmcProdStateRecordBleSensorConfiguration()
        {
            // Builds the XAML elements; the section, ltb and configGeneric fields used below only
            // exist after this call.
            InitializeComponent();

            initializeInternalComponents();
            localizeComponents();

            // Both flags are raised last, so any handler fired during the setup above still parses
            // its box into the expectation but skips the step update and the event.
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }
        /// <summary>
        ///  initialize the internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // The generic RSSI and advertising limits come from the embedded control; its change
            // event copies them into the expectation.
            configGeneric.evNotifyComponentChange += ConfigGeneric_evNotifyComponentChange;

            // Each numeric box shows a validity column, which updateDoubleInput or
            // updateIntegerInput sets on every text change.
            ltbMintemp.setColumValidityVisible(true);
            ltbMintemp.evTextChanged += LtbMintemp_evTextChanged;

            ltbMaxtemp.setColumValidityVisible(true);
            ltbMaxtemp.evTextChanged += LtbMaxtemp_evTextChanged;

            ltbMinRhtemp.setColumValidityVisible(true);
            ltbMinRhtemp.evTextChanged += LtbMinRhtemp_evTextChanged;

            ltbMaxRhtemp.setColumValidityVisible(true);
            ltbMaxRhtemp.evTextChanged += LtbMaxRhtemp_evTextChanged;

            ltbMinHumidity.setColumValidityVisible(true);
            ltbMinHumidity.evTextChanged += LtbMinHumidity_evTextChanged;

            ltbMaxHumidity.setColumValidityVisible(true);
            ltbMaxHumidity.evTextChanged += LtbMaxHumidity_evTextChanged;

            ltbMagMovMaxCount.setColumValidityVisible(true);
            ltbMagMovMaxCount.evTextChanged += LtbMagMovMaxCount_evTextChanged;

            ltbXMin.setColumValidityVisible(true);
            ltbXMin.evTextChanged += LtbXMin_evTextChanged;
            ltbXMax.setColumValidityVisible(true);
            ltbXMax.evTextChanged += LtbXMax_evTextChanged;
            ltbYMin.setColumValidityVisible(true);
            ltbYMin.evTextChanged += LtbYMin_evTextChanged;
            ltbYMax.setColumValidityVisible(true);
            ltbYMax.evTextChanged += LtbYMax_evTextChanged;
            ltbZMin.setColumValidityVisible(true);
            ltbZMin.evTextChanged += LtbZMin_evTextChanged;
            ltbZMax.setColumValidityVisible(true);
            ltbZMax.evTextChanged += LtbZMax_evTextChanged;

            ltbAIMin.setColumValidityVisible(true);
            ltbAIMin.evTextChanged += LtbAIMin_evTextChanged;
            ltbAIMax.setColumValidityVisible(true);
            ltbAIMax.evTextChanged += LtbAIMax_evTextChanged;

            // The proxir boxes show the help column instead of the validity column, although their
            // handlers still call setValidationState through updateDoubleInput.
            ltbProxirMin.setColumHelpVisible(true);
            ltbProxirMin.evTextChanged += LtbProxirMin_evTextChanged;
            ltbProxirMax.setColumHelpVisible(true);
            ltbProxirMax.evTextChanged += LtbProxirMax_evTextChanged;

            // Applies the theme currently configured for the user, so the control starts in that
            // theme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// localize the control.
        /// </summary>
        public void localizeComponents()
        {
            sectionProxir.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_sectionProxir);
            sectionAnalog.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_sectionAnalog);
            sectionAngular.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_sectionAngular);
            sectionMagAndMov.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_sectionMagAndMov);
            sectionRHT.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_sectionRHT);
            sectionTemperature.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_sectionTemperature);

            ltbMintemp.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMintemp);
            ltbMaxtemp.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMaxtemp);
            // The RH temperature boxes reuse the temperature min and max labels; only their
            // section name tells them apart.
            ltbMinRhtemp.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMintemp);
            ltbMaxRhtemp.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMaxtemp);
            ltbMinHumidity.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMinHumidity);
            ltbMaxHumidity.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMaxHumidity);
            ltbMagMovMaxCount.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbMagMovMaxCount);
            ltbXMin.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbXMin);
            ltbXMax.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbXMax);
            ltbYMin.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbYMin);
            ltbYMax.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbYMax);
            ltbZMin.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbZMin);
            ltbZMax.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbZMax);
            ltbAIMin.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbAIMin);
            ltbAIMax.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbAIMax);
            ltbProxirMin.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbProxirMin);
            ltbProxirMax.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateRecordBleSensorConfiguration_ltbProxirMax);
        }
        /// <summary>
        /// Change the user theme
        /// </summary>
        /// <param name="theme"> theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main UI theme of the user theme is used; the overload below pushes it to
            // each section and box.
            updateUserTheme(theme.main);
        }
        /// <summary>
        /// Change the ui theme
        /// </summary>
        /// <param name="uitheme">ui theme</param>
        public void updateUserTheme(UITheme uitheme)
        {
            this.sectionProxir.updateUserTheme(uitheme);
            this.sectionAnalog.updateUserTheme(uitheme);
            this.sectionAngular.updateUserTheme(uitheme);
            this.sectionMagAndMov.updateUserTheme(uitheme);
            this.sectionRHT.updateUserTheme(uitheme);
            this.sectionTemperature.updateUserTheme(uitheme);

            this.ltbMintemp.updateUserTheme(uitheme);
            this.ltbMaxtemp.updateUserTheme(uitheme);
            this.ltbMinRhtemp.updateUserTheme(uitheme);
            this.ltbMaxRhtemp.updateUserTheme(uitheme);
            this.ltbMinHumidity.updateUserTheme(uitheme);
            this.ltbMaxHumidity.updateUserTheme(uitheme);
            this.ltbMagMovMaxCount.updateUserTheme(uitheme);
            this.ltbXMin.updateUserTheme(uitheme);
            this.ltbXMax.updateUserTheme(uitheme);
            this.ltbYMin.updateUserTheme(uitheme);
            this.ltbYMax.updateUserTheme(uitheme);
            this.ltbZMin.updateUserTheme(uitheme);
            this.ltbZMax.updateUserTheme(uitheme);
            this.ltbAIMin.updateUserTheme(uitheme);
            this.ltbAIMax.updateUserTheme(uitheme);
            this.ltbProxirMin.updateUserTheme(uitheme);
            this.ltbProxirMax.updateUserTheme(uitheme);
        }
        /// <summary>
        /// notify the component has change.
        /// </summary>
        /// <param name="sender">sender of the notification.</param>
        protected void onNotifyComponentChange(object sender)
        {
            // Both guards return before anything is touched, so during construction or setValues
            // neither the step nor any listener hears of the change.
            if (!m_bComponentInitialized) return;
            if (!m_bComponentNotifyMode) return;
            // The step is looked up by the stored key; when the key is missing or the step is of
            // another type, only the event is raised.
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                // Assigns the control's own expectation object as the step's MainExpectation, so
                // the step reflects every field edited so far, not only the one that just changed.
                if (ProductionController.getInstance().getStepFromKey(m_strKey) is SmiBluePuckRecordBlutooth)
                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiBluePuckRecordBlutooth).MainExpectation = m_bleExpectation;
                }
            }
            // Raised even when no matching step was found, so listeners still learn of the edit.
            evNotifyComponentChange?.Invoke(sender);
        }
        /// <summary>
        /// get the production step  key
        /// </summary>
        /// <returns>the key of the step</returns>
        public string getSMStepKey()
        {
            return m_strKey;
        }
        /// <summary>
        /// set the production step key
        /// </summary>
        /// <param name="key">the key of the step</param>
        public void setSMStepKey(string key)
        {
            // Only stores the key; no step is read or written until the next change notification.
            m_strKey = key;
        }
        /// <summary>
        /// get the values configured
        /// </summary>
        /// <returns>the values configured</returns>
        public object getValues()
        {
            // Returns the field itself, so a caller holding it also sees values edited after this
            // call.
            return m_bleExpectation;
        }
        /// <summary>
        /// Set the values
        /// </summary>
        /// <param name="o"></param>
        public void setValues(object o)
        {
            // Notification is off for the whole load, so filling the boxes, which may fire their
            // change handlers, neither writes to the step nor raises evNotifyComponentChange.
            m_bComponentNotifyMode = false;
            // Anything that is not a BleSensorExpectation, including null, leaves every box
            // unchanged; the flag is still restored below.
            if (o is BleSensorExpectation)
            {
                BleSensorExpectation receiveExpectation = o as BleSensorExpectation;
                // The RSSI bounds and advertising count are shown by the generic control, so they
                // are repacked into a BleMainExpectation for it.
                BleMainExpectation be = new BleMainExpectation()
                {
                    DMaxRssi = receiveExpectation.DMaxRssi,
                    DMinRssi = receiveExpectation.DMinRssi,
                    UiMaxAdvertisingExpected = receiveExpectation.UiMaxAdvertisingExpected
                };
                configGeneric.setValues(be);

                // Values are written with ToString in the current culture, the same culture
                // double.TryParse uses when the handlers read them back; for example 21.5 shows as
                // "21.5" or "21,5" depending on that culture.
                ltbMintemp.setValue(receiveExpectation.DTempMin.ToString());
                ltbMaxtemp.setValue(receiveExpectation.DTempMax.ToString());
                ltbMinRhtemp.setValue(receiveExpectation.DRhTempMin.ToString());
                ltbMaxRhtemp.setValue(receiveExpectation.DRhTempMax.ToString());
                ltbMinHumidity.setValue(receiveExpectation.DRhumidityMin.ToString());
                ltbMaxHumidity.setValue(receiveExpectation.DRhumidityMax.ToString());
                ltbMagMovMaxCount.setValue(receiveExpectation.UiMagMovMaxCount.ToString());
                ltbXMin.setValue(receiveExpectation.DXMin.ToString());
                ltbXMax.setValue(receiveExpectation.DXMax.ToString());
                ltbYMin.setValue(receiveExpectation.DYMin.ToString());
                ltbYMax.setValue(receiveExpectation.DYMax.ToString());
                ltbZMin.setValue(receiveExpectation.DZMin.ToString());
                ltbZMax.setValue(receiveExpectation.DZMax.ToString());
                ltbAIMin.setValue(receiveExpectation.DAnaMin.ToString());
                ltbAIMax.setValue(receiveExpectation.DAnaMax.ToString());
                ltbProxirMin.setValue(receiveExpectation.DProxirMin.ToString());
                ltbProxirMax.setValue(receiveExpectation.DProxirMax.ToString());
            }
            // Restored only after every box is filled; no notification is sent for the loaded
            // values.
            m_bComponentNotifyMode = true;
        }
        /// <summary>
        /// Check and update input value.
        /// </summary>
        /// <param name="tb">input field</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>a valid input value</returns>
        private double updateDoubleInput(BraviRen.Components.Basics.LabelizedTextbox tb, double defaultValue)
        {
            double dvalue = 0.0;

            // Parses with the current culture; in a culture with a dot separator, "12.5" gives
            // 12.5 and marks the box valid, while "" or "abc" fails, marks it invalid and returns
            // defaultValue.
            if(double.TryParse(tb.getValue(), out dvalue))
            {
                tb.setValidationState(true);
            }
            else
            {
                // The caller always gets a number, so the expectation field is overwritten even
                // when the entry is bad, never left at its previous value.
                dvalue = defaultValue;
                tb.setValidationState(false);
            }

            return dvalue;
        }
        /// <summary>
        /// Check and update input value.
        /// </summary>
        /// <param name="tb">input field</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>a valid input value</returns>
        private uint updateIntegerInput(BraviRen.Components.Basics.LabelizedTextbox tb, uint defaultValue)
        {
            uint dvalue = 0;

            // uint.TryParse rejects negatives and anything above 4294967295, so "-1" or
            // "5000000000" both fall back to defaultValue with the box marked invalid.
            if (uint.TryParse(tb.getValue(), out dvalue))
            {
                tb.setValidationState(true);
            }
            else
            {
                dvalue = defaultValue;
                tb.setValidationState(false);
            }

            return dvalue;
        }
        /// <summary>
        /// Called when the generic ble configuration notifies a change.
        /// </summary>
        /// <param name="sender">The generic ble configuration component</param>
        private void ConfigGeneric_evNotifyComponentChange(object sender)
        {
            // Reads the generic control's current values; a BleMainExpectation is expected here,
            // since the as-cast yields null for any other type.
            BleMainExpectation be = configGeneric.getValues() as BleMainExpectation;
            m_bleExpectation.DMaxRssi = be.DMaxRssi;
            m_bleExpectation.DMinRssi = be.DMinRssi;
            m_bleExpectation.UiMaxAdvertisingExpected = be.UiMaxAdvertisingExpected;
            // Reported with this control as sender, like the text box handlers, rather than the
            // generic control.
            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update min temp
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMintemp_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // An unparsable minimum becomes double.MinValue, the lowest double, so a bad lower
            // bound is stored as the widest one the type can hold.
            m_bleExpectation.DTempMin = updateDoubleInput(ltbMintemp, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update max temp
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMaxtemp_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Maximum bounds fall back to double.MaxValue, mirroring the minimum handlers with the
            // highest double.
            m_bleExpectation.DTempMax = updateDoubleInput(ltbMaxtemp, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update min rh temp
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMinRhtemp_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // RH temperature bounds are stored apart from the plain temperature bounds, in
            // DRhTempMin and DRhTempMax.
            m_bleExpectation.DRhTempMin = updateDoubleInput(ltbMinRhtemp, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update max humidity
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMaxHumidity_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Each handler writes only its own field and then notifies; no check here compares a
            // minimum with its maximum.
            m_bleExpectation.DRhumidityMax = updateDoubleInput(ltbMaxHumidity, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update min humidity
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMinHumidity_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_bleExpectation.DRhumidityMin = updateDoubleInput(ltbMinHumidity, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update max rh temp
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMaxRhtemp_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_bleExpectation.DRhTempMax = updateDoubleInput(ltbMaxRhtemp, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update Zmax 
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbZMax_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Same pattern as the other maximum handlers: parse, fall back to double.MaxValue on
            // failure, then notify.
            m_bleExpectation.DZMax = updateDoubleInput(ltbZMax, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update Zmin
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbZMin_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // A bad Z minimum is stored as double.MinValue and the box is marked invalid before
            // the step is updated.
            m_bleExpectation.DZMin = updateDoubleInput(ltbZMin, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update Ymax
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbYMax_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Y bounds go to DYMin and DYMax, handled exactly like the X and Z pairs.
            m_bleExpectation.DYMax = updateDoubleInput(ltbYMax, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update YMin
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbYMin_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_bleExpectation.DYMin = updateDoubleInput(ltbYMin, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update Xmax 
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbXMax_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // The X pair is wired in initializeInternalComponents next to the Y and Z pairs.
            m_bleExpectation.DXMax = updateDoubleInput(ltbXMax, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update xmin
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbXMin_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_bleExpectation.DXMin = updateDoubleInput(ltbXMin, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update Analog max
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbAIMax_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Analog bounds are stored in DAnaMin and DAnaMax and shown in the analog section.
            m_bleExpectation.DAnaMax = updateDoubleInput(ltbAIMax, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update analog min
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbAIMin_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_bleExpectation.DAnaMin = updateDoubleInput(ltbAIMin, double.MinValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update mag and mov max count
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbMagMovMaxCount_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // The only integer field: it is parsed as a uint and a bad entry falls back to
            // BleMainExpectation.UI_MAX_ADVERT_DEFAULT rather than to a type limit.
            m_bleExpectation.UiMagMovMaxCount = updateIntegerInput(ltbMagMovMaxCount, BleMainExpectation.UI_MAX_ADVERT_DEFAULT);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update proxir max
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbProxirMax_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // The proxir boxes use setColumHelpVisible, so the validity state set here may not be
            // shown beside them.
            m_bleExpectation.DProxirMax = updateDoubleInput(ltbProxirMax, double.MaxValue);

            onNotifyComponentChange(this);
        }
        /// <summary>
        /// update proxir min
        /// </summary>
        /// <param name="sender">notify sender</param>
        /// <param name="e">event args</param>
        private void LtbProxirMin_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // As in every handler, the field is written before notifying, so the step receives the
            // expectation with this change already applied.
            m_bleExpectation.DProxirMin = updateDoubleInput(ltbProxirMin, double.MinValue);

            onNotifyComponentChange(this);
        }
    }
}
