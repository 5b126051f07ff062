namespace BraviRen.Components.Basics
{
    using System;

    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;

    using System.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// Uniform section visual buttons display for configurations. 
    /// </summary>
    public partial class DisplaySectionBlock : UserControl, IUserTheme
    {
        /// <summary>
        /// Internal getter for the current stacked xaml components
        /// </summary>
        public UIElementCollection StackedEntries
        {
            get
            {
                // Returns the live collection, so changes made by callers show up on screen at
                // once.
                return this.stackEntries.Children;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DisplaySectionBlock()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set the current section name.
        /// </summary>
        /// <param name="_strSectionName">Target section name</param>
        public void setSectionName(string _strSectionName)
        {
            // The name goes only into the embedded section header.
            this.ucSection.setSectionName(_strSectionName);
        }

        /// <summary>
        /// Add an user control element in the stack panel container.
        /// </summary>
        /// <param name="control">Target User control element component</param>
        public void addUserControlEntry(UserControl control)
        {
            this.stackEntries.Children.Add(control);
        }

        /// <summary>
        /// Insert the UIElement at a given position.
        /// </summary>
        /// <param name="_iTargetIndex">Index position where the UIElement should be added</param>
        /// <param name="uc">Target User control to add in the stack</param>
        public void inserUserControlEntry(int _iTargetIndex, UserControl uc)
        {
            // Append at the end of the stack
            if (this.stackEntries.Children.Count < _iTargetIndex)
            {
                // An index beyond Count is appended at the end: with 2 entries, index 5 is added
                // as the third.
                this.stackEntries.Children.Add(uc);
                return;
            }

            // Append at the begining of the stack
            if (_iTargetIndex <= 0)
            {
                // If no item in the stack
                if (this.stackEntries.Children.Count == 0)
                {
                    // An empty stack takes the Add path; Insert(0) would give the same result.
                    this.stackEntries.Children.Add(uc);
                    return;
                }

                this.stackEntries.Children.Insert(0, uc);
                return;
            }

            // Else, just normal insert!
            this.stackEntries.Children.Insert(_iTargetIndex, uc);
        }

        /// <summary>
        /// Clear all stacked User control Element
        /// </summary>
        public void clearUserControlEntry()
        {
            this.stackEntries.Children.Clear();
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
        /// <param name="uitheme">User theme</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Only the header is themed; stacked entries are left to their owners.
            ucSection.updateUserTheme(uitheme);
        }
    }

}
