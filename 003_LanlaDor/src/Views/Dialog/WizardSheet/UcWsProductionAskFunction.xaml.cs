/*
 * Offers the production functions as a column of buttons and reports the user's choice to the
 * hosting wizard. initializeInternalComponents builds five FlatButtons in stackedOptions, each
 * wired to its own click handler, and the theme methods recolor those same instances. One button
 * moves the wizard on to the tag-information sheet through evNextStep. The other four end the
 * wizard through evFinish with a new WizardStepByStepMapping whose target function is Production
 * and whose MappingObject type names the chosen view. The cancel button raises evCancellation,
 * while start, getResult and release do nothing, so the choice travels only through these events.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Interaktionslogik für UcWsProductionAskFunction.xaml
    /// </summary>
    public partial class UcWsProductionAskFunction : System.Windows.Controls.UserControl, IWizardBase, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Every button gets this same key, so the key does not tell them apart; which function
        /// runs depends only on the handler each button is wired to.
        /// </summary>
        private const string INTER_KEY_MASS_PRODUCTION = "MASS_PRODUCTION";


        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        /// <summary>
        /// Optional parent window, null by default; it is assigned only after initialization and
        /// localization have run, so neither of them can read it.
        /// </summary>
        Window m_owner;

        /// <summary>
        /// initializeInternalComponents replaces these instances before anything is shown, so the
        /// buttons in stackedOptions and the ones recolored by updateUserTheme are the
        /// replacements.
        /// </summary>
        FlatButton m_btnMassProduction = new FlatButton();
        FlatButton m_btnConfigureProduction = new FlatButton();
        FlatButton m_btnQuickLogViewProduction = new FlatButton();
        FlatButton m_btnMergeFileViewProduction = new FlatButton();
        FlatButton m_btnStatisticsViewProduction = new FlatButton();

        public UcWsProductionAskFunction(Window parent = null)
        {
            InitializeComponent();
            initializeInternalComponents();

            localizeComponents();

            m_owner = parent;

        }

        public void initializeInternalComponents()
        {
            // Each call creates and adds fresh buttons, so calling this method a second time would
            // put five more buttons into stackedOptions.
            m_btnMassProduction = new FlatButton();
            m_btnMassProduction.setButtonText(LanlaDor.Properties.Resources.UcWsProductionAskFunction_btnMassProduction);
            m_btnMassProduction.setKey(INTER_KEY_MASS_PRODUCTION);
            m_btnMassProduction.evClick += BtnMassProduction_evClick;
            m_btnMassProduction.Margin = new Thickness(5, 5, 5, 5);
            // Buttons appear in stackedOptions in the order they are added: mass production,
            // configure, quick log, merge file, statistics.
            this.stackedOptions.Children.Add(m_btnMassProduction);

            
            m_btnConfigureProduction = new FlatButton();
            m_btnConfigureProduction.setButtonText(LanlaDor.Properties.Resources.UcWsProductionAskFunction_btnConfigureProduction);
            m_btnConfigureProduction.setKey(INTER_KEY_MASS_PRODUCTION);
            m_btnConfigureProduction.evClick += BtnConfigureProduction_evClick;
            m_btnConfigureProduction.Margin = new Thickness(5, 5, 5, 5);
            this.stackedOptions.Children.Add(m_btnConfigureProduction);

            m_btnQuickLogViewProduction = new FlatButton();
            m_btnQuickLogViewProduction.setButtonText(LanlaDor.Properties.Resources.UcWsProductionAskFunction_btnQuickLogView);
            m_btnQuickLogViewProduction.setKey(INTER_KEY_MASS_PRODUCTION);
            m_btnQuickLogViewProduction.evClick += btnQuickLogViewProduction_evClick;
            m_btnQuickLogViewProduction.Margin = new Thickness(5, 5, 5, 5);
            this.stackedOptions.Children.Add(m_btnQuickLogViewProduction);

            m_btnMergeFileViewProduction = new FlatButton();
            m_btnMergeFileViewProduction.setButtonText(LanlaDor.Properties.Resources.UcWsProductionAskFunction_btnMergeFileView);
            m_btnMergeFileViewProduction.setKey(INTER_KEY_MASS_PRODUCTION);
            m_btnMergeFileViewProduction.evClick += btnMergeFileViewProduction_evClick;
            m_btnMergeFileViewProduction.Margin = new Thickness(5, 5, 5, 5);
            this.stackedOptions.Children.Add(m_btnMergeFileViewProduction);

            m_btnStatisticsViewProduction = new FlatButton();
            m_btnStatisticsViewProduction.setButtonText(LanlaDor.Properties.Resources.UcWsProductionAskFunction_btnStatisticsView);
            m_btnStatisticsViewProduction.setKey(INTER_KEY_MASS_PRODUCTION);
            m_btnStatisticsViewProduction.evClick += btnStatisticsViewProduction_evClick;
            m_btnStatisticsViewProduction.Margin = new Thickness(5, 5, 5, 5);
            this.stackedOptions.Children.Add(m_btnStatisticsViewProduction);

            

            // Drops any handler subscribed before this point; this sheet has no back action that
            // would raise evPreviousStep.
            evPreviousStep = null;

            // The theme is applied only after all five buttons exist, since updateUserTheme calls
            // into each of them.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            // CurrentUser must be set, or reading StrFirstName throws; a greeting G and a first
            // name F give the label text "G F".
            string strName = string.Format("{0} {1}", LanlaDor.Properties.Resources.UcWsStartQuickStart_lblHelloUser, DmConfiguration.getInstance().CfgUser.CurrentUser.StrFirstName);

            this.lblHelloUser.Content = strName;
            this.lblDescription.Content = LanlaDor.Properties.Resources.UcWsStartQuickStart_lblDescription;
            this.btnCancelFunction.setButtonText(LanlaDor.Properties.Resources.UcWsStartQuickStart_btnCancelFunction);
            // Subscribing here means every extra call to localizeComponents adds another handler,
            // and a single click would then raise evCancellation once per subscription.
            this.btnCancelFunction.evClick += BtnCancelFunction_evClick;
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblHelloUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            m_btnMassProduction.updateUserTheme(uitheme);
            m_btnConfigureProduction.updateUserTheme(uitheme);
            m_btnQuickLogViewProduction.updateUserTheme(uitheme);
            m_btnMergeFileViewProduction.updateUserTheme(uitheme);
            m_btnStatisticsViewProduction.updateUserTheme(uitheme);
        }

        public object getResult()
        {
            return null;
        }

        /// <summary>
        /// Nothing happens here; the sheet just waits for a button click.
        /// </summary>
        public void start(object o)
        {

        }

        public void release()
        {

        }

        #region EventSinks
        private void BtnMassProduction_evClick(object sender)
        {
            // Hands the host the type of the next sheet to show; unlike the other options, mass
            // production builds no mapping.
            this.evNextStep?.Invoke(this, typeof(UcWsProductionTagInformations));
        }

        private void BtnConfigureProduction_evClick(object sender)
        {
            // A fresh mapping is built on each click, so repeated clicks hand the host separate
            // objects rather than one shared instance.
            WizardStepByStepMapping wsrMapping = new WizardStepByStepMapping();
            wsrMapping.EnuTargetFunction = EnuGuiAllowedFunction.Production;
            wsrMapping.MappingObject = new ConfigurationProduction();

            this.evFinish?.Invoke(this, wsrMapping);
        }

        private void btnQuickLogViewProduction_evClick(object sender)
        {
            WizardStepByStepMapping wsrMapping = new WizardStepByStepMapping();
            wsrMapping.EnuTargetFunction = EnuGuiAllowedFunction.Production;
            // Across these four handlers only the MappingObject's type differs, so that type is
            // what tells configure, quick log, merge file and statistics apart for the evFinish
            // handler.
            wsrMapping.MappingObject = new Model.Production.QuickLogProduction();

            this.evFinish?.Invoke(this, wsrMapping);
        }

        private void btnMergeFileViewProduction_evClick(object sender)
        {
            WizardStepByStepMapping wsrMapping = new WizardStepByStepMapping();
            wsrMapping.EnuTargetFunction = EnuGuiAllowedFunction.Production;
            wsrMapping.MappingObject = new Model.Production.MergeFileProduction();

            this.evFinish?.Invoke(this, wsrMapping);
        }

        private void btnStatisticsViewProduction_evClick(object sender)
        {
            WizardStepByStepMapping wsrMapping = new WizardStepByStepMapping();
            wsrMapping.EnuTargetFunction = EnuGuiAllowedFunction.Production;
            wsrMapping.MappingObject = new Model.Production.StatisticsProduction();

            this.evFinish?.Invoke(this, wsrMapping);
        }

        private void BtnCancelFunction_evClick(object sender)
        {
            // Unlike the hardware sheet's cancel button, this one ends the wizard instead of
            // stepping back.
            this.evCancellation?.Invoke(this);
        }
        #endregion EventSinks
    }
}
