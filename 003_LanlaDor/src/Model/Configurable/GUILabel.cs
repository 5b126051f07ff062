/*
 * A configurable text item, tagged with ConfigurableFactory's GUI label key.
 */
using System;

namespace LanlaDor.Model.Configurable
{
  [Serializable]
  public class GuiLabel : ConfigurableObject
  {
    public GuiLabel() : base() 
    {
      m_type = typeof(string);
      m_objectKey = ConfigurableFactory.KEY_GUILABEL;
    }
  }
}
