using System.Windows;

using BraviRen.Components.Basics;
using BraviRen.Tools;

using LanlaDor.Configuration;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Dialog
{
    /// <summary>
    /// Classe du dialogue de confirmation.
    /// </summary>
    public partial class DialogYesNo : Window, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// taille maximale de la popup
        /// </summary>
        private const int MAX_WIDTH = 600;

        /// <summary>
        /// taille maximale de la popup
        /// </summary>
        private const int MAX_HEIGHT = 400;

        /// <summary>
        /// Constructeur.
        /// </summary>
        public DialogYesNo(Window parent = null!)
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();

            Owner = parent;
        }

        /// <summary>
        /// Initialisation des composants internes.
        /// </summary>
        public void initializeInternalComponents()
        {
            btnYes.evClick += BtnYes_evClick;
            btnNo.evClick += BtnNo_evClick;

            // permet le bon positionnement du texte
            MaxWidth = MAX_WIDTH;
            // Width is fixed at the maximum so the question text has a known width to wrap within:
            // 600 x 400.
            Width = MAX_WIDTH;
            MaxHeight = MAX_HEIGHT;
            Height = MAX_HEIGHT;

            // The theme comes from the user configuration at construction time. Calling
            // updateUserTheme later overrides it.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Initialisation des composants graphiques.
        /// </summary>
        public void localizeComponents()
        {
            btnNo.setButtonText(LanlaDor.Properties.Resources.DialogYesNo_btnNo);
            btnYes.setButtonText(LanlaDor.Properties.Resources.DialogYesNo_btnYes);
        }

        /// <summary>
        /// Mise à jour du titre
        /// </summary>
        /// <param name="value"></param>
        public void setTitle(string value)
        {
            tbTitle.Text = value;
        }

        /// <summary>
        /// Mise à jour de la question.
        /// </summary>
        /// <param name="value"></param>
        public void setQuestion(string value)
        {
            tbQuestion.Text = value;
        }

        /// <summary>
        /// Mise à jour du thème utilisateur.
        /// </summary>
        /// <param name="theme">Le theme a utiliser.</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }


        /// <summary>
        /// Mise à jour du thème utilisateur.
        /// </summary>
        /// <param name="uitheme">Le theme a utiliser.</param>
        public void updateUserTheme(UITheme uitheme)
        {
            tbTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbQuestion.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            rectSep01.Fill = ColorAdapter.getBrush(uitheme.text_main);
            rectSep02.Fill = ColorAdapter.getBrush(uitheme.text_main);

            btnNo.updateUserTheme(uitheme);
            btnYes.updateUserTheme(uitheme);
        }

        // Event

        /// <summary>
        /// Liaison du boutton Non.
        /// </summary>
        private void BtnNo_evClick(object sender)
        {
            // Setting DialogResult is only allowed on a window opened with ShowDialog, so this
            // dialog must be shown modally.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Liaison du boutton Oui.
        /// </summary>
        private void BtnYes_evClick(object sender)
        {
            // A true result is the only way this dialog reports a confirmation. Closing by other
            // means leaves DialogResult unset.
            DialogResult = true;
            Close();
        }
    }
}
