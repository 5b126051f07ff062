/*
 * Keeps the MQTT broker hosts, with their topics, that are stored in one section of an INI file,
 * and mirrors them in the in-memory list m_brokers. loadConfigurationFromFile must run first,
 * because it records the file path that the add, update, remove and clear methods later reopen and
 * rewrite. Keys are dotted paths built from the constants, such as mqttBroker.numberHost,
 * mqttBroker.host1.address and mqttBroker.host1.topic0.qos. Hosts are numbered from zero, and a
 * count key gives how many exist. The edit methods write only host-level keys and keep the count
 * key in step with the list, and lookups match hosts either by Equals or by broker address.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SyvoMex.Tools.Files.Ini;
using DmCommonClassLibrary.Model.Mqtt;

namespace DeviceManagerService.Core.Configuration
{
    public class MqttBrokerConfiguration
    {
        //===MQTT Section=================================================
        const string STR_SECTION_NAME = "MqttBrokerConfiguration";
        /// <summary>
        /// Key names are joined with dots under the section STR_SECTION_NAME, and the {0} in
        /// host{0} and topic{0} takes a zero-based index, so the qos of topic 2 on host 0 is read
        /// from mqttBroker.host0.topic2.qos.
        /// </summary>
        const string STR_KEY_LOAD_AT_START = "loadAtTopicsStart";
        const string STR_KEY_MQTT_BROKER = "mqttBroker";
        const string STR_KEY_MQTT_HOST_NUMBER = "numberHost";
        const string STR_KEY_MQTT_HOST_N = "host{0}";
        const string STR_KEY_MQTT_HOST_PROXY_ADDRESS = "proxyAddress";
        const string STR_KEY_MQTT_HOST_PROXY_PORT = "proxyPort";
        const string STR_KEY_MQTT_HOST_ADDRESS = "address";
        const string STR_KEY_MQTT_HOST_BROKER_NAME = "brokerName";
        const string STR_KEY_MQTT_HOST_USER = "user";
        const string STR_KEY_MQTT_HOST_PASSWORD = "password";
        const string STR_KEY_MQTT_TOPIC_NUMBER = "numberTopics";
        const string STR_KEY_MQTT_TOPIC_N = "topic{0}";
        const string STR_KEY_MQTT_TYPE = "type";
        const string STR_KEY_MQTT_PORT = "port";
        const string STR_KEY_MQTT_TOPIC = "topic";
        const string STR_KEY_MQTT_QOS = "qos";

        /// <summary>
        /// Set from the loadAtTopicsStart key: only the value 1 gives true, while a missing key or
        /// any other number gives false.
        /// </summary>
        private bool m_bLoadTopicsAtStartup;

        public bool BLoadTopicsAtStartup
        {
            get { return m_bLoadTopicsAtStartup; }
            set { m_bLoadTopicsAtStartup = value; }
        }

        /// <summary>
        /// Holds hosts in the same order as the hostN slots in the file; update and remove address
        /// file slots by a host's index in this list, so the list and the file must stay aligned.
        /// </summary>
        private List<MqttHostConfiguration> m_brokers = new List<MqttHostConfiguration>();
        
        public List<MqttHostConfiguration> Brokers
        {
            get { return m_brokers; }
            set { m_brokers = value; }
        }

        /// <summary>
        /// Stays empty until loadConfigurationFromFile finds the file; every edit method opens a
        /// parser on this path.
        /// </summary>
        private string m_internalServiceInifilePath = string.Empty;

        public MqttBrokerConfiguration()
        { }


        #region Functions
        //=======Config functions==========================================================
        public bool loadConfigurationFromFile(string _inifilepath)
        {
            // Check if internal ini file exist
            
            if (!File.Exists(_inifilepath))
            {
                // Not found, return
                return false;
            }

            // The path is stored only after the file is found, so a failed load keeps the earlier
            // path, which is empty on a new instance.
            m_internalServiceInifilePath = _inifilepath;

            // Read Internal Config File **************
            InifileParser ip = new InifileParser(m_internalServiceInifilePath);

            #region Mqtt  
            //MQTT
            m_bLoadTopicsAtStartup = (ip.getInteger(STR_SECTION_NAME, STR_KEY_LOAD_AT_START) == 1) ? true : false;

            // Mqtt broker *******************
            // broker number
            int? brokercount = ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER));

            // brokercount is a nullable int, so when numberHost is missing the comparison with
            // null is false and no host is read; the load then returns true with no hosts added.
            // Hosts are appended to whatever m_brokers already holds.
            for (int brokerIndex = 0; brokerIndex < brokercount; brokerIndex++)
            {
                MqttHostConfiguration mqttConfiguration = new MqttHostConfiguration();
                string brokerIndexKey = string.Format(STR_KEY_MQTT_HOST_N, brokerIndex);
                mqttConfiguration.StrProxyAddress = ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_HOST_PROXY_ADDRESS));
                // Casting the nullable result to int throws InvalidOperationException when the
                // proxyPort key is missing; the same holds for the topic port and qos below.
                mqttConfiguration.IProxyPort = (int)ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_HOST_PROXY_PORT));
                mqttConfiguration.StrBrokerHost = ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_HOST_ADDRESS));
                // The brokerName key fills StrUserName and the user key fills StrBrokerUser; the
                // write methods use the same pairing.
                mqttConfiguration.StrUserName = ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_HOST_BROKER_NAME));
                mqttConfiguration.StrBrokerUser = ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_HOST_USER));
                mqttConfiguration.StrBrokerPassword = ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_HOST_PASSWORD));

                // and topic number
                int? topiccount = ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, brokerIndexKey, STR_KEY_MQTT_TOPIC_NUMBER));

                // The same null rule applies as for hosts: a missing numberTopics leaves this host
                // with no topics.
                for (int topicIndex = 0; topicIndex < topiccount; topicIndex++)
                {
                    var topic = new MqttTopic();

                    string topicIndexKey = string.Format(STR_KEY_MQTT_TOPIC_N, topicIndex);

                    // Each topic carries its host's address, which getProxy(MqttTopic) later uses
                    // to find the host again.
                    topic.StrBrokerAdress = mqttConfiguration.StrBrokerHost;
                    topic.Role = TranslateMqttRole.getMqttRole(ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}.{3}",
                                                                                                 STR_KEY_MQTT_BROKER,
                                                                                                 brokerIndexKey,
                                                                                                 topicIndexKey,
                                                                                                 STR_KEY_MQTT_TYPE)));
                    topic.IPort = (int)ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}.{2}.{3}",
                                                                                     STR_KEY_MQTT_BROKER,
                                                                                     brokerIndexKey,
                                                                                     topicIndexKey,
                                                                                     STR_KEY_MQTT_PORT));
                    topic.StrTopic = ip.get(STR_SECTION_NAME, String.Format("{0}.{1}.{2}.{3}",
                                                                            STR_KEY_MQTT_BROKER,
                                                                            brokerIndexKey,
                                                                            topicIndexKey,
                                                                            STR_KEY_MQTT_TOPIC));
                    // The qos integer is narrowed to a byte without overflow checking, so for
                    // example 257 becomes 1.
                    topic.BQos = (byte)ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}.{2}.{3}",
                                                                                     STR_KEY_MQTT_BROKER,
                                                                                     brokerIndexKey,
                                                                                     topicIndexKey,
                                                                                     STR_KEY_MQTT_QOS));

                    // Add topic in mqtt config
                    mqttConfiguration.MqttTopics.Add(topic);
                }

                // Add mqtt config in broker list
                m_brokers.Add(mqttConfiguration);
            }
            #endregion

            // Returns false only when the file does not exist.
            return true;
        }

        //================================================================================
        public bool addMqttHostConfiguration(MqttHostConfiguration hostConfiguration)
        {
            // The proxy port comes from ConnexionManager, not from hostConfiguration. It is
            // written to the file and set on the object added to m_brokers.
            int nextProxyPort = ConnexionManager.getInstance().getNextPortAllowed();

            // Returns false without touching the file or the list when an equal host is already in
            // m_brokers.
            bool bOk = false;

            // test if entry exist
            if (!this.checkHostExist(hostConfiguration))
            {
                // try to open file
                InifileParser ip = new InifileParser(m_internalServiceInifilePath);

                // find number of already registered hosts
                int iMqttHostNumber = ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER)) ?? 0;
                // A missing count is taken as 0, so the first host goes into slot host0; with a
                // stored count of 2 the new host is written to host2 and the count becomes 3.
                iMqttHostNumber++;

                // compute host key
                string hostEntry = String.Format(STR_KEY_MQTT_HOST_N, (iMqttHostNumber - 1));

                // Only host-level keys are written here; the host's MqttTopics are not stored by
                // this method.
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_ADDRESS), hostConfiguration.StrProxyAddress);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_PORT), nextProxyPort);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_ADDRESS), hostConfiguration.StrBrokerHost);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_USER), hostConfiguration.StrBrokerUser);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PASSWORD), hostConfiguration.StrBrokerPassword);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_BROKER_NAME), hostConfiguration.StrUserName);

                // The caller's own object is kept in m_brokers after its IProxyPort is overwritten
                // with the allocated port, and the count key is written last.
                hostConfiguration.IProxyPort = nextProxyPort;
                m_brokers.Add(hostConfiguration);
                // add entry
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER), iMqttHostNumber);

                bOk = true;
            }

            return bOk;
        }

        //================================================================================
        public bool updateMqttHostConfiguration(MqttHostConfiguration hostConfiguration)
        {
            bool bOk = false;
            // getHostIndex matches with Equals, so the object passed in must compare equal to a
            // stored host; its fields then replace that slot both in the file and in m_brokers.
            int hostIndex = this.getHostIndex(hostConfiguration);

            if (-1 != hostIndex)
            {
                // try to open file
                InifileParser ip = new InifileParser(m_internalServiceInifilePath);

                // find number of already registered hosts
                int iMqttHostNumber = (int)ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER));

                // Returns false when the index lies past the host count in the file or past the
                // list length; the count is cast from a nullable int, so a missing count key
                // throws.
                if ((hostIndex > iMqttHostNumber) || (hostIndex > m_brokers.Count))
                {
                    return false;
                }

                // compute host key
                string hostEntry = String.Format(STR_KEY_MQTT_HOST_N, (hostIndex));

                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_ADDRESS), hostConfiguration.StrProxyAddress);
                // Unlike add, this writes the proxy port already held by hostConfiguration. Topic
                // keys of the slot are left as they are.
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_PORT), hostConfiguration.IProxyPort);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_ADDRESS), hostConfiguration.StrBrokerHost);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_USER), hostConfiguration.StrBrokerUser);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PASSWORD), hostConfiguration.StrBrokerPassword);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_BROKER_NAME), hostConfiguration.StrUserName);

                // Inserting before the old entry and then removing the element pushed to hostIndex
                // + 1 replaces the entry in place, so every other index stays unchanged.
                m_brokers.Insert(hostIndex, hostConfiguration);
                m_brokers.RemoveAt(hostIndex + 1);//old config remove
                bOk = true;
            }

            return bOk;
        }

        //================================================================================
        public bool removeMqttHostConfiguration(MqttHostConfiguration hostConfiguration)
        {
            bool bOk = false;
            // Returns false when no host equal to the argument is in m_brokers.
            int hostIndex = this.getHostIndex(hostConfiguration);

            if (-1 != hostIndex)
            {
                // try to open file
                InifileParser ip = new InifileParser(m_internalServiceInifilePath);

                // find number of already registered hosts
                int iMqttHostNumber = (int)ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER));

                if ((hostIndex > iMqttHostNumber) || (hostIndex > m_brokers.Count))
                {
                    return false;
                }

                #region Protect
                // With a stored count of zero or less, the method reports success without changing
                // either the list or the file.
                if (iMqttHostNumber <= 0) { return true; }
                #endregion

                // The host is removed before the rewrite so that m_brokers[i] already holds the
                // shifted list.
                m_brokers.RemoveAt(hostIndex);

                // override in file
                for (int i = 0; i < iMqttHostNumber - 1; i++)
                {
                    // compute host key
                    string hostEntry = String.Format(STR_KEY_MQTT_HOST_N, (i));

                    // Slots 0 to count-2 are rewritten from the shortened list. For example, with
                    // three hosts and index 1 removed, host0 gets the old host0 and host1 gets the
                    // old host2. Because each slot reads m_brokers[i], the list must hold at least
                    // count-1 hosts.
                    ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_ADDRESS), m_brokers[i].StrProxyAddress);
                    ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_PORT), m_brokers[i].IProxyPort);
                    ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_ADDRESS), m_brokers[i].StrBrokerHost);
                    ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_USER), m_brokers[i].StrBrokerUser);
                    ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PASSWORD), m_brokers[i].StrBrokerPassword);
                    ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_BROKER_NAME), m_brokers[i].StrUserName);
                }

                // The last slot, now unused, is blanked rather than deleted, and the count drops
                // by one; topic keys under every slot are left untouched.
                string hostEntryLast = String.Format(STR_KEY_MQTT_HOST_N, (iMqttHostNumber - 1));
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntryLast, STR_KEY_MQTT_HOST_PROXY_ADDRESS), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntryLast, STR_KEY_MQTT_HOST_PROXY_PORT), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntryLast, STR_KEY_MQTT_HOST_ADDRESS), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntryLast, STR_KEY_MQTT_HOST_USER), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntryLast, STR_KEY_MQTT_HOST_PASSWORD), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntryLast, STR_KEY_MQTT_HOST_BROKER_NAME), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER), iMqttHostNumber - 1);

                bOk = true;
            }

            return bOk;
        }

        //================================================================================
        public bool clearMqttHostConfiguration()
        {
            // Blanks every host slot up to the stored count and then sets the count to 0.
            InifileParser ip = new InifileParser(m_internalServiceInifilePath);

            // find number of already registered hosts
            int iMqttHostNumber = ip.getInteger(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER)) ?? 0;

            #region Assert
            // With no stored hosts the method returns true before m_brokers.Clear runs, so the
            // in-memory list is left as it is.
            if (iMqttHostNumber <= 0) { return true; }
            #endregion

            m_brokers.Clear();
            // After the loop, the count key is set to 0.
            for (int i = 0; i < iMqttHostNumber; i++)
            {
                // compute host key
                string hostEntry = String.Format(STR_KEY_MQTT_HOST_N, (i));

                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_ADDRESS), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PROXY_PORT), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_ADDRESS), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_USER), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_PASSWORD), string.Empty);
                ip.write(STR_SECTION_NAME, String.Format("{0}.{1}.{2}", STR_KEY_MQTT_BROKER, hostEntry, STR_KEY_MQTT_HOST_BROKER_NAME), string.Empty);
            } ip.write(STR_SECTION_NAME, String.Format("{0}.{1}", STR_KEY_MQTT_BROKER, STR_KEY_MQTT_HOST_NUMBER), 0);

            return true;
        }

        //================================================================================
        public bool checkHostExist(MqttHostConfiguration config)
        {
            bool bRes = false;

            // Does a linear scan with MqttHostConfiguration.Equals, which is reference equality
            // unless that type overrides it.
            foreach (MqttHostConfiguration item in m_brokers)
            {
                if (item.Equals(config))
                {
                    bRes = true;
                    break;
                }
            }

            return bRes;
        }

        //================================================================================
        public int getHostIndex(MqttHostConfiguration config)
        {
            // Returns the zero-based position of the first host equal to config, or -1 when there
            // is none; update and remove use this position as the file slot number.
            int iRes = -1;
            int iIndex = 0;

            foreach (MqttHostConfiguration item in m_brokers)
            {
                if (item.Equals(config))
                {
                    iRes = iIndex;
                    break;
                }
                iIndex++;
            }

            return iRes;
        }

        //================================================================================
        public Tuple<String, int> getProxy(MqttHostConfiguration targetHost)
        {
            // Matches on broker address alone and returns the proxy address and port of the first
            // match, or null when no host has that address. Equals is called on each stored
            // StrBrokerHost, so those values must not be null.
            foreach (MqttHostConfiguration item in m_brokers)
            {
                if (item.StrBrokerHost.Equals(targetHost.StrBrokerHost))
                {
                    return new Tuple<String, int>(item.StrProxyAddress, item.IProxyPort);

                }
            }

            return null;
        }

        //================================================================================
        public Tuple<String, int> getProxy(MqttTopic targetTopic)
        {
            // Performs the same lookup keyed by the topic's StrBrokerAdress, which the load copies
            // from its host's address.
            foreach (MqttHostConfiguration item in m_brokers)
            {
                if (item.StrBrokerHost.Equals(targetTopic.StrBrokerAdress))
                {
                    return new Tuple<String, int>(item.StrProxyAddress, item.IProxyPort);

                }
            }

            return null;
        }
        #endregion
    }
}
