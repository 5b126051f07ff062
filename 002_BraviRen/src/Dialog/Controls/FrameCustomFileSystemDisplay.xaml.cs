/*
 * Lets the user maintain the list of custom frame files kept in a JSON index file at the
 * configured custom frame path. On construction it reads that index and keeps only entries whose
 * own file exists and parses as a FrameCustomConfiguration. m_lFiles holds every kept entry,
 * active or not, and DisplayFiles is rebuilt from it with only the active ones, for the grid. Add
 * and Remove change IsActive flags in m_lFiles, and only Apply writes the displayed entries back
 * to the index file.
 */
using BraviRen.Components.Basics;
using BraviRen.Configuration;
using BraviRen.Model;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.IO;
using Newtonsoft.Json;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using BraviRen.Dialog;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour FrameCustomFileSystemDisplay.xaml
    /// </summary>
    public partial class FrameCustomFileSystemDisplay : UserControl, IDialogInterface
    {
        /// <summary>
        /// Empty until initializeInternalComponents reads it, so getFileList and Apply both rely on
        /// that call having run first.
        /// </summary>
        private String m_strCustomFrameFilePath = "";

        /// <summary>
        /// Master list: removed or superseded entries stay here as inactive rather than being
        /// deleted, so later merges can still find them by UserName.
        /// </summary>
        private List<CustomFrameFileSystem.CustomFrameFileSystemFiles> m_lFiles = new List<CustomFrameFileSystem.CustomFrameFileSystemFiles>();
        /// <summary>
        /// Bound to the grid; updateDisplay clears and refills it, so changes belong in m_lFiles
        /// and are lost here on the next rebuild.
        /// </summary>
        public ObservableCollection<CustomFrameFileSystem.CustomFrameFileSystemFiles> DisplayFiles = new ObservableCollection<CustomFrameFileSystem.CustomFrameFileSystemFiles>();


        private CircleButton m_BtnAdd = new CircleButton();
        private CircleButton m_BtnRemove = new CircleButton();
        private FlatButton m_BtnApply = new FlatButton();

        public FrameCustomFileSystemDisplay()
        {

            InitializeComponent();
            // Must precede getFileList, because it sets the index path that getFileList reads.
            initializeInternalComponents();
            localizeComponents();
            getFileList();
        }

        public void initializeInternalComponents()
        {
            m_strCustomFrameFilePath = FileConfiguration.getInstance().getCustomFramePath();
            m_BtnAdd.setPictogram(SegeoPictogram.Add);
            m_BtnAdd.evCircleButtonClick += M_BtnAdd_evCircleButtonClick;
            m_BtnRemove.setPictogram(SegeoPictogram.Remove);
            m_BtnRemove.evCircleButtonClick += M_BtnRemove_evCircleButtonClick;

            m_BtnApply.Width = 200;
            m_BtnApply.VerticalAlignment = VerticalAlignment.Center;
            m_BtnApply.evClick += M_BtnApply_Click;

            m_BtnAdd.Margin = new Thickness(10);
            // Remove is added to the panel before Add, so it comes first in stackedButton.
            this.stackedButton.Children.Add(m_BtnRemove);
            m_BtnRemove.Margin = new Thickness(10);
            this.stackedButton.Children.Add(m_BtnAdd);
            this.stackedApply.Children.Add(m_BtnApply);

            // Binding the ObservableCollection itself lets the Clear and Add calls in
            // updateDisplay refresh the grid.
            this.gridDisplayData.DataContext = this.DisplayFiles;


            this.updateUserTheme(new UserTheme());
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;
        public object getValues()
        {
            // Subscribers to evObjectUpdated therefore always receive null as the value.
            return null;
        }

        public void localizeComponents()
        {
            // The locale is taken from the current thread's culture before any string is looked
            // up.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            m_BtnAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add"));
            m_BtnAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add_Item"));
            m_BtnRemove.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove"));
            m_BtnRemove.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove_Item"));

            m_BtnApply.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Apply"));
        }

        public void onNotifyUpdate(object target)
        {
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }

        public void setValues(object value)
        {
            return;
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_BtnAdd.updateUserTheme(uitheme);
            m_BtnRemove.updateUserTheme(uitheme);
            m_BtnApply.updateUserTheme(uitheme);
        }


        /// <summary>
        /// Example: an index with three entries, one whose file is missing and one whose JSON fails
        /// fromJson, leaves only the third in m_lFiles. If the index file itself is missing, the
        /// list stays empty and the grid is cleared.
        /// </summary>
        private void getFileList()
        {
            m_lFiles.Clear();
            if (File.Exists(m_strCustomFrameFilePath))
            {
                String fileContent = System.IO.File.ReadAllText(m_strCustomFrameFilePath);
                CustomFrameFileSystem temp = new CustomFrameFileSystem();
                temp.fromJson(fileContent);

                foreach (var o in temp.Files)
                {
                    if (File.Exists(o.FilePath))
                    {
                        String s = File.ReadAllText(o.FilePath);
                        FrameCustomConfiguration m_conf = new FrameCustomConfiguration();
                        // The parsed configuration is discarded; parsing only decides whether the
                        // entry is kept. IsActive is not checked here, so filtering happens only
                        // in updateDisplay.
                        if (m_conf.fromJson(s))
                        {
                            m_lFiles.Add(o);
                        }
                    }
                }
            } 

            updateDisplay();
        }

        private void updateDisplay()
        {
            this.DisplayFiles.Clear();
            foreach (var o in m_lFiles)
            {
                if (o.IsActive)
                {
                    this.DisplayFiles.Add(o);
                }
            }
        }

        /// <summary>
        /// Receives the entry produced by the add dialog. It forces the entry active before
        /// merging, so an object that arrives inactive still becomes visible.
        /// </summary>
        private void CustomFrame_evObjectUpdated(object sender, object target)
        {
            if (target is CustomFrameFileSystem.CustomFrameFileSystemFiles)
            {
                (target as CustomFrameFileSystem.CustomFrameFileSystemFiles).IsActive = true;
                // Entries are matched by UserName. A new name is added as active. If the name
                // already exists, every other stored entry with that name is set inactive, and
                // the incoming object is added as active in its place.
                if (!m_lFiles.Exists(x => x.UserName.Equals((target as CustomFrameFileSystem.CustomFrameFileSystemFiles).UserName))){
                    m_lFiles.Add((target as CustomFrameFileSystem.CustomFrameFileSystemFiles));
                } else
                {
                    foreach (var o in m_lFiles)
                    {
                        // ReferenceEquals keeps the incoming object itself from being switched
                        // back off when it is already in the list.
                        if (!ReferenceEquals(o, target) && o.UserName.Equals((target as CustomFrameFileSystem.CustomFrameFileSystemFiles).UserName))
                        {
                            o.IsActive = false;
                        }
                    }
                    // Stops the same object from being added twice when it was already stored.
                    if (!m_lFiles.Contains(target as CustomFrameFileSystem.CustomFrameFileSystemFiles))
                    {
                        m_lFiles.Add((target as CustomFrameFileSystem.CustomFrameFileSystemFiles));
                    }
                }
                // Example: m_lFiles holds an active "A" and the dialog returns a new object named
                // "A". The old one becomes inactive, the new one is appended, and the grid shows
                // only the new "A".
                updateDisplay();
            }
        }

        #region LogicButtons

        private void M_BtnAdd_evCircleButtonClick(object sender)
        {
            // The dialog reports its result through CustomFrame_evObjectUpdated; ShowDialog blocks
            // until it closes.
            DialogFactory.getFrameCustomAdd(CustomFrame_evObjectUpdated, null).ShowDialog();
        }
        private void M_BtnRemove_evCircleButtonClick(object sender)
        {
            // Skips the action when there is no selection (negative index) or when the index is
            // past the end of DisplayFiles.
            if (this.gridDisplayData.SelectedIndex >= 0 && this.DisplayFiles.Count > this.gridDisplayData.SelectedIndex)
            {
                foreach (var o in m_lFiles)
                {
                    // Every entry with the selected UserName is deactivated, not just the selected
                    // object. Entries stay in m_lFiles, and nothing on disk changes until Apply.
                    if (o.UserName.Equals(this.DisplayFiles[this.gridDisplayData.SelectedIndex].UserName))
                    {
                        o.IsActive = false;
                    }
                }
                updateDisplay();
            }
        }

        /// <summary>
        /// Only DisplayFiles, the active entries, are written, and the index file is overwritten.
        /// Inactive entries therefore drop out of the file and are not reloaded next time.
        /// </summary>
        private void M_BtnApply_Click(object sender)
        {
            CustomFrameFileSystem temO = new CustomFrameFileSystem();
            temO.Files = new List<CustomFrameFileSystem.CustomFrameFileSystemFiles>();
            foreach (var o in this.DisplayFiles)
            {
                temO.Files.Add(o);
            }
            File.WriteAllText(m_strCustomFrameFilePath, temO.toJson());
        }

        #endregion




    }
}
