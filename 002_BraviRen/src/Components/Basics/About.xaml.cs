/*
 * Displays an about panel that paints itself with the default UserTheme on construction. Callers
 * then set the software name, append one text line per software version and can load a picture
 * into the ellipse. Theme updates invert the colours inside the panel, so the version lines are
 * drawn in the background colour over a fill of the main text colour.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour About.xaml
    /// </summary>
    public partial class About : UserControl,IUserControlBase,IUserTheme
    {
        public About()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent because the theme step writes to named elements that
            // exist only once the XAML is loaded.
            initializeInternalComponents();

            localizeComponents();

        }

        public void initializeInternalComponents()
        {
            this.updateUserTheme(new UserTheme().component);
           

        }

        #region IUserControlBase

        public void localizeComponents()
        {
            
        }

        #endregion IUserControlBase

        #region IUserTheme

        /// <summary>
        /// Set once to the default theme and read only by addSoftwareVersion; neither
        /// updateUserTheme overload assigns it.
        /// </summary>
        private UITheme m_uiThemeInternal = new UserTheme().component;

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.stackedAbout.Background = ColorAdapter.getBrush(uitheme.text_main);

            this.tbSoftwareName.Foreground =ColorAdapter.getBrush(uitheme.text_input);
            // Recolours only direct TextBlock children, which includes lines already added by
            // addSoftwareVersion.
            foreach (UIElement oneUIElement in this.stackedAbout.Children)
            {
                if (oneUIElement is TextBlock)
                {
                    (oneUIElement as TextBlock).Foreground = ColorAdapter.getBrush(uitheme.background);
                }
            }


        }

        /// <summary>
        /// Appends one line per call, for example ("Core", "1.2") gives "Core 1.2"; repeated names
        /// are added again, not merged.
        /// </summary>
        public void addSoftwareVersion(string name , string version)
        {


            TextBlock oNew = new TextBlock();
            oNew.FontFamily = new FontFamily("Roboto Thin");

            oNew.Margin = new Thickness(20,0,20,5);
            oNew.Text = string.Format("{0} {1}",name,version);
            oNew.Foreground = ColorAdapter.getBrush(m_uiThemeInternal.background);
            this.stackedAbout.Children.Add(oNew);
        }

        public void setSoftwareName(string softwarename)
        {
            this.tbSoftwareName.Text = softwarename;
        }


        #endregion IUserTheme

        public bool updateDefaultImage(string filepath)
        {

            try
            {
                this.ellipseImaged.Visibility = Visibility.Visible;
                // A missing file still returns true with the ellipse visible; false comes only
                // from an exception while loading.
                if (System.IO.File.Exists(filepath))
                {

                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad reads the whole file during EndInit so it is not kept open, and
                    // IgnoreImageCache rereads a path that was loaded before.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.UriSource = new Uri(filepath, UriKind.RelativeOrAbsolute);
                    image.EndInit();

                    // applique l'image à l'ellipsis
                    this.imgUser.ImageSource = image;
                    
                }

                return true;

            }
            catch (Exception)
            {

                return false;


            }
        }
    }
}
