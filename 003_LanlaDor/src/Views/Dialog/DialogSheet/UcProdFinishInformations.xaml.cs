/*
 * Shows the end-of-production summary: a user message, an optional image, and the names of the
 * production log and tag-id files in two disabled fields. setFilePath keeps the full paths and
 * displays only the file names. The folder button opens Windows Explorer on the production folder
 * taken from DmConfiguration. If building that path or starting Explorer throws, a plain Explorer
 * window is opened instead.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Tools.Directories;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcProdFinishInformations.xaml
    /// </summary>
    public partial class UcProdFinishInformations : UserControl, IUserControlBase, IUserTheme
    {
        #region Attributes

        /// <summary>
        /// setFilePath sets this to the parent folder of the production log path.
        /// </summary>
        private string m_strProductionFolder = string.Empty;
        /// <summary>
        /// These hold the full paths, while the text fields show only the file names.
        /// </summary>
        private string m_strLoggerProdFilepath = string.Empty;
        private string m_strLoggerTagsIdsFilepath = string.Empty;

        #endregion

        #region Constructeur & Initialisation

        public UcProdFinishInformations()
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();
        }


        #endregion

        public void setDisplayMessage(string message)
        {
            tbUserMessage.Text = message;
        }

        /// <summary>
        /// A path that does not exist is ignored, and the image shown before stays in place.
        /// </summary>
        public void setDisplayImage(string fileImageDisplay)
        {
            if (File.Exists(fileImageDisplay))
            {
                BitmapImage bimg = new BitmapImage();
                bimg.BeginInit();
                // OnLoad reads the whole file during EndInit so it is not held open afterwards.
                // IgnoreImageCache forces a fresh read, so an image rewritten at the same path
                // shows its new content.
                bimg.CacheOption = BitmapCacheOption.OnLoad;
                bimg.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                // GetFullPath resolves a relative path against the current directory, which
                // UriKind.Absolute requires.
                bimg.UriSource = new Uri(Path.GetFullPath(fileImageDisplay), UriKind.Absolute);
                bimg.EndInit();
                imgDisplay.ImageSource = bimg;
            }
        }

        public void initializeInternalComponents()
        {
            this.tbOutputLogfile.setEnable(false);
            this.tbOutputTagIds.setEnable(false);

            this.btnOpenFolder.setPictogram(SyvoMex.Icons.SegeoPictogram.OpenFile);
            this.btnOpenFolder.evCircleButtonClick += BtnOpenFolder_evCircleButtonClick;
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            tbOutputLogfile.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbOutputFilename);
            tbOutputTagIds.setDisplayLabel(Properties.Resources.UcWsProductionSerialInformations_ltbOutputTagFile);

            btnOpenFolder.setTooltipTitle(Properties.Resources.UcWsProductionSerialInformations_btnOpenFolder_title);
            btnOpenFolder.setTooltipExplanation(Properties.Resources.UcWsProductionSerialInformations_btnOpenFolder_explain);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.tbUserMessage.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.separator.Fill = ColorAdapter.getBrush(uitheme.text_main);

            this.tbOutputLogfile.updateUserTheme(uitheme);
            this.tbOutputTagIds.updateUserTheme(uitheme);

            this.btnOpenFolder.updateUserTheme(uitheme);
        }

        public void setFilePath(string loggerProdFilepath, string loggerTagIdsFilePath)
        {
            m_strLoggerProdFilepath = loggerProdFilepath;
            m_strLoggerTagsIdsFilepath = loggerTagIdsFilePath;

            // Only the name is shown, so "C:\prod\run1\log.csv" displays as "log.csv".
            string ls_loggerProdFilename = Path.GetFileName(loggerProdFilepath);
            string ls_tagIdsProdFilename = Path.GetFileName(loggerTagIdsFilePath);

            tbOutputLogfile.setValue(ls_loggerProdFilename);
            tbOutputTagIds.setValue(ls_tagIdsProdFilename);

            m_strProductionFolder = DirectoryTools.getParentFolder(loggerProdFilepath);
        }

        private void BtnOpenFolder_evCircleButtonClick(object sender)
        {
            try
            {
                // Formatting with "{0}" just yields the cleaned configured folder path as the
                // Explorer argument.
                string ls_openedFolder = string.Format("{0}",
                                                        DirectoryTools.cleanWindowsFilePath(DmConfiguration.getInstance().StrProductionFolder)
                                                        );
                Process.Start("explorer.exe", ls_openedFolder);
            }
            catch
            {
                // Reached on any exception from reading the configuration, cleaning the path or
                // starting Explorer with the folder.
                Process.Start("explorer.exe");
            }
        }
    }
}
