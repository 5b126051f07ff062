using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using DmCommonClassLibrary.Service;

using JalnotorCommunicationLibrary.Microservices.Communication;

using LanlaDor.Configuration;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;

using SyvoMex.Log;

namespace LanlaDor.Controller
{
    /// <summary>
    /// Everything the program is connected to: the communications it holds (the listeners the
    /// service sends to, HTTP servers), the applications it is connected to, the tags added for
    /// monitoring and the signed-in user's favourite programmers, readers and tags.
    /// Each registered item gets an id unique for the run.
    /// </summary>
    public class DeviceController
    {
        public static readonly string FILE_USER_FAVORITES = "favorites.xml";

        private static DeviceController m_oInstance = null;
        private static readonly object m_oLock = new object();

        public event NotifyTagAssociationEventHandler evNotifyTagAssociated;

        private readonly List<BaseCommunication> m_lExternalCommunications = new List<BaseCommunication>();
        private readonly List<ObjectMapItem> m_lApplications = new List<ObjectMapItem>();
        private readonly Dictionary<string, ExternTagMapItem> m_dicTags = new Dictionary<string, ExternTagMapItem>();
        private List<FavoriteMapItem> m_lFavorites = new List<FavoriteMapItem>();
        private ulong m_uiNextId = 1;

        public static DeviceController getInstance()
        {
            lock (m_oLock)
            {
                if (m_oInstance == null)
                    m_oInstance = new DeviceController();
                return m_oInstance;
            }
        }

        private DeviceController()
        { }

        #region External communications

        public void addExternalCommunicationItem(BaseCommunication communication)
        {
            lock (m_oLock)
            {
                communication.UiAbsoluteId = m_uiNextId++;
                m_lExternalCommunications.Add(communication);
            }
        }

