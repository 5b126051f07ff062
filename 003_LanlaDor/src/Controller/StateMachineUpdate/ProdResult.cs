/*
 * Holds the per-tag production state the state machine steps share: ContainerTagBatch lists the
 * tag keys a container works on, and ProdResult records which step last claimed a tag and how that
 * tag ended.
 */
using System.Collections.Generic;

namespace LanlaDor.Controller.StateMachineUpdate
{
    public class ContainerTagBatch
    {
        public List<int> liTagKeys = new List<int>();
        public int iParentTagIndex = 0;

        public ContainerTagBatch()
        {

        }

        /// <summary>
        /// Fills a new list from the source, so adding keys to one batch does not change the other.
        /// </summary>
        public ContainerTagBatch(ContainerTagBatch tagBatch)
        {
            this.iParentTagIndex = tagBatch.iParentTagIndex;
            this.liTagKeys = new List<int>();
            this.liTagKeys.AddRange(tagBatch.liTagKeys);
        }
    }

    public class ProdResult {
        /// <summary>
        /// Values are fixed numbers, and Unknown = 0 is the state of every new result.
        /// </summary>
        public enum EnuProdResultState
        {
            Unknown = 0,
            RejectedByUser = 1,
            RejectedByCode = 2,
            Pending = 3,
            ProcessedValid = 4,
            ProcessedUnvalid = 5
        };
        private string m_strcurrentSmi = string.Empty;
        private EnuProdResultState m_eResultState = EnuProdResultState.Unknown;

        public string CurrentSmi
        {
            get { return m_strcurrentSmi; }
            set { m_strcurrentSmi = value; }
        }

        public EnuProdResultState ResultState
        {
            get { return m_eResultState; }
            set { m_eResultState = value; }
        }
    }
}
