/*
 * Holds an MQTT message's topic and payload as text for display and CSV export. transform fills
 * both from a received object and getCsv joins them, while failures are stored in
 * StrLastErrorMessage instead of being thrown.
 */
using DmCommonClassLibrary.Model.Mqtt;
using System;

namespace LanlaDor.Model.JalnotorTag
{
    public class MqttDisplayInformations
    {
        private const string CSV_SEP = ";";

        private string m_strLastErrorMessage = string.Empty;

        private string m_strMqttTopic = string.Empty;

        private string m_strPayloadContent = string.Empty;


        public MqttDisplayInformations() { }

        public string StrMqttTopic
        {
            get
            {
                return this.m_strMqttTopic;
            }

            set
            {
                this.m_strMqttTopic = value;
            }
        }

        public string StrPayloadContent
        {
            get
            {
                return this.m_strPayloadContent;
            }
            set
            {
                this.m_strPayloadContent = value;
            }
        }

        // Get the last error message
        public string StrLastErrorMessage
        {
            get
            {
                return this.m_strLastErrorMessage;
            }
        }

        /// <summary>
        /// Transforms a given MqttReceivedObject in the DisplayInformations
        /// </summary>
        public bool transform(MqttReceivedObejct received)
        {
            try
            {
                // The topic is assigned before the payload conversion, so if that conversion
                // throws, the method returns false with the new topic already stored and the old
                // payload kept.
                this.m_strMqttTopic = received.Topic;
                // BitConverter gives dash-separated uppercase hex such as 0A-FF-10, and removing
                // the dashes yields 0AFF10.
                this.m_strPayloadContent = BitConverter.ToString(received.Message).Replace("-", "");
                return true;
            }
            catch (Exception ex)
            {
                // The message stays set through later successful calls; only another failure
                // replaces it.
                this.m_strLastErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Get the path info as CSV
        /// </summary>
        /// <returns>CSV String</returns>
        public string getCsv()
        {
            // The result is always the topic, a semicolon, then the payload, with no trailing
            // separator, for example sensors/a;0AFF10.
            string info = this.m_strMqttTopic;
            info += CSV_SEP;
            info += this.m_strPayloadContent;
            return info;
        }

    }
}
