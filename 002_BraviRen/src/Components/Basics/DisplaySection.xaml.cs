namespace BraviRen.Components.Basics
{
    using System;

    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;

    using System.Windows.Controls;

    using System.Windows;

    /// <summary>
    /// Section information / Title section to display
    /// </summary>
    public partial class DisplaySection : UserControl, IUserTheme
    {
        /// <summary>
        /// Reads and writes the label Content, so a non-string Content reads back as null.
        /// </summary>
        public string SectionTitle
        {
            get
            {
                return this.getSectionName();
            }
            set
            {
                setSectionName(value);
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DisplaySection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Override construcor with direcly object setter.
        /// </summary>
        /// <param name="_strSectionName">Specific target value for lblSectionName - Section Name</param>
        public DisplaySection(string _strSectionName)
        {
            InitializeComponent();

            // The label exists only after InitializeComponent, so the name must be set after it.
            this.setSectionName(_strSectionName);
        }

        /// <summary>
        /// Get the current section name
        /// </summary>
        /// <returns>String - Current section name</returns>
        public string getSectionName()
        {
            // Returns null when Content holds anything other than a string.
            return lblSectionName.Content as string;
        }

        /// <summary>
        /// Set the current section name to lblSectionName
        /// </summary>
        /// <param name="_strSectionName">Target section name to set</param>
        public void setSectionName(string _strSectionName)
        {
            lblSectionName.Content = _strSectionName;
        }

        /// <summary>
        /// Update UI color from the given theme.
        /// </summary>
        /// <param name="theme">Target user theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update this component UI element with theme
        /// </summary>
        /// <param name="theme">User theme</param>
        public void updateUserTheme(UITheme theme)
        {
            // The separator uses the text colour so that it keeps the same contrast as the title
            // against the background.
            gridComponent.Background = BraviRen.Tools.ColorAdapter.getBrush(theme.background);
            lblSectionName.Foreground = BraviRen.Tools.ColorAdapter.getBrush(theme.text_main);

            // Separator
            rectSep.Fill = BraviRen.Tools.ColorAdapter.getBrush(theme.text_main);
        }

        /// <summary>
        /// Check if the CircleButton control exist.
        /// </summary>
        /// <param name="_strTargetName">Target name of CircleButton</param>
        /// <returns>true if it exists, or false elsewhen</returns>
        private bool checkCircleButtonExist(string _strTargetName)
        {
            // Despite its name, this flag becomes true when a button with the given id is found.
            bool bDoesNotExist = false;

            // Only buttons wrapped in a Grid directly under the stack are searched, which matches
            // the layout built by addFeatures.
            foreach (UIElement uiElm in stackAdditionnalFeatures.Children)
            {
                if (uiElm is Grid)
                {
                    Grid gridElm = (uiElm as Grid);
                    foreach (UIElement eachElm in gridElm.Children)
                    {
                        if (eachElm is CircleButton)
                        {
                            CircleButton cbuttonElm = (eachElm as CircleButton);
                            // A null target id throws here.
                            if (_strTargetName.Equals(cbuttonElm.getId()))
                            {
                                bDoesNotExist = true;
                                // The break leaves only the inner loop; the outer loop keeps
                                // scanning, which does not change the result.
                                break;
                            }
                        }
                    }
                }
            }

            return bDoesNotExist;
        }

        /// <summary>
        /// Add optionnal feature in "stackAdditionnalFeatures" stack panel.
        /// </summary>
        /// <param name="_cbtnFeature">CircleButton Component</param>
        public void addFeatures(CircleButton _cbtnFeature)
        {
            // Buttons whose id is already present are silently ignored, so ids act as unique keys.
            if (!checkCircleButtonExist(_cbtnFeature.getId()))
            {
                Grid gridContainer = new Grid();
                // Each button sits centred in a fixed 45 by 45 cell, which keeps the header
                // buttons evenly spaced whatever their own size.
                gridContainer.Width = gridContainer.Height = 45;
                gridContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                gridContainer.VerticalAlignment = VerticalAlignment.Stretch;

                _cbtnFeature.HorizontalAlignment = HorizontalAlignment.Center;
                _cbtnFeature.VerticalAlignment = VerticalAlignment.Center;
                gridContainer.Children.Add(_cbtnFeature);

                this.stackAdditionnalFeatures.Children.Add(gridContainer);
            }
        }

        /// <summary>
        /// Check if the current instance contains the target CircleButton.
        /// </summary>
        /// <param name="_cbtFeature">Target feature</param>
        public bool containsFeature(CircleButton _cbtFeature)
        {
            if (stackAdditionnalFeatures.Children.Count > 0)
            {
                foreach (UIElement uiElm in stackAdditionnalFeatures.Children)
                {
                    // Only the first child of each wrapper Grid is tested, matching the one-button
                    // layout built by addFeatures, and equality is decided by Compare, not by
                    // reference.
                    if (uiElm is Grid &&
                       (uiElm as Grid).Children.Count > 0 &&
                       (uiElm as Grid).Children[0] is CircleButton &&
                        _cbtFeature.Compare((uiElm as Grid).Children[0] as CircleButton) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Remove the expecte CircleButton.
        /// </summary>
        /// <param name="_cbtFeature">Target feature</param>
        public void removeFeature(CircleButton _cbtFeature)
        {
            // The wrapper is remembered and removed after the loop so that the stack is not
            // changed while it is being enumerated.
            UIElement uiParentMarkForDeletion = null;
            foreach (UIElement uiElm in stackAdditionnalFeatures.Children)
            {
                if (uiElm is Grid &&
                    (uiElm as Grid).Children.Count > 0 &&
                    (uiElm as Grid).Children[0] is CircleButton &&
                    _cbtFeature.Compare((uiElm as Grid).Children[0] as CircleButton) == true)
                {
                    (uiElm as Grid).Children.Remove(_cbtFeature);
                    uiParentMarkForDeletion = uiElm;
                    break;
                }
            }

            // When nothing matched, this removes null, which does nothing.
            stackAdditionnalFeatures.Children.Remove(uiParentMarkForDeletion);
        }

        /// <summary>
        /// Remove all features within the "stackAdditionnalFeatures" stack panel.
        /// </summary>
        public void clearFeatures()
        {
            // Each button is detached from its wrapper Grid first so that it can be added to
            // another panel later.
            foreach (UIElement uiElm in stackAdditionnalFeatures.Children)
            {
                if (uiElm is Grid)
                {
                    (uiElm as Grid).Children.Clear();
                }
            }
            stackAdditionnalFeatures.Children.Clear();
        }
    }
}
