/*
 * Mapping items carry an id, a name, a mapping type, an associated technology and four role flags.
 * The base class derives the reader, programmer and tag flags from the technology whenever
 * EAssociatedtechno is set. The application flag comes only from the mapping type given to the
 * constructor. XmlInclude lets XmlSerializer handle the listed subclasses through the base type,
 * and ToolsMapping.clone copies an item through its concrete subclass's copy constructor.
 * FavoriteMapItem instead derives its flags from a GUI function and makes each flag settable.
 */
using System;
using LanlaDor.Configuration;
using LanlaDor.Error;
using LanlaDor.Model.Settings;
using System.Xml.Serialization;

namespace LanlaDor.Controller.Mapping
{
    // ------------- ObjectMapItem ------------

    [Serializable]
    [XmlInclude(typeof(CoreMapItem))]
    [XmlInclude(typeof(ExternTagMapItem))]
    [XmlInclude(typeof(ApplicationMapItem))]
    [XmlInclude(typeof(FavoriteMapItem))]
    public class ObjectMapItem
    {
        protected ulong uiAbsoluteId = 0;
        private EnuTypeMapping m_eTypeMapping;

        private Model.EnuAvailableTechno eAssociatedtechno;

        protected bool m_isReader;
        protected bool m_isProgrammer;
        protected bool m_isTag;
        protected bool m_isApplication;


        public ulong UiAbsoluteId
        {
            get { return uiAbsoluteId; }
            set { uiAbsoluteId = value; }
        }


        public string StrObjectName
        {
            get { return strObjectName; }
            set { strObjectName = value; }
        }

        protected string strObjectName = string.Empty;

        public Model.EnuAvailableTechno EAssociatedtechno
        {
            get { return eAssociatedtechno; }
            // Assigning a technology recomputes the role flags and discards any set earlier,
            // including flags a FavoriteMapItem set through its own properties.
            set 
            { 
                eAssociatedtechno = value;
                setTechno(eAssociatedtechno);
            }
        }

        public bool IsReader
        {
            get { return m_isReader; }
        }
        public bool IsProgrammer
        {
            get { return m_isProgrammer; }
        }
        public bool IsTag
        {
            get { return m_isTag; }
        }

        public bool IsApplication
        {
            get { return m_isApplication; }
        }

        protected EnuTypeMapping ETypeMapping
        {
            get { return m_eTypeMapping; }
        }
        /// <summary>
        /// Only the Application mapping type sets the application flag. The other flags start
        /// false, and the technology keeps its default until EAssociatedtechno is assigned.
        /// </summary>
        public ObjectMapItem(EnuTypeMapping type)
        {
            m_eTypeMapping = type;
            if (m_eTypeMapping.Equals(EnuTypeMapping.Application))
                m_isApplication = true;

            m_isReader = false;
            m_isProgrammer = false;
            m_isTag = false;
        }
        /// <summary>
        /// Fields are copied directly, the technology included, without calling setTechno, so the
        /// copy keeps the source's flags as they are.
        /// </summary>
        public ObjectMapItem(ObjectMapItem item)
        {
            uiAbsoluteId = item.UiAbsoluteId;
            strObjectName = item.StrObjectName;
            m_eTypeMapping = item.ETypeMapping;

            m_isApplication = item.IsApplication;
            m_isReader = item.IsReader;
            m_isProgrammer = item.IsProgrammer;
            m_isTag = item.IsTag;

            eAssociatedtechno = item.eAssociatedtechno;
        }

        /// <summary>
        /// Leaves every field at its default, the mapping type included; XmlSerializer needs a
        /// parameterless constructor to create instances.
        /// </summary>
        public ObjectMapItem()
        { }

        /// <summary>
        /// Clears all role flags except the tag role of an extern tag item, then sets at most one. Bluetooth, Wirepas, LoRa and MQTT mean
        /// reader, NFC means programmer, and any other value leaves no role. It does not change
        /// m_isApplication.
        /// </summary>
        private void setTechno(Model.EnuAvailableTechno techno)
        {
            m_isReader = false;
            m_isProgrammer = false;
            m_isTag = this is ExternTagMapItem;

            if (techno.Equals(Model.EnuAvailableTechno.Bluetooth) ||
                techno.Equals(Model.EnuAvailableTechno.Wirepas) ||
                techno.Equals(Model.EnuAvailableTechno.Lora) ||
                techno.Equals(Model.EnuAvailableTechno.Mqtt)
                )
                m_isReader = true;
            else if (techno.Equals(Model.EnuAvailableTechno.Nfc))
                m_isProgrammer = true;
        }
    }

