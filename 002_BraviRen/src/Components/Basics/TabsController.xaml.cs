using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Composant : Contrôleur de tab
    /// </summary>
    public partial class TabsController : UserControl, IUserControlBase, IUserTheme
    {
        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public TabsController()
        {
            this.InitializeComponent();

            this.initializeInternalComponents();
            this.localizeComponents();
        }

        /// <summary>
        /// Initialise les composants de classe
        /// </summary>
        public void initializeInternalComponents()
        {
            // The controller starts with no tabs, so every child afterwards comes from addTab.
            this.stackedTabs.Children.Clear();
        }

        /// <summary>
        /// Localisation des composants du composant
        /// </summary>
        public void localizeComponents()
        {

        }
        #endregion

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // The cast assumes every child is a TabItem, which holds as long as tabs are added
            // only through addTab.
            foreach (TabItem component in this.stackedTabs.Children)
            {
                component.updateUserTheme(uitheme);
            }
        }

        #region Méthodes
        /// <summary>
        /// Renvoi la liste des tabs
        /// </summary>
        /// <returns></returns>
        public StackPanel getTabs()
        {
            return this.stackedTabs;
        }

        /// <summary>
        /// Ajoute un tab
        /// </summary>
        /// <param name="_ucTabItem"></param>
        public void addTab(TabItem _ucTabItem)
        {
            // No duplicate check: adding the same tab twice subscribes its click twice and puts it
            // in the panel twice.
            _ucTabItem.evTabClicked += new TabClickEventHandler(this._ucTabItem_evTabClicked);
            this.stackedTabs.Children.Add(_ucTabItem);
        }

        /// <summary>
        /// Supprime un tab en fonction de son intitulé
        /// </summary>
        /// <param name="_strTargetTab"></param>
        public void removeTab(string _strTargetTab)
        {
            // Tabs are matched by display text, so two tabs with the same text are not told apart.
            foreach(TabItem _ucTab in this.stackedTabs.Children)
            {
                if (_ucTab.getTabText().Equals(_strTargetTab))
                {
                    // Unsubscribing before removal keeps a removed tab from still driving the
                    // selection here.
                    _ucTab.evTabClicked -= new TabClickEventHandler(this._ucTabItem_evTabClicked);
                    this.stackedTabs.Children.Remove(_ucTab);
                    // Leaving the loop right after removal is required, since continuing a foreach
                    // over a changed collection throws. Only the first match is removed.
                    break;
                }
            }
        }

        /// <summary>
        /// Traite l'événement du tab clicked renvoyé par un tabItem
        /// </summary>
        /// <param name="sender"></param>
        private void _ucTabItem_evTabClicked(object sender)
        {
            // Déselectionne tous les tabs, sélection du tab qui a envoyé l'événement
            foreach (TabItem _ucTabItem in this.stackedTabs.Children)
            {
                // Clearing every tab first, the sender included, ensures exactly one tab is
                // highlighted after a click.
                _ucTabItem.setSelected(false);
            }
            ((TabItem)sender).setSelected(true);
        }


        /// <summary>
        /// Supprime tous les items de la liste des tabs
        /// </summary>
        public void clearTabs()
        {
            foreach (TabItem _ucTabItem in this.stackedTabs.Children)
            {
                // Handlers are detached first so tabs kept elsewhere after the clear no longer
                // reach this controller.
                _ucTabItem.evTabClicked -= new TabClickEventHandler(this._ucTabItem_evTabClicked);
            }
            this.stackedTabs.Children.Clear();
        }

        /// <summary>
        /// Renvoi le nombre de tabs dans le contrôleur
        /// </summary>
        /// <returns>int : nombre de tabs</returns>
        public int countTabs()
        {
            return this.stackedTabs.Children.Count;
        }

        /// <summary>
        /// Renvoi le TabItem situé à l'index passé en paramètre
        /// </summary>
        /// <param name="_iTargetIndex"></param>
        /// <returns></returns>
        public TabItem getTabItem(int _iTargetIndex)
        {
            if (_iTargetIndex < 0 || _iTargetIndex >= this.stackedTabs.Children.Count)
            {
                // Valid indices run from 0 to countTabs() - 1. An empty controller rejects every
                // index.
                throw new Exception("Index tab is out of bounds");
            }
            return (TabItem)this.stackedTabs.Children[_iTargetIndex];
        }

        /// <summary>
        /// Force l'affichage (sélection) d'un tab en fonction du nom identifiant ce tab
        /// </summary>
        /// <param name="_strTabItemKey"></param>
        public void setActiveTabItem(string _strTabItemKey)
        {
            // Every tab is visited, so an unknown key leaves all tabs unselected and tabs sharing
            // the key are all selected.
            foreach (TabItem _ucTabItem in this.stackedTabs.Children)
            {
                // Le tabitem concerne la vue affiché, on le met en surbrillance
                if (_ucTabItem.getTabText().Equals(_strTabItemKey))
                {
                    _ucTabItem.setSelected(true);
                }
                else
                {
                    _ucTabItem.setSelected(false);
                }
            }
        }
        #endregion
    }
}
