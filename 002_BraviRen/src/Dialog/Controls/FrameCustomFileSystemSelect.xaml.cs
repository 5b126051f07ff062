/*
 * Lists the custom frame configurations available to the user in a combo box and turns the chosen
 * entry into a value for the hosting dialog. At construction, getFileList reads an index file
 * whose path comes from FileConfiguration. It keeps each listed entry whose file exists and parses
 * as a FrameCustomConfiguration, storing it in m_dicFiles keyed by user name, and those keys fill
 * the combo box. getValues looks the selection up in that dictionary and reads the file again, so
 * edits made on disk after loading are picked up. updateUserType adds an extra Bluetooth entry for
 * elevated user types.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using BraviRen.Configuration;
using BraviRen.Model;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour FrameCustomFileSystemSelect.xaml
    /// </summary>
    public partial class FrameCustomFileSystemSelect : UserControl, IUserControlBase, IDialogInterface, IUserTheme
    {
        /// <summary>
        /// Path of the index file, read again from FileConfiguration on each getFileList call.
        /// </summary>
        private string m_strCustomFrameFilePath = "";
        /// <summary>
        /// Maps the entry's user name, as shown in the combo box, to the path of its configuration
        /// file.
        /// </summary>
        private Dictionary<string, string> m_dicFiles = new Dictionary<string, string>();

        public FrameCustomFileSystemSelect()
        {
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        #region Interface implementation

        #region IUserControlBase

        public void initializeInternalComponents()
        {
            this.updateUserTheme(new UserTheme());
            this.getFileList();
        }

        public void localizeComponents()
        {
            this.cbbCustomFrame.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("FrameCustomFileSystemSelect_cbbCustomFrame"));
        }

        #endregion IUserControlBase

        #region IDialogInterface

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            // A selection that matches a loaded name is read from disk at each call and parsed
            // into a new FrameCustomConfiguration.
            if (this.m_dicFiles.ContainsKey(this.cbbCustomFrame.getSelectedValue()))
            {
                FrameCustomConfiguration val = new FrameCustomConfiguration();
                string content = File.ReadAllText(this.m_dicFiles[this.cbbCustomFrame.getSelectedValue()]);
                val.fromJson(content);
                return val;
            }
            else if (this.cbbCustomFrame.getSelectedValue().Equals("BLUECOLD"))
            {
                // Returned as a plain string rather than a configuration object, so the result may
                // be a FrameCustomConfiguration, a string or null.
                return "BLUECOLD";
            }
            // Null when nothing matching is selected.
            return null;
        }

        public void onNotifyUpdate(object target)
        {
            // The target argument is not used; listeners receive the values computed at this
            // moment.
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }

        public void setValues(object value)
        {
        }

        #endregion IDialogInterface

        #region IUserTheme

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.cbbCustomFrame.updateUserTheme(uitheme);
        }

        #endregion IUserTheme

        #endregion Interface implementation

        private void getFileList()
        {
            this.m_strCustomFrameFilePath = FileConfiguration.getInstance().getCustomFramePath();
            // The combo box is emptied before it is rebuilt from the dictionary.
            this.cbbCustomFrame.clearValues();
            if (File.Exists(this.m_strCustomFrameFilePath))
            {
                string content = File.ReadAllText(this.m_strCustomFrameFilePath);
                CustomFrameFileSystem val = new CustomFrameFileSystem();
                val.fromJson(content);
                foreach (CustomFrameFileSystem.CustomFrameFileSystemFiles file in val.Files)
                {
                    // Entries whose file is missing are skipped.
                    if (File.Exists(file.FilePath))
                    {
                        string content2 = File.ReadAllText(file.FilePath);
                        FrameCustomConfiguration frameCustomConfiguration = new FrameCustomConfiguration();
                        // Only files whose JSON parses (fromJson returns true) are listed. On a
                        // duplicate user name the first entry in the index wins, so two entries
                        // named "Lab" keep the first path.
                        if (frameCustomConfiguration.fromJson(content2) && !this.m_dicFiles.ContainsKey(file.UserName))
                        {
                            this.m_dicFiles.Add(file.UserName, file.FilePath);
                        }
                    }
                }
            }
            // When the index file is missing the dictionary is left as it is, which at
            // construction means an empty combo box.
            this.cbbCustomFrame.addValues(this.m_dicFiles.Keys);
        }

        public void updateUserType(EnuUserType userType)
        {
            // Analyst, SuperAnalyst, Manufacturer and Administrator get the extra entry; other
            // user types leave the combo box as loaded.
            if (userType.Equals(EnuUserType.Analyst) || userType.Equals(EnuUserType.SuperAnalyst) || userType.Equals(EnuUserType.Manufacturer) || userType.Equals(EnuUserType.Administrator))
            {
                // The loaded names and the Bluetooth constant are passed together as one list.
                this.cbbCustomFrame.addValues(new List<string>(this.m_dicFiles.Keys)
                {
                    BluetoothObjectFactory.STR_BLUE_COLD
                });
            }
        }
    }
}