        /// <summary>
        /// The communication registered under the name (case ignored), or null.
        /// </summary>
        public BaseCommunication getExternalCommunication(string name)
        {
            lock (m_oLock)
            {
                return m_lExternalCommunications.FirstOrDefault(c => string.Equals(c.StrCommunicationName, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The listener of a service option: the communication named after the option, else the
        /// first one whose task name holds the option (e.g. "MQTT_HOST:WIREPAS_GATEWAY").
        /// </summary>
        public BaseCommunication getExternalCommunication(EnuServiceOptions option)
        {
            BaseCommunication communication = getExternalCommunication(option.ToString());
            if (communication != null)
                return communication;
            lock (m_oLock)
            {
                return m_lExternalCommunications.FirstOrDefault(c => c.StrCommunicationName.Split(':').Contains(option.ToString(), StringComparer.OrdinalIgnoreCase));
            }
        }

        public List<BaseCommunication> getExternalCommunications()
        {
            lock (m_oLock)
            {
                return new List<BaseCommunication>(m_lExternalCommunications);
            }
        }

        /// <summary>
        /// The communications whose name starts with the key (e.g. HttpCommunication.KEY_COMMUNICATION).
        /// </summary>
        public List<BaseCommunication> getExternalCommunications(string key)
        {
            lock (m_oLock)
            {
                return m_lExternalCommunications.Where(c => c.StrCommunicationName.StartsWith(key, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        /// <summary>
        /// Closes every communication and forgets them (release step at closing).
        /// </summary>
        public void realeaseExternalCommunication()
        {
            List<BaseCommunication> lToClose;
            lock (m_oLock)
            {
                lToClose = new List<BaseCommunication>(m_lExternalCommunications);
                m_lExternalCommunications.Clear();
            }
            foreach (BaseCommunication communication in lToClose)
            {
                try
                {
                    communication.asyncClose();
                }
                catch (Exception e)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(e));
                }
            }
        }

        #endregion

        #region Applications

        /// <summary>
        /// Registers or replaces (same name) the map item of a connected application.
        /// </summary>
        public void updateApplication(ApplicationMapItem application)
        {
            lock (m_oLock)
            {
                m_lApplications.RemoveAll(a => string.Equals(a.StrObjectName, application.StrObjectName, StringComparison.OrdinalIgnoreCase));
                application.UiAbsoluteId = m_uiNextId++;
                m_lApplications.Add(application);
            }
        }

        public object getApplication(string name)
        {
            lock (m_oLock)
            {
                return m_lApplications.FirstOrDefault(a => string.Equals(a.StrObjectName, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        public List<ObjectMapItem> getApplications()
        {
            lock (m_oLock)
            {
                return new List<ObjectMapItem>(m_lApplications);
            }
        }

        #endregion

        #region Readers, programmers and tags

        /// <summary>
        /// The readers: one item per communication the program holds, its technology taken from
        /// the communication's name, then one per Bluetooth or Wirepas microservice found, named
        /// as the microservice.
        /// </summary>
        public List<ObjectMapItem> getReaders()
        {
            List<ObjectMapItem> lReaders = new List<ObjectMapItem>();
            foreach (BaseCommunication communication in getExternalCommunications())
            {
                CoreMapItem item = new CoreMapItem();
                item.StrObjectName = communication.StrCommunicationName;
                item.UiAbsoluteId = communication.UiAbsoluteId;
                item.IdCommunication = (int)communication.UiAbsoluteId;
                item.IdReader = (int)communication.UiAbsoluteId;
                item.EAssociatedtechno = ServiceTools.getTechno(communication.StrCommunicationName);
                lReaders.Add(item);
            }
            foreach (MicroserviceBase ms in MicroserviceConnector.getInstance().get().Where(m => m is MsBluetoothBase || m is MsWirepasBase))
            {
                CoreMapItem item = new CoreMapItem();
                item.StrObjectName = ms.Username;
                item.EAssociatedtechno = ms is MsWirepasBase ? EnuAvailableTechno.Wirepas : EnuAvailableTechno.Bluetooth;
                lReaders.Add(item);
            }
            return lReaders;
        }

        /// <summary>
        /// The programmers (NFC readers) the program drives; none is registered by a
        /// communication, so only those of the core items.
        /// </summary>
        public List<ObjectMapItem> getProgrammers()
        {
            return getReaders().Where(i => (i as CoreMapItem).isProgrammer()).ToList();
        }

        /// <summary>
        /// Adds (or replaces) a tag to monitor, keyed by its MAC address, and tells the listeners.
        /// </summary>
        public void addExternalTag(string strMacAdress, ExternTagMapItem tag)
        {
            lock (m_oLock)
            {
                tag.UiAbsoluteId = m_uiNextId++;
                m_dicTags[strMacAdress] = tag;
            }
            evNotifyTagAssociated?.Invoke(strMacAdress, tag);
        }

        public bool removeTag(string strMacAdress)
        {
            lock (m_oLock)
            {
                return m_dicTags.Remove(strMacAdress);
            }
        }

        public List<ObjectMapItem> getTags()
        {
            lock (m_oLock)
            {
                return m_dicTags.Values.Cast<ObjectMapItem>().ToList();
            }
        }

        #endregion

        #region Favorites

        private string getFavoritesFile()
        {
            return DmConfiguration.getInstance().CfgUser.getCurrentUserPath() + "/" + FILE_USER_FAVORITES;
        }

        /// <summary>
        /// Loads the signed-in user's favourites from the user's folder (none when the file is
        /// missing or unreadable).
        /// </summary>
        public List<FavoriteMapItem> getUserFavorites()
        {
            List<FavoriteMapItem> lFavorites = new List<FavoriteMapItem>();
            string strFile = getFavoritesFile();
            try
            {
                if (File.Exists(strFile))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<FavoriteMapItem>));
                    using (StreamReader reader = new StreamReader(strFile))
                    {
                        lFavorites = (List<FavoriteMapItem>)xs.Deserialize(reader);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
            }
            lock (m_oLock)
            {
                m_lFavorites = lFavorites;
                return new List<FavoriteMapItem>(m_lFavorites);
            }
        }

        /// <summary>
        /// Adds a favourite and saves the list in the user's folder. False when the same name is
        /// already a favourite for the same function, or when saving fails.
        /// </summary>
        public bool addToFavorites(FavoriteMapItem favorite)
        {
            List<FavoriteMapItem> lToSave;
            lock (m_oLock)
            {
                if (m_lFavorites.Any(f => string.Equals(f.StrObjectName, favorite.StrObjectName) && Equals(f.EnuFunction, favorite.EnuFunction)))
                    return false;
                m_lFavorites.Add(favorite);
                lToSave = new List<FavoriteMapItem>(m_lFavorites);
            }
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<FavoriteMapItem>));
                using (StreamWriter writer = new StreamWriter(getFavoritesFile()))
                {
                    xs.Serialize(writer, lToSave);
                }
                return true;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }

        private List<ObjectMapItem> getFavorites(EnuGuiAllowedFunction function)
        {
            lock (m_oLock)
            {
                return m_lFavorites.Where(f => Equals(f.EnuFunction, function)).Cast<ObjectMapItem>().ToList();
            }
        }

        public List<ObjectMapItem> getFavoritesProgrammers()
        {
            return getFavorites(EnuGuiAllowedFunction.Programmers);
        }

        public List<ObjectMapItem> getFavoritesReaders()
        {
            return getFavorites(EnuGuiAllowedFunction.Readers);
        }

        public List<ObjectMapItem> getFavoritesTags()
        {
            return getFavorites(EnuGuiAllowedFunction.Tags);
        }

        #endregion
    }
}
