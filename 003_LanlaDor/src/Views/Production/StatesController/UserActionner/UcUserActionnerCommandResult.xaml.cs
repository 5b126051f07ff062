/*
 * Actionner pairing a key with a response text and a validity switch. `setKey` stores the key and
 * labels the switch with it. `set` fills the response from a string, and `get` returns a (key,
 * response, switch state) tuple matching `getResultType`. Each switch change raises
 * `evActionnerCommand` with the new state. `clearMessage` empties the response only while the
 * switch is off, so a response marked valid survives a clear.
 */
using LanlaDor.Controller.Production;
using LanlaDor.Configuration;
using LanlaDor.Model.Configurable;
using LanlaDor.Tools;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    /// <summary>
    /// Logique d'interaction pour UcUserActionnerCommandResult.xaml
    /// </summary>
    public partial class UcUserActionnerCommandResult : UserControl, IUserAction, IUserControlBase, IUserTheme
    {
        public UcUserActionnerCommandResult()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase
        public void initializeInternalComponents()
        {
            // Styles the control from the user configuration's main theme at construction.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            // nothing to do
        }
        #endregion

        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            tbResponse.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            swValid.updateUserTheme(uitheme);
        }
        #endregion


        #region IUserAction
        public object get()
        {
            // For example, key "K1", response "OK" and switch on give ("K1", "OK", true). Before
            // `setKey` is called, the key is empty.
            return new Tuple<string, string, bool>(m_strkey, tbResponse.Text, swValid.getSwitchState());
        }

        public List<ConfigurableObject> getConfigurables()
        {
            return new List<ConfigurableObject>();
        }

        public void updateConfigurables(List<ConfigurableObject> configurables)
        {
            // Nothing to do
        }

        public Type getResultType()
        {
            return typeof(Tuple<string,string,bool>);
        }

        public void set(object o)
        {
            // Non-string values, including null, leave the response text unchanged.
            if (o is string)
            {
                this.tbResponse.Text = o as string;
            }
        }
        #endregion

        public void setKey(string key)
        {
            // The key is both returned in results and shown as the switch label.
            m_strkey = key;
            swValid.setDisplayLabel(key);
        }

        public string getKey()
        {
            return m_strkey;
        }

        #region Trigger
        public event ReportProductionActionnerCommandEventhandler? evActionnerCommand;

        /// <summary>
        /// Forwards the new switch state with this control as sender, so a handler can read its key
        /// and response.
        /// </summary>
        private void swValid_evSwitchChanged(object sender, bool bCheckValue)
        {
            evActionnerCommand?.Invoke(this, bCheckValue);
        }
        #endregion

        public void clearMessage()
        {
            if(!swValid.getSwitchState())
            {
                this.tbResponse.Clear();
            }
        }

        /// <summary>
        /// Empty until `setKey` is called.
        /// </summary>
        private string m_strkey = string.Empty;
    }
}
