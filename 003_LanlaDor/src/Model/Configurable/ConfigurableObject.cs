/*
 * Base for keyed configuration values that go through XML serialization: each item carries an
 * object key, a context key and its value, while Type is left out of the XML. XmlInclude lets the
 * serializer accept ImagePath and GuiLabel where ConfigurableObject is expected.
 */
using System;
using System.Xml.Serialization;

namespace LanlaDor.Model.Configurable
{
  [Serializable]
  [XmlInclude(typeof(ImagePath))]
  [XmlInclude(typeof(GuiLabel))]

  public class ConfigurableObject
  {
    protected Type m_type;
    protected object m_object;
    protected string m_objectKey = string.Empty;
    private string contextKey = string.Empty;
    
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor.
    /// </summary>
    public ConfigurableObject(){}

    [XmlIgnore]
    public Type Type { get { return m_type; } set { m_type = value; } }

    [XmlElement(ElementName = "ObjectKey")]
    public string ObjectKey { get { return m_objectKey; } set { m_objectKey = value; } }
    
    [XmlElement(ElementName = "Object")]
    public object Object { get { return m_object; } set { m_object = value; } }
    
    [XmlElement(ElementName = "ContextKey")]
    public string ContextKey { get { return contextKey; } set { contextKey = value; } }
  }
}
