/*
 * Shows a BaseError passed to start as three lines of text in the error colour, and ends the
 * wizard when its OK button is clicked. The sheet takes part in the wizard protocol but produces
 * no result: getResult returns null and the finish event carries no mapping.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Error;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsErrorOccurs.xaml
    /// </summary>
    public partial class UcWsErrorOccurs : UserControl, IWizardBase, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme
    {
        public event CancellationEventHandler? evCancellation;
        public event NextStepAskedEventHandler? evNextStep;
        public event PreviousStepAskedEventHandler? evPreviousStep;
        public event FinishWizardAskedEventhandler? evFinish;
        public UcWsErrorOccurs()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Builds three lines: formatted error code, formatted message, then the display message.
        /// The display text is appended as is, so braces in it are kept literally.
        /// </summary>
        public void updateErrorMessage(BaseError error)
        {
            string displayerror = string.Empty;
            displayerror += string.Format(LanlaDor.Properties.Resources.UcWsErrorOccurs_Text_ErrorCode, error.IErrorCode);
            displayerror += "\r\n";
            displayerror += string.Format(LanlaDor.Properties.Resources.UcWsErrorOccurs_Text_AssociatedMessage, error.StrErrorMessage);
            displayerror += "\r\n";
            displayerror += error.StrDisplayErrorMessage;

            tbErrorInformation.Text = displayerror;
        }

        public void initializeInternalComponents()
        {
            // The click handler is attached before the events are cleared; the clearing touches
            // only the three wizard events, not this handler.
            btnCancelFunction.evClick += BtnCancelFunction_evClick;
            evCancellation = null;
            evNextStep = null;
            evPreviousStep = null;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            lblErrorTitle.Content = LanlaDor.Properties.Resources.UcWsErrorOccurs_lblErrorTitle;
            // The button text is a fixed string, not a localized resource.
            btnCancelFunction.setButtonText("OK");

        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            // Icon, title and text all use the theme's error-level colour; only the button follows
            // its own theming.
            picErrorIcon.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.level_error);
            lblErrorTitle.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.level_error);
            tbErrorInformation.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.level_error);
            btnCancelFunction.updateUserTheme(uitheme);
        }

        public object? getResult()
        {
            return null;
        }

        /// <summary>
        /// Only a BaseError updates the display; null or any other value leaves the previous text
        /// in place.
        /// </summary>
        public void start(object? o)
        {
            if (o is BaseError)
            {
                updateErrorMessage((o as BaseError)!);
            }
        }

        public void release()
        {
        }

        private void BtnCancelFunction_evClick(object sender)
        {
            // Finish is raised with a null mapping, so the wizard ends without data from this
            // sheet.
            evFinish?.Invoke(this, null);
        }
    }
}
