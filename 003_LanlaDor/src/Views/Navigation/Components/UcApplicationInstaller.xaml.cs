namespace LanlaDor.Views.Navigation.Components
{
    using System.Windows;
    using System.Windows.Controls;
    using BraviRen.Components.Basics;
    using BraviRen.Tools;
    using LanlaDor.Properties;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;


    /// <summary>
    /// Interaction logic for UcApplicationInstaller.xaml
    /// </summary>
    public partial class UcApplicationInstaller : UserControl, IUserTheme
    {
        /// <summary>
        /// The flag holds the action the next click requests, which is the opposite of the current
        /// installed state. It starts as false until setApplicationState is called.
        /// </summary>
        private bool m_bNeedToInstall = false;
        private string m_strApplicationName = string.Empty;
        /// <summary>
        /// The installe handler when the button as been pushed.
        /// </summary>
        public event InstallerStateClickHandler? evInstallHandler;


        /// <summary>
        /// Initializes a new instance of the <see cref="UcApplicationInstaller"/> class.
        /// </summary>
        public UcApplicationInstaller()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The set application display name.
        /// </summary>
        /// <param name="_strApplicationName">The string application.</param>
        public void setApplicationDisplayName(string _strApplicationName)
        {
            this.tbApplicationName.Text = _strApplicationName;
            // The stored name is what the click event reports, so it is the displayed text and not
            // a separate identifier.
            this.m_strApplicationName = _strApplicationName;
        }

        /// <summary>
        /// The scet application description.
        /// </summary>
        /// <param name="_strApplicationDescription">The application description.</param>
        public void setApplicationDescription(string _strApplicationDescription)
        {
            this.tbApplicationDescription.Text = _strApplicationDescription;
        }

        /// <summary>
        /// The set application state.
        /// </summary>
        /// <param name="isApplicationInstalled">The is application installed.</param>
        public void setApplicationState(bool isApplicationInstalled)
        {
            // Installed means the button offers removal, and the click will pass false.
            if(isApplicationInstalled)
            {
                this.m_bNeedToInstall = false;
                this.ucApplicaitonAction.setButtonText(Properties.Resources.UcApplicationInstaller_btnAction_Remove);
            } 
            else
            {
                this.m_bNeedToInstall = true;
                this.ucApplicaitonAction.setButtonText(Properties.Resources.UcApplicationInstaller_btnAction_Install);
            }
        }

        /// <summary>
        /// The set button action.
        /// </summary>
        /// <param name="targetClickHandler">The target click handler.</param>
        public void setButtonAction(InstallerStateClickHandler targetClickHandler)
        {
            // Each call subscribes the click again. After n calls one click fires the handler n
            // times, while the target handler is replaced rather than added.
            this.ucApplicaitonAction.evClick += this.UcApplicaitonAction_evClick;
            this.evInstallHandler = targetClickHandler;
        }

        /// <summary>
        /// The UcApplicaitonAction_evClick.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        private void UcApplicaitonAction_evClick(object sender)
        {
            // The handler gets the name and flag captured at click time; the control does not
            // change its own state afterwards, so the caller must call setApplicationState again.
            this.evInstallHandler?.Invoke(this, this.m_strApplicationName, m_bNeedToInstall);
        }

        /// <summary>
        /// The _update user theme.
        /// </summary>
        /// <param name="theme">The Theme to be applied.</param>
        public void updateUserTheme(UserTheme theme)
        {
            // The full theme is reduced to its main UI part, so both overloads render the same.
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// The _update user theme.
        /// </summary>
        /// <param name="uitheme">The Theme for UI.</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // The icon uses the main text colour, and the name and description use the input text
            // colour.
            this.lblPuzzel.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbApplicationName.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            this.tbApplicationDescription.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            this.ucApplicaitonAction.updateUserTheme(uitheme);
        }
    }
}
