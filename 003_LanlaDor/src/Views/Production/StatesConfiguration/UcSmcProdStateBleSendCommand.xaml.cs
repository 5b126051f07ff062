/*
 * Edits the command, argument and password sent by a BluePuck send-command step. Each text change
 * stores its box text in a field and calls onNotifyComponentChange, which copies all three fields
 * onto the step found under m_strKey in ProductionController when that step is an
 * SmiBluePuckSendCommand, then raises evNotifyComponentChange. Two flags stop that path during
 * construction and during setValues, so the step is written only from edits made after both are
 * true.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdStateBleSendCommand.xaml
    /// </summary>
    public partial class UcSmcProdStateBleSendCommand : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;

        private string m_strKey = string.Empty;
        /// <summary>
        /// These fields mirror the three text boxes and are copied to the step together, so one
        /// edit rewrites all three step properties.
        /// </summary>
        private string m_strCmd = string.Empty;
        private string m_strArg = string.Empty;
        private string m_strPwd = string.Empty;

        private bool m_bComponentInitialized = false;
        private bool m_bComponentNotifyMode = false;
        public UcSmcProdStateBleSendCommand()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();

            // Activation of notifications
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }

        #region Public Method

        #region IUserControlBaseMethods
        public void initializeInternalComponents()
        {
            this.ltbCmd.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbCmd_evTextChanged);
            this.ltbArg.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbArg_evTextChanged);
            this.ltbPwd.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(Ltbpwd_evTextChanged);
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            this.sectionCommand.setSectionName(LanlaDor.Properties.Resources.UcSmcProdStateBleSendCommand_sectionCommand);
            this.ltbCmd.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateBleSendCommand_ltbCmd);
            this.ltbArg.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateBleSendCommand_ltbArg);
            this.ltbPwd.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdStateBleSendCommand_ltbPwd);
        }
        #endregion

        #region IUserThemeMethods
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.sectionCommand.updateUserTheme(uitheme);
            this.ltbCmd.updateUserTheme(uitheme);
            this.ltbArg.updateUserTheme(uitheme);
            this.ltbPwd.updateUserTheme(uitheme);
        }
        #endregion
        #endregion

        #region Private Method
        /// <summary>
        /// The step is written before listeners are told, so a listener already sees the updated
        /// step. Nothing is written when the key does not resolve to an SmiBluePuckSendCommand, as
        /// with the empty key before setSMStepKey.
        /// </summary>
        protected void onNotifyComponentChange(object sender)
        {
            if (false == m_bComponentInitialized) return;
            if (false == m_bComponentNotifyMode) return;
            if (true == ProductionController.getInstance().isStepKeyContained(m_strKey) &&
            ProductionController.getInstance().getStepFromKey(m_strKey) is SmiBluePuckSendCommand)
            {
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiBluePuckSendCommand).StrCommand = m_strCmd;
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiBluePuckSendCommand).StrArgument = m_strArg;
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiBluePuckSendCommand).StrPassword = m_strPwd;
            }
            if (evNotifyComponentChange != null)
            {
                evNotifyComponentChange(sender);
            }
        }
        #region IProdConfigurationMethods
        public string getSMStepKey()
        {
            return m_strKey;
        }
        public void setSMStepKey(string key)
        {
            m_strKey = key;
        }
        /// <summary>
        /// Item order is command, argument, password, matching what setValues reads.
        /// </summary>
        public object getValues()
        {
            Tuple<string, string, string> retour = new Tuple<string, string, string>(m_strCmd, m_strArg, m_strPwd);
            return retour;
        }
        /// <summary>
        /// While notifications are off, any text-changed handler run by these setValue calls still
        /// updates the fields but neither writes the step nor notifies listeners; the mode is
        /// restored even when o is not a three-string tuple.
        /// </summary>
        public void setValues(object o)
        {
            m_bComponentNotifyMode = false;
            if (o is Tuple<string, string, string>)
            {
                Tuple<string, string, string> val = o as Tuple<string, string, string>;

                ltbCmd.setValue(val.Item1);
                ltbArg.setValue(val.Item2);
                ltbPwd.setValue(val.Item3);
            }
            m_bComponentNotifyMode = true;
        }
        #endregion

        #region Componenet Methods
        private void LtbCmd_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_strCmd = ltbCmd.getValue();
            onNotifyComponentChange(this);
        }
        private void LtbArg_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_strArg = ltbArg.getValue();
            onNotifyComponentChange(this);
        }
        /// <summary>
        /// The password text is stored exactly as typed, with no trimming or checks.
        /// </summary>
        private void Ltbpwd_evTextChanged(object sender, TextChangedEventArgs e)
        {
            m_strPwd = ltbPwd.getValue();
            onNotifyComponentChange(this);
        }
        #endregion
        #endregion

    }
}
