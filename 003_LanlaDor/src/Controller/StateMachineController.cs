using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanlaDor.Configuration;
using LanlaDor.Controller.StateMachine;

namespace LanlaDor.Controller
{
    /// <summary>
    /// The sequences of the state machine folder (CfgProduction.StrConfigurationStateMachineFolder),
    /// each opened once and kept until reloadStateMachine reads the folder again.
    /// </summary>
    public class StateMachineController
    {
        private static StateMachineController m_oInstance = null;

        private readonly List<LanlaDor.Controller.StateMachine.StateMachine> m_lStateMachines = new List<LanlaDor.Controller.StateMachine.StateMachine>();
        private bool m_bLoaded = false;

        private StateMachineController()
        {
        }

        public static StateMachineController getInstance()
        {
            if (m_oInstance == null)
            {
                m_oInstance = new StateMachineController();
            }
            return m_oInstance;
        }

        /// <summary>
        /// Opens again every sequence file (*.xml) of the folder.
        /// </summary>
        public void reloadStateMachine()
        {
            m_lStateMachines.Clear();
            m_bLoaded = true;

            string strFolder = DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder;
            if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder))
                return;

            foreach (string strFile in Directory.GetFiles(strFolder, "*." + ProductionController.FILE_EXTENTION).OrderBy(file => file))
            {
                LanlaDor.Controller.StateMachine.StateMachine stateMachine = new LanlaDor.Controller.StateMachine.StateMachine();
                if (stateMachine.open(strFile))
                {
                    m_lStateMachines.Add(stateMachine);
                }
            }
        }

        private List<LanlaDor.Controller.StateMachine.StateMachine> getStateMachines()
        {
            if (!m_bLoaded)
            {
                reloadStateMachine();
            }
            return m_lStateMachines;
        }

        /// <summary>
        /// Headers of every sequence of the folder.
        /// </summary>
        public List<StateMachineHeader> getHeadersFromFolder()
        {
            return getStateMachines().Select(stateMachine => stateMachine.Header).ToList();
        }

        /// <summary>
        /// Headers of the sequences allowed in production (file listed in
        /// CfgProduction.LTrustedStateMachinesProduction).
        /// </summary>
        public List<StateMachineHeader> getHeadersProduction()
        {
            List<string> lstrProduction = DmConfiguration.getInstance().CfgProduction.LTrustedStateMachinesProduction;
            return getHeadersFromFolder().Where(header => lstrProduction.Contains(header.StrStateMachineKey + "." + ProductionController.FILE_EXTENTION)).ToList();
        }

        /// <summary>
        /// The sequence of the key (or, as some callers give it, of the name); null when none.
        /// </summary>
        public LanlaDor.Controller.StateMachine.StateMachine getStateMachine(string strKey)
        {
            List<LanlaDor.Controller.StateMachine.StateMachine> lStateMachines = getStateMachines();
            return lStateMachines.FirstOrDefault(stateMachine => stateMachine.Header.StrStateMachineKey.Equals(strKey))
                ?? lStateMachines.FirstOrDefault(stateMachine => stateMachine.Header.StrStateMachineName.Equals(strKey));
        }

        /// <summary>
        /// The name of the sequence of the key (or of the name, as the production wizard gives
        /// it), empty when none.
        /// </summary>
        public string getStateMachineNameFromKey(string strKey)
        {
            LanlaDor.Controller.StateMachine.StateMachine stateMachine = getStateMachine(strKey);
            return stateMachine == null ? string.Empty : stateMachine.Header.StrStateMachineName;
        }

        /// <summary>
        /// The first sequence of the folder, or an empty one.
        /// </summary>
        public LanlaDor.Controller.StateMachine.StateMachine getFirst()
        {
            return getStateMachines().FirstOrDefault() ?? new LanlaDor.Controller.StateMachine.StateMachine();
        }
    }
}
