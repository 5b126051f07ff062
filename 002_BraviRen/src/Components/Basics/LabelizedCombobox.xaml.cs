/*
 * A labelled, themed combobox whose items callers fill, read and select through strings or
 * objects. Every change of selection, including those caused by addValues, clearValues and the
 * setSelected methods, goes through CbbValues_SelectionChanged and is passed on as
 * evSelectionChanged with the current SelectedValue.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedCombobox.xaml
    /// </summary>
    public partial class LabelizedCombobox : UserControl, IUserTheme
    {
        /// <summary>
        /// Gives callers direct access to the inner ComboBox, outside the helper methods below.
        /// </summary>
        public ComboBox ComboboxValues => this.cbbValues;

        /// <summary>
        /// Subscribers get this control and SelectedValue, which can be null after the items are
        /// cleared.
        /// </summary>
        public event ComboboxIndexChangedEventHandler evSelectionChanged;
        public LabelizedCombobox()
        {
            this.InitializeComponent();
            // Both constructors subscribe only after InitializeComponent has created cbbValues.
            this.cbbValues.SelectionChanged += CbbValues_SelectionChanged;
        }
        public LabelizedCombobox(string _strDisplayValue)
        {
            this.InitializeComponent();
            this.setDisplayLabel(_strDisplayValue);
            this.cbbValues.SelectionChanged += CbbValues_SelectionChanged;
        }
        public void setDisplayLabel(string _strValue)
        {
            this.lblDisplaytext.Content = _strValue;
            if (!(this.lblDisplaytext.Content as string).Contains(":")) { this.lblDisplaytext.Content = _strValue + " : "; }
        }

        public void setEnable(bool bEnable)
        {
            this.cbbValues.IsEnabled = bEnable;
        }

        public void addValues(IEnumerable<object> _lValues)
        {
            // Replaces all items rather than appending, then selects the first item, so
            // subscribers can see two selection events.
            this.cbbValues.Items.Clear();
            foreach (var item in _lValues)
            {
                this.cbbValues.Items.Add(item);
            }
            this.cbbValues.SelectedIndex = 0;
        }
        /// <summary>
        /// A call with a string sequence binds to this more specific overload. It behaves the same
        /// as the object version.
        /// </summary>
        public void addValues(IEnumerable<string> _lValues)
        {
            this.cbbValues.Items.Clear();
            foreach (string item in _lValues)
            {
                this.cbbValues.Items.Add(item);
            }
            this.cbbValues.SelectedIndex = 0;
        }
        public void clearValues()
        {
            this.cbbValues.Items.Clear();
        }

        public string getSelectedValue()
        {
            // An empty string, not null, means nothing is selected.
            if (this.cbbValues.SelectedItem == null)
            {
                return string.Empty;
            }
            return this.cbbValues.SelectedItem.ToString();
        }
        public List<string> getValues()
        {
            List<string> lstValues = new List<string>();

            foreach (object item in this.cbbValues.Items)
            {
                // Items are turned into text with ToString, so object items lose their type here.
                lstValues.Add(item.ToString());
            }

            return lstValues;
        }
        public object getSelectedObject()
        {
            return this.cbbValues.SelectedItem;
        }
        public void setSelectedValue(string _strSelected)
        {
            // Selects by equality with the items, so it matches only items that equal the string.
            this.cbbValues.SelectedItem = _strSelected;
        }
        public void setSelectedIndex(int index)
        {
            // On an empty list nothing happens, and an out-of-range index falls back to the first
            // item, e.g. index 5 with three items selects index 0.
            if (this.cbbValues.Items.Count <= 0) return;
            if (index < 0 || index >= this.cbbValues.Items.Count)
            {
                this.cbbValues.SelectedIndex = 0;
                return;
            }
            this.cbbValues.SelectedIndex = index;

        }
        /// <summary>
        /// First tries WPF's SelectedValue match. If that leaves nothing selected, it picks the
        /// first item whose ToString equals the argument's, e.g. an item chosen by its displayed
        /// text.
        /// </summary>
        public void setSelectedValue(object _oSelected) {
            this.cbbValues.SelectedValue = _oSelected;
            if (this.cbbValues.SelectedValue == null )
            {
                for (int i = 0; i < this.cbbValues.Items.Count; i++)
                {
                    if (this.cbbValues.Items[i].ToString() == _oSelected.ToString())
                    {
                        this.cbbValues.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public void setFontSize(double _dSize)
        {
            this.lblDisplaytext.FontSize = _dSize;
            this.cbbValues.FontSize = _dSize;
        }

        private void CbbValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.evSelectionChanged != null)
            {
                this.evSelectionChanged(this,this.cbbValues.SelectedValue);
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.cbbValues.Foreground = ColorAdapter.getBrush(uitheme.text_input);
        }
    }
}
