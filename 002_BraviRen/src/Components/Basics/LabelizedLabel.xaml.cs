/*
 * A labelled, read-only value display with two optional 20-pixel columns, one for a validity mark
 * and one for help. Both start collapsed, and the default main palette is applied. Validity is
 * shown through Segoe pictogram characters in lblInputState, whose colors are fixed and not
 * themed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Tools;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedLabel.xaml
    /// </summary>
    public partial class LabelizedLabel : UserControl, IUserTheme
    {

        public LabelizedLabel()
        {
            InitializeComponent();
            // Both constructors finish by collapsing the optional columns and applying the default
            // theme.
            this.initializeInternalComponents();

        }

        public LabelizedLabel(string _strDisplayValue)
        {
            InitializeComponent();
            // The label is set before initializeInternalComponents, which does not touch the label
            // text.
            this.setDisplayLabel(_strDisplayValue);
            this.initializeInternalComponents();
        }

        public string getDisplayLabel()
        {
            // The label is returned with any " : " suffix that setDisplayLabel added.
            return (string) this.lblDisplaytext.Content;
        }
        public void setDisplayLabel(string _strValue)
        {
            this.lblDisplaytext.Content = _strValue;
            if (!(this.lblDisplaytext.Content as string).Contains(":")) { this.lblDisplaytext.Content = _strValue + " : "; }
        }
        /// <summary>
        /// Display a additional collumn for validity indicator
        /// </summary>
        /// <param name="_bVisible"></param>
        public void setColumValidityVisible(bool _bVisible)
        {
            // A width of 0 hides the column but keeps it in the grid, so later calls can show it
            // again.
            if (_bVisible) { this.colValidity.Width = new GridLength(20, GridUnitType.Pixel); }
            else { this.colValidity.Width = new GridLength(0, GridUnitType.Pixel); }

        }

        public void setColumHelpVisible(bool _bVisible)
        {
            if (_bVisible) { this.colHelp.Width = new GridLength(20, GridUnitType.Pixel); }
            else { this.colHelp.Width = new GridLength(0, GridUnitType.Pixel); }
        }

        /// <summary>
        /// Set state of entry : valid or not
        /// </summary>
        /// <param name="_bValid"></param>
        public void setValidationState(bool _bValid)
        {
            // Colors are fixed here, so updateUserTheme never changes the validity mark.
            if (_bValid)
            {
                this.lblInputState.Content = SegeoPictogram.StatusCircleCheckmark.StrValue;
                this.lblInputState.Foreground = System.Windows.Media.Brushes.LightGreen;
            }
            else
            {
                this.lblInputState.Content = SegeoPictogram.StatusCircleErrorX.StrValue;
                this.lblInputState.Foreground = System.Windows.Media.Brushes.Red;
            }
        }
        /// <summary>
        /// A null pictogram is ignored.
        /// </summary>
        public void setValidationPictogram(SegeoPictogram _pictogram)
        {
            if (_pictogram != null)
            {
                // Hidden keeps the value's space in the layout. Nothing in this class makes
                // lblValue visible again, not even setValue.
                this.lblValue.Visibility = Visibility.Hidden;
                this.lblInputState.Content = _pictogram.StrValue;
                this.lblInputState.Foreground = System.Windows.Media.Brushes.White;
            }
        }
        public string getValue()
        {
            // Returns null if the content is not a string.
            return this.lblValue.Content as string;
        }
        public void setValue(string _strValue)
        {
            this.lblValue.Content = _strValue;
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblValue.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
        private void initializeInternalComponents()
        {
            // Help is collapsed before validity, and the order has no effect because the two
            // columns are independent.
            this.setColumHelpVisible(false);
            this.setColumValidityVisible(false);
            this.updateUserTheme(new UserTheme().main);
        }
    }
}
