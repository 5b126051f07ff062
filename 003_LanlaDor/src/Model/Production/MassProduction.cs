using System;
using SyvoMex.Model.Users;

namespace LanlaDor.Model.Production
{
    /// <summary>
    /// A production run: its informations, the operator, when it started and the names of its
    /// three output files (log, tag ids, time statistics).
    /// </summary>
    public class MassProduction
    {
        private MassProductionInformations m_informations = new MassProductionInformations();
        private UserBase m_user = null;
        private DateTime m_dtStartMassProduction = DateTime.MinValue;
        private string m_strOutputFilename = string.Empty;
        private string m_strOutputTagIdsFilename = string.Empty;
        private string m_strOutputStatisticsFilename = string.Empty;

        public MassProduction()
        {
        }

        public MassProduction(MassProduction production)
        {
            clone(production);
        }

        public MassProductionInformations Informations { get => m_informations; set => m_informations = value; }
        public UserBase User { get => m_user; set => m_user = value; }
        public DateTime DtStartMassProduction { get => m_dtStartMassProduction; set => m_dtStartMassProduction = value; }
        public string StrOutputFilename { get => m_strOutputFilename; set => m_strOutputFilename = value; }
        public string StrOutputTagIdsFilename { get => m_strOutputTagIdsFilename; set => m_strOutputTagIdsFilename = value; }
        public string StrOutputStatisticsFilename { get => m_strOutputStatisticsFilename; set => m_strOutputStatisticsFilename = value; }

        /// <summary>
        /// The sequence the production runs, as chosen in its informations.
        /// </summary>
        public string StrTargetStateMachine { get => m_informations.StrTargetStateMachine; }

        /// <summary>
        /// Takes a copy of the informations and the other fields of production.
        /// </summary>
        public void clone(MassProduction production)
        {
            if (production == null)
                return;
            m_informations = new MassProductionInformations(production.Informations);
            m_user = production.User;
            m_dtStartMassProduction = production.DtStartMassProduction;
            m_strOutputFilename = production.StrOutputFilename;
            m_strOutputTagIdsFilename = production.StrOutputTagIdsFilename;
            m_strOutputStatisticsFilename = production.StrOutputStatisticsFilename;
        }
    }
}
