/*
 * A wizard step that shows a placeholder message and pictogram with a single button labelled "OK".
 * The constructor builds the XAML controls, wires the button, applies the configured user theme
 * and sets the localized texts. Clicking the button raises evFinish and so ends the wizard. start
 * and release do nothing, and getResult returns null, so the step takes no input and hands no
 * value back to the wizard.
 */
using BraviRen.Tools;
using SyvoMex.Model.Themes;
using LanlaDor.Configuration;
using BraviRen.Components.Basics;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsUnderConstruction.xaml
    /// </summary>
    public partial class UcWsUnderConstruction : System.Windows.Controls.UserControl, IWizardBase, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme
    {
        #region constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public UcWsUnderConstruction()
        {
            // InitializeComponent must run first, because the two calls after it use
            // btnCancelFunction and the labels created from the XAML.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion

        #region IUserControlBase

        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        public void initializeInternalComponents()
        {
            this.btnCancelFunction.evClick += BtnCancelFunction_evClick;

            // set default user theme
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.lblUnderConstruction.Content = LanlaDor.Properties.Resources.UcWsUnderConstruction_lblUnderConstruction;
            this.lblBePatient.Text = LanlaDor.Properties.Resources.UcWsUnderConstruction_lblBePatient;
            // Unlike the labels, the button text is a fixed literal rather than a localized
            // resource.
            this.btnCancelFunction.setButtonText("OK");
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.picUnderConstruction.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblUnderConstruction.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblBePatient.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            this.btnCancelFunction.updateUserTheme(uitheme);
        }

        public object getResult()
        {
            return null;
        }

        public void start(object o)
        {
        }

        public void release()
        {
        }

        #endregion

        /// <summary>
        /// The wizard is finished with no result to collect, since getResult always returns null.
        /// </summary>
        private void BtnCancelFunction_evClick(object sender)
        {
            this.evFinish?.Invoke(this, null);
        }
    }
}
