/*
 * Wraps tag information that comes from outside the core mapping, and sets the inherited m_isTag
 * flag to true in both constructors. Copying makes a deep copy of the tag information by an XML
 * round trip in memory.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LanlaDor.Controller.Mapping
{
    [Serializable]
    public class ExternTagMapItem : ObjectMapItem
    {
        #region Attributs
        object m_oTagInformation = null;
        #endregion

        public ExternTagMapItem()
          : base(EnuTypeMapping.ExternTag)
        {
            m_isTag = true;
        }

        public ExternTagMapItem(ExternTagMapItem item)
          : base(item)
        {
            m_isTag = true;
            // A null OTagInformation makes GetType throw. The catch then leaves the copy's value
            // null, the same result as any serialization failure.
            try
            {
                // Clone association item
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                XmlSerializer xs = new XmlSerializer(item.OTagInformation.GetType());
                xs.Serialize(ms, item.OTagInformation);
                ms.Position = 0;
                object o = xs.Deserialize(ms);
                ms.Close();
                this.m_oTagInformation = o;
            }
            catch
            {
                this.m_oTagInformation = null;
            }
        }

        #region Properties
        public object OTagInformation
        {
            get { return m_oTagInformation; }
            set { m_oTagInformation = value; }
        }
        #endregion

    }
}
