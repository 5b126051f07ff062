/*
 * Holds a group's name, display name and a current-status flag. A copy constructor duplicates
 * another instance, and ToString formats all three values on one line.
 */
namespace LanlaDor.Model.Production.Groups
{
    public class GroupInfo
    {
        private string m_strGroupName = string.Empty;
        private string m_strGroupDisplayname = string.Empty;
        /// <summary>
        /// A new group starts with status true, which ToString prints after "used".
        /// </summary>
        private bool m_bCurrentStatus = true;

        public GroupInfo()
        {
        }

        /// <summary>
        /// Copies the three values one field at a time; strings are immutable, so the copy shares
        /// nothing changeable with gi. A null gi throws NullReferenceException.
        /// </summary>
        public GroupInfo(GroupInfo gi)
        {
            m_strGroupName = gi.StrGroupName;
            m_strGroupDisplayname = gi.StrGroupDisplayname;
            m_bCurrentStatus = gi.BCurrentStatus;
        }

        public string StrGroupName
        {
            get
            {
                return m_strGroupName;
            }
            set
            {
                m_strGroupName = value;
            }
        }

        public bool BCurrentStatus
        {
            get
            {
                return m_bCurrentStatus;
            }
            set
            {
                m_bCurrentStatus = value;
            }
        }

        public string StrGroupDisplayname
        {
            get
            {
                return m_strGroupDisplayname;
            }
            set
            {
                m_strGroupDisplayname = value;
            }
        }

        public override string ToString()
        {
            // For name A, display name Alpha and status true this gives "(Group:A/Alpha
            // used:True)".
            return string.Format("(Group:{0}/{1} used:{2})", m_strGroupName, m_strGroupDisplayname, m_bCurrentStatus);
        }
    }
}
