/*
 * Wraps an on/off switch as a user action whose result is a bool, and also defines a serializable
 * holder that pairs a component type name with a configurable list. The switch control keeps an on
 * label and an off label in a dictionary, seeded from resources at construction. Each check change
 * or configurables update writes the label for the current position into tbState and logs it.
 * getConfigurables and updateConfigurables round-trip the two labels under fixed keys.
 * UserActionInfos copies another instance's type name and entries into its own list.
 */
#region using
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Controller.Production;
using LanlaDor.Model.Configurable;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using LanlaDor.Properties;
#endregion

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    /// <summary>
    /// Logique d'interaction pour UcUserActionnerSwitch.xaml
    /// </summary>
    public partial class UcUserActionnerSwitch : UserControl, IUserAction, IUserControlBase, IUserTheme
    {
        public UcUserActionnerSwitch()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControls

        /// <summary>
        /// Maps KEY_STATE_ON and KEY_STATE_OFF to the text shown in tbState for each switch
        /// position.
        /// </summary>
        Dictionary<string, string> m_dicStates = new Dictionary<string, string>();
        const string KEY_STATE_ON = "StateOn";
        const string KEY_STATE_OFF = "StateOff";

        public void initializeInternalComponents()
        {
            // Add throws on an existing key, so this setup must run only once, as the constructor
            // does.
            m_dicStates.Add(KEY_STATE_ON, Properties.Resources.Generic_On);
            m_dicStates.Add(KEY_STATE_OFF, Properties.Resources.Generic_Off);
            
            // Every check change rewrites the label and logs it through updateSwitch.
            switchState.evCheckChanged += SwitchState_evCheckChanged;

            // Applies the configured user theme at construction so the label and the switch start
            // in the user's colours.
            updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
        }
        #endregion

        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);

        }
        public void updateUserTheme(UITheme uitheme)
        {
            tbState.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            switchState.updateUserTheme(uitheme);
        }
        #endregion

        #region IUserAction
        public object get()
        {
            // The result is the switch's current position, which matches the bool reported by
            // getResultType.
            return switchState.getState();
        }

        public Type getResultType()
        {
            return typeof(bool);
        }

        /// <summary>
        /// Non-bool values are ignored, and a bool is passed to switchState.setEnable.
        /// </summary>
        public void set(object o)
        {
            if(o is bool)
            {
                switchState.setEnable((bool)o);
            }
        }

        public List<ConfigurableObject> getConfigurables()
        {
            List<ConfigurableObject> loConfiguration = new List<ConfigurableObject>();

            GuiLabel lStateOn = new GuiLabel();
            lStateOn.ContextKey = KEY_STATE_ON;
            lStateOn.Object = m_dicStates[KEY_STATE_ON];

            GuiLabel lStateOff = new GuiLabel();
            lStateOff.ContextKey = KEY_STATE_OFF;
            lStateOff.Object = m_dicStates[KEY_STATE_OFF];

            loConfiguration.Add(lStateOn);
            loConfiguration.Add(lStateOff);

            return loConfiguration;
        }

        /// <summary>
        /// Entries with other keys are ignored, and a non-string object sets that label to null.
        /// The refresh and log after the loop run even when no key matched.
        /// </summary>
        public void updateConfigurables(List<ConfigurableObject> configurables)
        {
            foreach(ConfigurableObject cfgObj in configurables)
            {
                if(cfgObj.ContextKey.Equals(KEY_STATE_ON))
                {
                    m_dicStates[KEY_STATE_ON] = cfgObj.Object as string;
                }
                if (cfgObj.ContextKey.Equals(KEY_STATE_OFF))
                {
                    m_dicStates[KEY_STATE_OFF] = cfgObj.Object as string;
                }
            }
            updateSwitch();
        }

        #endregion
        /// <summary>
        /// Unlike updateConfigurables, this only stores the labels; tbState keeps its text until
        /// the next check change or configurables update.
        /// </summary>
        public void updateStatesLabel(string stateLabelOn, string stateLabelOff)
        {

            if(m_dicStates.ContainsKey(KEY_STATE_ON))
            {
                m_dicStates[KEY_STATE_ON] = stateLabelOn;
            }
            else
            {
                m_dicStates.Add(KEY_STATE_ON,stateLabelOn);
            }
            if(m_dicStates.ContainsKey(KEY_STATE_OFF))
            {
                m_dicStates[KEY_STATE_OFF] = stateLabelOff;
            }
            else
            {
                m_dicStates.Add(KEY_STATE_OFF, stateLabelOff);
            }
        }

        #region private functions
        /// <summary>
        /// Picks the label from the switch's current position, so the shown text follows getState
        /// rather than any value a caller passes in.
        /// </summary>
        private void updateSwitch()
        {
            if (switchState.getState())
            {
                updateSwitch(KEY_STATE_ON);
            }
            else
            {
                updateSwitch(KEY_STATE_OFF);
            }
            // Logs the text just written to tbState, so the log records the configured label
            // rather than the bool.
            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Action User from Switch is on State : {0}", tbState.Text), LogEventType.Info));
        }
        /// <summary>
        /// A missing key falls back to the resource Off text instead of throwing.
        /// </summary>
        private void updateSwitch(string key)
        {
            if(m_dicStates.ContainsKey(key))
            {
                tbState.Text = m_dicStates[key];
            }
            else
            {
                tbState.Text = Properties.Resources.Generic_Off;
            }
            
        }

        private void SwitchState_evCheckChanged(object sender, bool bCheckValue)
        {
            updateSwitch();
        }

        

        #endregion
    }
    
    /// <summary>
    /// Serializable holder that names a user action component type and carries its configurables,
    /// such as the list returned by getConfigurables.
    /// </summary>
    [Serializable]
    public class UserActionInfos
    {
        #region ctor(s)
        public UserActionInfos()
        {

        }
        /// <summary>
        /// Copies the type name and appends the source's entries into this instance's own list, so
        /// later adds or clears on either list leave the other one untouched.
        /// </summary>
        public UserActionInfos(UserActionInfos uac)
        {
            m_strUserActionComponentType = uac.StrUserActionComponentType;
            addConfigurables(uac.Configurables);
        }
        #endregion

        /// <summary>
        /// Appends without checking for repeated ContextKeys, so a second call duplicates entries;
        /// call clearConfigurables first to replace the contents.
        /// </summary>
        public void addConfigurables(List<ConfigurableObject> configurables)
        {
            foreach (ConfigurableObject lco in configurables)
            {
                m_configurables.Add(lco);
            }
        }

        public void clearConfigurables()
        {
            m_configurables.Clear();
        }
        #region class variable accessors
        public string StrUserActionComponentType
        {
            get { return m_strUserActionComponentType; }
            set { m_strUserActionComponentType = value; }
        }
        public List<ConfigurableObject> Configurables
        {
            get { return m_configurables; }
            // Replaces the list reference itself, so the caller's list and this object then share
            // one list.
            set
            {
                m_configurables = value;
            }
        }

        #endregion

        #region class variables
        string m_strUserActionComponentType= string.Empty;
        List<ConfigurableObject> m_configurables = new List<ConfigurableObject>();
        
        #endregion
    }

}
