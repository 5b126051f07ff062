/*
 * Shows a grouped list of editable properties and reports them when Apply is pressed. The
 * constructor loads the component-size properties into properties, and mapProperties wraps them in
 * a view grouped by GroupName that feeds the grid. The Apply click gathers the items of that
 * view's source and raises evPropertyChanged with them.
 */
namespace LanlaDor.Views.Designer
{
    using BraviRen.Components.Basics;
    using BraviRen.Tools;
    using LanlaDor.Configuration;
    using LanlaDor.Views.GuiFactory.Wrapper;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for Properties Grid
    /// </summary>
    public partial class UcPropertyGrid : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Stays null until mapProperties runs, and BtnApply_evClick reads it.
        /// </summary>
        public ListCollectionView GroupedProperties;

        public event GuiPropertyChanged evPropertyChanged;

        /// <summary>
        /// The source list behind GroupedProperties; items added after mapProperties are not shown
        /// until the view is refreshed.
        /// </summary>
        public List<GuiWrapperItem> properties = new List<GuiWrapperItem>();

        public UcPropertyGrid()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.btnApply.evClick += this.BtnApply_evClick;

            foreach(var item in GenericPropertyFactory.getInstance().getComponentSize())
            {
                this.properties.Add(item);
            }

            this.mapProperties();

            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.btnApply.setButtonText("Apply");
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
        }

        private void mapProperties()
        {
            this.GroupedProperties = new ListCollectionView(this.properties);
            // Groups rows by each item's GroupName property, so items with the same value appear
            // under one heading.
            this.GroupedProperties.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            this.gridProperties.ItemsSource = this.GroupedProperties;
        }

        private void BtnApply_evClick(object sender)
        {
            List<GuiWrapperItem> items = new List<GuiWrapperItem>();
            // Gathers only GuiWrapperItem objects from the source; if the source is missing,
            // an empty list is sent.
            System.Collections.IEnumerable collection = this.GroupedProperties.SourceCollection;

            if (collection != null)
            {
                foreach (object obj in collection)
                {
                    if (obj is GuiWrapperItem)
                    {
                        items.Add(obj as GuiWrapperItem);
                    }
                }
            }

            // Raised only when a handler is attached; otherwise the click does nothing visible.
            this.evPropertyChanged?.Invoke(this, items);
        }
    }
}
