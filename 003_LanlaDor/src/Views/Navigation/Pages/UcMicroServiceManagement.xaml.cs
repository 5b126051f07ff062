using BraviRen.Tools;
using JalnotorCommunicationLibrary.Microservices.Communication;
using JalnotorCommunicationLibrary.Microservices.MicroService;
using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.DialogSheet;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// Page of the micro services: the configurations of the micro services to reach (type,
    /// name, address, port), each edited in a MicroserviceConfiguration sheet, and the micro
    /// services found. "Save current list" writes the configurations to the file
    /// FILE_MICROSERVICES of the root folder, which the page reads back when built.
    /// </summary>
    public partial class UcMicroServiceManagement : UserControl, IUserControlBase, IUserTheme
    {
        public static readonly string FILE_MICROSERVICES = "MicroServices.xml";

        private Window m_owner = null;
        private List<MicroserviceConfiguration> m_lConfigurations = new List<MicroserviceConfiguration>();

        public UcMicroServiceManagement(Window parent = null)
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            m_owner = parent;
        }

        public static string getMicroServicesFile()
        {
            return DmConfiguration.getInstance().StrRootFolder + FILE_MICROSERVICES;
        }

        /// <summary>
        /// The saved configurations; none when the file is missing or unreadable.
        /// </summary>
        public static List<MicroServiceConfig> loadConfigurations()
        {
            try
            {
                if (File.Exists(getMicroServicesFile()))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<MicroServiceConfig>));
                    using (StreamReader reader = new StreamReader(getMicroServicesFile()))
                    {
                        return (List<MicroServiceConfig>)xs.Deserialize(reader);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
            }
            return new List<MicroServiceConfig>();
        }

        public static bool saveConfigurations(List<MicroServiceConfig> lConfigurations)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<MicroServiceConfig>));
                using (StreamWriter writer = new StreamWriter(getMicroServicesFile()))
                {
                    xs.Serialize(writer, lConfigurations);
                }
                return true;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }

        public void initializeInternalComponents()
        {
            wTitle.setPictogram(SegeoPictogram.Processing);
            wTitle.setUnpinButtonVisible(false);

            btnAddMicroService.setPictogram(SegeoPictogram.Add);
            btnAddMicroService.evCircleButtonClick += BtnAddMicroService_evCircleButtonClick;
            btnSaveCurrentList.setPictogram(SegeoPictogram.Save);
            btnSaveCurrentList.evCircleButtonClick += BtnSaveCurrentList_evCircleButtonClick;

            foreach (MicroServiceConfig config in loadConfigurations())
            {
                addConfiguration(config);
            }
            foreach (MicroserviceBase microservice in MicroserviceConnector.getInstance().get())
            {
                TextBlock tbFound = new TextBlock();
                tbFound.Text = microservice.Username;
                tbFound.Margin = new Thickness(10);
                stackMicroServices.Children.Add(tbFound);
            }

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.UcMicroServiceManagement_UcMicroServiceManagement_title);
            wTitle.setSubtitle(Properties.Resources.UcMicroServiceManagement_UcMicroServiceManagement_explain);
            btnAddMicroService.setTooltipTitle(Properties.Resources.MicroServiceManager_title);
            btnSaveCurrentList.setTooltipTitle(Properties.Resources.UcMicroServiceManagement_btnSaveCurrentList_title);
            btnSaveCurrentList.setTooltipExplanation(Properties.Resources.UcMicroServiceManagement_btnSaveCurrentList_explain);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            btnAddMicroService.updateUserTheme(uitheme);
            btnSaveCurrentList.updateUserTheme(uitheme);
            foreach (MicroserviceConfiguration sheet in m_lConfigurations)
            {
                sheet.updateUserTheme(uitheme);
            }
        }

        private void addConfiguration(MicroServiceConfig config)
        {
            MicroserviceConfiguration sheet = new MicroserviceConfiguration();
            if (config != null)
                sheet.setConfig(config);
            sheet.Margin = new Thickness(10);
            m_lConfigurations.Add(sheet);
            stackMicroServices.Children.Add(sheet);
        }

        private void BtnAddMicroService_evCircleButtonClick(object sender)
        {
            addConfiguration(null);
        }

        private void BtnSaveCurrentList_evCircleButtonClick(object sender)
        {
            List<MicroServiceConfig> lConfigurations = new List<MicroServiceConfig>();
            foreach (MicroserviceConfiguration sheet in m_lConfigurations)
            {
                lConfigurations.Add(sheet.getConfig());
            }
            saveConfigurations(lConfigurations);
        }
    }
}
