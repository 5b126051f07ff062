/*
 * A tile with two buttons for the device manager connector. One hands a custom-scheme launch
 * string to the shell to start the connector application; the other opens its quick start guide
 * PDF in a modal browser window. initializeSpecificComponents creates both buttons and must run
 * before setComponentTitle or the theme update, since both use them. clearComponents empties the
 * additional information and removes each button stored in m_features.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;

namespace LanlaDor.Views.Hardware.Applications
{
    public class UcDeviceManagerConnector : UcMainController
    {
        private CircleButton m_btnOpenApplication;
        private CircleButton m_btnOpenDocumentation;

        /// <summary>
        /// Feature buttons keyed by technology. clearComponents calls clearFeature on each value
        /// and then empties the dictionary.
        /// </summary>
        private Dictionary<DmCommonClassLibrary.Service.EnuServiceOptions, CircleButton> m_features =
            new Dictionary<DmCommonClassLibrary.Service.EnuServiceOptions, CircleButton>();

        public UcDeviceManagerConnector()
        {
        }

        public UcDeviceManagerConnector(string applicationName)
        {
        }

        /// <summary>
        /// Sets the service name as both the open button's key and the tile title. It needs
        /// m_btnOpenApplication, so calling it before initializeSpecificComponents throws
        /// NullReferenceException.
        /// </summary>
        public void setComponentTitle(string _strServiceName)
        {
            m_btnOpenApplication.setKey(_strServiceName);
            this.setTitle(_strServiceName);
            this.setPictogram(SegeoPictogram.MiracastLogoSmall);
        }

        private void launchConnector()
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
            // With shell execute, the operating system resolves the string through the handler
            // registered for its scheme. If no handler is registered, Start throws.
            info.UseShellExecute = true;
            info.FileName = "deviceManagerConnector-launchmainpage://HostMainpage/Path1?param=This is param";
            p.StartInfo = info;
            p.Start();
        }

        public override void clearComponents()
        {
            this.clearAdditionnalInformations();
            foreach (KeyValuePair<DmCommonClassLibrary.Service.EnuServiceOptions, CircleButton> item in m_features)
            {
                clearFeature(item.Value);
            }
            m_features.Clear();
        }

        public override void updateComponent(object o)
        {
        }

        protected override void initializeSpecificComponents()
        {
            m_btnOpenApplication = new CircleButton();
            m_btnOpenApplication.setPictogram(SegeoPictogram.SetlockScreen);
            m_btnOpenApplication.setTooltipTitle(LanlaDor.Properties.Resources.ButtonOpenApplication_TooltipTitle);
            m_btnOpenApplication.setTooltipExplanation(LanlaDor.Properties.Resources.ButtonOpenApplication_TooltipExplanation);
            m_btnOpenApplication.evCircleButtonClick += M_btnOpenApplication_evCircleButtonClick;
            addFeature(m_btnOpenApplication);

            m_btnOpenDocumentation = new CircleButton();
            m_btnOpenDocumentation.setPictogram(SegeoPictogram.Document);
            m_btnOpenDocumentation.setTooltipTitle(LanlaDor.Properties.Resources.btnOpenDocumentation_TooltipTitle);
            m_btnOpenDocumentation.setTooltipExplanation(LanlaDor.Properties.Resources.btnOpenDocumentation_TooltipExplanation);
            m_btnOpenDocumentation.evCircleButtonClick += M_btnOpenDocumentation_evCircleButtonClick;
            addFeature(m_btnOpenDocumentation);
        }

        /**
         * No localized exist here
         */
        protected override void localizeSpecificComponent()
        {
        }

        protected override void manageDebugSection(bool bRequestDisplay)
        {
        }

        protected override void manageUser(EnuUserType user)
        {
            // Administrators and superusers request the debug section to be shown; other users
            // request it hidden.
            if (user.Equals(EnuUserType.Administrator)
                || user.Equals(EnuUserType.Superuser))
            {
                manageDebugSection(true);
            }
            else
            {
                manageDebugSection(false);
            }
        }

        #region EVENT HANDLERS
        private void M_btnOpenApplication_evCircleButtonClick(object sender)
        {
            launchConnector();
        }

        private void M_btnOpenDocumentation_evCircleButtonClick(object sender)
        {
            // The folder and file name are joined by plain concatenation, so the folder must end
            // with a path separator for the file to land inside it.
            string strDocumentPath = DmConfiguration.getInstance().getDocumentationFolder() + "Quick_Start_Guide_Device_Manager_Connector_v1.0.0.pdf";
            // If the file is missing, nothing is shown. Otherwise ShowDialog blocks this handler
            // until the viewer window is closed.
            if(System.IO.File.Exists(strDocumentPath))
            {
                WebBrowser webControl = new WebBrowser();
                webControl.Navigate(strDocumentPath);

                Window webViewerWindow = new Window();
                webControl.HorizontalAlignment = HorizontalAlignment.Stretch;
                webControl.VerticalAlignment = VerticalAlignment.Stretch;
                webViewerWindow.Content = webControl;

                webViewerWindow.ShowDialog();
            }
        }
        #endregion

        protected override void updateSpecificUserTheme(UITheme theme)
        {
            m_btnOpenApplication.updateUserTheme(theme);
            m_btnOpenDocumentation.updateUserTheme(theme);
        }
    }
}
