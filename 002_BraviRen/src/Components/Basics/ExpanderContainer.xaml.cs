namespace BraviRen.Components.Basics
{
    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;

    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Expander component with title and subtitle
    /// </summary>
    public partial class ExpanderContainer : UserControl, IUserTheme, IUserControlBase
    {
        /// <summary>
        /// Collapse event changed
        /// </summary>
        public event CollapsedChangedEventHandler evCollapseChanged;

        /// <summary>
        /// Internal current collapsed state
        /// </summary>
        private bool m_bcollapsedState = true;


        /// <summary>
        /// Constructors.
        /// </summary>
        public ExpanderContainer()
        {
            // initializeInternalComponents sets the pictogram, so it must run after the XAML
            // buttons exist.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Change the component titles on expander header
        /// </summary>
        /// <param name="title">Target title</param>
        /// <param name="subtitle">Target subtitle</param>
        public void setTitles(string title, string subtitle)
        {
            this.tbTitle.Text = title;
            this.tbSubTitle.Text = subtitle;
        }

        /// <summary>
        /// Return the expander current title.
        /// </summary>
        public string getTitle()
        {
            return this.tbTitle.Text;
        }

        /// <summary>
        /// Add new UI element in the collapsable internal stacky panel
        /// </summary>
        /// <param name="ui">Target UI element to add in the container</param>
        public void addUIElement(UIElement ui)
        {
            // Null elements are ignored.
            if (ui != null)
                this.stackedUIItems.Children.Add(ui);
        }

        /// <summary>
        /// Clear all items from the current visual tree
        /// </summary>
        public void clearUIElements()
        {
            this.stackedUIItems.Children.Clear();
        }

        /// <summary>
        /// Return the current stack children elements
        /// </summary>
        public UIElementCollection getCurrentUIElements()
        {
            // Returns the live children collection.
            return this.stackedUIItems.Children;
        }

        /// <summary>
        /// Update the state of expanded element.
        /// </summary>
        /// <param name="bState">true when collapsed, false when expanded</param>
        public void updateCollapsedState(bool bState)
        {
            // if the current state = collapsed, we hide all the elements
            if (bState)
            {
                btnExpand.setPictogram(SegeoPictogram.ChevronDown);
                stackedUIItems.Visibility = System.Windows.Visibility.Collapsed;
                sepRect.Visibility = System.Windows.Visibility.Collapsed;
            }
            else // else we just show...
            {
                btnExpand.setPictogram(SegeoPictogram.ChevronUp);
                stackedUIItems.Visibility = System.Windows.Visibility.Visible;
                sepRect.Visibility = System.Windows.Visibility.Visible;
            }

            // Now save state.
            m_bcollapsedState = bState;
        }


        /// <summary>
        /// Set buttons to visible or collapsed ;)
        /// Up - Down - delete buttons
        /// True = Visible, False = Collapsed
        /// </summary>
        /// <param name="bUpVisibility">Up Button Visibility state</param>
        /// <param name="bDownVisibility">Down Button Visibility state</param>
        /// <param name="bDeleteVisibility">Delete Button Visibility state</param>
        public void setButtonVisibility(bool bUpVisibility, bool bDownVisibility, bool bDeleteVisibility)
        {
            if (bUpVisibility == true)
            {
                this.btnUpState.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.btnUpState.Visibility = System.Windows.Visibility.Collapsed;
            }

            if(bDownVisibility == true)
            {
                this.btnDownState.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.btnDownState.Visibility = System.Windows.Visibility.Collapsed;
            }

            if(bDeleteVisibility == true)
            {
                this.btnDelete.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.btnDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Update this component UI element with theme
        /// </summary>
        /// <param name="theme">User theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            // This control takes the component part of the user theme, not the main part used by
            // the section controls.
            this.updateUserTheme(theme.component);
        }

        /// <summary>
        /// Update this component UI element with theme
        /// </summary>
        /// <param name="uitheme">User theme</param>
        public void updateUserTheme(UITheme uitheme)
        {
            borderGrid.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);

            elInner.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);

            borderGrid.BorderBrush = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            elOuter.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            lblPicto.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbTitle.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbSubTitle.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            sepRect.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);

            this.btnDownState.updateUserTheme(uitheme);
            this.btnUpState.updateUserTheme(uitheme);
            this.btnDelete.updateUserTheme(uitheme);
            this.btnExpand.updateUserTheme(uitheme);

            // Update the child user theme if need
            foreach (UIElement uiElm in stackedUIItems.Children)
            {
                // Only children that implement IUserTheme are updated, with the same UI theme;
                // other children keep their own colours.
                if (uiElm is IUserTheme)
                {
                    (uiElm as IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        /// <summary>
        /// Initializing internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Although the field starts as true, it is set to false before the state is applied,
            // so a new container opens expanded.
            m_bcollapsedState = false;

            this.btnExpand.evCircleButtonClick += BtnExpand_evCircleButtonClick;

            this.updateCollapsedState(this.m_bcollapsedState);
            // The up, down and delete buttons start hidden; callers show them through
            // setButtonVisibility.
            this.setButtonVisibility(false, false, false);
        }

        /// <summary>
        /// Localize components
        /// </summary>
        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // Circle buttons
            this.btnExpand.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_btnExpand"));
            // The tooltip keys are shared with another screen, so renaming them affects both
            // places.
            this.btnExpand.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagConfigureNfc_btnExpand_explanation"));
        }

        /// <summary>
        /// Event click associate to the "btnExpand" component.
        /// Set the current exapand state and inverse the visual stack.
        /// </summary>
        /// <param name="sender">Send object caller</param>
        private void BtnExpand_evCircleButtonClick(object sender)
        {
            updateCollapsedState(!this.m_bcollapsedState);

            // Listeners receive the state after the toggle together with the current title text.
            this.evCollapseChanged?.Invoke(this, this.tbTitle.Text, this.m_bcollapsedState);
        }
    }
}
