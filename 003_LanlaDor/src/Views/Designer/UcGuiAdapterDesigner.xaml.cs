/*
 * Edits a set of named adapter tables, each shown as one tab whose header is the table's key and
 * whose content is a UcGuiAdapterGrid. The circle buttons add, copy, rename, remove or clear tabs,
 * and adding or renaming goes through an entry dialog whose callback creates or renames the tab.
 * getAdapter gathers every tab into one GuiAdapter, which save writes as JSON. open and file drop
 * read JSON back and append one tab per entry. The tab control is the only state: the selected tab
 * decides what copy, edit and remove act on.
 */
namespace LanlaDor.Views.Designer
{
    using BraviRen.Components.Basics;
    using BraviRen.Tools;
    using LanlaDor.Configuration;
    using LanlaDor.Views.Dialog.DialogSheet;
    using LanlaDor.Views.GuiFactory.Adapter;
    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TabItem = System.Windows.Controls.TabItem;

    /// <summary>
    /// Interaction logic for Ble Adapter Designer
    /// </summary>
    public partial class UcGuiAdapterDesigner : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// InitializeComponent must run first, because the setup below uses the named controls (the
        /// buttons and tabAdapters) that it creates.
        /// </summary>
        public UcGuiAdapterDesigner()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        /// <summary>
        /// Wires each circle button to its click handler, then applies the theme stored in the user
        /// configuration so the control is styled from construction.
        /// </summary>
        public void initializeInternalComponents()
        {
            this.btnCopy.setPictogram(SegeoPictogram.Copy);
            this.btnCopy.evCircleButtonClick += this.BtnCopy_evCircleButtonClick;

            this.btnEdit.setPictogram(SegeoPictogram.Edit);
            this.btnEdit.evCircleButtonClick += this.BtnEdit_evCircleButtonClick;

            this.btnAdd.setPictogram(SegeoPictogram.Add);
            this.btnAdd.evCircleButtonClick += this.BtnAdd_evCircleButtonClick;

            this.btnRemove.setPictogram(SegeoPictogram.Remove);
            this.btnRemove.evCircleButtonClick += this.BtnRemove_evCircleButtonClick;

            this.btnClear.setPictogram(SegeoPictogram.Delete);
            this.btnClear.evCircleButtonClick += this.BtnClear_evCircleButtonClick;

            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.btnCopy.setTooltipTitle("Copy");
            this.btnCopy.setTooltipExplanation("Copy the current selected item");

            this.btnEdit.setTooltipTitle("Edit");
            this.btnEdit.setTooltipExplanation("Edit the current selected entry to change Trigger Key");

            this.btnAdd.setTooltipTitle("Add");
            this.btnAdd.setTooltipExplanation("Add a new entry to the component");


            this.btnRemove.setTooltipTitle("Remove");
            this.btnRemove.setTooltipExplanation("Remove the current entry from the component");


            this.btnClear.setTooltipTitle("Clear");
            this.btnClear.setTooltipExplanation("Clear the entries");

        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// The circle buttons theme themselves, while the plain Export, Import and Apply buttons
        /// get text_input for text and border and background for their fill.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            this.btnCopy.updateUserTheme(uitheme);
            this.btnEdit.updateUserTheme(uitheme);
            this.btnAdd.updateUserTheme(uitheme);
            this.btnRemove.updateUserTheme(uitheme);
            this.btnClear.updateUserTheme(uitheme);


            this.btnExport.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_input);
            this.btnImport.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_input);
            this.btnApply.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_input);

            this.btnExport.BorderBrush = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_input);
            this.btnImport.BorderBrush = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_input);
            this.btnApply.BorderBrush = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_input);

            this.btnExport.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            this.btnImport.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            this.btnApply.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
        }

        /// <summary>
        /// Opens an entry dialog with one field labelled "Key"; AdapterAdded_NotifyObjectUpdated
        /// receives the entered values and creates the tabs.
        /// </summary>
        private void BtnAdd_evCircleButtonClick(object sender)
        {
            System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
            keys.Add("Key");
            DialogFactory.getInstance().getEntries(AdapterAdded_NotifyObjectUpdated, keys, null).ShowDialog();
        }

        private void BtnRemove_evCircleButtonClick(object sender)
        {
            // The index > 0 guard means the first tab (index 0) is never removed here, and nothing
            // happens when no tab is selected (index -1).
            if ((this.tabAdapters.SelectedIndex > 0) && (this.tabAdapters.SelectedItem is TabItem))
            {
                this.tabAdapters.Items.Remove(this.tabAdapters.SelectedItem);
            }
        }

        private void BtnClear_evCircleButtonClick(object sender)
        {
            // Unlike remove, clear drops every tab, including the first one.
            this.tabAdapters.Items.Clear();
        }

        private void BtnCopy_evCircleButtonClick(object sender)
        {
            if ((this.tabAdapters.SelectedIndex > 0) && (this.tabAdapters.SelectedItem is TabItem))
            {
                TabItem tabitem = this.tabAdapters.SelectedItem as TabItem;


                if (tabitem.Content is UcGuiAdapterGrid)
                {
                    // The grid returns a new list, and the copy gets its own grid that is fed with
                    // that list.
                    var items = (tabitem.Content as UcGuiAdapterGrid).getAdapter();

                    // For example, copying tab "Main" while 3 tabs exist gives the header
                    // "Main_Copy_3".
                    this.addTab(string.Format("{0}_Copy_{1}", tabitem.Header, this.tabAdapters.Items.Count), items);
                }
            }
        }

        /// <summary>
        /// Opens the entry dialog prefilled with the current header;
        /// AdaptedEdited_NotifyObjectUpdated then renames the selected tab.
        /// </summary>
        private void BtnEdit_evCircleButtonClick(object sender)
        {
            if ((this.tabAdapters.SelectedIndex > 0) && (this.tabAdapters.SelectedItem is TabItem))
            {
                TabItem tabitem = this.tabAdapters.SelectedItem as TabItem;
                if (tabitem.Content is UcGuiAdapterGrid)
                {
                    var keys = new System.Collections.Generic.List<string>();
                    keys.Add("Key");

                    var values = new System.Collections.Generic.List<string>();
                    // A header that is not a string is passed as null here.
                    values.Add(tabitem.Header as string);
                    DialogFactory.getInstance().getEntries(AdaptedEdited_NotifyObjectUpdated, keys, values, null).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Each returned string becomes a new tab. Targets that are not a string list are ignored.
        /// </summary>
        void AdapterAdded_NotifyObjectUpdated(object sender, object target)
        {
            if (target is System.Collections.Generic.List<string>)
            {
                foreach (string key in target as System.Collections.Generic.List<string>)
                {
                    this.addTab(key);
                }
            }
        }

        /// <summary>
        /// Each returned string renames the same selected tab in turn, so the last one wins.
        /// </summary>
        void AdaptedEdited_NotifyObjectUpdated(object sender, object target)
        {
            if (target is System.Collections.Generic.List<string>)
            {
                foreach (string key in target as System.Collections.Generic.List<string>)
                {
                    this.updateTab(key);
                }
            }
        }

        private void addTab(string key)
        {
            // With no items, the new grid keeps the default rows that its constructor loads.
            this.addTab(key, null);
        }

        private void addTab(string key, System.Collections.Generic.List<GuiAdapterItem> items)
        {
            TabItem tab = new TabItem();
            tab.Header = key;

            tab.Content = new UcGuiAdapterGrid();

            if (items != null)
            {
                (tab.Content as UcGuiAdapterGrid).feedTable(items);
            }

            this.tabAdapters.Items.Add(tab);
            // After Add the count is at least 1, so the tab just added always becomes the selected
            // one.
            if (this.tabAdapters.Items.Count > 0)
            {
                this.tabAdapters.SelectedIndex = this.tabAdapters.Items.Count - 1;
            }
        }

        private void updateTab(string key)
        {
            // Same guard as the buttons: the first tab and an empty selection are left unchanged.
            if ((this.tabAdapters.SelectedIndex > 0) && (this.tabAdapters.SelectedItem is TabItem))
            {
                TabItem tabitem = this.tabAdapters.SelectedItem as TabItem;
                tabitem.Header = key;
            }
        }

        /// <summary>
        /// Collects tabs in display order, pairing each header with its grid rows; tabs without a
        /// grid are skipped.
        /// </summary>
        private GuiAdapter getAdapter()
        {
            GuiAdapter adapter = new GuiAdapter();
            foreach (var obj in this.tabAdapters.Items)
            {
                if (obj is TabItem)
                {
                    var tabitem = obj as TabItem;
                    if (tabitem.Content is UcGuiAdapterGrid)
                    {
                        var items = (tabitem.Content as UcGuiAdapterGrid).getAdapter();
                        adapter.add(tabitem.Header as string, items);
                    }
                }
            }
            return adapter;
        }

        /// <summary>
        /// Appends one tab per entry and keeps the tabs that already exist.
        /// </summary>
        public void setAdapter(GuiAdapter adapter)
        {
            foreach(var item in adapter.items)
            {
                this.addTab(item.Key, item.Value);
            }
        }

        public void save(string filename)
        {
            var adapter = this.getAdapter();

            var json = adapter.toJson();

            // Writes the JSON text to the file, replacing any existing content.
            File.WriteAllText(filename, json);
        }

        public bool open(string filename)
        {
            if (File.Exists(filename))
            {
                string content = File.ReadAllText(filename);

                // The current tabs are gathered first and fromJson fills that adapter; on success
                // setAdapter adds a tab for each entry it then holds.
                GuiAdapter adapter = this.getAdapter();
                if (adapter.fromJson(content))
                {
                    this.setAdapter(adapter);
                    return true;
                }
            }
            // Returns false when the file is missing or fromJson reports failure.
            return false;
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "JSON Files | *.json";
            if (saveFileDialog.ShowDialog() == true)
            {
                string filename = saveFileDialog.FileName;

                this.save(filename);
            }

        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "JSON Files | *.json";
            if (openFileDialog.ShowDialog() == true)
            {
                string filename = openFileDialog.FileName;

                // The result of open is ignored, so a failed import leaves the tabs unchanged
                // without notice.
                this.open(filename);
            }
        }

        private void Grid_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (var item in files)
                {
                    // A path is opened when the text "json" appears anywhere in it,
                    // case-sensitive, so "a.JSON" is skipped.
                    if (item.Contains("json"))
                    {
                        this.open(item);
                    }
                }
            }
        }
    }
}
