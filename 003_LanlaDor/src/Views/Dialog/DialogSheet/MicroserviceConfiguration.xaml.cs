/*
 * Dialog sheet that edits one microservice connection: a service type picked from three translated
 * names, a display name, an IP address and a port. setConfig fills the fields from a
 * MicroServiceConfig, and getConfig builds a new one from them, mapping the picked label back to
 * its enumeration value. Choosing another type overwrites the port field with that service's
 * default remote port. The dialog host exchanges the config as a plain object through getValues,
 * setValues and onNotifyUpdate.
 */
using JalnotorCommunicationLibrary.CommunicationLibrary.Communication;
using JalnotorCommunicationLibrary.Microservices.MicroService;
using BraviRen.Components.Basics;
using BraviRen.Components.Tools;
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SelsaVio.Configuration;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Interaction logic for MicroserviceConfiguration.xaml
    /// </summary>
    public partial class MicroserviceConfiguration : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        #region EVENT REGION

        public event NotifyObjectUpdatedEventHandler? evObjectUpdated;

        #endregion


        #region INITIALIZATION REGION

        public MicroserviceConfiguration()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }


        public void initializeInternalComponents()
        {
            // The list holds translated labels, not enum values; getConfig and updatePortValue map
            // the selected label back with getEnumerationFromTranslatedValue, so both directions
            // must go through the same translation.
            List<string> items_cbbServiceType = new List<string>()
            {
                EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.AUTHENTICATION),
                EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.BLUETOOTH),
                EnuAllowedMicroServiceTranslate.getTranslatedValue(EnuAllowedMicroService.WIREPAS),
            };
            this.cbbServiceType.addValues(items_cbbServiceType);
            this.cbbServiceType.setSelectedIndex(0);
            // The handler is attached after the first item is selected, so that initial selection,
            // should it raise the event, does not fill in a port.
            this.cbbServiceType.evSelectionChanged += CbbServiceType_evSelectionChanged;

            // Applies the theme currently stored in the user configuration.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }


        public void localizeComponents()
        {
            this.cbbServiceType.setDisplayLabel(Properties.Resources.MicroserviceConfiguration_cbbServiceType);
            this.tbServiceIpAddress.setDisplayLabel(Properties.Resources.MicroserviceConfiguration_tbServiceIpAddress);
            this.tbServiceName.setDisplayLabel(Properties.Resources.MicroserviceConfiguration_tbServiceName);
            this.tbServicePort.setDisplayLabel(Properties.Resources.MicroserviceConfiguration_tbServicePort);
        }


        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }


        public void updateUserTheme(UITheme uitheme)
        {
            this.cbbServiceType.updateUserTheme(uitheme);
            this.tbServiceIpAddress.updateUserTheme(uitheme);
            this.tbServiceName.updateUserTheme(uitheme);
            this.tbServicePort.updateUserTheme(uitheme);
        }
        #endregion


        #region PUBLIC REGION



        /// <summary>
        /// A new config is built on each call from the current field values, so each caller gets
        /// its own instance.
        /// </summary>
        public MicroServiceConfig getConfig()
        {
            MicroServiceConfig config = new MicroServiceConfig();

            // MS Type
            config.Type = EnuAllowedMicroServiceTranslate.getEnumerationFromTranslatedValue(cbbServiceType.getSelectedValue());

            // Name
            config.MicroServiceDisplayName = tbServiceName.getValue();

            // IpAddress
            config.MicroServiceIpAdress = tbServiceIpAddress.getValue();

            // Port
            uint num;
            // The port field is free text: "8080" becomes 8080, while "abc", "-1" or an empty
            // field fail to parse and leave MicroServicePort at the value a new MicroServiceConfig
            // starts with.
            bool success = uint.TryParse(tbServicePort.getValue(), out num);
            if (success)
            {
                config.MicroServicePort = num;
            }
            return config;
        }

        /// <summary>
        /// Fields are written type first and port last, so if selecting the type raises the handler
        /// that writes a default port, the port from config still ends up in the field.
        /// </summary>
        public void setConfig(MicroServiceConfig config)
        {
            // MS Type
            cbbServiceType.setSelectedValue(EnuAllowedMicroServiceTranslate.getTranslatedValue(config.Type));

            // Name
            tbServiceName.setValue( config.MicroServiceDisplayName );

            // IpAddress
            tbServiceIpAddress.setValue( config.MicroServiceIpAdress );

            // Port
            tbServicePort.setValue( config.MicroServicePort.ToString() );
        }

        #endregion

        #region PRIVATE REGION

        /// <summary>
        /// Writes the default remote port constant for the selected type into the port field,
        /// replacing any port the user typed; a type other than the three checked leaves the field
        /// unchanged.
        /// </summary>
        private void updatePortValue()
        {
            EnuAllowedMicroService serviceType = EnuAllowedMicroServiceTranslate.getEnumerationFromTranslatedValue(cbbServiceType.getSelectedValue());

            if (serviceType.Equals(EnuAllowedMicroService.AUTHENTICATION))
            {
                this.tbServicePort.setValue(jalnotorMicroservicesGrpc.Constant.JalnotorGrpcConstants.PORT_AUTHENTICATION_REMOTE_API.ToString());
            }
            else if (serviceType.Equals(EnuAllowedMicroService.BLUETOOTH))
            {
                this.tbServicePort.setValue(jalnotorMicroservicesGrpc.Constant.JalnotorGrpcConstants.PORT_BLUETOOTH_REMOTE_API.ToString());
            }
            else if (serviceType.Equals(EnuAllowedMicroService.WIREPAS))
            {
                this.tbServicePort.setValue(jalnotorMicroservicesGrpc.Constant.JalnotorGrpcConstants.PORT_WIREPAS_REMOTE_API.ToString());
            }
        }

        #endregion

        #region EVENT HANDLER

        private void CbbServiceType_evSelectionChanged(object sender, object item)
        {
            updatePortValue();
        }

        #endregion


        #region INTERFACE

        public object getValues()
        {
            return getConfig();
        }


        /// <summary>
        /// The target argument is ignored; listeners receive the config built from the current
        /// fields.
        /// </summary>
        public void onNotifyUpdate(object target)
        {
           evObjectUpdated?.Invoke(this, getValues());
        }


        public void setValues(object values)
        {
            // Any other type, including null, is ignored and the fields keep their values.
            if (values is MicroServiceConfig)
            {
                setConfig(values as MicroServiceConfig);
            }
        }

        #endregion
    }
}
