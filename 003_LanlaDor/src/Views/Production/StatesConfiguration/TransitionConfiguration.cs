/*
 * Holds the three settings of a transition: whether to show a message, the message text and an
 * image path, which start as false and empty strings. The second constructor copies each of the
 * three values from another instance, so later edits to either instance do not reach the other.
 */
namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// DataContract
    /// </summary>
    public class TransitionConfiguration
    {
        private bool m_bDisplayMessage = false;
        private string m_strTransitionMessage = string.Empty;
        private string m_strTransitionImagePath = string.Empty;

        /// <summary>
        /// DmConstructor
        /// </summary>
        public TransitionConfiguration()
        {

        }
        /// <summary>
        /// DmConstructor
        /// </summary>
        /// <param name="tc"></param>
        public TransitionConfiguration(TransitionConfiguration tc)
        {
            // Reads through tc's properties, so a null tc throws NullReferenceException before any
            // field is set.
            m_strTransitionImagePath = tc.StrTransitionImagePath;
            m_strTransitionMessage = tc.StrTransitionMessage;
            m_bDisplayMessage = tc.BDisplayMessage;
        }
        /// <summary>
        /// DmProperty
        /// </summary>
        public string StrTransitionMessage
        {
            get { return m_strTransitionMessage; }
            set { m_strTransitionMessage = value; }
        }
        /// <summary>
        /// DmProperty
        /// </summary>
        public string StrTransitionImagePath
        {
            get { return m_strTransitionImagePath; }
            set { m_strTransitionImagePath = value; }
        }
        /// <summary>
        /// DmProperty
        /// </summary>
        public bool BDisplayMessage
        {
            get { return m_bDisplayMessage; }
            set { m_bDisplayMessage = value; }
        }

    }
}
