/*
 * Builds the tree of available GUI tests once at construction and raises evSelectedTestChanged
 * when the user picks a leaf. feedTreeView adds a single root holding a Hardware group and a
 * Software group. Each leaf creates its own TestGuiObject, so the entries in the two groups for
 * the same control are separate test objects with separate controls.
 */
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using System;
using System.Windows.Controls;

namespace LanlaDor.Tests
{
    public partial class UcTreeTestAvailable : UserControl, IUserControlBase, IUserTheme
    {
        public event SelectedTreeTestItemChangedEventHandler evSelectedTestChanged;

        public UcTreeTestAvailable()
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // The tree is filled only here, during construction, and nothing refreshes it later.
            feedTreeView();
           
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {

        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
        }


        #region methods
        /// <summary>
        /// Feed treeView component
        /// </summary>
        private void feedTreeView()
        {
            // The root and the groups have no Type, so selecting them raises no event.
            TreeTestItem root = new TreeTestItem();
            root.Title = "Tests";

            root.Items.Add(getHardwareTests());
            root.Items.Add(getSoftwareTests());
            treeComponentsAvailable.Items.Add(root);
        }

        /// <summary>
        /// Get all hardware tests available
        /// </summary>
        /// <returns></returns>
        private TreeTestItem getHardwareTests()
        {
            TreeTestItem roots = new TreeTestItem();
            roots.Title = "Hardware";

            TreeTestItem item;

            item = new TreeTestItem();
            item.Title = "File Quuppa Output";
            item.KeyObject = "UcTtQuuppaOutputFile";
            // Setting Type makes this node selectable, because the selection handler ignores nodes
            // without it.
            item.Type = typeof(Views.Production.TesterTools.UcTtQuuppaOutputFile);
            // Creating the test also creates its control, so each leaf's control exists from
            // construction.
            item.Test = new Gui.Software.File.TestUcTagQuuppaOutputFile();
            roots.Items.Add(item);

            return roots;
        }

        public TreeTestItem getSoftwareTests()
        {
            TreeTestItem roots = new TreeTestItem();
            roots.Title = "Software";

            TreeTestItem item;

            item = new TreeTestItem();
            item.Title = "File Quuppa Output";
            item.KeyObject = "UcTtQuuppaOutputFile";
            item.Type = typeof(Views.Production.TesterTools.UcTtQuuppaOutputFile);
            item.Test = new Gui.Software.File.TestUcTagQuuppaOutputFile();
            roots.Items.Add(item);

            return roots;
        }
        #endregion

        #region events_handler
        private void treeComponentsAvailable_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // A null selection or a node without a Type fails this check, so subscribers only
            // receive items whose Type is set, though their Test may still be null.
            if (e.NewValue is TreeTestItem && (e.NewValue as TreeTestItem).Type != null)
            {
                if (evSelectedTestChanged != null)
                {
                    evSelectedTestChanged(this, e.NewValue as TreeTestItem);
                }
            }
        }
        #endregion
    }
}
