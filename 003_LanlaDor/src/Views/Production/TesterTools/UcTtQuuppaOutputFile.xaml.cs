using System.IO;
using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Production.Quuppa;
using Microsoft.Win32;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.TesterTools
{
    /// <summary>
    /// Tester tool: shows the tags of a Quuppa tag file, such as the output file of a Quuppa
    /// production (ProductionFileProcessQuuppa).
    /// </summary>
    public partial class UcTtQuuppaOutputFile : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Both extensions sit in the first filter entry, so the dialog lists them by default.
        /// </summary>
        private const string FILTER_OPEN = "Quuppa JSON Files|*.quuppatagjson;*.quuppatagjsontmp|All files|*.*";

        public UcTtQuuppaOutputFile()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnOpen.setPictogram(SegeoPictogram.FolderOpen);
            btnOpen.evCircleButtonClick += BtnOpen_evCircleButtonClick;
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
        }

        /// <summary>
        /// Shows the tags of the file; false when it is no Quuppa tag file.
        /// </summary>
        public bool open(string strFile)
        {
            TagQpEntry entry = new TagQpEntry();
            // File.Exists is false for a null or empty path, so those return false without
            // reading. A file that exists but cannot be read still throws out of ReadAllText.
            if (!File.Exists(strFile) || !entry.fromJson(File.ReadAllText(strFile)))
                return false;
            // The path and grid change only after a successful parse, so a failed open leaves the
            // previous file shown.
            tbFile.Text = strFile;
            dgTags.ItemsSource = entry.tagEntries.tags;
            return true;
        }

        private void BtnOpen_evCircleButtonClick(object sender)
        {
            OpenFileDialog dlg = new OpenFileDialog { Filter = FILTER_OPEN };
            if (dlg.ShowDialog() == true)
            {
                // The result is dropped: an unreadable file leaves the display unchanged, with no
                // message.
                open(dlg.FileName);
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnOpen.updateUserTheme(uitheme);
            tbFile.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
