using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Tools;

using LanlaDor.Configuration;
using LanlaDor.Views.Designer;
using LanlaDor.Views.GuiFactory.Wrapper;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Dialog
{
    /// <summary>
    /// Interaction logic for DialogComponentDesigner.xaml
    /// </summary>
    public partial class DialogComponentDesigner : Window, IUserControlBase, IUserTheme
    {
        // items tree
        private UcComponentTree componentTree = new UcComponentTree();

        // property
        private UcPropertyGrid propertySize = new UcPropertyGrid();

        // Gui Adapter main
        private UcGuiAdapterDesigner guiAdapter = new UcGuiAdapterDesigner();

        /// <summary>
        /// dialog Constructor
        /// </summary>
        public DialogComponentDesigner()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IDialog

        /// <summary>
        /// permet d'initialiser les composants
        /// </summary>
        public void initializeInternalComponents()
        {
            // A selected tree item is turned into a live preview by creating an instance of its
            // Type, so the tree drives the right-hand display.
            componentTree.evSelectTreeItemChanged += ComponentTree_evSelectTreeItemChanged;

            // The options panel starts on the component tree, the same view the Components button
            // brings back.
            switchoptionnalComponent(componentTree);

            // property grid
            propertySize.evPropertyChanged += PropertySize_evPropertyChanged;

            // The theme can only be applied here, after InitializeComponent has created
            // stackedMenu and the three buttons.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// permet d'initialiser les CC textes avec les valeurs de BDD
        /// </summary>
        public void localizeComponents()
        {
        }

        /// <summary>
        /// permet de mettre à jour le theme visuel de l'utilisateur
        /// </summary>
        /// <param name="theme">le theme à afficher</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// permet de mettre à jour le theme visuel de l'utilisateur
        /// </summary>
        /// <param name="uitheme">le theme à afficher</param>
        public void updateUserTheme(UITheme uitheme)
        {
            stackedMenu.Background = ColorAdapter.getBrush(uitheme.background);

            btnTreeCompoDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnCompoSize.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnGuiAdapter.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion IDialog

        // Evenement
        private void ComponentTree_evSelectTreeItemChanged(object sender, TreeDisplayItem? item)
        {
            // Nothing happens when no item is selected or the item carries no Type.
            if (item != null && null != item.Type)
            {
                // Activator needs a public parameterless constructor and throws otherwise, so only
                // such types can be previewed.
                object? instance = Activator.CreateInstance(item.Type);
                // An instance that is not a UIElement is dropped, and the previous preview stays
                // on screen.
                if (instance is UIElement) //UserControl
                {
                    // The display is cleared first, so it only ever holds the latest preview.
                    gridDisplay.Children.Clear();
                    gridDisplay.Children.Add(instance as UIElement);
                }
            }
        }

        // ---
        /// <summary>
        /// permet de basculer la partie options de la boite de dialog
        /// </summary>
        /// <param name="ui">la partie à afficher</param>
        private void switchoptionnalComponent(UIElement ui)
        {
            // The options panel always holds exactly one child.
            gridOptions.Children.Clear();
            gridOptions.Children.Add(ui);
        }

        /// <summary>
        /// permet de mettre à jour le composant avec les options choisies
        /// </summary>
        /// <param name="items">les valeurs des composants ( voir libelle )</param>
        private void updateComponent(List<GuiWrapperItem> items)
        {
            updateComponentSize(items);
        }

        /// <summary>
        /// permet de mettre à jour le composant avec les options de taille choisies
        /// </summary>
        /// <param name="items">les valeurs des composants ( voir libelle )</param>
        private void updateComponentSize(List<GuiWrapperItem> items)
        {
            // The resized element is whatever sits in the display panel when the event fires, and
            // the size is applied only if it is a UserControl.
            if (gridDisplay.Children.Count > 0)
            {
                UIElement uiItem = gridDisplay.Children[0];
                Size szNewSize = GenericPropertyFactory.getInstance().matchComponentSize(items);

                // A zero dimension means leave it unchanged. For example, a matched size of (Width
                // 250, Height 0) sets only Width.
                if (0 != szNewSize.Height && uiItem is UserControl)
                {
                    (uiItem as UserControl).Height = szNewSize.Height;
                }
                if (0 != szNewSize.Width && uiItem is UserControl)
                {
                    (uiItem as UserControl).Width = szNewSize.Width;
                }
            }
        }

        #region Event

        // Menu

        // Gui items display tree
        private void btnTreeCompoDisplay_Click(object sender, RoutedEventArgs e)
        {
            switchoptionnalComponent(componentTree);
        }

        private void btnCompoSize_Click(object sender, RoutedEventArgs e)
        {
            switchoptionnalComponent(propertySize);
        }

        private void btnGuiAdapter_Click(object sender, RoutedEventArgs e)
        {
            switchoptionnalComponent(guiAdapter);
        }

        #endregion Event

        /// <summary>
        /// callback de l'evenement "content changed"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="items"></param>
        private void PropertySize_evPropertyChanged(object sender, List<GuiWrapperItem> items)
        {
            updateComponent(items);
        }
    }
}
