/*
 * A wizard sheet that lists each application allowed by the configuration as an installer control,
 * showing its description and whether it is installed. A click on an install or uninstall action
 * stores the new state in the configuration and ends the wizard with a mapping that names the
 * application, its technology and the requested action. The back button cancels the wizard; the
 * sheet offers no next or previous step, and start, getResult and release have no effect.
 */
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Properties;
using LanlaDor.Views.Navigation.Components;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    public partial class UcWsApplicationSelection : UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        #region Constructor
        public UcWsApplicationSelection()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }
        #endregion

        #region IWizardBase       
        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        public void start(object o)
        {
        }

        public object getResult()
        {
            return null;
        }
        public void release()
        {

        }

        #endregion

        #region External Components Connections
        /// <summary>
        /// Called from the constructor, so the list and its theme are built once, when the sheet is
        /// created.
        /// </summary>
        public void initializeInternalComponents()
        {
            btnPreviousStep.evClick += new ClickHandler(BtnPreviousStep_evClick);

            // Cleared first so only the entries built from the current allowed-applications list
            // remain.
            this.stackedApps.Children.Clear();

            foreach (string obdaNixAppName in DmConfiguration.getInstance().CfgApplications.AllowedApplications)
            {
                UcApplicationInstaller ucInstaller = new UcApplicationInstaller();
                ucInstaller.setApplicationDisplayName(obdaNixAppName);


                string descriptionInfo = string.Empty; ;

                // Names are compared case-insensitively with the two known application names; any
                // other name gets an empty description.
                if (ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE.ToLower().Equals(obdaNixAppName.ToLower()))
                {
                    descriptionInfo = Properties.Resources.UcWsApplicationSelection_DeviceMannagerService_Description;
                }
                else if (ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_CONNECTOR.ToLower().Equals(obdaNixAppName.ToLower()))
                {
                    descriptionInfo = Properties.Resources.UcWsApplicationSelection_DeviceMannagerConnector_Description;
                }

                ucInstaller.setApplicationDescription(descriptionInfo);

                // The installer starts from the installed state recorded in the configuration.
                ucInstaller.setApplicationState(DmConfiguration.getInstance().CfgApplications.isApplicationInstalled(obdaNixAppName));
                ucInstaller.setButtonAction(installationClickEvent);

                this.stackedApps.Children.Add(ucInstaller);
            }

            // This runs inside the constructor, so it only drops handlers attached up to then;
            // handlers added later by the wizard's addSheet stay attached.
            this.evNextStep = null; //no wizard step after this one
            this.evPreviousStep = null; //no wizard step before this one

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

        }

        public void localizeComponents()
        {
            lblTitle.Content = Properties.Resources.UcWsApplicationSelection_lblTitle;
            lblDescription.Content = Properties.Resources.UcWsApplicationSelection_lblDescription;
            btnPreviousStep.setButtonText(Properties.Resources.UcWsApplicationSelection_btnPreviousStep);
        }

        private void BtnPreviousStep_evClick(object sender)
        {
            // The wizard treats cancellation by releasing the current sheet and closing.
            if (evCancellation != null) evCancellation(this);
        }
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.lblTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // The installer entries are themed in their own loop because they are created at run
            // time, outside the XAML.
            this.btnPreviousStep.updateUserTheme(uitheme);

            foreach (UIElement uielement in this.stackedApps.Children)
            {
                if (uielement is IUserTheme) (uielement as IUserTheme).updateUserTheme(uitheme);
            }


        }
        #endregion

        #region private method

        private EnuAvailableTechno getAssociatedTechno(string _strApplicationName)
        {
            // The same case-insensitive name match as in initializeInternalComponents: the service
            // maps to TcpService, the connector to Bluetooth, and any other name to Unknown.
            if (ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE.ToLower().Equals(_strApplicationName.ToLower()))
            {
                return EnuAvailableTechno.TcpService;
            }
            else if (ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_CONNECTOR.ToLower().Equals(_strApplicationName.ToLower()))
            {
                return EnuAvailableTechno.Bluetooth;
            }

            return EnuAvailableTechno.Unknown;

        }


        private void installationClickEvent(object sender, string applicationName, bool isInstallRequest)
        {
            // The configuration is updated before the wizard is told to finish, so the stored
            // state already reflects the request when subscribers receive the mapping.
            DmConfiguration.getInstance().CfgApplications.setApplicationInstallationState(applicationName, isInstallRequest);

            ApplicationMapItem item = new ApplicationMapItem();
            item.StrObjectName = applicationName;
            item.EAssociatedtechno = getAssociatedTechno(applicationName);
            item.BNeedToInstall = isInstallRequest;

            WizardStepByStepMapping mapping = new WizardStepByStepMapping();
            // The mapping marks the target function as Applications and carries the application
            // item, which the wizard passes on unchanged after closing.
            mapping.EnuTargetFunction = EnuGuiAllowedFunction.Applications;
            mapping.MappingObject = item;

            if (evFinish != null) evFinish(this, mapping);

        }

        #endregion

    }



}
