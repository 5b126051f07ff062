/*
 * Marked RunInstaller so installutil picks it up. It registers the service under
 * Program.SERVICE_NAME to run as LocalService with automatic start, unlike the demand start that
 * ManageService asks sc.exe for.
 */
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows;

namespace DeviceManagerService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller ServiceDmProcessInstaller;
        private ServiceInstaller DeviceManagerServiceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Installation service VIA insallUtil
        private void InitializeComponent()
        {
            ServiceDmProcessInstaller = new ServiceProcessInstaller();
            DeviceManagerServiceInstaller = new ServiceInstaller();

            // PROCESS INSTALLER
            ServiceDmProcessInstaller.Account = ServiceAccount.LocalService;
            ServiceDmProcessInstaller.Password = null;
            ServiceDmProcessInstaller.Username = null;

            // SERVICE INSTALLER
            DeviceManagerServiceInstaller.Description = "Device Manager Service to use JALNOTOR Device";
            DeviceManagerServiceInstaller.DisplayName = "Device Manager Service";
            DeviceManagerServiceInstaller.ServiceName = Program.SERVICE_NAME;
            DeviceManagerServiceInstaller.StartType = ServiceStartMode.Automatic;

            // ADD INSTALLERS TO INSTALLER COLLECTION
            Installers.AddRange(new Installer[]
            {

                ServiceDmProcessInstaller,
                DeviceManagerServiceInstaller
            });
        }
    }
}
