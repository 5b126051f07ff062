/*
 * Shows a production log as one grid row per tag and sends the selected Bluetooth rows to a
 * database over HTTP. update clears both collections and seeds a dictionary keyed by internal id
 * from the new-ids log. Only if that log was found does it fill in MAC address, order data and
 * hardware/sensor fields from the other logs. The dictionary's values are then copied into the
 * observable collection bound to the grid. The save button sends each selected row whose
 * technology matches the BLE translation and skips every other row.
 */
using BraviRen.Components.Basics;

using LanlaDor.Controller.Communication.http;
using LanlaDor.Model.Production;
using LanlaDor.Model.Production.ProductionLog;
using LanlaDor.Properties;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.LogHelper
{
    /// <summary>
    /// Interaction logic for DisplayLogForDatabase.xaml
    /// </summary>
    public partial class DisplayLogForDatabase : UserControl, IUserControlBase, IUserTheme, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Grid source, rebuilt by update from internal_preparation_values in the dictionary's
        /// enumeration order.
        /// </summary>
        public ObservableCollection<LogPrepareForBdd> values = new ObservableCollection<LogPrepareForBdd>();
        /// <summary>
        /// One entry per internal tag id; only feedIds adds entries, so the later feed methods can
        /// update tags but never add new ones.
        /// </summary>
        Dictionary<string, LogPrepareForBdd> internal_preparation_values = new Dictionary<string, LogPrepareForBdd>();

        public DisplayLogForDatabase()
        {
            InitializeComponent();
            // Binds the grid and wires the button handlers before tooltips are localized.
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // Because the collection is observable, the Clear and Add calls in update show up in
            // the grid without reassigning DataContext.
            dgDisplayForBdd.DataContext = values;

            btnSave.setPictogram(SegeoPictogram.Save);
            btnSave.evCircleButtonClick += BtnSave_evCircleButtonClick;

            btnSelectAll.setPictogram(SegeoPictogram.SelectAll);
            btnSelectAll.evCircleButtonClick += BtnSelectAll_evCircleButtonClick;
        }

        public void localizeComponents()
        {
            btnSave.setTooltipTitle(LanlaDor.Properties.Resources.DisplayLogForDatabase_BtnSave_TooltipTitle);
            btnSave.setTooltipExplanation(LanlaDor.Properties.Resources.DisplayLogForDatabase_BtnSave_TooltipExplanation);

            btnSelectAll.setTooltipTitle(LanlaDor.Properties.Resources.DisplayLogForDatabase_BtnSelectAll_TooltipTitle);
            btnSelectAll.setTooltipExplanation(LanlaDor.Properties.Resources.DisplayLogForDatabase_BtnSelectAll_TooltipExplanation);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Passes on only the component part of the theme to the UITheme overload.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnSave.updateUserTheme(uitheme);
            btnSelectAll.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Returns true only for a LogListNewIds log; a null log or any other type leaves the
        /// dictionary untouched and returns false.
        /// </summary>
        private bool feedIds(LogBase? log)
        {
            if (log == null)
                return false;

            if (log is LogListNewIds)
            {
                foreach (KeyValuePair<string, string> InternalID in log.values)
                {
                    // A repeated id is skipped, so the first occurrence keeps its row and firmware
                    // version.
                    if (!internal_preparation_values.ContainsKey(InternalID.Key))
                    {
                        internal_preparation_values.Add(InternalID.Key, new LogPrepareForBdd());
                        internal_preparation_values[InternalID.Key].Name = InternalID.Key;
                        // The entry's value selects a tag config, and the firmware version is read
                        // from that config.
                        internal_preparation_values[InternalID.Key].FwVersion = TagFactory.getInstance().getTagVersion(TagFactory.getInstance().getConfig(InternalID.Value));
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies each MAC value onto the row with the same key; ids not already in the dictionary
        /// are ignored, and true is returned even when nothing matched.
        /// </summary>
        public bool feedMacAdress(LogBase? log)
        {
            if (log == null)
                return false;

            if (log is LogMacAddress)
            {
                foreach (KeyValuePair<string, string> InternalID in log.values)
                {
                    if (internal_preparation_values.ContainsKey(InternalID.Key))
                        internal_preparation_values[InternalID.Key].Id = InternalID.Value;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The order log is not per tag, so its values are written onto every row; a missing key
        /// leaves that field as it was.
        /// </summary>
        public bool feedCommandInfos(LogBase? log)
        {
            if (log == null)
                return false;

            if (log is LogMassProdInformations)
            {
                // Assigning through the indexer only changes properties of the stored object, not
                // the dictionary itself, so the enumeration stays valid.
                foreach (KeyValuePair<string, LogPrepareForBdd> InternalID in internal_preparation_values)
                {
                    if (log.values.ContainsKey(LogMassProdInformations.STR_ORDER))
                        internal_preparation_values[InternalID.Key].ProdCommand = log.values[LogMassProdInformations.STR_ORDER];

                    if (log.values.ContainsKey(LogMassProdInformations.STR_TARGET_TECHNO))
                        internal_preparation_values[InternalID.Key].ProdTechno = log.values[LogMassProdInformations.STR_TARGET_TECHNO];

                    if (log.values.ContainsKey(LogMassProdInformations.STR_CUSTOMER))
                        internal_preparation_values[InternalID.Key].ProdCustomer = log.values[LogMassProdInformations.STR_CUSTOMER];
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Like feedCommandInfos, copies the hardware type and tag type onto every row.
        /// </summary>
        private bool feedCommandIncrementalEntry(LogBase? log)
        {
            if (log == null)
                return false;

            if (log is LogTagIncrementalEntryBle)
            {
                foreach (KeyValuePair<string, LogPrepareForBdd> InternalID in internal_preparation_values)
                {
                    if (log.values.ContainsKey(LogTagIncrementalEntryBle.STR_HW_TYPE))
                        internal_preparation_values[InternalID.Key].HwFormat = log.values[LogTagIncrementalEntryBle.STR_HW_TYPE];

                    if (log.values.ContainsKey(LogTagIncrementalEntryBle.STR_TAG_TYPE))
                    {
                        string tagName = log.values[LogTagIncrementalEntryBle.STR_TAG_TYPE];
                        try
                        {
                            // Parses the string as an EnuTagBleFormat member name and maps it to a
                            // firmware key; if parsing or mapping throws, the raw string is kept
                            // as the sensor.
                            tagName = TagBleFormatTranslate.getFirmwareKey((EnuTagBleFormat)System.Enum.Parse(typeof(EnuTagBleFormat), tagName)).ToString();
                        }
                        catch
                        {
                        }

                        internal_preparation_values[InternalID.Key].Sensor = tagName;
                    }
                }

                return true;
            }

            return false;
        }

        public void update(QuickLogProduction log)
        {
            // Clearing both collections first means a log without a new-ids entry yields an empty
            // grid.
            values.Clear();
            internal_preparation_values.Clear();

            // The other feeds only update rows that already exist, so they run only once ids have
            // been seeded.
            if (this.feedIds(log.get(typeof(LogListNewIds))))
            {
                this.feedMacAdress(log.get(typeof(LogMacAddress)));
                this.feedCommandInfos(log.get(typeof(LogMassProdInformations)));
                this.feedCommandIncrementalEntry(log.get(typeof(LogTagIncrementalEntryBle)));
            }

            foreach (KeyValuePair<string, LogPrepareForBdd> InternalID in internal_preparation_values)
            {
                values.Add(InternalID.Value);
            }
        }

        /// <summary>
        /// Splits ProdCommand at the first hyphen into version and variant. "Ab-Cd" gives "ab" and
        /// "cd", and "Abcd" gives "abcd" with no variant. A leading hyphen (index 0) keeps the
        /// whole string as the version.
        /// </summary>
        private void saveBluetoothTag(LogPrepareForBdd log)
        {
            HttpDBProductionCommand cmd = new HttpDBProductionCommand();

            int index = log.ProdCommand.IndexOf("-");
            string version = string.Empty;
            string variant = string.Empty;
            if (index > 0)
            {
                version = log.ProdCommand.Substring(0, index).ToLower();
                variant = log.ProdCommand.Substring(index + 1, log.ProdCommand.Length - index - 1).ToLower();
            }
            else
            {
                version = log.ProdCommand.ToLower();
                variant = string.Empty;
            }

            // Arguments are positional; every value is lowercased, and the remaining parameters
            // are passed as empty strings.
            cmd.SaveTagDb(log.Id.ToLower(),
                log.ProdTechno.ToLower(),
                log.HwFormat.ToLower(),
                log.FwVersion.ToLower(),
                log.Sensor.ToLower(),
                version.ToLower(),
                variant.ToLower(),
                log.ProdCustomer.ToLower(),
                string.Empty,
                string.Empty,
                log.Name.ToLower(),
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);
        }

        /// <summary>
        /// Sends only rows currently selected in the grid; each qualifying row is saved with its
        /// own HTTP command object.
        /// </summary>
        private void BtnSave_evCircleButtonClick(object sender)
        {
            foreach (LogPrepareForBdd itemProdLocal in dgDisplayForBdd.SelectedItems)
            {
                // Both sides are lowercased, so the technology match ignores case.
                if (itemProdLocal.ProdTechno.ToLower().Equals(AvailableTechnoTagsTranslator.getTranslation(JalnotorTagTechno.Ble).ToLower()))
                {
                    saveBluetoothTag(itemProdLocal);
                }
            }
        }

        private void BtnSelectAll_evCircleButtonClick(object sender)
        {
            // Selects every cell in the grid ahead of a save.
            dgDisplayForBdd.SelectAllCells();
        }
    }
}
