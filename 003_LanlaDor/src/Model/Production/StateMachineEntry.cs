using LanlaDor.Controller.StateMachine;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// A sequence as the production configuration lists it: its header, its number of steps and
    /// where it stands (local folder, production list, validated, up to date).
    /// </summary>
    public class StateMachineEntry
    {
        /// <summary>
        /// A default header keeps the name, key, description and version properties from
        /// dereferencing null on a default-constructed entry.
        /// </summary>
        private StateMachineHeader m_header = new StateMachineHeader();
        private int m_iStateMachineNumberState = 0;
        private bool m_bIsInLocalFolder = false;
        private bool m_bIsInProductionFile = false;
        private bool m_bIsValidated = false;
        private bool m_bIsUpToDate = false;

        public StateMachineEntry()
        {
        }

        public StateMachineEntry(StateMachineHeader header)
        {
            // The entry holds its own header object, so the setters below write into it and not
            // into the header the caller passed.
            m_header = new StateMachineHeader(header);
        }

        /// <summary>
        /// Name, key, description and version read and write through the header. The number of
        /// steps and the four status flags are kept on the entry itself.
        /// </summary>
        public string StrStateMachineName { get => m_header.StrStateMachineName; set => m_header.StrStateMachineName = value; }
        public string StrStateMachineKey { get => m_header.StrStateMachineKey; set => m_header.StrStateMachineKey = value; }
        public string StrStateMachineDescription { get => m_header.StrStateMachineDescription; set => m_header.StrStateMachineDescription = value; }
        public int IVersion { get => m_header.IVersion; set => m_header.IVersion = value; }
        public int IStateMachineNumberState { get => m_iStateMachineNumberState; set => m_iStateMachineNumberState = value; }
        public bool BIsInLocalFolder { get => m_bIsInLocalFolder; set => m_bIsInLocalFolder = value; }
        public bool BIsInProductionFile { get => m_bIsInProductionFile; set => m_bIsInProductionFile = value; }
        public bool BIsValidated { get => m_bIsValidated; set => m_bIsValidated = value; }
        public bool BIsUpToDate { get => m_bIsUpToDate; set => m_bIsUpToDate = value; }
    }
}
