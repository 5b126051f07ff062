using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Tools;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour ProfilePictureSelector.xaml
    /// </summary>
    public partial class ProfilePictureSelector : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Current user path for save image
        /// </summary>
        private string m_strCurrentUserPath = string.Empty;

        /// <summary>
        /// Reference for USER_AVATAR. Custom user avatar filename.
        /// </summary>
        public static readonly string USER_AVATAR = UserImageTools.USER_AVATAR;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProfilePictureSelector()
        {
            // The named elements must exist before theming, localization and the first picture
            // update touch them.
            InitializeComponent();

            initializeInternalComponents();

            // Sets the shared translation locale from the current thread culture before reading
            // tooltip texts.
            localizeComponents();

            // Update default user path
            updateDefaultUserPath();

            // Update picture with default user
            updatePicture();
        }

        /// <summary>
        /// Get default avatar path
        /// </summary>
        /// <returns>The complete default avatar path</returns>
        private string getDefaultAvatarPath()
        {
            return string.Format("{0}/{1}", 
              getDefaultUserPath(), USER_AVATAR);
        }

        /// <summary>
        /// Get default user path
        /// </summary>
        /// <returns>The complete default user path</returns>
        private string getDefaultUserPath()
        {
            // No separator is added, so AppUsersFolder is expected to end with one.
            return string.Format("{0}{1}",
                JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppUsersFolder,
                JALNOTORFileSystem.KEY_DEFAULT_USER);
        }

        /// <summary>
        /// Get user path
        /// </summary>
        /// <param name="userName">The userName to make path</param>
        /// <returns>The complete user path.</returns>
        private string getUserPath(String userName)
        {
            // Same concatenation as the default path, with the given user name in place of the
            // default key.
            return string.Format("{0}{1}",
                JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppUsersFolder,
                userName);
        }

        /// <summary>
        /// Update default user path
        /// </summary>
        private void updateDefaultUserPath()
        {
            // The control starts on the default user until updateCurrentUserPath finds a folder
            // for a real user.
            m_strCurrentUserPath = getDefaultUserPath();
        }

        /// <summary>
        /// Update user path from parameters.
        /// Typically, from windows login inputs
        /// </summary>
        public void updateCurrentUserPath(string userName)
        {
            string userPath = getUserPath(userName);

            // An unknown user keeps the previous path, so the default user's avatar is shown and
            // written until a folder exists for this name.
            if (Directory.Exists(userPath))
            {
                m_strCurrentUserPath = userPath;
            }
        }

        /// <summary>
        /// Update picture.
        /// Show user avatar or user default if does not exist.
        /// </summary>
        public void updatePicture()
        {
            // Any failure while loading the image, such as a corrupt or locked file, ends in the
            // placeholder circle rather than an exception in the caller.
            try
            {
                // Starts from the image view; clear() switches back to the placeholder when no
                // file exists or loading fails.
                lblUser.Visibility = Visibility.Hidden;
                ellipsePicto.Visibility = Visibility.Hidden;
                ellipseImaged.Visibility = Visibility.Visible;

                string userAvatarFilePath = m_strCurrentUserPath + "/" + USER_AVATAR;

                // First of all, if exist file in user directory
                if (File.Exists(userAvatarFilePath))
                {
                    BitmapImage img = new BitmapImage();
                    img.BeginInit();
                    // OnLoad reads the whole file into memory at EndInit and releases the file, so
                    // the avatar can later be deleted or overwritten while it is still shown.
                    img.CacheOption = BitmapCacheOption.OnLoad;
                    // Bypasses WPF's image cache keyed by URI; the avatar path never changes, so
                    // without this a replaced avatar would keep showing the old picture.
                    img.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    // The users folder is absolute, so the path is given as an absolute address.
                    img.UriSource = new Uri(Path.GetFullPath(userAvatarFilePath),
                        UriKind.Absolute);
                    img.EndInit();
                    imgUser.ImageSource = img;
                }
                else
                {
                        // If does not exist user avatar
                        // Use simple picture and user initial generator
                        clear();
                }
            }
            catch
            {
                // In the worst case, only draw a circle
                clear();
            }
        }

        /// <summary>
        /// Clear content.
        /// </summary>
        public void clear()
        {
            // Shows the placeholder ellipse and label and hides the image; the previous
            // ImageSource is left on the brush.
            lblUser.Visibility = Visibility.Visible;
            ellipsePicto.Visibility = Visibility.Visible;
            ellipseImaged.Visibility = Visibility.Hidden;
        }

        public void initializeInternalComponents()
        {
            // Picto
            btnSelectImage.setPictogram(SegeoPictogram.Camera);
            btnSelectImage.evCircleButtonClick +=
                new ClickHandler(BtnSelectImage_evCircleButtonClick);

            // Update theme
            updateUserTheme(new UserTheme().main);
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary
                        .setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // Tooltip
            btnSelectImage.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary
                        .get("UcProfilePictureSelector_btnSelectImage"));

            btnSelectImage.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary
                        .get("UcProfilePictureSelector_btnSelectImage_explanation"));
        }

        /// <summary>
        /// Nothing happens when the dialog is cancelled; otherwise the picture is refreshed whether
        /// or not the save worked.
        /// </summary>
        private void BtnSelectImage_evCircleButtonClick(object sender)
        {
            // Create an OpenFileDialog
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Set filter for file extension
            openFileDialog.Filter = "JPG|*.jpg|" +
                "JPEG|*.jpeg|" +
                "PNG|*.png|" +
                "BMP|*.bmp";

            // Launch dialog
            if (openFileDialog.ShowDialog() == true)
            {
                try
                {

                    // Set default user avatar path
                    
                    string defaultUserAvatarFilePath = m_strCurrentUserPath + "/" + USER_AVATAR;

                    // Delete picture if exist in user path
                    if (File.Exists(defaultUserAvatarFilePath))
                    {
                        // Manage image source
                        imgUser.ImageSource = null;

                        // The image source is cleared first so the control stops showing the file
                        // before it is removed and replaced.
                        File.Delete(defaultUserAvatarFilePath);
                    }

                    // Get image reference
                    Bitmap bmp = new Bitmap(openFileDialog.FileName);

                    // Resizes to 200 x 200 with a quality value of 128 and writes to the same
                    // avatar name, whatever format was picked.
                    ImageHandler imgHandler = new ImageHandler();

                    // Save image
                    imgHandler.Save(bmp, 
                        200, 
                        200,
                        128, 
                        defaultUserAvatarFilePath);
                }
                catch (Exception ex)
                {
                    // A failed save is only logged; updatePicture still runs below and falls back
                    // to the placeholder if no avatar file is left.
                    LoggerHandler.getInstance().Logger.add(new LogItem("User cannot save is own avatar : " + ex.Message, EnuLogLevel.Error,
    EnuLogOrigin.CORE_MANAGER));
                }

                // Update internal pictures
                updatePicture();
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// The placeholder ellipse and label share the main text colour so they read as one
        /// pictogram.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            ellipsePicto.Fill = ColorAdapter.getBrush(uitheme.text_main);
            lblUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            btnSelectImage.updateUserTheme(uitheme);
        }
    }
}
