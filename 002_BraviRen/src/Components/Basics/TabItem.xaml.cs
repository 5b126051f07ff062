using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Composant : Item de tab
    /// </summary>
    public partial class TabItem : UserControl, IUserControlBase, IUserTheme
    {
        #region Attributs

        private UITheme m_uiTheme = new UITheme();

        /// <summary>
        /// Etat du bouton courant : Selected ou non selected
        /// </summary>
        private bool m_bButtonState = false;
        #endregion

        #region Evenements

        /// <summary>
        /// Evenement associé au click
        /// </summary>
        public event TabClickEventHandler evTabClicked;
        #endregion
        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public TabItem()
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
            // A new tab starts unselected, matching m_bButtonState being false.
            this.rectUnderline.Visibility = Visibility.Hidden;

            // Applying a default theme here gives the button brushes before any caller sets a
            // theme.
            this.updateUserTheme(new UserTheme());
        }

        /// <summary>
        /// Localisation des composants du composant
        /// </summary>
        public void localizeComponents()
        {

        }

        #endregion
        #region Méthodes

        /// <summary>
        /// Renvoi le bouton associé au composant tab
        /// </summary>
        /// <returns></returns>
        public Button getButton()
        {
            return this.btnTab;
        }

        /// <summary>
        /// Positionne l'état selected du bouton
        /// </summary>
        /// <param name="_bSelected"></param>
        public void setSelected(bool _bSelected)
        {
            // Le bouton est positionné comme sélectionne : on active le thème selected
            if (_bSelected)
            {
                // In the selected state the theme colours are used as is, while the unselected
                // branch swaps text and background, so a selected tab reads as the inverse of the
                // others.
                rectUnderline.Visibility = Visibility.Visible;
                btnTab.Foreground = ColorAdapter.getBrush(m_uiTheme.text_main);
                btnTab.Background = ColorAdapter.getBrush(m_uiTheme.background);

                btnTab.BorderBrush = ColorAdapter.getBrush(m_uiTheme.text_main);

            }
            // Le bouton passe au mode deselected : on applique le thème deselected
            else
            {

                rectUnderline.Visibility = Visibility.Hidden;
                btnTab.Background = ColorAdapter.getBrush(m_uiTheme.text_main);
                btnTab.Foreground = ColorAdapter.getBrush(m_uiTheme.background);

                btnTab.BorderBrush = ColorAdapter.getBrush(m_uiTheme.text_main);

            }

            // The underline always uses the background colour; it is only visible in the selected
            // state.
            rectUnderline.Fill = ColorAdapter.getBrush(m_uiTheme.background);

            // The state is recorded after painting so updateUserTheme can repaint the same state
            // later.
            m_bButtonState = _bSelected;
        }

        /// <summary>
        /// Renvoi le statut sélectionnée ou non sélectionnée du bouton courant
        /// </summary>
        public bool getSelectedState()
        {
            return this.m_bButtonState;
        }

        /// <summary>
        /// Positionne le texte associé au bouton
        /// </summary>
        /// <param name="_strDisplayText"></param>
        public void setTabText(string _strDisplayText)
        {
            this.btnTab.Content = _strDisplayText;
        }

        /// <summary>
        /// Renvoi le texte associé au bouton
        /// </summary>
        /// <returns></returns>
        public string getTabText()
        {
            // Returns null while no text has been set.
            return (string)this.btnTab.Content;
        }
        #endregion

        private void btnTab_Click(object sender, RoutedEventArgs e)
        {
            // The tab passes itself as sender; TabsController casts it back to TabItem.
            this.evTabClicked?.Invoke(this);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Tabs use the component palette, not the main one.
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.m_uiTheme = new UITheme(uitheme);
            // Repaints with the new colours without changing whether the tab is selected.
            this.setSelected(this.getSelectedState());
        }
    }
}
