/*
 * Shows one adapter table in a grid bound to DisplayAdapters. The constructor binds the grid and
 * loads the default adapter rows. feedTable then replaces those rows, and getAdapter hands the
 * current rows back as a separate list.
 */
namespace LanlaDor.Views.Designer
{
    using BraviRen.Tools;
    using LanlaDor.Configuration;
    using LanlaDor.Views.GuiFactory.Adapter;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;
    using System.Collections.ObjectModel;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Ble Adapter Grid
    /// </summary>
    public partial class UcGuiAdapterGrid : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Bound as the grid's DataContext, so adding or clearing items here updates the display
        /// directly.
        /// </summary>
        public ObservableCollection<GuiAdapterItem> DisplayAdapters = new ObservableCollection<GuiAdapterItem>();

        public UcGuiAdapterGrid()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.gridDisplayAdapter.DataContext = this.DisplayAdapters;

            // Every new grid starts with these default rows. UcGuiAdapterDesigner replaces them
            // only when it has items to pass.
            this.feedTable(GuiFactoryAdapter.getInstance().getNfcBledefaultAdapter());

            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
        }
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
        }

        public void feedTable(System.Collections.Generic.List<GuiAdapterItem> items)
        {
            // Clears before adding, so feeding replaces the rows rather than appending to them.
            DisplayAdapters.Clear();

            foreach (var item in items)
            {
                this.DisplayAdapters.Add(item);
            }
        }

        public System.Collections.Generic.List<GuiAdapterItem> getAdapter()
        {
            // Copies into a new list so callers cannot change the bound collection through it.
            System.Collections.Generic.List<GuiAdapterItem> ret = new System.Collections.Generic.List<GuiAdapterItem>();
            foreach (var item in this.DisplayAdapters)
            {
                ret.Add(item);
            }

            return ret;
        }
    }
}
