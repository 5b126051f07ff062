/*
 * Shows the signed-in user's name, a round avatar and a sign-out button, and reports profile and
 * sign-out clicks through two events. Avatars fall back in three steps: the user's own avatar
 * file, then the avatar file in the default user's folder (clearDefault), then an image embedded
 * in the resources (clearJALNOTOR). setUserName decides the label and whether sign-out shows, but
 * short state from shortDisplay overrides that and keeps the button collapsed. The translation
 * dictionary is a shared singleton, and localizeComponents changes its locale for every user of
 * it.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Resizing;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using SyvoMex.Tools;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour QuickUserProfileDisplay.xaml
    /// </summary>
    public partial class QuickUserProfileDisplay : UserControl, IUserControlBase, IUserTheme, IResizeApplication
    {
        //------------------------------------------------------------------------
        // Constants
        //------------------------------------------------------------------------
        // Path to default avatar
        private const String DEFAULT_AVATAR_PATH = ".../../Images/150x150_round_picto_jalnotor.png";

        // Default user name
        private const String STR_DEFAULT_USER_NAME = "default";
        
        // Avatar size
        public static readonly int MIN_ELLEPISE_SIZE = 40;
        public static readonly int MAX_ELLEPISE_SIZE = 80;

        //------------------------------------------------------------------------
        // Internal component
        //------------------------------------------------------------------------
        // Avatar
        public static readonly String USER_AVATAR = UserImageTools.USER_AVATAR;

        // Do we allow user to login ?
        private bool m_bAllowUserLogin = true;

        // Is the small display available
        private bool m_isShortState = false;

        //------------------------------------------------------------------------
        // Events
        //------------------------------------------------------------------------
        // Profile clicked
        public event ClickProfileEventHandler evProfileClicked;
        // Log out clicked
        public event ClickLogoutEventHandler evLogoutClicked;

        public QuickUserProfileDisplay()
        {
            // Must run first: the named elements used by the next two calls only exist after it.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            ellipseImaged.Stroke = Brushes.Black;
            ellipseImaged.StrokeThickness = 2;

            // Sign out button
            this.btnSignOut.setPictogram(SyvoMex.Icons.SegeoPictogram.SignOut);
            // The handler is added here, so calling initializeInternalComponents twice would raise
            // evLogoutClicked twice per click.
            this.btnSignOut.evCircleButtonClick += BtnSignOut_evCircleButtonClick;

            lblUserName.Content = string.Empty;
            lblUserName.Foreground = Brushes.Black;
        }

        public void localizeComponents()
        {
            // Translation
            String curLocale = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            // This sets the locale on the shared instance, so every later lookup anywhere uses the
            // current thread's culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(curLocale);

            btnSignOut.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_SignOut"));
            btnSignOut.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_SignOut_Item"));
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the component section of the user theme is applied.
            this.updateUserTheme(theme.component);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.ellipseImaged.Stroke = ColorAdapter.getBrush(uitheme.background);
            this.ellipseImaged.StrokeThickness = 2;

            this.lblUserName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnSignOut.updateUserTheme(uitheme);

        }

        public void setUserName(UserBase user)
        {
            // The comparison is case-sensitive, so a login of "Default" is treated as a normal
            // user.
            if(user.StrLogin.Equals(STR_DEFAULT_USER_NAME))
            {
                lblUserName.Content = user.StrLogin;
            }
            else if (!string.IsNullOrWhiteSpace(user.StrFirstName) || !string.IsNullOrWhiteSpace(user.StrLastName))
            {
                // Either name alone is enough, so first name "Ana" with no last name shows "Ana "
                // with a trailing space.
                lblUserName.Content = user.StrFirstName + " " + user.StrLastName;
            }
            else
            {
                lblUserName.Content = user.StrLogin;
            }

            // The default login never gets a visible sign-out button; in short state it stays
            // hidden for every user.
            if (user.StrLogin.Equals(STR_DEFAULT_USER_NAME))
            {
                showSignOutButton(false);
            }
            else
            {
                showSignOutButton(true);
            }
        }

        private String getDefaultAvatarPath()
        {
            // The folder and key are joined with no separator added, then "/" and the avatar file
            // name follow.
            String defaultFolder = String.Format("{0}{1}", JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppUsersFolder, JALNOTORFileSystem.KEY_DEFAULT_USER);

            return defaultFolder + "/" + USER_AVATAR;
        }
        
        public bool updateDefaultImage(String filepath)
        {
            try
            {
                if (File.Exists(filepath))
                {
                    string savePath = getDefaultAvatarPath();

                    // The picked file is copied to the default avatar path, then clearDefault
                    // reloads it from there, so the change shows whichever user is displayed.
                    UserImageTools.saveAvatar(filepath, savePath);

                    this.clearDefault();
                    return true;
                }

                this.clearDefault();

                return false;
            }
            catch
            {
                // Any exception skips the default file and goes straight to the embedded image.
                this.clearJALNOTOR();
                return false;
            }
        }

        public bool updateDefaultJALNOTOR()
        {
            // Save default JALNOTOR avatar to storage
            bool bStatus = UserImageTools.saveAvatar(Properties.Resources.Icon_Jalnotor_IoT, getDefaultAvatarPath());

            // Update display
            this.clearJALNOTOR();

            return bStatus;
        }

        public void updateUserImage(String userName)
        {
            try
            {
                ellipseImaged.Visibility = Visibility.Visible;

                // Load Avatar
                String pathUserFolder = String.Format("{0}{1}", JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppUsersFolder, userName);

                // For example, user "alice" gives the users folder followed by "alice/" and the
                // avatar file name.
                String pathAvatarImage = pathUserFolder + "/" + USER_AVATAR;

                if (File.Exists(pathAvatarImage))
                {
                    // load avatar
                    BitmapImage b = new BitmapImage();
                    b.BeginInit();
                    // OnLoad reads the whole file during EndInit and releases it, so saveAvatar
                    // can later overwrite the same path.
                    b.CacheOption = BitmapCacheOption.OnLoad;
                    // Without this, WPF could return a cached image for the same URI and hide a
                    // newly saved avatar.
                    b.CreateOptions = BitmapCreateOptions.IgnoreImageCache;

                    // The users folder is absolute, so the path is given as an absolute address.
                    b.UriSource = new Uri(Path.GetFullPath(pathAvatarImage), UriKind.Absolute);
                    b.EndInit();

                    //Set the image to the brush
                    imgUser.ImageSource = b;
                }
                else
                {
                    // A missing avatar file falls back to the default user's avatar and then to
                    // the embedded image.
                    this.clearDefault();
                }

            }
            catch
            {
                // Errors such as an unreadable or invalid image file end at the embedded image.
                this.clearJALNOTOR();
            }
        }

        /// <summary>
        /// Returns true only when the default avatar file exists and was loaded; false means the
        /// embedded image is shown.
        /// </summary>
        public bool clearDefault()
        {
            ellipseImaged.Visibility = Visibility.Visible;
            String path = getDefaultAvatarPath();

            if (File.Exists(path))
            {
                // load avatar
                BitmapImage b = new BitmapImage();
                b.BeginInit();
                b.CacheOption = BitmapCacheOption.OnLoad;
                b.CreateOptions = BitmapCreateOptions.IgnoreImageCache;

                b.UriSource = new Uri(Path.GetFullPath(path), UriKind.Absolute);
                b.EndInit();

                //Set the image to the brush
                imgUser.ImageSource = b;

                return true;
            }
            else
            {
                this.clearJALNOTOR();
                return false;
            }
        }

        public void clearJALNOTOR()
        {
            try
            {
                // Revert to default avatar !!!!
                System.Drawing.Bitmap bitmap = Properties.Resources.Icon_Jalnotor;
                MemoryStream ms = new MemoryStream();
                // WPF cannot use a System.Drawing bitmap directly, so it is encoded as PNG into
                // memory first.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // Save leaves ms positioned at its end, so a new stream over the copied bytes
                // starts reading at position zero.
                image.StreamSource = new MemoryStream(ms.ToArray());
                image.EndInit();

                // Set the image to the brush
                imgUser.ImageSource = image;
            }
            catch
            { }
        }

        /// <summary>
        /// When false, hover highlighting and all clicks on the avatar are ignored.
        /// </summary>
        public void setAllowUserLogin(bool state)
        {
            m_bAllowUserLogin = state;
        }

        private void showSignOutButton(bool isVisible)
        {
            // Short state wins over the requested visibility.
            if (m_isShortState)
            {
                btnSignOut.Visibility = Visibility.Collapsed;
                return;
            }

            if (!isVisible)
            {
                btnSignOut.Visibility = Visibility.Collapsed;
                return;
            }
            btnSignOut.Visibility = Visibility.Visible;
        }

        //------------------------------------------------------------
        // Events
        //------------------------------------------------------------
        #region "Events"
        private void ellipseImaged_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!m_bAllowUserLogin)
            {
                return;
            }

            // The hover highlight is undone on leave by setting black and 2, not any brush from
            // updateUserTheme.
            ellipseImaged.Stroke = Brushes.Orange;
            ellipseImaged.StrokeThickness = 3;
        }

        private void ellipseImaged_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!m_bAllowUserLogin)
            {
                return;
            }

            ellipseImaged.Stroke = Brushes.Black;
            ellipseImaged.StrokeThickness = 2;
        }

        private void ellipseImaged_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The checks below read the button states at the time of the press, not which button
            // changed.
            if (!m_bAllowUserLogin)
            {
                return;
            }

            // Right click
            if (e.MouseDevice.RightButton.Equals(System.Windows.Input.MouseButtonState.Pressed))
            {
                // Check if the sign out button is hidden
                if(btnSignOut.Visibility.Equals(System.Windows.Visibility.Collapsed))
                {
                    // Offer sign out through a context menu
                    ContextMenu menu = new ContextMenu();
                    MenuItem menuItem = new MenuItem();
                    menuItem.Header = LibLocalization.getInstance().TranslationDictionnary.get("Generic_SignOut");
                    menuItem.Click += Sign_out_item_Click;
                    menu.Items.Add(menuItem);
                    // A new menu replaces the previous one on each right-click, and it stays
                    // attached to the ellipse afterwards.
                    ellipseImaged.ContextMenu = menu;
                }
                else
                {
                    // Bubble the profile click
                    evProfileClicked?.Invoke(this);
                }
            }
            else
            {
                // Any press without the right button held raises the profile event.
                evProfileClicked?.Invoke(this);
            }   
        }

        private void Sign_out_item_Click(object sender, RoutedEventArgs e)
        {
            // Bubble the signout event
            this.evLogoutClicked?.Invoke(this);
        }

        private void BtnSignOut_evCircleButtonClick(object sender)
        {
            // Bubble the signout event
            evLogoutClicked?.Invoke(this);
        }

        /// <summary>
        /// True gives a 40 by 40 avatar with the name hidden; false gives 80 by 80 with name and
        /// sign-out shown.
        /// </summary>
        public void shortDisplay(bool bDisplayState)
        {
            // If true, make the size smaller
            if(bDisplayState)
            {
                ellipseImaged.Width = MIN_ELLEPISE_SIZE;
                ellipseImaged.Height = MIN_ELLEPISE_SIZE;
                // Hidden keeps the label's layout space, unlike the button, which is collapsed.
                lblUserName.Visibility = Visibility.Hidden;
                btnSignOut.Visibility = Visibility.Collapsed;
            }
            else
            {
                ellipseImaged.Width = MAX_ELLEPISE_SIZE;
                ellipseImaged.Height = MAX_ELLEPISE_SIZE;
                lblUserName.Visibility = Visibility.Visible;
                // This shows the button without checking the user, so setUserName must run again
                // to hide it for the default login.
                btnSignOut.Visibility = Visibility.Visible;
            }

            // Stored so that later showSignOutButton calls keep the button collapsed while short.
            m_isShortState = bDisplayState;
        }

        /// <summary>
        /// Size changes leave the layout as it is; only shortDisplay changes sizes.
        /// </summary>
        public void updateScreenSize(eApplicationSize appSize)
        {
        }

        public void updateFontCoefficient(double coefficient)
        {
        }
        #endregion
    }
}
