/*
 * Holds the application-side end of a mapping: a destination object, its runtime type, and online
 * and install flags. The copy constructor and Clone make a deep copy of the destination object.
 * They serialize it to XML in memory and read it back, so the copy never shares that instance with
 * its source.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LanlaDor.Controller.Mapping
{
    [Serializable]
    public class ApplicationMapItem : ObjectMapItem, ICloneable
    {
        #region Attributs

        bool bIsOnline = false;
        object m_oDestSoftwareObject = null;
        /// <summary>
        /// This is the runtime type of m_oDestSoftwareObject when it is set through
        /// ODestSoftwareObject. TypeObjectDest can also set it alone, so the two may not match.
        /// </summary>
        Type m_typeObjectDest = null;
        bool m_bNeedToInstall = false;
        #endregion

        public ApplicationMapItem()
          : base (EnuTypeMapping.Application)
        { }

        public ApplicationMapItem(ApplicationMapItem item)
          : base(item)
        {
            bIsOnline = item.BIsOnline;
            m_typeObjectDest = item.TypeObjectDest;
            m_bNeedToInstall = item.BNeedToInstall;

            // If the round trip fails, for example because XmlSerializer cannot handle the runtime
            // type, the copy's destination object becomes null. TypeObjectDest keeps the value
            // copied above.
            try
            {
                if (item.ODestSoftwareObject != null)
                {
                    // Clone association item
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    XmlSerializer xs = new XmlSerializer(item.ODestSoftwareObject.GetType());
                    xs.Serialize(ms, item.ODestSoftwareObject);
                    // Rewinding the stream lets Deserialize read from the start of the XML just
                    // written.
                    ms.Position = 0;
                    object o = xs.Deserialize(ms);
                    ms.Close();
                    this.m_oDestSoftwareObject = o;
                }
                else
                {
                    this.m_oDestSoftwareObject = null;
                }
            }
            catch
            {
                this.m_oDestSoftwareObject = null;
            }
        }

        /// <summary>
        /// Set the object and the type depending on the passed object.
        /// </summary>
        private void setTypeDest(object o)
        {
            // A null value also clears the type, so an object removed this way leaves no stale
            // type behind.
            m_oDestSoftwareObject = o;

            if (o != null)
            {
                m_typeObjectDest = o.GetType();
            }
            else
            {
                m_typeObjectDest = null;
            }
        }

        /// <summary>
        /// Clone goes through the copy constructor, so the clone holds its own copy of the
        /// destination object.
        /// </summary>
        public object Clone()
        {
            return new ApplicationMapItem(this);
        }

        #region Properties
        public object ODestSoftwareObject
        {
            get { return m_oDestSoftwareObject; }
            // Routing the setter through setTypeDest updates TypeObjectDest on every assignment.
            set { setTypeDest(value); }
        }

        public bool BIsOnline
        {
            get { return bIsOnline; }
            set { bIsOnline = value; }
        }

        public bool BNeedToInstall
        {
            get { return m_bNeedToInstall; }
            set { m_bNeedToInstall = value; }
        }

        public Type TypeObjectDest
        {
            get { return m_typeObjectDest; }
            set { m_typeObjectDest = value; }
        }
        #endregion
    }
}
