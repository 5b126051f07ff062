using SyvoMex.Interfaces;
using System.Collections.Generic;

namespace SelsaVio.Model
{
    /*  Just s list of  NfcCoreConfigurationItem
     */
    public class NfcCoreConfiguration : IJson
    {
        /// <summary>
        /// The current programmer is held on its own and is never checked against the list, so
        /// clearing the list leaves it set.
        /// </summary>
        private NfcCoreConfigurationItem currentProgrammer = null;
        List<NfcCoreConfigurationItem> initalizedNFCReaders = new List<NfcCoreConfigurationItem>();
        public NfcCoreConfiguration()
        {
        }

        /*  Getter, setter
         */
        public NfcCoreConfigurationItem CurrentProgrammer { get { return this.currentProgrammer; } set { this.currentProgrammer = value; } }

        /*  Add
         */
        public void addProgrammer(NfcCoreConfigurationItem item)
        {
            // Null items are dropped silently, but duplicate names are accepted.
            if(item != null) this.initalizedNFCReaders.Add(item);
        }

        /*  Clear
         */
        public void clearProgrammers()
        {
            this.initalizedNFCReaders.Clear();
        }

        /*  Get one of the added configuration by its name
         */
        public NfcCoreConfigurationItem get(string name)
        {
            // The search is linear, in the order the items were added.
            foreach(NfcCoreConfigurationItem w in this.initalizedNFCReaders)
            {
                // The match is exact and case-sensitive, and the first item with that name wins. A
                // null name matches nothing, so null is returned.
                if (w.StrObjectName.Equals(name)) return w;
            }
            return null;
        }

        /*  Deserialize from a JSON string
         */
        public bool fromJson(string json) 
        { 
            return true;
        }


        /*  Serialize itself to a JSON string
         */
        public string toJson() 
        { 
            return string.Empty;
        }
    }

    /*  Stores programmer and communication objects
     */
    public class NfcCoreConfigurationItem
    {
        /// <summary>
        /// Both ids default to 0, and the name defaults to empty.
        /// </summary>
        public int IdCommunication = 0;
        public int IdProgrammer = 0;
        public string StrObjectName = string.Empty;
        public NfcCoreConfigurationItem()
        {
        }
    }
}
