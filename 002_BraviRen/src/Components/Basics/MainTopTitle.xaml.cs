/*
 * Draws the page header: a title, an optional pictogram and a row of action elements, laid out
 * either as a tall normal header or as a compact short one. shortDisplay and displayPictogram
 * share m_isShortState and m_bPictoVisible. shortDisplay records the mode and then re-runs
 * displayPictogram with the stored visibility, so the pictogram placement matches the current
 * mode. Action elements are kept in m_listActionners and moved between the full and the short
 * panel whenever the mode changes. Theme updates use the main palette and reach the title text,
 * the pictogram and themed actionners in both panels.
 */
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Resizing;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    public partial class MainTopTitle : UserControl, IUserControlBase, IUserTheme, IResizeApplication
    {
        #region Private properties
        /// <summary>
        /// Pixel sizes of the grid rows; in normal mode the control height is title plus buttons,
        /// 100 + 50 = 150, plus 80 when the pictogram shows, giving 230.
        /// </summary>
        private const int I_MAX_TITLE_ROW = 100;
        private const int I_MIN_TITLE_ROW = 70;
        private const int I_MAX_PICTO_ROW = 80;
        private const int I_MAX_BUTTONS_ROW = 50;

        /// <summary>
        /// true => in short display state
        /// false => in normal display state
        /// </summary>
        private bool m_isShortState;

        /// <summary>
        /// true => displaying the picto
        /// false => no display of the picto
        /// </summary>
        private bool m_bPictoVisible;

        /// <summary>
        /// Containing all actionners
        /// </summary>
        private List<UIElement> m_listActionners = new List<UIElement>();
        #endregion

        #region Constructor
        public MainTopTitle() {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region IUserTheme implementation
        public void updateUserTheme( UserTheme theme ) {
            updateUserTheme( theme.main );
        }
        public void updateUserTheme( UITheme uitheme ) {
            this.tbPageTitle.Foreground = ColorAdapter.getBrush( uitheme.text_main );
            this.picto.updateUserTheme( uitheme );
            // Both panels are walked because the actionners sit in whichever panel matches the
            // current mode, and the other panel is empty.
            foreach ( UIElement ui in this.stackedFull.Children )
                if ( ui is IUserTheme )
                    ( ui as IUserTheme ).updateUserTheme( uitheme );
            foreach( UIElement ui in this.stackedShort.Children )
                if ( ui is IUserTheme )
                    ( ui as IUserTheme ).updateUserTheme( uitheme );
        }
        #endregion

        #region IUserControlBase
        public void initializeInternalComponents() {
            // Runs while m_isShortState is still false, so the control starts 150 pixels high with
            // the pictogram collapsed.
            displayPictogram( false );
        }

        public void localizeComponents() { }
        #endregion

        #region IResizeApplication implementation
        public void updateFontCoefficient( double coefficient ) { }
        public void updateScreenSize( eApplicationSize appSize ) { }
        #endregion

        /// <summary>
        /// Display the title in the short version display
        /// </summary>
        /// <param name="bDisplayState">
        /// true => display the title in short display mode
        /// false => display the title in normal display mode
        /// </param>
        public void shortDisplay( bool bDisplayState ) {
            if ( bDisplayState ) {
                this.rowMainTitle.Height = new GridLength( MainTopTitle.I_MIN_TITLE_ROW, GridUnitType.Pixel );
                // A zero-height buttons row hides the full panel; the actionners are shown in the
                // short panel instead, within the 70-pixel title row.
                this.rowDisplayFull.Height = new GridLength( 0, GridUnitType.Pixel );

                // Both panels are cleared before re-adding because a WPF element can belong to
                // only one panel at a time, and adding it while it is still in the other panel
                // throws.
                this.stackedShort.Children.Clear();
                this.stackedFull.Children.Clear();
                foreach ( UIElement itemUi in this.m_listActionners )
                    this.stackedShort.Children.Add( itemUi );
                
                this.Height = MainTopTitle.I_MIN_TITLE_ROW;
                this.tbPageTitle.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else {
                this.rowMainTitle.Height = new GridLength( MainTopTitle.I_MAX_TITLE_ROW, GridUnitType.Pixel );
                this.rowDisplayFull.Height = new GridLength( MainTopTitle.I_MAX_BUTTONS_ROW, GridUnitType.Pixel );

                this.stackedShort.Children.Clear();
                this.stackedFull.Children.Clear();
                foreach ( UIElement itemUi in this.m_listActionners )
                    this.stackedFull.Children.Add( itemUi );

                this.Height = MainTopTitle.I_MAX_TITLE_ROW + MainTopTitle.I_MAX_BUTTONS_ROW;
                if ( this.m_bPictoVisible )
                    this.Height += MainTopTitle.I_MAX_PICTO_ROW;
                this.tbPageTitle.HorizontalAlignment = HorizontalAlignment.Center;
            }
            // The state has to be stored before displayPictogram is called, because that method
            // branches on it.
            this.m_isShortState = bDisplayState;
            displayPictogram( this.m_bPictoVisible );
        }

        public void setTitle( string title ) { this.tbPageTitle.Text = title; }

        public void displayPictogram( SegeoPictogram picto, bool bPictoVisible ) {
            this.picto.setPictogram( picto );
            displayPictogram( bPictoVisible );
        }

        /// <summary>
        /// Display or hide the pictogram
        /// </summary>
        /// <param name="bPictoVisible">
        /// true => display
        /// false => do not display
        /// </param>
        public void displayPictogram( bool bPictoVisible ) {
            int iRowSize = 0;

            // In short mode the pictogram shares the title row: it is aligned left, the title is
            // pushed 100 pixels right to make room, the pictogram row stays at zero height and the
            // control height is left as it is.
            if ( this.m_isShortState ) {
                this.picto.HorizontalAlignment = HorizontalAlignment.Left;
                if ( bPictoVisible ) {
                    this.picto.Visibility = Visibility.Visible;
                    this.picto.Margin = new Thickness( 5 );

                    this.tbPageTitle.Margin = new Thickness( 100, 0, 0, 0 );
                }
                else {
                    this.picto.Visibility = Visibility.Collapsed;
                    this.tbPageTitle.Margin = new Thickness( 5 );
                }
                iRowSize = 0;
                this.picto.updateScreenSize( eApplicationSize.Medium );
            }
            else {
                // In normal mode the pictogram gets its own 80-pixel row and is centered above the
                // title.
                picto.HorizontalAlignment = HorizontalAlignment.Center;
                if ( bPictoVisible ) {
                    this.picto.Visibility = Visibility.Visible;
                    iRowSize = MainTopTitle.I_MAX_PICTO_ROW;
                }
                else {
                    this.picto.Visibility = Visibility.Collapsed;
                    iRowSize = 0;
                }

                // The height follows the requested visibility, so showing or hiding the
                // pictogram here resizes the control.
                this.Height = MainTopTitle.I_MAX_TITLE_ROW + MainTopTitle.I_MAX_BUTTONS_ROW + iRowSize;

                this.picto.updateScreenSize( eApplicationSize.Large );
                this.tbPageTitle.Margin = new Thickness( 0 );
            }

            // E.g. normal mode with the pictogram visible gives an 80-pixel row; short mode gives
            // 0.
            this.rowMainPicto.Height = new GridLength( iRowSize, GridUnitType.Pixel );

            // keep process on boolean
            this.m_bPictoVisible = bPictoVisible;
        }


        /// <summary>
        /// Display the given UIElement object in the stacked panel depending of the short display state or not
        /// </summary>
        /// <param name="ui"></param>
        public void addActionners( UIElement ui ) {
            // The element is recorded in the list and also shown at once in the panel for the
            // current mode, so a later shortDisplay call can move it to the other panel.
            if ( this.m_isShortState ) {
                this.m_listActionners.Add( ui );
                this.stackedShort.Children.Add( this.m_listActionners[this.m_listActionners.Count - 1] );
            }
            else {
                this.m_listActionners.Add( ui );
                this.stackedFull.Children.Add( this.m_listActionners[this.m_listActionners.Count - 1] );
            }
        }
    }
}
