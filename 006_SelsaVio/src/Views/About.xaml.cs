/*
 * Shows an About page with the product name, the running executable's name and file version, and
 * the tag library's name and version, coloured from the default theme's component colours. For
 * white-mark builds, MainWindow calls updateDefaultImage and updateTile to replace the logo and
 * the displayed name.
 */
using JalnotorTagClassLibrary;
using SelsaVio.Controller;
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour About.xaml
    /// </summary>
    public partial class About : UserControl, IUserControlBase, IUserTheme
    {
        #region variables

        /// <summary>
        /// The default name shown until updateTile replaces it with a configured title.
        /// </summary>
        private const string KEY_SOFTWARE_NAME = "SelsaVio";

        #endregion

        #region constructor

        public About()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion

        #region implementation of IUserControlBase

        public void initializeInternalComponents()
        {
            tbSoftwareName.Text = KEY_SOFTWARE_NAME;
            tbSoftwareVersion.Text = getSoftwareVersion();
            tbJalnotorClassTagLibVersion.Text = string.Format("{0} {1}", Version.getSoftwareName(),  Version.getVersion());
            // The theme is applied during construction, so the page is coloured before MainWindow
            // ever shows it.
            updateUserTheme(new UserTheme().component);
        }

        public void localizeComponents()
        {
            
        }
        #endregion
        #region IUserTheme
        /// <summary>
        /// Forwards only the component part of the theme, the same part the constructor uses.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            stackedAbout.Background = ColorAdapter.getBrush(uitheme.background);
            tbSoftwareName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbSoftwareVersion.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbJalnotorClassTagLibVersion.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        /// <summary>
        /// The ellipse is made visible even when the file is missing. The method returns true
        /// whenever no exception occurs, missing file included, and false only if loading throws.
        /// OnLoad reads the whole file at EndInit, and IgnoreImageCache makes a file that changed
        /// on disk load fresh instead of coming from WPF's cache.
        /// </summary>
        public bool updateDefaultImage(string filepath)
        {
            try 
            {
                ellipseImaged.Visibility = System.Windows.Visibility.Visible;
                if (System.IO.File.Exists(filepath))
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    bitmap.UriSource = new System.Uri(filepath, System.UriKind.RelativeOrAbsolute);
                    bitmap.EndInit();
                    imgUser.ImageSource = bitmap;    
                }
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Only replaces the name text. The version lines keep showing the executable and library
        /// versions.
        /// </summary>
        public void updateTile(string title)
        {
            tbSoftwareName.Text = title;
        }
        #endregion

        #region private

        /// <summary>
        /// Combines the AppDomain's friendly name with the FileVersion of the executing assembly's
        /// file, producing text of the form "name version : fileversion".
        /// </summary>
        public string getSoftwareVersion()
        {
            var friendlyName = System.AppDomain.CurrentDomain.FriendlyName;

            System.Diagnostics.FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return (string.Format("{0} version : {1}", friendlyName, fileVersionInfo.FileVersion));
        }
        #endregion
    }
}
