using System.Windows;
using System.Windows.Controls;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraviRen.Components.Tools
{
    /// <summary>
    /// JSON viewer: the JSON typed or pasted on the left is shown as a tree on the right, one
    /// node per property or array item, the leaves showing their values. Text that does not parse
    /// leaves the last tree in place and shows the parser's message.
    /// </summary>
    public class JsonTree : UserControl
    {
        private readonly TextBox m_tbJson = new TextBox();
        private readonly TreeView m_tree = new TreeView();
        private readonly TextBlock m_tbError = new TextBlock();

        public JsonTree()
        {
            m_tbJson.AcceptsReturn = true;
            m_tbJson.AcceptsTab = true;
            m_tbJson.TextWrapping = TextWrapping.NoWrap;
            m_tbJson.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            m_tbJson.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            m_tbJson.TextChanged += TbJson_TextChanged;

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(m_tree, 1);
            Grid.SetRow(m_tbError, 1);
            Grid.SetColumnSpan(m_tbError, 2);
            grid.Children.Add(m_tbJson);
            grid.Children.Add(m_tree);
            grid.Children.Add(m_tbError);
            Content = grid;
        }

        /// <summary>
        /// Shows the given JSON text in the editor and as a tree.
        /// </summary>
        public void setJson(string strJson)
        {
            m_tbJson.Text = strJson;
        }

        private void TbJson_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                JToken root = JToken.Parse(m_tbJson.Text);
                m_tree.Items.Clear();
                m_tree.Items.Add(getNode("root", root));
                m_tbError.Text = string.Empty;
            }
            catch (JsonException error)
            {
                m_tbError.Text = error.Message;
            }
        }

        private static TreeViewItem getNode(string strName, JToken token)
        {
            TreeViewItem node = new TreeViewItem { IsExpanded = true };
            if (token is JObject obj)
            {
                node.Header = strName;
                foreach (JProperty property in obj.Properties())
                {
                    node.Items.Add(getNode(property.Name, property.Value));
                }
            }
            else if (token is JArray array)
            {
                node.Header = string.Format("{0} [{1}]", strName, array.Count);
                for (int i = 0; i < array.Count; i++)
                {
                    node.Items.Add(getNode(string.Format("[{0}]", i), array[i]));
                }
            }
            else
            {
                node.Header = string.Format("{0} : {1}", strName, token.ToString(Formatting.None));
            }
            return node;
        }
    }
}
