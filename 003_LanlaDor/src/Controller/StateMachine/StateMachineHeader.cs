/*
 * Holds a state machine's identifying metadata (name, description, key and integer version) as
 * settable properties over private fields. The strings start empty rather than null, and the
 * version starts at 0.
 */
namespace LanlaDor.Controller.StateMachine
{
    public class StateMachineHeader
    {
        private string m_strStateMachineName = string.Empty;
        private string m_strStateMachineDescription = string.Empty;
        private string m_strStateMachineKey = string.Empty;
        private int m_iVersion;


        public StateMachineHeader() { }
        /// <summary>
        /// Copies all four values one by one, so later setter calls on either header leave the
        /// other unchanged. A null argument throws NullReferenceException on the first property
        /// read.
        /// </summary>
        public StateMachineHeader(StateMachineHeader header)
        {

            m_strStateMachineKey = header.StrStateMachineKey;
            m_strStateMachineName = header.StrStateMachineName;
            m_strStateMachineDescription = header.StrStateMachineDescription;
            m_iVersion = header.IVersion;
        }

        public string StrStateMachineName { get => m_strStateMachineName; set => m_strStateMachineName = value; }
        public string StrStateMachineDescription { get => m_strStateMachineDescription; set => m_strStateMachineDescription = value; }
        public string StrStateMachineKey { get => m_strStateMachineKey; set => m_strStateMachineKey = value; }
        public int IVersion { get => m_iVersion; set => m_iVersion = value; }
    }
}
