using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Configuration;

using LanlaDor.Model.Production.Quuppa;
using LanlaDor.Properties;

using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

using Microsoft.Win32;

using System.Text.RegularExpressions;


namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Interaction logic for UcProductionMergeFile.xaml
    /// </summary>
    public partial class UcProductionMergeFile : UserControl, IUserControlBase, IUserTheme
    {
        #region Members
        /// <summary>
        /// Matches one tag object written with backslash-escaped quotes, so only such escaped text
        /// is found. Field order is fixed: id, then an optional unquoted fwVersion, then name. The
        /// id must be exactly 12 hex digits, and the name 0 to 12 letters or digits. The fwVersion
        /// runs up to the next comma or semicolon. Objects in another order, or with other fields,
        /// are skipped without error. For example, {\"id\":\"0123456789ab\",\"name\":\"T1\"} gives
        /// one entry with no fwVersion.
        /// </summary>
        private const string TAG_INFO = "{\\\"id\\\":\\\"(?<id>[0-9a-fA-F]{12})\\\"(,\\\"fwVersion\\\":(?<fwVersion>[^,;]+))?,\\\"name\\\":\\\"(?<name>[0-9a-zA-Z]{0,12})\\\"},?";
        private const string FILTER_OPEN = "Quuppa JSON Files|*.quuppatagjson;*.quuppatagjsontmp|All files|*.*";
        private const string FILTER_SAVE = "Quuppa JSON Files | *.quuppatagjson";

        /// <summary>
        /// create the list for tag ids
        /// </summary>
        private ObservableCollection<TagEntry> _myFileTags;
        public ObservableCollection<TagEntry> FileTags
        {
            get { return _myFileTags; }
            set
            {
                _myFileTags = value;
                NotifyPropertyChanged("FileTags");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// create a full list, only to save the read data mechanism into it and save it, too
        /// </summary>
        private List<TagEntry> m_lFullFileTags = new List<TagEntry>();
        #endregion

        #region Construct ⁄ Init
        /// <summary>
        /// construct instance of the UcProductionMergeFile.xaml.cs
        /// </summary>
        public UcProductionMergeFile()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// set additional information and behaviour for local components located on the control
        /// </summary>
        public void initializeInternalComponents()
        {
            #region control configuration
            // data context init
            FileTags = new ObservableCollection<TagEntry>();
            // The tag list view binds FileTags through this DataContext. Afterwards the collection
            // is only cleared and refilled, so the view keeps the same instance.
            DataContext = this;

            // open files
            btnOpenFile.setPictogram(SegeoPictogram.FolderOpen);
            btnOpenFile.evCircleButtonClick += BtnOpenFile_evCircleButtonClick;

            // select all
            btnSelectAll.setPictogram(SegeoPictogram.SelectAll);
            btnSelectAll.evCircleButtonClick += BtnSelectAll_evCircleButtonClick;

            // merge files
            btnMergeFile.setPictogram(SegeoPictogram.Relationship);
            btnMergeFile.evCircleButtonClick += BtnMergeFile_evCircleButtonClick;

            // Search Bar
            tbSearch.setPadding(padding: new Thickness(3.0));
            tbSearch.evTextChange += TbSearch_evTextChange;
            tbSearch.evTextEmpty += TbSearch_evTextEmpty;

            // set content in the listviews
            listFilesNames.MouseDoubleClick += ListFileNames_evMouseDoubleClick;
            #endregion
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// set standard texts for labeling on a local components as BEST-DEFAULT-SETTING located on the control 
        /// and additional extended for localization language support
        /// </summary>
        public void localizeComponents()
        {
            btnOpenFile.setTooltipTitle(Properties.Resources.ProductionLogEvent_ProductionOpenMergeFileEvent_title);
            btnOpenFile.setTooltipExplanation(Properties.Resources.ProductionLogEvent_ProductionOpenMergeFileEvent_explanation);

            btnSelectAll.setTooltipTitle(Properties.Resources.ProductionLogEvent_ProductionSelectAllEvent_title);
            btnSelectAll.setTooltipExplanation(Properties.Resources.ProductionLogEvent_ProductionSelectAllEvent_explanation);

            btnMergeFile.setTooltipTitle(Properties.Resources.ProductionLogEvent_ProductionMergeFileEvent_title);
            btnMergeFile.setTooltipExplanation(Properties.Resources.ProductionLogEvent_ProductionMergeFileEvent_explanation);

            tbSearch.setPlaceholderValue(Properties.Resources.ProductionLogEvent_SearchbarText);
        }

        /// <summary>
        /// UserTheme updated interface overload for ucresult pipe
        /// </summary>
        /// <param name="theme">UserTheme to update with</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// UserTheme update function for single UITheme updates
        /// </summary>
        /// <param name="uitheme">a single UITheme to update with</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // set content in the listviews
            fileTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            #region control configuration
            // open files
            btnOpenFile.updateUserTheme(uitheme);

            // select all
            btnSelectAll.updateUserTheme(uitheme);

            // merge files
            btnMergeFile.updateUserTheme(uitheme);

            // search bar
            tbSearch.updateUserTheme(uitheme);
            #endregion
        }
        #endregion

        #region Handler
        /// <summary>
        /// update data sources to the gui fields
        /// </summary>
        /// 
        /// <param name="productionfile">file to read the data from</param>
        /// <returns>true for success, false otherwise</returns>
        private bool updateFromFile(string productionfile)
        {
            if (File.Exists(productionfile))
            {
                // Loading replaces rather than appends: afterwards both lists hold only this
                // file's tags. FileTags stays empty until updateGui refills it.
                FileTags.Clear();
                m_lFullFileTags.Clear();

                // lesen und json-ieren
                foreach (string myLine in File.ReadAllLines(productionfile))
                {
                    Regex regex = new Regex(TAG_INFO);
                    // Matching is done line by line, so an object split over two lines is not
                    // found, while several objects on one line are all found.
                    foreach (Match match in regex.Matches(myLine))
                    {
                        TagEntry curEntry = new TagEntry();
                        curEntry.id = match.Groups["id"].Value;
                        curEntry.name = match.Groups["name"].Value;
                        if (match.Groups["fwVersion"].Success)
                        {
                            curEntry.fwVersion = match.Groups["fwVersion"].Value;
                        }
                        m_lFullFileTags.Add(curEntry);
                    }
                }

                // and add to the list view
                // show the loaded file only on the list view
                if (!listFilesNames.Items.Contains(productionfile))
                {
                    listFilesNames.Items.Add(productionfile);
                }
                return true;
            }
            // A missing file leaves both tag lists as they were.
            return false;
        }


        public void updateGui(string filter)
        {
            FileTags.Clear();
            // filter the gui on searchbar result
            foreach (TagEntry myFullEntry in m_lFullFileTags)
            {
                // An empty filter shows every loaded tag.
                if (filter.Equals(string.Empty))
                {
                    FileTags.Add(myFullEntry);
                    continue;
                }
                else if (myFullEntry.id.Contains(filter) || myFullEntry.name.Contains(filter) || myFullEntry.fwVersion.ToString().Contains(filter))
                {
                    FileTags.Add(myFullEntry);
                    continue;
                }
            }
        }


        private void merge(string filename)
        {
            TagQpEntry mergedEntry = new TagQpEntry();
            // Each selected file is read again from disk. updateFromFile replaces m_lFullFileTags,
            // so the inner loop copies exactly that file's tags. Duplicate ids across files are
            // all kept. With nothing selected, an output with no tags is still written.
            foreach (object file in listFilesNames.SelectedItems)
            {
                updateFromFile(file.ToString());
                foreach (TagEntry curEntry in m_lFullFileTags)
                {
                    mergedEntry.tagEntries.tags.Add(curEntry);
                }
            }

            var json = mergedEntry.toJson();
            // Any existing file at this path is overwritten.
            File.WriteAllText( filename , json );
        }

        /// <summary>
        /// open dialog to select a file
        /// </summary>
        /// <param name="sender"></param>
        private void BtnOpenFile_evCircleButtonClick(object sender)
        {

            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = FILTER_OPEN;

            if (openFileDlg.ShowDialog() == true)
            {
                string filename = openFileDlg.FileName;
                updateFromFile(filename);
                // The load cleared the shown list, so it is rebuilt with whatever is in the search
                // box.
                updateGui(tbSearch.getValue());
            }
        }

        /// <summary>
        /// Select all tag entries as string
        /// </summary>
        /// <param name="sender"></param>
        private void BtnSelectAll_evCircleButtonClick(object sender)
        {
            // Selects every listed file, ready for a merge of all of them.
            listFilesNames.SelectAll();
        }

        /// <summary>
        /// Merge all selected files into one new file
        /// </summary>
        /// <param name="sender"></param>
        private void BtnMergeFile_evCircleButtonClick(object sender)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = FILTER_SAVE;

            if (saveFileDlg.ShowDialog() == true)
            {
                string filename = saveFileDlg.FileName;
                merge(filename);
            }
        }


        /// <summary>
        /// Display current search bar input based on searchbar handler event
        /// </summary>
        /// <param name="sender">invoker as object</param>
        /// <param name="strTextValue">value of the input bar</param>
        private void TbSearch_evTextChange(object sender, string strTextValue)
        {
            updateGui(strTextValue);
        }

        /// <summary>
        /// show all device information when search pattern is empty
        /// </summary>
        /// <param name="sender" invoker as object>></param>
        private void TbSearch_evTextEmpty(object sender)
        {
            updateGui(string.Empty);
        }

        /// <summary>
        /// reload production file - or better the contents from disk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListFileNames_evMouseDoubleClick(object sender, System.EventArgs e)
        {
            if (listFilesNames.SelectedItems.Count == 0)
            {
                return;
            }
            // Only the first selected file is reloaded, even when several are selected.
            string file = listFilesNames.SelectedItems[0].ToString();
            updateFromFile(file);
            // Reapplies the current search, because updateFromFile cleared the shown list.
            updateGui(tbSearch.getValue());
        }



        /// <summary>
        /// Drop files in the masterfile pane and import them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListFilesNames_Drop(object sender, System.Windows.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Note that you can have more than one file.
                foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    // A substring test, so .quuppatagjsontmp files are accepted too, like in
                    // FILTER_OPEN. Each accepted file replaces the tags loaded by the one before,
                    // so only the last one's tags stay shown.
                    if (file.Contains(".quuppatagjson"))
                    {
                        updateFromFile(file);
                    }
                }

                // update the current gui on the list view
                updateGui(tbSearch.getValue());
            }
        }

        #endregion
    }
}
