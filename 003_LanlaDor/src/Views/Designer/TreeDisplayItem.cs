/*
 * Node for a designer tree: a title and key string, an empty child list created by the
 * constructor, and a Type that also fills DisplayType.
 */
using System;
using System.Collections.ObjectModel;

namespace LanlaDor.Views.Designer
{
    public class TreeDisplayItem
    {
        public TreeDisplayItem() {
            this.Items = new ObservableCollection<TreeDisplayItem>();
        }

        private void updateDisplayType(Type type) {
            this.DisplayType = type;
        }

        public string Title { get; set; }
        public string KeyObject { get; set; }
        private Type m_type;
        public Type Type
        {
            get { return m_type; }
            // Setting Type overwrites DisplayType, so DisplayType must be set after Type if the
            // two should differ.
            set { m_type = value; this.updateDisplayType( m_type); }
        }
        public Type DisplayType { get; set; }
        public ObservableCollection<TreeDisplayItem> Items { get; set; }
    }
}
