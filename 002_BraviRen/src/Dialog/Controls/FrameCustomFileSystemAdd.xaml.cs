/*
 * Provides a dialog control where the user names a custom frame and picks a JSON file for it.
 * getValues returns the name and path only after the file has been checked to exist and to parse
 * as a frame configuration.
 */
using static BraviRen.Model.CustomFrameFileSystem;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using System.IO;
using System.Threading;
using System.Windows.Controls;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour FrameCustomFileSystemAdd.xaml
    /// </summary>
    public partial class FrameCustomFileSystemAdd : UserControl, IDialogInterface, IUserTheme
    {
        #region CONSTRUCTORS

        public FrameCustomFileSystemAdd()
        {
            this.InitializeComponent();
            localize();

            // A freshly built UserTheme is applied, so the control is styled even before a caller
            // supplies its own theme.
            updateUserTheme(new UserTheme());
        }

        #endregion CONSTRUCTORS

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// UserName and FilePath are filled only when the name is non-empty, the file exists, and
        /// FrameCustomConfiguration.fromJson accepts its content; if any check fails, the new
        /// object keeps its initial property values.
        /// </summary>
        public object getValues()
        {
            CustomFrameFileSystemFiles custom = new CustomFrameFileSystemFiles();

            if (!tbUserName.getValue().Equals(string.Empty) &&
                File.Exists(fiPath.getValue()))
            {
                string fileContent = File.ReadAllText(fiPath.getValue());

                FrameCustomConfiguration frame = new FrameCustomConfiguration();
                if (frame.fromJson(fileContent))
                {
                    custom.UserName = tbUserName.getValue();
                    custom.FilePath = fiPath.getValue();
                }
            }

            // The object is returned whether or not the checks passed, so callers have to inspect
            // its properties to know if the input was accepted.
            return custom;
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, getValues());
        }

        public void setValues(object value)
        {
            // Nothing here
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbUserName.updateUserTheme(uitheme);
            fiPath.updateUserTheme(uitheme);
        }

        public void localize()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            tbUserName.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Name"));
            fiPath.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("Generic_File_Path"));
        }
    }
}
