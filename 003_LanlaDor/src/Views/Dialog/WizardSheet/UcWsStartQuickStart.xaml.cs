/*
 * Opens the quick-start wizard: it offers one button per function enabled in the dashboard
 * configuration and records the chosen function in a WizardStepByStepMapping. Buttons for
 * programmers, readers and tags are created at construction, each only when its availability check
 * passes. Each one carries a key constant, and all of them share one click handler. A click turns
 * the button key into EnuTargetFunction and then asks the wizard to go to UcWsProgrammerSelection;
 * getResult returns the same mapping for the host to pass on.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using SyvoMex.Model.Themes;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using SyvoMex.Tools;
using LanlaDor.Properties;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Interaction logic for UcWsStartQuickStart.xaml
    /// </summary>
    public partial class UcWsStartQuickStart : UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        /// <summary>
        /// Keys set on the generated buttons and compared in the click handler to choose the target
        /// function.
        /// </summary>
        private const string INTERN_KEY_READER = "Readers";
        private const string INTERN_KEY_PROGRAMER = "Programmers";
        private const string INTERN_KEY_TAGS = "Tags";
        private const string INTERN_KEY_APPS = "Apps";

        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        /// <summary>
        /// Created once and changed by each click, so getResult returns this same instance holding
        /// the most recently chosen function.
        /// </summary>
        private WizardStepByStepMapping m_mappingItem = new WizardStepByStepMapping();
        /// <summary>
        /// The theme used to style buttons as they are created; updateUserTheme replaces it each
        /// time it runs.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        public UcWsStartQuickStart()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        /// <summary>
        /// Nothing to prepare here; the buttons are built in the constructor.
        /// </summary>
        public void start(object o) { }

        public object getResult()
        {
            return m_mappingItem;
        }

        public void release() { }

        #region INITIALISE
        public void initializeInternalComponents()
        {
            // The theme is applied before the buttons are built, so m_currentTheme already holds
            // the user theme they are styled with.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

            //Create dynamic elements
            //Button depending on available functions
            if (DmConfiguration.getInstance().CfgDashboard.isProgrammerAvailable())
            {
                // Each block follows the same pattern, for example the programmers button:
                // localized text, the key Programmers, the shared click handler, a 5-unit margin
                // and the current theme.
                FlatButton oBtnProgrammer = new FlatButton();
                oBtnProgrammer.setButtonText(LanlaDor.Properties.Resources.UcWsStartQuickStart_btnDoSomethingProgrammers);
                oBtnProgrammer.setKey(INTERN_KEY_PROGRAMER);
                oBtnProgrammer.evClick += BtnDoSomethingProgrammers_evClick;
                oBtnProgrammer.Margin = new Thickness(5, 5, 5, 5);
                oBtnProgrammer.updateUserTheme(m_currentTheme);
                stackedOptions.Children.Add(oBtnProgrammer);
            }

            if (DmConfiguration.getInstance().CfgDashboard.isReaderAvailable())
            {
                FlatButton oBtnReader = new FlatButton();
                oBtnReader.setButtonText(LanlaDor.Properties.Resources.UcWsStartQuickStart_btnDoSomethingReaders);
                oBtnReader.setKey(INTERN_KEY_READER);
                // The reader and tag buttons also use the programmers handler; the key set here is
                // what tells the buttons apart.
                oBtnReader.evClick += BtnDoSomethingProgrammers_evClick;
                oBtnReader.Margin = new Thickness(5, 5, 5, 5);
                oBtnReader.updateUserTheme(m_currentTheme);
                stackedOptions.Children.Add(oBtnReader);
            }

            if (DmConfiguration.getInstance().CfgDashboard.isTagsAvailable())
            {
                FlatButton oBtnTags = new FlatButton();
                oBtnTags.setButtonText(LanlaDor.Properties.Resources.UcWsStartQuickStart_btnDoSomethingTags);
                oBtnTags.setKey(INTERN_KEY_TAGS);
                oBtnTags.evClick += BtnDoSomethingProgrammers_evClick;
                oBtnTags.Margin = new Thickness(5, 5, 5, 5);
                oBtnTags.updateUserTheme(m_currentTheme);
                stackedOptions.Children.Add(oBtnTags);
            }

            // Cancel has its own handler and does not change the mapping.
            this.btnCancelFunction.evClick += BtnCancelFunction_evClick;
        }

        public void localizeComponents()
        {
            this.lblHelloUser.Content = LanlaDor.Properties.Resources.UcWsStartQuickStart_lblHelloUser;
            this.lblDescription.Content = LanlaDor.Properties.Resources.UcWsStartQuickStart_lblDescription;
            this.btnCancelFunction.setButtonText(LanlaDor.Properties.Resources.UcWsStartQuickStart_btnCancelFunction);
        } 
        #endregion INITIALISE
        
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblHelloUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnCancelFunction.updateUserTheme(uitheme);

            // A new UITheme built from the given one is stored for buttons created after this
            // call.
            m_currentTheme = new UITheme(uitheme);

            // Restyles each child of stackedOptions that implements IUserTheme; other children
            // keep their current look.
            foreach (UIElement oEl in stackedOptions.Children)
            {
                if (oEl is IUserTheme)
                {
                    (oEl as IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        #region EVENTS

        private void BtnCancelFunction_evClick(object sender)
        {
            this.evCancellation?.Invoke(this);
        }

        private void BtnDoSomethingProgrammers_evClick(object sender)
        {
            // The key stays empty when the sender is not a FlatButton, and then no function is
            // set.
            string strKey = string.Empty;

            if (sender is FlatButton)
            {
                strKey = (sender as FlatButton).getKey();

                // For example, clicking the button keyed Readers sets Readers; an unrecognized key
                // leaves the previously chosen function in place.
                if (strKey.Equals(INTERN_KEY_PROGRAMER))
                {
                    m_mappingItem.EnuTargetFunction = EnuGuiAllowedFunction.Programmers;
                }
                else if (strKey.Equals(INTERN_KEY_READER))
                {
                    m_mappingItem.EnuTargetFunction = EnuGuiAllowedFunction.Readers;
                }
                else if (strKey.Equals(INTERN_KEY_APPS))
                {
                    m_mappingItem.EnuTargetFunction = EnuGuiAllowedFunction.Applications;
                }
                else if (strKey.Equals(INTERN_KEY_TAGS))
                {
                    m_mappingItem.EnuTargetFunction = EnuGuiAllowedFunction.Tags;
                } 
            }

            // The next step is requested whatever the key, so the selection page gets
            // m_mappingItem with the last chosen function, or its default if none was set.
            this.evNextStep?.Invoke(this, typeof(UcWsProgrammerSelection));
        }
        #endregion EVENTS
    }
}
