/*
 * Edits the BLE expectations of a production step: minimum RSSI, maximum RSSI and the maximum
 * number of advertisements expected, each in a text box that shows its own validity. Each text
 * change parses its box, writes the result or a fallback into the held BleMainExpectation and
 * calls onNotifyComponentChange. Two flags gate that notification: m_bComponentInitialized stays
 * false until the constructor has filled the boxes, and m_bComponentNotifyMode is off while
 * setValues loads values. getValues returns the held expectation object itself.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdStateBleGenericConfiguration.xaml
    /// </summary>
    public partial class UcSmcProdStateBleGenericConfiguration : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;

        /// <summary>
        /// Working model; the text-changed handlers write into it and getValues hands out this same
        /// instance, so a caller's changes to it are seen here too.
        /// </summary>
        private BleMainExpectation m_bleMainExpectation = new BleMainExpectation();
        private bool m_bComponentInitialized = false;
        private bool m_bComponentNotifyMode = false;
        private string m_strKey = string.Empty;


        public UcSmcProdStateBleGenericConfiguration()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            // Fills the boxes from the model defaults; notifications are still off here because
            // both flags are set only afterwards.
            initialState();

            // Activation of notifications
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }

        #region Properties
        /// <summary>
        /// Replacing the object through this setter does not refresh the text boxes; only
        /// initialState and setValues write them.
        /// </summary>
        public BleMainExpectation BleMainExpectation
        {
            get { return m_bleMainExpectation; }
            set { m_bleMainExpectation = value; }
        }
        #endregion

        #region Public Method

        #region IUserControlBaseMethods
        public void initializeInternalComponents()
        {
            this.ltbMinRssi.setColumValidityVisible(true);
            this.ltbMinRssi.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbMinRssi_evTextChanged);
            this.ltbMaxRssi.setColumValidityVisible(true);
            this.ltbMaxRssi.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbMaxRssi_evTextChanged);
            this.ltbExpectedAdvert.setColumValidityVisible(true);
            this.ltbExpectedAdvert.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbExpectedAdvert_evTextChanged);
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            this.sectionGenericInfos.setSectionName(LanlaDor.Properties.Resources.sectionGenericInfos_sectionGenericInfos);         
            this.ltbMinRssi.setDisplayLabel(LanlaDor.Properties.Resources.sectionGenericInfos_ltbMinRssi);
            this.ltbMaxRssi.setDisplayLabel(LanlaDor.Properties.Resources.sectionGenericInfos_ltbMaxRssi);
            this.ltbExpectedAdvert.setDisplayLabel(LanlaDor.Properties.Resources.sectionGenericInfos_ltbExpectedAdvert);
        }
        #endregion

        #region IUserThemeMethods
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.sectionGenericInfos.updateUserTheme(uitheme);
            this.ltbMinRssi.updateUserTheme(uitheme);
            this.ltbMaxRssi.updateUserTheme(uitheme);
            this.ltbExpectedAdvert.updateUserTheme(uitheme);
        }
        #endregion
        #endregion

        #region IProdConfigurationMethods
        public string getSMStepKey()
        {
            return m_strKey;
        }
        public void setSMStepKey(string key)
        {
            m_strKey = key;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Returns without raising the event during construction or while setValues is loading, so
        /// programmatic fills do not look like user edits.
        /// </summary>
        protected void onNotifyComponentChange(object sender)
        {
            if (false == m_bComponentInitialized) return;
            if (false == m_bComponentNotifyMode) return;
            if (evNotifyComponentChange != null)
            {
                evNotifyComponentChange(sender);
            }
        }

        #region IProdConfigurationMethods
        public object getValues()
        {
            return m_bleMainExpectation;
        }
        /// <summary>
        /// Only the text boxes are set from the passed object; the held model is not replaced and
        /// changes only through the text-changed handlers. Notifications are off for the whole load
        /// and are turned back on even when o is not a BleMainExpectation.
        /// </summary>
        public void setValues(object o) {
            m_bComponentNotifyMode = false;
            if (o is BleMainExpectation) {
                BleMainExpectation bme = (o as BleMainExpectation);
                ltbMinRssi.setValue(bme.DMinRssi.ToString());
                ltbMaxRssi.setValue(bme.DMaxRssi.ToString());
                ltbExpectedAdvert.setValue(bme.UiMaxAdvertisingExpected.ToString());
            }
            m_bComponentNotifyMode = true;
        }
        #endregion

        #region Componenet Methods
        private void initialState()
        {
            ltbMinRssi.setValue(m_bleMainExpectation.DMinRssi.ToString());
            ltbMaxRssi.setValue(m_bleMainExpectation.DMaxRssi.ToString());
            ltbExpectedAdvert.setValue(m_bleMainExpectation.UiMaxAdvertisingExpected.ToString());
        }
        private void LtbMinRssi_evTextChanged(object sender, TextChangedEventArgs e)
        {
            double dValue = 0;
            // Unparsable text falls back to double.MinValue, the lowest possible bound, and marks
            // the box invalid; "-70" stores -70 and marks it valid.
            if (false == double.TryParse(ltbMinRssi.getValue(), out dValue))
            {
                m_bleMainExpectation.DMinRssi = double.MinValue;
                ltbMinRssi.setValidationState(false);
            }
            else
            {
                m_bleMainExpectation.DMinRssi = dValue;
                ltbMinRssi.setValidationState(true);
            }
            onNotifyComponentChange(this);
        }
        private void LtbMaxRssi_evTextChanged(object sender, TextChangedEventArgs e)
        {
            double dValue = 0;
            if (false == double.TryParse(ltbMaxRssi.getValue(), out dValue))
            {
                // Mirror of the minimum: unparsable text gives double.MaxValue as the upper bound.
                m_bleMainExpectation.DMaxRssi = double.MaxValue;
                ltbMaxRssi.setValidationState(false);
            }
            else
            {
                m_bleMainExpectation.DMaxRssi = dValue;
                ltbMaxRssi.setValidationState(true);
            }
            onNotifyComponentChange(this);
        }
        private void LtbExpectedAdvert_evTextChanged(object sender, TextChangedEventArgs e)
        {
            ushort uiValue = 5;
            // ushort.TryParse rejects negatives and values above 65535, so "70000" falls back to
            // UI_MAX_ADVERT_DEFAULT and the box is marked invalid.
            if (false == ushort.TryParse(ltbExpectedAdvert.getValue(), out uiValue))
            {
                m_bleMainExpectation.UiMaxAdvertisingExpected = BleMainExpectation.UI_MAX_ADVERT_DEFAULT;
                ltbExpectedAdvert.setValidationState(false);
            }
            else
            {
                m_bleMainExpectation.UiMaxAdvertisingExpected = uiValue;
                ltbExpectedAdvert.setValidationState(true);
            }
            onNotifyComponentChange(this);
        }
        #endregion

        #endregion


    }
}
