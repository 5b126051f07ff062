/*
 * Loads a production log file the user picks and shows its lines as events in a searchable list,
 * then builds a summary of the same file in a separate tab. Clicking the open button reads every
 * line into the master list m_lFullLogEvents. updateGui then copies the lines that match the
 * search text into the bound LogEvents collection. startDeepParsing then parses the whole file on
 * a background worker, and RunWorkerCompleted puts the resulting summary into the "Log Summary"
 * tab. Search box events only re-filter the master list; they never reread the file.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller.Production;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Logique d'interaction pour UcProductionQuickLogView.xaml
    /// </summary>
    public partial class UcProductionQuickLogView : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// This is the filtered view that the XAML binds to through DataContext. The setter raises
        /// PropertyChanged when the collection is replaced, while updateGui only changes the
        /// contents of the existing collection.
        /// </summary>
        public ObservableCollection<ProductionLogEvent> LogEvents { get => _myLogEvents; set { _myLogEvents = value; NotifyPropertyChanged(nameof(LogEvents)); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Master list of every event from the last file opened, never filtered. Clearing the
        /// search restores all entries from here without reading the file again.
        /// </summary>
        List<ProductionLogEvent> m_lFullLogEvents = new List<ProductionLogEvent>();

        ObservableCollection<ProductionLogEvent> _myLogEvents;

        /// <summary>
        /// The summary tab is found by comparing each tab's Header with this string, so a tab built
        /// with a different header is never reused.
        /// </summary>
        private const string KEY_LOG_SUMMARY = "Log Summary";

        BackgroundWorker m_workerExploreFile = new BackgroundWorker();


        public UcProductionQuickLogView()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // LogEvents must exist before updateFromFile or updateGui runs, because both call
            // Clear on it directly.
            LogEvents = new ObservableCollection<ProductionLogEvent>();
            // The control is its own DataContext, so bindings in the XAML resolve LogEvents on
            // this instance.
            this.DataContext = this;
            this.btnOpenLog.setPictogram(SegeoPictogram.FolderOpen);
            this.btnOpenLog.evCircleButtonClick += BtnOpenLog_evCircleButtonClick;
            this.tbSearch.setPadding(new Thickness(3));
            this.tbSearch.evTextChange += TbSearch_evTextChange;
            this.tbSearch.evTextEmpty += TbSearch_evTextEmpty;

            // The theme starts from the user configuration and is applied to the open button and
            // the search box.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.btnOpenLog.setTooltipTitle(LanlaDor.Properties.Resources.ProductionLogEvent_ProductionLogEvent_title);
            this.btnOpenLog.setTooltipExplanation(LanlaDor.Properties.Resources.ProductionLogEvent_ProductionLogEvent_explanation);
            this.tbSearch.setPlaceholderValue(LanlaDor.Properties.Resources.ProductionLogEvent_SearchbarText);
        }
        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.btnOpenLog.updateUserTheme(uitheme);
            this.tbSearch.updateUserTheme(uitheme);
        }
        #endregion

        private bool startDeepParsing(string target_file)
        {
            if (!File.Exists(target_file))
                return false;

            // Each call creates a new worker that carries only its own three handlers, so a new
            // run can start even while an earlier worker is still busy.
            m_workerExploreFile = new BackgroundWorker();
            this.m_workerExploreFile.WorkerSupportsCancellation = true;
            this.m_workerExploreFile.WorkerReportsProgress = true;
            this.m_workerExploreFile.DoWork += M_workerExploreFile_DoWork;
            this.m_workerExploreFile.ProgressChanged += M_workerExploreFile_ProgressChanged;
            this.m_workerExploreFile.RunWorkerCompleted += M_workerExploreFile_RunWorkerCompleted;
            // The file path travels as the worker argument and is read again inside DoWork.
            this.m_workerExploreFile.RunWorkerAsync(target_file);
            return true;
        }

        private void M_workerExploreFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A summary is shown only after a successful parse. An exception thrown in DoWork
            // arrives here as e.Error and leaves the tabs unchanged.
            if (e.Error == null && e.Result != null && e.Result is QuickLogProduction)
            {

                bool found_tabitem = false;
                // Every tab whose header matches gets a new summary control, which replaces
                // whatever content the previous file left there.
                foreach (var item in this.tabDisplayAnalyse.Items)
                {
                    if (item is System.Windows.Controls.TabItem)
                    {
                        System.Windows.Controls.TabItem tabitem = (item as System.Windows.Controls.TabItem);
                        if (tabitem.Header.Equals(KEY_LOG_SUMMARY))
                        {
                            found_tabitem = true;
                            tabitem.Content = new UcQuickLogSummary();
                            (tabitem.Content as UcQuickLogSummary).update(e.Result as QuickLogProduction);
                        }
                    }
                }
                // On the first file loaded no summary tab exists yet, so one is created and added
                // to the tab control.
                if (!found_tabitem)
                {

                    System.Windows.Controls.TabItem newTabItem = new System.Windows.Controls.TabItem();
                    newTabItem.Header = KEY_LOG_SUMMARY;
                    newTabItem.Content = new UcQuickLogSummary();
                    (newTabItem.Content as UcQuickLogSummary).update(e.Result as QuickLogProduction);
                    this.tabDisplayAnalyse.Items.Add(newTabItem);
                }


            }
        }

        private void M_workerExploreFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void M_workerExploreFile_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs off the UI thread and touches no controls. The parsed QuickLogProduction
            // goes back to the UI only through e.Result.
            e.Result = null;
            if (e.Argument is string)
            {
                string[] lglines = File.ReadAllLines(e.Argument as string);
                QuickLogProduction quickLogProduction = new QuickLogProduction();
                quickLogProduction.parse(lglines);
                e.Result = quickLogProduction;
            }
        }

        /// <summary>
        /// If the file is missing it returns false and changes nothing, so the previous file's
        /// events stay in place.
        /// </summary>
        private bool updateFromFile(string logfile)
        {
            if (File.Exists(logfile))
            {
                // Both lists are emptied first so rows from the previous file do not mix with the
                // new ones. Every line becomes an event, including blank lines.
                LogEvents.Clear();
                m_lFullLogEvents.Clear();
                string[] lines = File.ReadAllLines(logfile);
                foreach (string line in lines)
                {
                    ProductionLogEvent evlog = new ProductionLogEvent();
                    evlog.updateFromFormattedMessage(line);
                    m_lFullLogEvents.Add(evlog);
                }
                return true;
            }
            return false;
        }

        private bool updateFromTagFile(string filename)
        {
            try
            {
                string full_directory = Path.GetDirectoryName(filename);
                string target_file = Path.GetFileNameWithoutExtension(filename);
                string full_path = string.Empty;
                if (!target_file.Contains(ProductionTagIDLogger.STR_TAG_ID_FILE_PREFIX))
                {
                    target_file = ProductionTagIDLogger.STR_TAG_ID_FILE_PREFIX + target_file;
                    full_path = string.Format("{0}\\{1}.{2}", full_directory, target_file, ProductionTagIDLogger.FILE_EXTENTION);
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds LogEvents from the master list. An empty filter keeps every event; otherwise
        /// String.Contains keeps messages holding the filter as a case-sensitive substring. For
        /// example, the filter "Err" keeps "Error on station" but drops "error on station".
        /// </summary>
        public void updateGui(string filter)
        {
            LogEvents.Clear();
            foreach (ProductionLogEvent evlog in m_lFullLogEvents)
            {
                if (filter.Equals(string.Empty))
                    LogEvents.Add(evlog);
                else
                {
                    if (evlog.getFormattedMessage().Contains(filter))
                        LogEvents.Add(evlog);
                }
            }
        }

        private void BtnOpenLog_evCircleButtonClick(object sender)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = string.Format("Production logger .{0}|*.{1}", ProductionLogger.FILE_EXTENTION, ProductionLogger.FILE_EXTENTION);

            openFileDialog.FilterIndex = 0;
            // ShowDialog returns a nullable bool, so cancelling the dialog or a null result leaves
            // the current log untouched.
            if (openFileDialog.ShowDialog() == true)
            {
                string logfile = openFileDialog.FileName;
                this.updateFromFile(logfile);
                this.updateFromTagFile(logfile);
                // The current search text is applied again, so the newly loaded file is shown
                // already filtered.
                updateGui(tbSearch.getValue());
                // The list is already on screen at this point. The summary comes later, after the
                // background worker reads the same file a second time.
                startDeepParsing(logfile);
            }
        }

        /// <summary>
        /// Every text change filters the full master list again, so narrowing and widening the
        /// search both work.
        /// </summary>
        private void TbSearch_evTextChange(object sender, string strTextValue)
        {
            updateGui(strTextValue);
        }

        private void TbSearch_evTextEmpty(object sender)
        {
            // An emptied search box shows every event from the master list again.
            updateGui(string.Empty);
        }
    }
}
