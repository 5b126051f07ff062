/*
 * Hosts the application's side menu: a profile selector above a stack of menu items, switched
 * between a narrow 50-pixel and a wide 250-pixel width. The profile and logout events are not
 * stored here but forwarded to the embedded profile selector. The burger button only raises
 * evNotifyResize, so the listener decides whether to call shortDisplay. Theme and display-mode
 * changes fan out from this control to the profile selector and to each child item that supports
 * them.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Resizing;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    public partial class LeftMenu : UserControl, IUserControlBase, IUserTheme, IResizeApplication
    {
        /// <summary>
        /// Widths in pixels that shortDisplay applies for the wide and the narrow state.
        /// </summary>
        public static int LEFT_MENU_MAX_WITDTH = 250;
        public static int LEFT_MENU_MIN_WITDTH = 50;

        /// <summary>
        /// Raised with this control as sender when the burger button is clicked; the menu does not
        /// change its own width in response.
        /// </summary>
        public event NotifyUpdateMenuEventHandler evNotifyResize;
        /// <summary>
        /// Subscriptions are passed straight through to the profile selector under lockThis, so the
        /// handlers are raised by that child control.
        /// </summary>
        public event ClickProfileEventHandler evProfileClicked {
            add {
                lock ( lockThis ) {
                    this.profileSelector.evProfileClicked += value;
                }
            }
            remove {
                lock ( lockThis ) {
                    this.profileSelector.evProfileClicked -= value;
                }
            }
        }
        public event ClickLogoutEventHandler evLogoutClicked {
            add {
                lock ( lockThis ) {
                    this.profileSelector.evLogoutClicked += value;
                }
            }
            remove {
                lock ( lockThis ) {
                    this.profileSelector.evLogoutClicked -= value;
                }
            }
        }

        private object lockThis = new object();

        public LeftMenu() {
            InitializeComponent();
            initializeInternalComponents();
        }

        #region IUserControlBase
        public void initializeInternalComponents() { }
        public void localizeComponents() { }
        #endregion

        /// <summary>
        /// Visibility of the left menu
        /// </summary>
        /// <param name="bShortDisplayState"></param>
        public void shortDisplay( bool bShortDisplayState ) {
            double newDisplayWidth;
            if ( bShortDisplayState ) {
                // Setting MinWidth, MaxWidth and Width to the same value pins the width, e.g. 50
                // pixels in the short state, so layout can neither stretch nor shrink the menu.
                this.MinWidth = newDisplayWidth = this.MaxWidth = LeftMenu.LEFT_MENU_MIN_WITDTH;
                this.Width = newDisplayWidth;
            }
            else {
                this.MinWidth = newDisplayWidth = this.MaxWidth = LeftMenu.LEFT_MENU_MAX_WITDTH;
                this.Width = newDisplayWidth;
            }
            
            this.profileSelector.shortDisplay( bShortDisplayState );

            // Only LeftMenuItem children switch mode; other elements added through addItem keep
            // their layout.
            foreach ( UIElement ui in this.stackedMenuItems.Children )
                if ( ui is LeftMenuItem )
                    ( ui as LeftMenuItem ).shortDisplay( bShortDisplayState );
        }

        public void updateScreenSize( eApplicationSize appSize ) { }
        public void updateFontCoefficient( double coefficient ) { }

        public void allowUserLogin( bool state ) { this.profileSelector.setAllowUserLogin( state ); }
        public bool updateDefaultUserImage( string imagepath ) {
            // When the file is missing, false is returned and the profile selector's image is left
            // unchanged.
            if ( !System.IO.File.Exists( imagepath ) )
                return false;
            
            this.profileSelector.updateDefaultImage( imagepath );
            return true;
        }
        public bool updateDefaultUserJalnotor() { return this.profileSelector.updateDefaultJALNOTOR(); }
        public void setUserName( SyvoMex.Model.Users.UserBase user ) { 
            this.profileSelector.setUserName( user );
            // The user image is looked up from the login after the name has been set.
            this.profileSelector.updateUserImage( user.StrLogin );
        }
        
        public void addItem( UIElement _item ) {
            this.stackedMenuItems.Children.Add( _item );
        }
        public void clearItems() {
            this.stackedMenuItems.Children.Clear();
        }
        public void updatevisibility( string key, Visibility v ) {
            // Only the first LeftMenuItem whose key equals the given key changes visibility; the
            // loop stops there, so later items with the same key keep theirs.
            foreach ( UIElement ui in this.stackedMenuItems.Children )
                if ( ui is LeftMenuItem && ( ui as LeftMenuItem ).getKey().Equals( key ) ) {
                    ( ui as LeftMenuItem ).Visibility = v;
                    break;
                }
        }

        #region IUserTheme
        public void updateUserTheme( UserTheme theme ) {
            // The menu takes the theme's menu palette, whereas the title control takes the main
            // palette.
            updateUserTheme( theme.menu );
        }
        public void updateUserTheme( UITheme uitheme ) {
            this.gridMain.Background = ColorAdapter.getBrush( uitheme.background );
            this.profileSelector.updateUserTheme( uitheme );
            // Children that do not implement IUserTheme keep their current colors.
            foreach ( UIElement ui in this.stackedMenuItems.Children )
                if ( ui is IUserTheme )
                    ( ui as IUserTheme ).updateUserTheme( uitheme );
        }
        #endregion

        private void btnBurgerMenu_Click( object sender, RoutedEventArgs e ) {
            this.evNotifyResize?.Invoke( this );
        }
    }
}
