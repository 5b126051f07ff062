using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    public partial class MenuLevel2 : UserControl, IUserControlBase, IUserTheme
    {
        public event MenuItemClickEventHandler evMenuItemClicked;

        /// <summary>
        /// Section name to display values, in insertion order. Duplicate values within a section
        /// are kept and each shows as its own entry.
        /// </summary>
        private Dictionary<string, List<string>> m_mapItems = new Dictionary<string, List<string>>();

        /// <summary>
        /// Store the current picto in order to update the item pictogram with the current value 
        /// when the GUI is updated
        /// </summary>
        public SegeoPictogram m_currPicto = SegeoPictogram.StatusCircleQuestionMark;
        /// <summary>
        /// Theme used for the sections and items built by the GUI update
        /// </summary>
        public UITheme m_uitheme = new UITheme();

        #region Constructor
        public MenuLevel2() {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region IUserControlBase implementation
        public void initializeInternalComponents() {
            this.wTitleMenu.setUnpinButtonVisible( false );
            updateUserTheme( this.m_uitheme );
        }

        public void localizeComponents() { }
        #endregion

        #region IUSerTheme
        public void updateUserTheme( UserTheme theme ) {
            updateUserTheme( theme.main );
        }
        /// <summary>
        /// This updates only the fixed parts. Sections and items are built from m_uitheme in
        /// updateGUI, and this method never assigns m_uitheme, so they keep the theme they were
        /// built with.
        /// </summary>
        public void updateUserTheme( UITheme uitheme ) {
            this.wTitleMenu.updateUserTheme( uitheme );
            this.gridSearch.Background = ColorAdapter.getBrush( uitheme.background );
            this.lblPictoSearch.Foreground = ColorAdapter.getBrush( uitheme.text_main );
            this.stackedSummary.Background = ColorAdapter.getBrush( uitheme.background );
        }
        #endregion

        /// <summary>
        /// Define the title of the menu
        /// </summary>
        /// <param name="_strTitle"></param>
        public void setMenuTitle( string _strTitle ) {
            this.wTitleMenu.setTitle( _strTitle );
        }

        /// <summary>
        /// Defines the pictogram of the menu
        /// </summary>
        /// <param name="_e"></param>
        public void setPictogram( SegeoPictogram _e ) {
            this.m_currPicto = _e;
            this.wTitleMenu.setPictogram( _e );
        }

        /// <summary>
        /// Add new key item in the menu list
        /// </summary>
        /// <param name="_strKey">section the value belongs to</param>
        /// <param name="_strDisplayValue">value to display in the section</param>
        public void addMenuItem( string _strKey, string _strDisplayValue ) {
            // A new section is created on the first value for its key.
            if ( this.m_mapItems.ContainsKey( _strKey ) )
                this.m_mapItems[_strKey].Add( _strDisplayValue );
            else {
                this.m_mapItems.Add( _strKey, new List<string>() );
                this.m_mapItems[_strKey].Add( _strDisplayValue );
            }
        }

        /// <summary>
        /// empty the menu
        /// </summary>
        public void clearMenuItem() {
            // Only the data is emptied; the displayed items stay until updateGUI is called.
            this.m_mapItems.Clear();
        }

        /// <summary>
        /// update the graphical interface 
        /// </summary>
        public void updateGUI() {
            this.updateGUI( string.Empty );
        }

        /// <summary>
        /// update the graphical interface with the filter
        /// </summary>
        /// <param name="_strFilter"></param>
        public void updateGUI( string _strFilter ) {
            // Everything is rebuilt on every call, including on every keystroke in the search box.
            // New items and click handlers are created each time, and the discarded items are
            // simply dropped.
            this.stackedSummary.Children.Clear();
            foreach ( KeyValuePair<string, List<string>> kvp in this.m_mapItems ) {
                DisplaySection section = new DisplaySection();
                section.setSectionName( kvp.Key );
                section.updateUserTheme( this.m_uitheme );
                this.stackedSummary.Children.Add( section );

                foreach ( string _str in kvp.Value ) {
                    LeftMenuItem mi = new LeftMenuItem();
                    mi.setName( _str );
                    mi.setColor( ColorAdapter.getBrush( this.m_uitheme.text_main ) );
                    mi.setVisibleNextMenuLevel( false );
                    mi.setAssociatedSection( kvp.Key );
                    mi.evClick += new ClickEventHandler( Mi_evClick );
                    mi.setPicto( this.m_currPicto );

                    // An empty filter shows all items. Otherwise matching is case-sensitive and
                    // ordinal, with a substring anywhere in the value. Section headers are always
                    // added, even when none of their items match.
                    if ( _strFilter.Equals( string.Empty ) )
                        this.stackedSummary.Children.Add( mi );
                    else if ( _str.Contains( _strFilter ) )
                        this.stackedSummary.Children.Add( mi );
                }
            }
        }

        /// <summary>
        /// Launch from a left menu item click
        /// </summary>
        /// <param name="sender"></param>
        private void Mi_evClick( object sender ) {
            // The click reports the menu title, the item's section and its key. The sender is
            // expected to be a LeftMenuItem; any other sender would throw here.
            this.evMenuItemClicked?.Invoke( this, wTitleMenu.getTitle(), ( sender as LeftMenuItem ).getAssociatedSection(), ( sender as LeftMenuItem ).getKey() );
        }

        /// <summary>
        /// On text changed launch GUI update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbSearchBox_TextChanged( object sender, TextChangedEventArgs e ) {
            this.updateGUI( this.tbSearchBox.Text );
        }
    }
}
