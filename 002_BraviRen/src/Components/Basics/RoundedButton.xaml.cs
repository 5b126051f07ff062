using SyvoMex.Interfaces;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Composant : Bouton rond
    /// </summary>
    public partial class RoundedButton : UserControl, IUserTheme
    {
        #region Attributs

        /// <summary>
        /// Objet associé
        /// </summary>
        private object m_oKey;

        /// <summary>
        /// Thème utilisé
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        #endregion
        #region Evenements

        /// <summary>
        /// Evénement associé au clic
        /// </summary>
        public event ClickHandler evCircleButtonClick;

        #endregion
        #region Constructeur

        /// <summary>
        /// Constructeur : Définit les composants
        /// </summary>
        public RoundedButton()
        {
            InitializeComponent();
        }
        #endregion
        #region Méthodes

        /// <summary>
        /// Evénement : Clic sur le bouton
        /// </summary>
        protected void onClick()
        {
            // Raises the click with this button as sender. With no subscriber nothing happens.
            this.evCircleButtonClick?.Invoke(this);
        }


        /// <summary>
        /// Postionne le pictogramme
        /// </summary>
        /// <param name="_picto"></param>
        public void setPictogram(SegeoPictogram _picto)
        {
            // Only the pictogram's text value is shown, so it is drawn as a font glyph in the
            // label.
            this.pictoBoutton.Content = _picto.StrValue;
        }

        /// <summary>
        ///  Postionne la taille du pictogramme
        /// </summary>
        /// <param name="dSize"></param>
        public void setFontSize(double dSize)
        {
            this.pictoBoutton.FontSize = dSize;
        }

        /// <summary>
        ///  Postionne le titre de la boite tooltip
        /// </summary>
        /// <param name="_strTitle"></param>
        public void setTooltipTitle(string _strTitle)
        {
            this.tbTitleFunctionToolTip.Text = _strTitle;
        }

        /// <summary>
        ///  Postionne l'explication de la boîte tooltip
        /// </summary>
        /// <param name="_strExplanation"></param>
        public void setTooltipExplanation(string _strExplanation)
        {
            this.tbExplainFunctionToolTip.Text = _strExplanation;
        }

        /// <summary>
        ///  Trace la clé associée au bouton
        /// </summary>
        /// <param name="o"></param>
        public void setKey(object o)
        {
            // The key is held as is and never read by this control; callers use getKey to tell
            // buttons apart in a shared click handler.
            this.m_oKey = o;
        }

        /// <summary>
        ///  Renvoi la clé associée au bouton
        /// </summary>
        public object getKey()
        {
            return this.m_oKey;
        }

        #endregion

        #region Evenements IHM
        /// <summary>
        /// EVENEMENT : Click
        /// </summary>
        private void btnButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.onClick();
        }
        #endregion

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main palette of the user theme applies to this button.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // The border and the glyph share text_main, so they always match.
            this.borderGrid.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            this.borderGrid.Background = ColorAdapter.getBrush(uitheme.background);
            this.pictoBoutton.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // A copy is stored because the mouse enter and leave handlers repaint from it later.
            // Until the first theme update they use the colours of a default UITheme.
            this.m_currentTheme = new UITheme(uitheme);
        }

        private void gridMain_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hover colour replaces only the border background; the glyph and border keep
            // their colours.
            this.borderGrid.Background = ColorAdapter.getBrush(this.m_currentTheme.hover_effect);
        }

        private void gridMain_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the background of the last applied theme, not the colour in place before
            // hovering, so a theme change during hover still ends on the new background.
            this.borderGrid.Background = ColorAdapter.getBrush(this.m_currentTheme.background);
        }
    }
}
