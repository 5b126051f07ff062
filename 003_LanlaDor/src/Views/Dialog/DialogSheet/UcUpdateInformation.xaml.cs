/*
 * Shows what changed in the running version. It fills a header with the version and linker time,
 * then loads a news file chosen by the current culture, one entry control per line. The controls
 * are created before the theme is applied so that they receive it too. A checkbox writes the
 * user's choice about showing this window at startup into the configuration.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Configuration;
using System.Runtime.CompilerServices;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcUpdateInformation.xaml
    /// </summary>
    public partial class UcUpdateInformation : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Lines of the last news file read; loadNews clears it on each call so entries are never
        /// duplicated.
        /// </summary>
        private List<string> m_fileContent = new List<string>();

        private const string NEWS_FILE_EN = "News_en.txt";
        private const string NEWS_FILE_FR = "News_fr.txt";

        public UcUpdateInformation()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.tbUpdateVersion.Text = $"{LanlaDor.Properties.Resources.UcUpdateInformation_tbUpdateVersion} {Versions.getSoftwareVersionOnly()}";
            // Shows the build time read from the executing assembly as its local string form.
            this.tbUpdateDate.Text = Versions.GetLinkerTime(Assembly.GetExecutingAssembly()).ToString();
            if (this.loadNews())
            {
                foreach (string strEntry in this.m_fileContent)
                {
                    UcCompoNewsEntry compoNews = new UcCompoNewsEntry();
                    compoNews.setNewsEntry(strEntry);
                    // Every line becomes an entry, including blank ones.
                    this.stackedNews.Children.Add(compoNews);
                }
            }

            // Runs after the news entries are added, so the loop in updateUserTheme reaches them
            // as well.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.cbDontShowMeAtStartup.Content = LanlaDor.Properties.Resources.UcUpdateInformation_cbDontShowMeAtStartup;
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.tbUpdateVersion.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbUpdateDate.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.cbDontShowMeAtStartup.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // Only children that implement IUserTheme are themed; other children keep their
            // colours.
            foreach (UIElement element in this.stackedNews.Children)
            {
                if (element is IUserTheme)
                {
                    (element as IUserTheme)?.updateUserTheme(uitheme);
                }
            }
        }

        /// <summary>
        /// Inverted on purpose with the checkbox: ticking "don't show" stores false for
        /// show-at-startup, and unticking stores true.
        /// </summary>
        private void cbDontShowMeAtStartup_Checked(object sender, RoutedEventArgs e)
        {
            DmConfiguration.getInstance().CfgUser.updateShowWindowsAtStartup(false);
        }

        private void cbDontShowMeAtStartup_Unchecked(object sender, RoutedEventArgs e)
        {
            DmConfiguration.getInstance().CfgUser.updateShowWindowsAtStartup(true);
        }

        public bool loadNews()
        {
            this.m_fileContent.Clear();
            string lang = Thread.CurrentThread.CurrentCulture.Name;
            string strFileToLoad = string.Empty;

            string DEVICEMANAGER_FOLDER = DmConfiguration.getInstance().getDeviceManagerAppFolder();

            // Only an exact match with the French culture constant picks the French file; any
            // other culture name gets the English one.
            if (lang.Equals(ApplicationConstant.CULTURE_FR_FR))
            {
                strFileToLoad = NEWS_FILE_FR;
            }
            else
            {
                strFileToLoad = NEWS_FILE_EN;
            }

            // Plain concatenation, so the folder value must end with a path separator for the file
            // to be looked up inside it.
            string strFileNews = DEVICEMANAGER_FOLDER + strFileToLoad;

            if (File.Exists(strFileNews))
            {
                string[] lines = File.ReadAllLines(strFileNews, Encoding.UTF8);
                foreach (string line in lines)
                {
                    this.m_fileContent.Add(line);
                }
            }
            else
            {
                // A missing file returns false with an empty list, and the caller then adds no
                // entries.
                return false;
            }

            return true;
        }

       
    }
}
