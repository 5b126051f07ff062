/*
 * Edits one MQTT topic. setValues loads the broker address, topic and QoS from an MqttTopic into
 * the fields, and fills in the generic default topic when the stored topic is empty. getValues
 * reads the fields back into a new MqttTopic. It returns null, with an error text shown, when the
 * selected QoS does not parse as a byte. The broker host field is disabled at initialization.
 * Theme and labels are applied from the constructor, and the error text is coloured with the
 * theme's error level.
 */
using DmCommonClassLibrary.Model.Mqtt;
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcMqttTopicConfiguration.xaml
    /// </summary>
    public partial class UcMqttTopicConfiguration : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        #region Constructeur & Initialisation

        public UcMqttTopicConfiguration()
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();
        }

        #endregion

        #region Methodes Publiques


        /// <summary>
        /// Hands out the topic only when getTopicsValue reports success, so a caller gets null on a
        /// bad QoS and tbErrorMessage already explains why.
        /// </summary>
        public object getValues()
        {
            Tuple<bool, MqttTopic> tl_checkconfig = getTopicsValue();
            if(tl_checkconfig.Item1)
            {
                return tl_checkconfig.Item2;
            }
            return null;
        }

        /// <summary>
        /// Builds a fresh MqttTopic on each call. Item1 turns false only when the QoS cannot be
        /// parsed, and the address and topic strings are copied without any check.
        /// </summary>
        private Tuple<bool, MqttTopic> getTopicsValue()
        {
            bool lb_check = true;

            MqttTopic mqttTopic = new MqttTopic();
            mqttTopic.StrBrokerAdress = tbHostName.getValue();
            mqttTopic.StrTopic = tbHosTopic.getValue();

            byte lb_qos = 0;
            // TryParse fails on an empty selection, non-digits or anything above 255. For example
            // "1" gives 1, while "" or "300" go to the else branch and leave BQos unassigned.
            if(Byte.TryParse(cbbHostQos.getSelectedValue(), out lb_qos))
            {
                mqttTopic.BQos = lb_qos;
            }
            else
            {
                tbErrorMessage.Text = string.Format(Properties.Resources.UcMqttTopicConfiguration_MqttError, "QOS");
                lb_check = false;
            }

            // The role is set to Both on every read, whatever role the topic passed to setValues
            // had.
            mqttTopic.Role = EnuMqttTopicRole.Both;

            // Clearing only on success removes an error message left by an earlier failed call.
            if(lb_check)
            {
                tbErrorMessage.Text = string.Empty;
            }

            return new Tuple<bool, MqttTopic>(lb_check, mqttTopic);
        }

        public void initializeInternalComponents()
        {
            tbHostName.setEnable(false);
            // The QoS choices come from MqttTopicRules.getQos, and getTopicsValue parses the
            // chosen entry back into a byte.
            cbbHostQos.addValues(MqttTopicRules.getQos());

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            tbHostName.setDisplayLabel(Properties.Resources.UcMqttTopicConfiguration_mqttHostName);
            tbHosTopic.setDisplayLabel(Properties.Resources.UcMqttTopicConfiguration_mqttTopic);
            cbbHostQos.setDisplayLabel(Properties.Resources.UcMqttTopicConfiguration_mqttQos);
            tbErrorMessage.Text = string.Empty;
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbHostName.updateUserTheme(uitheme);
            tbHosTopic.updateUserTheme(uitheme);
            cbbHostQos.updateUserTheme(uitheme);

            tbErrorMessage.Foreground = ColorAdapter.getBrush(uitheme.level_error);
        }

        #endregion

        #region Méthodes Privées 

        /// <summary>
        /// Raises evObjectUpdated with this control as sender and passes target through unchanged.
        /// </summary>
        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        #endregion

        // without topic, set the topic input with the generic default topic

        private void matchDefaultValue()
        {
            // Only an exactly empty string counts as missing, so a topic of spaces is kept as it
            // is.
            if (tbHosTopic.getValue().Equals(string.Empty))
            {
                tbHosTopic.setValue(TranslateMqttRole.KEY_GENERIC_TOPIC);
            }
        }

        public void setValues(object values)
        {
            // Any other type, including null, leaves the fields untouched.
            if(values != null && values is MqttTopic)
            {
                MqttTopic mqttTopic = values as MqttTopic;

                tbHostName.setValue(mqttTopic.StrBrokerAdress);
                tbHosTopic.setValue(mqttTopic.StrTopic);
                // QoS is selected by its decimal text, so BQos 2 selects the entry "2".
                cbbHostQos.setSelectedValue(mqttTopic.BQos.ToString());
                // This runs after the topic is loaded, so an empty stored topic is replaced by the
                // generic default.
                matchDefaultValue();
            }
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;
    }
}
