using System.Windows;
using System.Windows.Controls;

using LanlaDor.Controller.Mapping;
using LanlaDor.Views.Hardware;
using LanlaDor.Views.Hardware.Tags;

using SyvoMex.Interfaces;

namespace LanlaDor.Controller.Factory
{
    /// <summary>
    /// Creates the tags page's widgets: the main controller of a tag and, for each feature key of
    /// its buttons, the tool that shows the tag (main information, history, BLE connection).
    /// </summary>
    public class TagsFactory
    {
        public static readonly string STR_KEY_MAIN_INFOS = "TagMainInformations";
        public static readonly string STR_KEY_TAG_HISTORY = "TagHistory";
        public static readonly string STR_KEY_TAG_CONNECT = "TagConnect";
        public static readonly string STR_KEY_TAG_DOWNLOAD = "TagDownloadDatalogger";
        public static readonly string STR_KEY_DELETE_TAG = "TagDelete";
        public static readonly string STR_KEY_ALL_VIEW_TAG = "TagAddToAllView";

        private static TagsFactory m_oInstance = null;

        public static TagsFactory getInstance()
        {
            if (m_oInstance == null)
                m_oInstance = new TagsFactory();
            return m_oInstance;
        }

        private TagsFactory()
        { }

        public UcMainController getTagsMainController(string strHardwareName, ObjectMapItem item, Window owner)
        {
            UcTagsController controller = new UcTagsController(owner);
            controller.setDisplayTitle(strHardwareName, strHardwareName);
            if ((item as ExternTagMapItem)?.OTagInformation is TagBase tag)
                controller.setReader(tag.StrAssociatedReaderName);
            controller.updateComponent(item);
            return controller;
        }

        /// <summary>
        /// The tool of a feature key, its unpin event handed to the handler; null for a key
        /// without a tool (download, delete, all-view).
        /// </summary>
        public UserControl getWidget(string strKey, PinApplicationEventHandler unpinHandler)
        {
            UserControl widget = null;

            if (strKey.Equals(STR_KEY_MAIN_INFOS))
                widget = new UcTagBleDisplayInformations();
            else if (strKey.Equals(STR_KEY_TAG_HISTORY))
                widget = new UcTagHistory();
            else if (strKey.Equals(STR_KEY_TAG_CONNECT))
                widget = new UcTagBleConnect();

            if (widget is IPinnableControl && unpinHandler != null)
                (widget as IPinnableControl).evUnpinApplication += unpinHandler;

            return widget;
        }
    }
}
