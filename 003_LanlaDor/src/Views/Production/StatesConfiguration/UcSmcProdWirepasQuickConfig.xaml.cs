/*
 * Edits two switches of a Wirepas tag write-configuration step, quick config and first config.
 * Each switch change is cached in a field and written into the SmiWirepasTagWriteConfiguration
 * step that ProductionController holds under the key from setSMStepKey. The change is then
 * announced through evNotifyComponentChange. getValues returns both flags as a tuple, quick config
 * first. setValues accepts that tuple or the step object itself and updates the fields and the
 * switches together.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachine.Wirepas;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Interaction logic for UcSmcProdWirepasQuickConfig.xaml
    /// </summary>
    public partial class UcSmcProdWirepasQuickConfig : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        //-------------------------------
        //SECTION <EVENTS & DELEGATES>
        //-------------------------------
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        //-------------------------------
        //SECTION </EVENTS & DELEGATES>
        //-------------------------------
        //-------------------------------
        //SECTION <CONST>
        //-------------------------------
        //-------------------------------
        //SECTION </CONST>
        //-------------------------------
        //-------------------------------
        //SECTION <ATTRIBUTES>
        //-------------------------------
        private string m_strKey = string.Empty;
        /// <summary>
        /// Both flags start false and are pushed to the switches in initializeInternalComponents;
        /// setValues keeps fields and switches matched.
        /// </summary>
        private bool m_bQuickPeriod = false;
        private bool m_bFirstConfig = false;
        //-------------------------------
        //SECTION </ATTRIBUTES>
        //-------------------------------
        //-------------------------------
        //SECTION <CONSTRUCTOR>
        //-------------------------------
        public UcSmcProdWirepasQuickConfig()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        //-------------------------------
        //SECTION <CONSTRUCTOR>
        //-------------------------------
        //-------------------------------
        //SECTION <METHODS>
        //-------------------------------
        public void initializeInternalComponents()
        {
            // Handlers are attached before the initial switch states are set.
            swQuickConfig.evSwitchChanged += SwQuickConfig_evSwitchChanged;
            swQuickConfig.setSwitchState(m_bQuickPeriod);
            swFirstConfig.evSwitchChanged += SwFirstConfig_evSwitchChanged;
            swFirstConfig.setSwitchState(m_bFirstConfig);
            // Applies the current user theme at start-up; later changes arrive through
            // updateUserTheme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionQuickConfig.setSectionName(LanlaDor.Properties.Resources.UcSmcProdWirepasQuickConfig_sectionQuickConfig);
            swQuickConfig.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdWirepasQuickConfig_swQuickConfig);
            swFirstConfig.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdWirepasQuickConfig_swFirstConfig);
        }

        /// <summary>
        /// Only the main UITheme of the user theme reaches the section and both switches.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            sectionQuickConfig.updateUserTheme(uitheme);
            swQuickConfig.updateUserTheme(uitheme);
            swFirstConfig.updateUserTheme(uitheme);
        }

        //-------------------------------
        //SECTION </METHODS>
        //-------------------------------
        //-------------------------------
        //SECTION <EVENTS>
        //-------------------------------
        private void SwQuickConfig_evSwitchChanged(object sender, bool bCheckValue)
        {
            // The step is looked up again on each change, and written only if the key maps to a
            // SmiWirepasTagWriteConfiguration.
            m_bQuickPeriod = bCheckValue;
            //Update SM
            if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                ProductionController.getInstance().getStepFromKey(m_strKey) is SmiWirepasTagWriteConfiguration)
            {
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiWirepasTagWriteConfiguration).BQuickConfig = m_bQuickPeriod;
            }
            // This class keeps no initialization or notify-mode flag, so every switch change
            // handled here raises the event.
            evNotifyComponentChange?.Invoke(this);
        }

        private void SwFirstConfig_evSwitchChanged(object sender, bool bCheckValue)
        {
            // Same path as the quick-config switch, but writes BFirstConfig.
            m_bFirstConfig = bCheckValue;
            //Update SM
            if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                ProductionController.getInstance().getStepFromKey(m_strKey) is SmiWirepasTagWriteConfiguration)
            {
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiWirepasTagWriteConfiguration).BFirstConfig = m_bFirstConfig;
            }
            evNotifyComponentChange?.Invoke(this);
        }
        //-------------------------------
        //SECTION </EVENTS>
        //-------------------------------
        //-------------------------------
        //SECTION <INTERFACE IPROD>
        //-------------------------------
        public string getSMStepKey()
        {
            return m_strKey;
        }

        public void setSMStepKey(string strKey)
        {
            m_strKey = strKey;
        }

        public object getValues()
        {
            // Item1 is the quick-config flag and Item2 the first-config flag; setValues reads them
            // in the same order.
            return new Tuple<bool, bool>(m_bQuickPeriod, m_bFirstConfig);
        }

        public void setValues(object o)
        {
            // A step object is turned into a tuple of its two flags and passed back in, so the
            // tuple branch applies them; the step itself fails the tuple check below, so its
            // values are applied once.
            if (o is SmiWirepasTagWriteConfiguration)
            {
                setValues(new Tuple<bool, bool>((o as SmiWirepasTagWriteConfiguration).BQuickConfig, (o as SmiWirepasTagWriteConfiguration).BFirstConfig));
            }
            // Any other type is ignored and leaves the fields and switches as they are.
            if (o is Tuple<bool, bool>)
            {
                m_bQuickPeriod = (o as Tuple<bool, bool>).Item1;
                m_bFirstConfig = (o as Tuple<bool, bool>).Item2;
                swQuickConfig.setSwitchState(m_bQuickPeriod);
                swFirstConfig.setSwitchState(m_bFirstConfig);
            }
        }
        //-------------------------------
        //SECTION </INTERFACE IPROD>
        //-------------------------------
    }
}
