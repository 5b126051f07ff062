using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;

namespace JalnotorTagClassLibrary.JalnotorTags.Elason
{
    /// <summary>
    /// getInstance creates the single shared instance on its first call.
    /// </summary>
    public class TagElasonFactory
    {
        private static TagElasonFactory m_oInstance;

        private TagElasonFactory()
        {
        }

        public static TagElasonFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new TagElasonFactory();
            return m_oInstance;
        }

        /// <summary>
        /// The Elason configuration that writes a custom frame: its definition, sensor format and
        /// BLE frame type.
        /// </summary>
        public TagElasonBase getTagFromCustomFrame(FrameCustomConfiguration frame)
        {
            TagElasonBase tag = new TagElasonBase { properties = new ElasonGenericProperties() };
            // A null frame still gives a tag, with fresh generic properties and no custom_frame.
            if (frame == null) return tag;
            tag.custom_frame = new JsonField(frame.buffer);
            // Format and type are set only when the frame supplies them.
            if (frame.format != null) tag.properties.sensor_format = new JsonField(frame.format);
            if (frame.type != null) tag.properties.ble_frame_type = new JsonField(frame.type);
            return tag;
        }
    }
}
