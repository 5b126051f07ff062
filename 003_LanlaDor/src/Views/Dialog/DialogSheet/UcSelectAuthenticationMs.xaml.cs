/*
 * Lets the user pick an authentication microservice. At construction it lists the Username of each
 * microservice from MicroserviceConnector that implements IAuthentication, then selects the first
 * entry. getValues returns the selected text, and setValues selects an entry by that same string.
 * onNotifyUpdate sends the current selection to evObjectUpdated listeners.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using jalnotorMicroserviceClient.Core.Authentication.Interfaces;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcSelectAuthenticationMs.xaml
    /// </summary>
    public partial class UcSelectAuthenticationMs : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        #region Constructeur & Initialisation

        public UcSelectAuthenticationMs()
        {
            InitializeComponent();

            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            List<string> microservicesList = new List<string>();
            // The list is read once at construction, so microservices registered later do not
            // appear until a new control is built.
            foreach (MicroserviceBase ms in MicroserviceConnector.getInstance().get())
            {
                // Microservices without IAuthentication are skipped, so only services able to
                // authenticate are offered.
                if(ms is IAuthentication)
                {
                    microservicesList.Add(ms.Username);
                }
            }

            cbbAuthentMs.addValues(microservicesList);
            // The first entry is preselected, so getValues returns the first username even if the
            // user never touches the combo box.
            cbbAuthentMs.setSelectedIndex(0);
        }

        public void localizeComponents()
        {
            tbExplain.Text = Properties.Resources.UcSelectAuthenticationMs_tbExplain;
            cbbAuthentMs.setDisplayLabel(Properties.Resources.UcSelectAuthenticationMs_cbbAuthentMs);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbExplain.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            cbbAuthentMs.updateUserTheme(uitheme);
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        #endregion

        #region Methodes Publiques


        public object getValues()
        {
            return cbbAuthentMs.getSelectedValue();
        }

        #endregion

        #region Méthodes Privées

        public void onNotifyUpdate(object target)
        {
            // Passes the current selection rather than target.
            evObjectUpdated?.Invoke(this, getValues());
        }

        #endregion

        public void setValues(object values)
        {
            // Non-string values, including null, leave the selection unchanged.
            if(values is string)
            {
                cbbAuthentMs.setSelectedValue(values as string);
            }
        }
    }
}
