using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LanlaDor.Controller.StateMachineUpdate;

namespace LanlaDor.Model.Production.Groups
{
    /// <summary>
    /// The groups of tags of the sequences (file groups.xml of the state machine folder) and
    /// whether the current production uses each: a step given groups plays only when one of them
    /// is in use.
    /// </summary>
    public class GroupInfoController
    {
        public const string STR_GROUPS_FILE = "groups.xml";

        private static GroupInfoController m_oInstance = null;

        private List<GroupInfo> m_lGroups = new List<GroupInfo>();

        private GroupInfoController()
        {
        }

        public static GroupInfoController getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new GroupInfoController();
            }
            return m_oInstance;
        }

        public List<GroupInfo> getGroups()
        {
            return m_lGroups;
        }

        public void setGroups(List<GroupInfo> lGroups)
        {
            m_lGroups = new List<GroupInfo>();
            foreach (GroupInfo group in lGroups)
            {
                m_lGroups.Add(new GroupInfo(group));
            }
        }

        public void updateGroup(int iIndex, GroupInfo group)
        {
            if (iIndex >= 0 && iIndex < m_lGroups.Count)
            {
                m_lGroups[iIndex] = new GroupInfo(group);
            }
        }

        /// <summary>
        /// Reads the groups of the folder; no file gives no group.
        /// </summary>
        public bool open(string strFolder)
        {
            try
            {
                string strPath = Path.Combine(strFolder, STR_GROUPS_FILE);
                if (!File.Exists(strPath))
                {
                    m_lGroups = new List<GroupInfo>();
                    return false;
                }
                XmlSerializer xs = new XmlSerializer(typeof(List<GroupInfo>));
                using (StreamReader reader = new StreamReader(strPath))
                {
                    m_lGroups = (xs.Deserialize(reader) as List<GroupInfo>) ?? new List<GroupInfo>();
                }
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return false;
            }
        }

        public bool save(string strFolder)
        {
            try
            {
                if (!Directory.Exists(strFolder))
                    return false;
                XmlSerializer xs = new XmlSerializer(typeof(List<GroupInfo>));
                using (StreamWriter writer = new StreamWriter(Path.Combine(strFolder, STR_GROUPS_FILE)))
                {
                    xs.Serialize(writer, m_lGroups);
                }
                return true;
            }
            catch (Exception ex)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                return false;
            }
        }

        /// <summary>
        /// True for a step without group, or with a group (display name) that is in use or not
        /// known here.
        /// </summary>
        public bool isStateMachinItemAllowedToPlay(StateMachineStep step)
        {
            if (step == null)
                return false;
            if (step.LGroupTag == null || step.LGroupTag.Count == 0)
                return true;

            foreach (string strGroup in step.LGroupTag)
            {
                GroupInfo group = m_lGroups.FirstOrDefault(gi => gi.StrGroupDisplayname.Equals(strGroup));
                if (group == null || group.BCurrentStatus)
                    return true;
            }
            return false;
        }
    }
}
