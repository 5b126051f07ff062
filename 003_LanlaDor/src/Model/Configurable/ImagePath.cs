/*
 * A configurable item holding an image path string, tagged with the image path key; the
 * parameterless constructor serves deserialization, which fills the path later.
 */
using System;

namespace LanlaDor.Model.Configurable
{
  [Serializable]
  public class ImagePath : ConfigurableObject
  {
    public ImagePath() : base() 
    {
      m_type = typeof(string);
      m_objectKey = ConfigurableFactory.KEY_IMAGEPATH;
    }

    public ImagePath(string imagePath) : base()
    {
      m_type = typeof(string);
      m_objectKey = ConfigurableFactory.KEY_IMAGEPATH;
      m_object = imagePath;
    }
  }
}
