/*
 * A startup splash window that shows a progress bar, a status line, title texts and an optional
 * PNG brand image while the application loads. The constructor builds the XAML, sets the progress
 * range and user theme, then fills the default localized texts, and hooks Loaded so the native
 * window style can be changed once a window handle exists. Callers push progress with
 * updateProgression and finish with CloseSplashscreen, which raises evLoadingCompleted and then
 * closes the window.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Dialog
{
    /// <summary>
    /// Logique d'interaction pour Splashscreen.xaml
    /// </summary>
    public partial class Splashscreen: Window, IUserControlBase, IUserTheme
    {
        #region Constructor
        public Splashscreen()
        {
            // InitializeComponent must run first because the later steps write into the
            // XAML-defined controls.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            this.Loaded += Splashscreen_Loaded;
        }

        public void setTitle(string title)
        {
            // An empty title leaves the label unchanged.
            if (!title.Equals(string.Empty))
            {
                lblMainTitle.Content = title;
            }
        }

        public void setSubtitle(string strDisplayLabel)
        {
            // Overwrites the welcome text that localizeComponents placed in the subtitle.
            lblMainSubtitle.Content = strDisplayLabel;

        }

        #endregion
        private const string FORMAT_PNG = "png";
        public void updateTitleImage(string imagepath)
        {
            try
            {
                // Returns without touching the window when the file does not exist or the path
                // does not contain "png" anywhere, so the image area keeps whatever state it had.
                if (!System.IO.File.Exists(imagepath)) return;
                if (!imagepath.Contains(FORMAT_PNG)) return;
                rectTitleImage.Visibility = Visibility.Visible;

                string pathtobrandingImage = imagepath;
                if (System.IO.File.Exists(pathtobrandingImage))
                {
                    BitmapImage bmi_toLoad = new BitmapImage();
                    bmi_toLoad.BeginInit();
                    bmi_toLoad.CacheOption = BitmapCacheOption.OnDemand;
                    bmi_toLoad.CreateOptions = BitmapCreateOptions.DelayCreation;
                    // The existing path is made absolute, so it is resolved against the same
                    // working directory that File.Exists used.
                    bmi_toLoad.UriSource = new Uri(Path.GetFullPath(pathtobrandingImage), UriKind.Absolute);
                    bmi_toLoad.EndInit();
                    imgWhiteMark.ImageSource = bmi_toLoad;

                    // The rectangle is sized to the bitmap's width and height in
                    // device-independent units, and the window grows by twice the image height;
                    // for a 40-unit-high image the window becomes 80 units taller, and each
                    // further successful call adds that height again.
                    rectTitleImage.Width = bmi_toLoad.Width;
                    rectTitleImage.Height = bmi_toLoad.Height;

                    this.Height += 2 * bmi_toLoad.Height;
                }
                else
                {
                    this.clear();
                }
            }
            catch
            {
                // Any failure while loading the image hides the image area through clear instead
                // of propagating.
                this.clear();
            }

        }
        public void clear()
        {
            try
            {
                // Exceptions are swallowed so clear can be used from the catch block of
                // updateTitleImage without throwing again.
                rectTitleImage.Visibility = Visibility.Hidden;
                imgWhiteMark.ImageSource = null;

            }
            catch { }
        }


        #region External Components Connections
        public void initializeInternalComponents()
        {

            // updateProgression expects a percentage within this 0–100 range; WPF coerces values
            // outside Minimum and Maximum to the nearest bound.
            progressLoading.Maximum = 100;
            progressLoading.Minimum = 0;
            progressLoading.Value = 0;

            // Uses the theme stored in the user configuration, so DmConfiguration must already be
            // loaded when the splash is built.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);


        }

        /// <summary>
        /// Raised by CloseSplashscreen just before the window closes.
        /// </summary>
        public event LoadingComplemteEventHandler evLoadingCompleted;
        public void localizeComponents()
        {
            lblMainSubtitle.Content = Properties.Resources.Splashscreen_Welcome;
            lblStateDisplay.Content = Properties.Resources.Splashscreen_LoadingParameters;

        }
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is applied to this window.
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.lblMainTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblMainSubtitle.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            this.lblStateDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_input);
        }        
        #endregion

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private const int GWL_STYLE = -16;
        /// <summary>
        /// Clearing this style bit removes the system menu and with it the title-bar buttons, so
        /// the user cannot close the splash from its caption.
        /// </summary>
        private const int WS_SYSMENU = 0x80000; //context menu bar

        private void Splashscreen_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handler runs on Loaded because the native handle is available by then;
                // failures are logged instead of thrown.
                var hwnd = new WindowInteropHelper(this).Handle;
                SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("[Splashscreen_Loaded]\t{0}", ex.Message), EnuLogLevel.Error, EnuLogOrigin.APPLICATION));
            }
        }

        public void updateProgression(int iPurcentage, string strDisplayLabel)
        {
            // The label is replaced on each call, so the last call wins.
            progressLoading.Value = Convert.ToInt32(iPurcentage);
            lblStateDisplay.Content = strDisplayLabel;

        }
        public void CloseSplashscreen()
        {
            // Subscribers are notified before Close, while the splash is still open.
            if (evLoadingCompleted != null) evLoadingCompleted();
            this.Close();
        }
    }
}