    public class ToolsMapping
    {
        /// <summary>
        /// Returns null for null input, for a plain ObjectMapItem, and for any subclass other than
        /// the four checked.
        /// </summary>
        public static ObjectMapItem clone(ObjectMapItem omi)
        {
            if (omi is ApplicationMapItem)
                return new ApplicationMapItem((omi as ApplicationMapItem));
            else if (omi is CoreMapItem)
                return new CoreMapItem((omi as CoreMapItem));
            else if (omi is ExternTagMapItem)
                return new ExternTagMapItem((omi as ExternTagMapItem));
            else if (omi is FavoriteMapItem)
                return new FavoriteMapItem((omi as FavoriteMapItem));

            return null;
        }
    }

    [Serializable]
    public class FavoriteMapItem : ObjectMapItem
    {
        Model.EnuGuiAllowedFunction m_enuFunction = Model.EnuGuiAllowedFunction.Unknwon;
        public FavoriteMapItem() : base(EnuTypeMapping.Favorite)
        { }

        public FavoriteMapItem(FavoriteMapItem item) :
            base(EnuTypeMapping.Favorite)
        {
            // setFunction sets one flag from the function, then the three setHardwareType calls
            // overwrite every flag with the source's values. Example: a source with function
            // Readers and IsTag set true copies with both the reader and the tag flag.
            setFunction(item.EnuFunction);
            setHardwareType(Model.EnuGuiAllowedFunction.Readers, item.IsReader);
            setHardwareType(Model.EnuGuiAllowedFunction.Programmers, item.IsProgrammer);
            setHardwareType(Model.EnuGuiAllowedFunction.Tags, item.IsTag);
        }

        private void setFunction(Model.EnuGuiAllowedFunction e)
        {
            m_enuFunction = e;
            m_isReader = false;
            m_isProgrammer = false;
            m_isTag = false;
            if (e.Equals(Model.EnuGuiAllowedFunction.Programmers))
                m_isProgrammer = true;
            else if (e.Equals(Model.EnuGuiAllowedFunction.Readers))
                m_isReader = true;
            else if (e.Equals(Model.EnuGuiAllowedFunction.Tags))
                m_isTag = true;
        }
        /// <summary>
        /// Changes only the flag named by e and leaves the others. A value other than the three
        /// role functions clears all three flags.
        /// </summary>
        private void setHardwareType(Model.EnuGuiAllowedFunction e, bool isThisKingOfReader)
        {
            if (e.Equals(Model.EnuGuiAllowedFunction.Programmers))
                m_isProgrammer = isThisKingOfReader;
            else if (e.Equals(Model.EnuGuiAllowedFunction.Readers))
                m_isReader = isThisKingOfReader;
            else if (e.Equals(Model.EnuGuiAllowedFunction.Tags))
                m_isTag = isThisKingOfReader;
            else
            {
                m_isProgrammer = false;
                m_isReader = false;
                m_isTag = false;
            }
        }

        /// <summary>
        /// The new modifier hides the read-only base property, so code holding the item as
        /// ObjectMapItem sees no setter; both properties read the same field.
        /// </summary>
        public new bool IsReader
        {
            get { return m_isReader; }
            set { setHardwareType(Model.EnuGuiAllowedFunction.Readers, value); }
        }
        public new bool IsProgrammer
        {
            get { return m_isProgrammer; }
            set { setHardwareType(Model.EnuGuiAllowedFunction.Programmers, value); }
        }
        public new bool IsTag
        {
            get { return m_isTag; }
            set { setHardwareType(Model.EnuGuiAllowedFunction.Tags, value); }
        }

        public Model.EnuGuiAllowedFunction EnuFunction
        {
            get { return m_enuFunction; }
            // Setting the function clears all three flags and then sets at most the one it names.
            set { setFunction(value); }
        }
    }
}
