using System.Windows.Controls;
using SyvoMex.Model.Themes;
using SyvoMex.Interfaces;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using BraviRen.Tools;
using SyvoMex.Icons;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Logique d'interaction pour UcProdProgressionController.xaml
    /// </summary>
    public partial class UcProdProgressionController : UserControl, IUserControlBase, IUserTheme
    {

        //gestion affichage result
        private string m_strValidMessage = string.Empty;
        private string m_strUnvalidMessage = string.Empty;
        private string m_strUnvalidName = string.Empty;
        UITheme m_currentTheme = new UITheme();
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UcProdProgressionController()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        /// <summary>
        /// init
        /// </summary>
        public void initializeInternalComponents()
        {
            // The theme is applied before reset so the unknown-state pictogram receives the
            // current theme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
            reset();
        }
        /// <summary>
        /// Inherited from the IUserControlBase() interface
        /// </summary>
        public void localizeComponents()
        {
            // This runs after construction-time init and sets the default messages. Custom
            // messages from setDisplayresultMessage must be applied after the control is
            // constructed.
            sectionResults.setSectionName(Properties.Resources.Generic_Results);
            m_strValidMessage = Properties.Resources.Generic_operation_success;
            m_strUnvalidMessage = Properties.Resources.Generic_operation_failed;
        }

        /// <summary>
        /// Inherited from the IUserControlBase() interface
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }
        /// <summary>
        /// Even if a theme is applied, the style must be customize in some components
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            //ccontrole progression
            tbProgressionDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            sectionResults.updateUserTheme(uitheme);
            resultState.updateUserTheme(uitheme);
            tbDisplayResultMessage.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            m_currentTheme = new UITheme(uitheme);
        }
        /// <summary>
        /// reinit the configuration process
        /// </summary>
        public void reset()
        {
            //init progeression
            processProgression.Minimum = 0;
            // The bar works as a percentage, 0 to 100. setProgressionPurcentage expects values in
            // that range.
            processProgression.Maximum = 100;
            processProgression.Value = 0;
            tbProgressionDisplay.Text = string.Empty;
            setResultUnknownState();
        }


        /// <summary>
        /// This replaces the success, failure and invalid-name texts that setResultState shows.
        /// </summary>
        public void setDisplayresultMessage(string strValidMessage, string strUnvalidMessage, string strUnvalidName)
        {
            m_strValidMessage = strValidMessage;
            m_strUnvalidMessage = strUnvalidMessage;
            m_strUnvalidName = strUnvalidName;
        }

        public void setResultUnknownState()
        {
            resultState.setPictogram(SegeoPictogram.StatusCircleQuestionMark);
            // Changing the pictogram is followed by reapplying the stored theme so the new icon
            // picks up the current colours.
            resultState.updateUserTheme(m_currentTheme);
            tbDisplayResultMessage.Text = Properties.Resources.Generic_result_non_available;
        }
        /// <summary>
        /// met à jour la bar de progsssion
        /// </summary>
        /// <param name="dCurrentPurcentage"></param>
        public void setProgressionPurcentage(double dCurrentPurcentage)
        {
            processProgression.Value = dCurrentPurcentage;
        }
        /// <summary>
        /// met à jour le message de progression
        /// </summary>
        /// <param name="displayMessage"></param>
        public void setProgressionMessage(string displayMessage)
        {
            tbProgressionDisplay.Text = displayMessage;
        }
        /// <summary>
        /// gere l'affichage du state d'être à la fin de la configuration
        /// </summary>
        /// <param name="bResultValid"></param>
        /// <param name="bNameValid"></param>
        public void setResultState(bool bResultValid, bool bNameValid=true)
        {
            // An invalid name takes priority over the result value: the error icon and the name
            // message are shown, whatever bResultValid holds.
            if(!bNameValid)
            {
                resultState.setPictogram(SegeoPictogram.StatusCircleErrorX);
                tbDisplayResultMessage.Text = m_strUnvalidName;
                return;
            }
            if (bResultValid)
            {
                resultState.setPictogram(SegeoPictogram.StatusCircleCheckmark);
                tbDisplayResultMessage.Text = m_strValidMessage;
            }
            else
            {
                resultState.setPictogram(SegeoPictogram.StatusCircleErrorX);
                tbDisplayResultMessage.Text = m_strUnvalidMessage;
            }
        }
    }
}
