/*
 * Stores the core-side ids a mapping points at (communication, reader, programmer and tag) and an
 * associated object, where -1 means an id is unset. The is* methods classify the item from those
 * ids. The copy constructor copies the ids and makes a deep copy of the associated object through
 * an XML round trip in memory.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace LanlaDor.Controller.Mapping
{
    [Serializable]
    public class CoreMapItem : ObjectMapItem
    {
        #region Attributs

        // Core
        int m_idCommunication = -1;
        int m_idReader = -1;
        int m_idProgrammer = -1;
        int m_idTag = -1;
        object m_oAssociatedObject = null;
        #endregion

        public CoreMapItem()
          : base(EnuTypeMapping.Core)
        { }

        public CoreMapItem(CoreMapItem item)
          : base(item)
        {
            m_idCommunication = item.IdCommunication;
            m_idReader = item.IdReader;
            m_idProgrammer = item.IdProgrammer;
            m_idTag = item.IdTag;

            // If serialization fails, for instance when the object's type has no public
            // parameterless constructor, the copy keeps its ids but its associated object becomes
            // null.
            try
            {
                if (item.OAssociatedObject != null)
                {
                    // Clone association item
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    XmlSerializer xs = new XmlSerializer(item.OAssociatedObject.GetType());
                    xs.Serialize(ms, item.OAssociatedObject);
                    // The stream is rewound so Deserialize starts at the beginning of the
                    // serialized XML.
                    ms.Position = 0;
                    object o = xs.Deserialize(ms);
                    ms.Close();
                    this.m_oAssociatedObject = o;
                }
                else
                {
                    this.m_oAssociatedObject = null;
                }
            }
            catch
            {
                this.m_oAssociatedObject = null;
            }
        }

        #region Properties

        public int IdCommunication
        {
            get { return m_idCommunication; }
            set { m_idCommunication = value; }
        }

        public int IdReader
        {
            get { return m_idReader; }
            set { m_idReader = value; }
        }

        public int IdProgrammer
        {
            get { return m_idProgrammer; }
            set { m_idProgrammer = value; }
        }

        public int IdTag
        {
            get { return m_idTag; }
            set { m_idTag = value; }
        }

        public object OAssociatedObject
        {
            get { return m_oAssociatedObject; }
            // Unlike the copy constructor, this setter stores the given reference itself and does
            // not copy it.
            set { m_oAssociatedObject = value; }
        }
        #endregion

        /// <summary>
        /// Return true if this object is a reader
        /// </summary>
        public bool isReader()
        {
            // A reader needs both a reader id and a communication id. For example, IdReader 3 with
            // IdCommunication -1 gives false.
            if( (m_idReader != -1) && (m_idCommunication  != -1))
            {
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Return true if this object is a programmer
        /// </summary>
        public bool isProgrammer()
        {
            // This follows the same rule as isReader but uses the programmer id. An item with
            // reader, programmer and communication ids all set reports true from both methods.
            if ((m_idProgrammer != -1) && (m_idCommunication != -1))
            {
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Return true if this object is a tag
        /// </summary>
        public bool isTag()
        {
            // Only the tag id counts here, and no communication id is required.
            if (m_idTag != -1)
            {
                return (true);
            }

            return (false);
        }
    }
}
