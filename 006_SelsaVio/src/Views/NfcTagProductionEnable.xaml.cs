/*
 * Turns the enable flag of NFC tags on or off at a production station and records each change on a
 * stock server and in a CSV file. In automatic mode the reader watch raises
 * NfcTagEnable_evTagDetected for each tag. That handler identifies the tag, writes the target
 * enable state, reads it back, and on a match calls updateDatabaseTag. In manual mode the embedded
 * TagEnableNfc control's read and write requests run on BackgroundWorkers, and m_bwrited links a
 * finished write to the next read so that read is verified and recorded. The identification step
 * (the Wirepas branch or isDoublon) fills m_strTagId, m_strTagName and the two params, which
 * updateDatabaseTag then sends; order, customer and restock come from the input fields. Changes to
 * those inputs reset the counter and the batch timestamp, and UI changes from callbacks are posted
 * through Dispatcher.BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using SelsaVio.Configuration;
using SelsaVio.Controller;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using BraviRen;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour NfcTagProductionEnable.xaml
    /// </summary>
    public partial class NfcTagProductionEnable : UserControl, IUserControlBase, IUserTheme, IUpdateComponent, IPinnableControl
    {
        #region Constant
        /// <summary>
        /// Folder for the CSV records written by updateDatabaseTag; it is created on the first
        /// successful server update if it does not exist.
        /// </summary>
        private const string KEY_DEFAULT_FOLDER = "C:/jalnotor/devicemanager/production/StockUpdate/";
        /// <summary>
        /// Matches one record in the get-duplicates reply: a JSON object whose quotes appear
        /// escaped with backslashes. It captures id (lowercase hex and colons) and customer, and
        /// needs digits for ordernum, lowercase letters or digits (possibly none) for ofnum, and a
        /// date_prod of the form yyyy-MM-dd HH:mm:ss. The match is case-sensitive.
        /// </summary>
        private const string KEY_TAG_DOUBLON = "{\\\"id\\\":\\\"(?<id>[0-9a-f:]+)\\\",\\\"ordernum\\\":\\\"\\d+\\\",\\\"ofnum\\\":\\\"[0-9a-z]*\\\",\\\"client\\\":\\\"(?<customer>[^\\\"]+)\\\",\\\"date_prod\\\":\\\"\\d{4}-\\d{2}-\\d{2} \\d{2}:\\d{2}:\\d{2}\\\"}";
        /// <summary>
        /// Unanchored, so any cleaned customer containing either word is accepted; for example
        /// "Stock_2" becomes "stock2" and matches.
        /// </summary>
        private const string KEY_TAG_CUSTOMER = "(stock|calvevik)";
        /// <summary>
        /// Customer value forced while the restock switch is on; it is sent as client and becomes
        /// part of the CSV file name.
        /// </summary>
        private const string KEY_STOCK = "STOCK";

        /// <summary>
        /// Stripped from server customer names before they are tested against KEY_TAG_CUSTOMER.
        /// </summary>
        private readonly List<string> charsToRemove = new List<string>() { "_", "-", " " };
        #endregion

        #region Attributes
        /// <summary>
        /// Replaced by a new instance on each accepted request; IsBusy on the current instance
        /// keeps runs from overlapping.
        /// </summary>
        private BackgroundWorker readWorker = new BackgroundWorker();
        private BackgroundWorker writeWorker = new BackgroundWorker();
        /// <summary>
        /// Embedded control that raises the read, write and watch requests and displays the tag
        /// state and progress.
        /// </summary>
        private TagEnableNfc nfc = new TagEnableNfc();

        /// <summary>
        /// When true, isDoublon accepts a server record whatever its customer.
        /// </summary>
        private bool m_bRestock;
        private bool m_bPinnedState;

        /// <summary>
        /// Enable state that the automatic path writes and both paths verify. It is set when the
        /// watch starts and again by WriteWorker_DoWork from the written configuration.
        /// </summary>
        private bool m_bTargetState;
        /// <summary>
        /// Set once a manual write finishes, so the next read checks the tag and updates the
        /// database for the tag it reads. It is cleared after that read.
        /// </summary>
        private bool m_bwrited;
        /// <summary>
        /// Number of tags written, verified and recorded in automatic mode, shown in tbOk. Any
        /// change to order, customer or restock resets it to 0.
        /// </summary>
        private int m_iOk;

        /// <summary>
        /// Identity of the tag being processed, filled by the Wirepas branch or by isDoublon and
        /// read by updateDatabaseTag. Param1 and Param2 hold the Wirepas network address and
        /// channel and are empty for other tags.
        /// </summary>
        private string m_strTagId = string.Empty;
        private string m_strTagName = string.Empty;
        private string m_strParam1 = string.Empty;
        private string m_strParam2 = string.Empty;
        /// <summary>
        /// Order text as typed; updateDatabaseTag splits it at the first '-'.
        /// </summary>
        private string m_strOrder = string.Empty;
        private string m_strCustomer = string.Empty;
        /// <summary>
        /// Batch timestamp that forms part of the CSV file name; it is reset along with m_iOk, so
        /// changed inputs start a new file.
        /// </summary>
        private DateTime m_date = DateTime.Now;
        private int reentrance = 0;
        #endregion

        #region Construtor
        /// <summary>
        /// Default constructor
        /// </summary>
        public NfcTagProductionEnable()
        {
            // InitializeComponent must run first because the next two calls use the XAML-defined
            // controls.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region Widget functions
        /// <summary>
        /// Sets the header row to 60 pixels or to 0, which shows or hides the current reader name.
        /// </summary>
        public void setRowReaderVisible(bool _bVisible)
        {
            if (true == _bVisible)
            {
                GridLength length = new GridLength(60, GridUnitType.Pixel);
                colHeader.Height = length;
            }
            else
            {
                GridLength length = new GridLength(0, GridUnitType.Pixel);
                colHeader.Height = length;
            }
        }
        #endregion

        #region Implementation of IUserControlBase
        /// <summary>
        /// Function to initialize internal components, which need to be run even if disabled by design.
        /// </summary>
        public void initializeInternalComponents()
        {
            // Wires the input and NFC events and inserts the TagEnableNfc control into
            // gridComponent at runtime. The reader header starts hidden until the host calls
            // setRowReaderVisible(true).
            btnUnpin.evCircleButtonClick += new ClickHandler(BtnUnpin_evCircleButtonClick);
            btnUnpin.setPictogram(SegeoPictogram.Unpin);
            setUnpinButtonVisible(false);

            swRestock.evSwitchChanged += new CheckHandlerChanged(SwRestock_evSwitchChanged);
            ltbOrdernum.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbOrdernum_evTextChange);
            ltbCustomer.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(LtbCustomer_evTextChange);

            //NFC
            nfc.evReadNfcRequest += new NfcReadRequestClickHandler(Nfc_evReadNfcRequest);
            nfc.evWriteNfcRequest += new NfcWriteRequestClickHandler(Nfc_evWriteNfcRequest);
            nfc.evWatchNfcrequest += new NfcWatchRequestClickHandler(Nfc_evWatchNfcrequest);

            nfc.HorizontalAlignment = HorizontalAlignment.Stretch;
            nfc.VerticalAlignment= VerticalAlignment.Stretch;

            this.gridComponent.Children.Add(nfc);

            setRowReaderVisible(false);
        }

        /// <summary>
        /// Function to localize texts in this component
        /// </summary>
        public void localizeComponents()
        {
            // The locale is set from the thread culture before any lookup, so every label below
            // comes from that language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            swRestock.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_swRestock"));
            ltbOrdernum.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_ltbOrdernum"));
            ltbCustomer.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_ltbCustomer"));

            tbOk.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("Generic_OK"));

            btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }
        #endregion

        #region Implementation of IPinnableControl
        /// <summary>
        /// Event emmitted when clicking to unpin the application
        /// </summary>
        public event PinApplicationEventHandler evUnpinApplication;

        public bool isComponentPinned()
        {
            return this.m_bPinnedState;
        }

        public void setComponentPinState(bool bPinState)
        {
            this.m_bPinnedState = bPinState;
        }

        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // Raises the unpin event with empty strings and null; the host decides what unpinning
            // does.
            this.evUnpinApplication?.Invoke(this, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// Function to show or hide the unpin button.
        /// </summary>
        public void setUnpinButtonVisible(bool _bVisible)
        {
            if (true == _bVisible)
            {
                btnUnpin.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden keeps the button's layout space, unlike Collapsed.
                btnUnpin.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// With restock on, the customer is forced to STOCK and the field is locked; with it off,
        /// the customer is cleared and editable. Either way the counter and timestamp reset, which
        /// starts a new batch and CSV file.
        /// </summary>
        private void SwRestock_evSwitchChanged(object sender, bool bCheckValue)
        {
            if (true == bCheckValue)
            {
                m_strCustomer = KEY_STOCK;
                ltbCustomer.setValue(KEY_STOCK);
            }
            else
            {
                m_strCustomer = string.Empty;
                ltbCustomer.setValue(string.Empty);
            }

            ltbCustomer.IsEnabled = !bCheckValue;

            // isDoublon reads this flag to skip the customer filter.
            m_bRestock = bCheckValue;
            m_iOk = 0;
            m_date = DateTime.Now;
        }

        /// <summary>
        /// Each text change resets the counter and timestamp, so later records go to a file named
        /// after the new order.
        /// </summary>
        private void LtbOrdernum_evTextChange(object sender, TextChangedEventArgs e)
        {
            m_strOrder = ltbOrdernum.getValue();
            m_iOk = 0;
            m_date = DateTime.Now;
        }

        /// <summary>
        /// Same reset as for the order field; the typed customer is sent as client and used in the
        /// file name.
        /// </summary>
        private void LtbCustomer_evTextChange(object sender, TextChangedEventArgs e)
        {
            m_strCustomer = ltbCustomer.getValue();
            m_iOk = 0;
            m_date = DateTime.Now;
        }
        #endregion

        #region Nfc functions
        /// <summary>
        /// Callback when nfc read request is clicked
        /// </summary>
        private void Nfc_evReadNfcRequest(object sender)
        {
            // A read requested while one is running is dropped without feedback.
            if (readWorker.IsBusy == false)
            {
                readWorker = new BackgroundWorker();
                readWorker.RunWorkerCompleted += ReadWorker_RunWorkerCompleted;
                readWorker.DoWork += ReadWorker_DoWork;
                readWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Callback when nfc write request is clieked
        /// </summary>
        private void Nfc_evWriteNfcRequest(object sender, object config, object values)
        {
            if (writeWorker.IsBusy == false)
            {
                // Config and values are serialized to JSON through TagFactory; a null argument
                // leaves that JSON field unset.
                NfcWritingItem item = new NfcWritingItem();
                if (config != null)
                {
                    item.jsonConfig = TagFactory.getInstance().getJson(config);
                }
                if (values != null)
                {
                    item.jsonValues = TagFactory.getInstance().getJson(values);
                }
                
                writeWorker = new BackgroundWorker();
                writeWorker.RunWorkerCompleted += WriteWorker_RunWorkerCompleted;
                writeWorker.DoWork += WriteWorker_DoWork;
                // The item travels as the DoWork argument, so the worker does not touch the
                // control's objects directly.
                writeWorker.RunWorkerAsync(item);
            }
        }

        /// <summary>
        /// Callback to enable/disable the nfc watch activity
        /// </summary>
        private void Nfc_evWatchNfcrequest(object sender, bool target_state_enable, bool state_watch)
        {
            manageNfcReaderFunction(target_state_enable, state_watch);
        }

        /// <summary>
        /// Function to manage the Nfc watch
        /// </summary>
        private void manageNfcReaderFunction(bool target_state_enable, bool state_watch)
        {
            // Starting subscribes to detection and removal and captures the target state. A
            // changed target therefore takes effect only after the watch is stopped and started
            // again. The BNfcIsWatching checks make a start while watching, or a stop while idle,
            // do nothing here.
            if (state_watch == true)
            {
                if (NFCReaderController.getInstance().BNfcIsWatching == false)
                {
                    m_bTargetState = target_state_enable;
                    NFCReaderController.getInstance().evTagDetected += NfcTagEnable_evTagDetected;
                    NFCReaderController.getInstance().evTagRemoved += NfcTagEnable_evTagRemoved;
                    NFCReaderController.getInstance().startWatch();
                }
            }
            else
            {
                if (NFCReaderController.getInstance().BNfcIsWatching == true)
                {
                    NFCReaderController.getInstance().evTagDetected -= NfcTagEnable_evTagDetected;
                    NFCReaderController.getInstance().evTagRemoved -= NfcTagEnable_evTagRemoved;
                    NFCReaderController.getInstance().stoptWatch();
                }
            }
        }

        /// <summary>
        /// Callback when an nfc tag is detected
        /// </summary>
        private void NfcTagEnable_evTagDetected(object sender)
        {
            // Counts calls of this handler in progress; it is decremented in the finally block.
            reentrance += 1;
            Dispatcher.BeginInvoke(() =>
            {
                nfc.updateStateUnknown();
                nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.working);
            });

            // The watch is paused while this handler reads and writes the tag; each exit path
            // calls continuetWatch.
            NFCReaderController.getInstance().pausetWatch();
            try
            {
            // Waits half a second before reading the tag that was just detected.
            Thread.Sleep(500);

            Tuple<object, object, long> out_read = NFCReaderController.getInstance().readTag();

            // Here ok == true means "report an error"; it becomes false only after the tag is
            // written, verified and accepted by the server.
            bool ok = true;
            bool updt = false;

            JalnotorBaseTag tag_base = InteroperableTagFactory.GetBaseTag(out_read.Item1);
            JalnotorTagTechno techno = TagFactory.getInstance().getTagTechno(out_read.Item1);
            // Wirepas tags with an identifier skip the server lookup: the id comes from the tag,
            // the name is left empty, and the network address and channel become the params.
            if (techno.Equals(JalnotorTagTechno.Wirepas) && tag_base != null && tag_base.properties?.naming?.wirepasIdentifiant.value != null)
            {
                // special wirepas
                m_strTagId = tag_base.properties.naming.wirepasIdentifiant.value.ToString();
                m_strTagName = string.Empty;
                m_strParam1 = (tag_base.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value) as JalnotorPropertyObject).value.ToString();
                m_strParam2 = (tag_base.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkChannel.Value) as JalnotorPropertyObject).value.ToString();

                updt = true;
            }
            else
            {
                string tagName = tag_base?.properties?.naming?.name?.value?.ToString();
                // Other tags need a non-blank name and exactly one acceptable server record;
                // isDoublon then fills m_strTagId and m_strTagName.
                if (!string.IsNullOrWhiteSpace(tagName) && !isDoublon(tagName, techno))
                {
                    updt = true;
                }
            }

            if (updt == true)
            {
                // The enable flag is changed on the base tag, then the typed tag is rebuilt from
                // it for writing.
                tag_base.properties.isEnable = m_bTargetState;
                object tag = InteroperableTagFactory.GetFromBaseTag(tag_base);
                // Only these four tag types are written; any other type leaves ok true and is
                // shown as an error.
                if (tag is TagBleBase300 || tag is TagWle || tag is TagElasonBase || tag is TagQp)
                {
                    // apply only on specific tags
                    NFCReaderController.getInstance().writeTag(tag, null);

                    // decoding written
                    Tuple<object, object, long> readTagResult = NFCReaderController.getInstance().readTag();
                    // getEnableState returns a nullable bool. Equals with m_bTargetState is true
                    // only when it has a value equal to the target, so null counts as a mismatch.
                    bool? state_updated = TagFactory.getInstance().getEnableState(readTagResult.Item1, readTagResult.Item2);
                    if (state_updated.Equals(m_bTargetState))
                    {
                        // The server and CSV are updated only after the read-back confirms the new
                        // state.
                        if (true == updateDatabaseTag(techno))
                        {
                            ok = false;
                            m_iOk += 1;
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(() =>
                            {
                                tbError.Text = LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_DatabaseError");
                            });
                        }
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            tbError.Text = LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_NfcError");
                        });
                    }

                    NFCReaderController.getInstance().continuetWatch();

                    // Shows the read-back state. The result block queued below runs after this one
                    // and replaces it with the error or target display.
                    Dispatcher.BeginInvoke(() =>
                    {
                        if (state_updated.HasValue == true)
                        {
                            nfc.updateState(state_updated.Value);
                        }
                        else
                        {
                            nfc.updateStateUnknown();
                        }

                        nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.remove);
                    });
                }
            }

            // Reached for every tag that was not written, verified and recorded, including
            // unidentified tags and unsupported types.
            if (true == ok)
            {
                NFCReaderController.getInstance().continuetWatch();
                Dispatcher.BeginInvoke(() =>
                {
                    nfc.updateStateError();
                    nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.remove);
                });
            }
            else
            {
                Dispatcher.BeginInvoke(() =>
                {
                    nfc.updateState(m_bTargetState);
                    nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.remove);

                    // Updates the success count and clears any earlier error message.
                    tbOk.Content = m_iOk;
                    tbError.Text = string.Empty;
                });
            }
            }
            catch
            {
                // Resumes the watch before rethrowing, so an exception does not leave the reader
                // paused.
                NFCReaderController.getInstance().continuetWatch();
                throw;
            }
            finally
            {
                reentrance -= 1;
            }
        }

        /// <summary>
        /// Callback when an nfc tag is removed
        /// </summary>
        private void NfcTagEnable_evTagRemoved(object sender)
        {
            // Prompts the operator to bring the next tag.
            Dispatcher.BeginInvoke(() =>
            {
                nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.approach);
            });
        }
        #endregion

        #region Worker
        /// <summary>
        /// Worker to read nfc tag
        /// </summary>
        private void ReadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sets e.Result to the read JSON tuple when the tag is accepted, and to false
            // otherwise, including when an exception is logged.
            bool updt = false;
            try
            {
                Tuple<string, string, long> jsons = NFCReaderController.getInstance().readJson();

                // An empty first JSON means nothing was read, so the result stays false.
                if (false == jsons.Item1.Equals(string.Empty))
                {
                    Tuple<object, object> values = TagFactory.getInstance().getTagProperties(jsons.Item1, jsons.Item2);

                    JalnotorBaseTag tag_base = InteroperableTagFactory.GetBaseTag(values.Item1);
                    JalnotorTagTechno techno = TagFactory.getInstance().getTagTechno(values.Item1);

                    // After a manual write, the read verifies the enable state and, if it matches,
                    // records the tag. The JSON is returned whenever the state matches, even if
                    // the tag could not be identified or the server update failed, since
                    // updateDatabaseTag's result is not checked.
                    if (true == m_bwrited)
                    {
                        bool? state_updated = TagFactory.getInstance().getEnableState(values.Item1, values.Item2);
                        if (state_updated.Equals(m_bTargetState))
                        {
                            if (techno.Equals(JalnotorTagTechno.Wirepas) && tag_base != null && tag_base.properties?.naming?.wirepasIdentifiant.value != null)
                            {
                                m_strTagId = tag_base.properties.naming.wirepasIdentifiant.value.ToString();
                                m_strTagName = string.Empty;
                                m_strParam1 = (tag_base.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value) as JalnotorPropertyObject).value.ToString();
                                m_strParam2 = (tag_base.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkChannel.Value) as JalnotorPropertyObject).value.ToString();
                                updateDatabaseTag(techno);
                            }
                            else
                            {
                                string tagNameWritten = tag_base?.properties?.naming?.name?.value?.ToString();
                                if (!string.IsNullOrWhiteSpace(tagNameWritten) && !isDoublon(tagNameWritten, techno))
                                {
                                    updateDatabaseTag(techno);
                                }
                            }
                            e.Result = jsons;
                            updt = true;

                        }
                    }
                    else
                    {
                        // On a plain read, the JSON is returned only when the tag is a Wirepas tag
                        // with an identifier or has a name with exactly one server match.
                        if (techno.Equals(JalnotorTagTechno.Wirepas) && tag_base != null && tag_base.properties?.naming?.wirepasIdentifiant.value != null)
                        {
                            // special wirepas
                            m_strTagId = tag_base.properties.naming.wirepasIdentifiant.value.ToString();
                            m_strTagName = string.Empty;
                            m_strParam1 = (tag_base.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkAddress.Value) as JalnotorPropertyObject).value.ToString();
                            m_strParam2 = (tag_base.getProperty(EnuInteroperableTagFields.JalnotorWirepasAppProtocole_NetworkChannel.Value) as JalnotorPropertyObject).value.ToString();

                            e.Result = jsons;
                            updt = true;
                        }
                        else
                        {
                            string tagName = tag_base?.properties?.naming?.name?.value?.ToString();
                            if (!string.IsNullOrWhiteSpace(tagName) && !isDoublon(tagName, techno))
                            {
                                e.Result = jsons;
                                updt = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            // The false result tells the completed handler to leave the control's configuration
            // display unchanged.
            if (false == updt)
            {
                e.Result = false;
            }
        }
        #endregion

        /// <summary>
        /// Callback at the end of the Read worker run
        /// </summary>
        private void ReadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches the handlers from this worker; the next request creates a new one.
            readWorker.RunWorkerCompleted -= ReadWorker_RunWorkerCompleted;
            readWorker.DoWork -= ReadWorker_DoWork;

            if (e.Result is Tuple<string, string, long>)
            {
                Tuple<string, string, long> result = e.Result as Tuple<string, string, long>;
                // Shows the configuration and values that were read in the embedded control.
                nfc.updateNfcConfiguration(result.Item1, result.Item2);
            }
            // Cleared after every read, successful or not, so only the first read after a write is
            // verified.
            m_bwrited = false;
        }

        #region Worker
        /// <summary>
        /// Worker to write on nfc tag
        /// </summary>
        private void WriteWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The result is 0 on success and NfcCoreAdapter.NFC_JALNOTOR_EXCEPTION when anything
            // throws; the exception is logged.
            int iPartiallyFalse = 0;
            try
            {
                NfcWritingItem item = e.Argument as NfcWritingItem;
                // Writes first, then derives the target state from the same JSON, so verification
                // compares against what was sent.
                NFCReaderController.getInstance().writeJson(item.jsonConfig, item.jsonValues);

                // The enable state to verify is taken from what was just written.
                Tuple<object, object> values = TagFactory.getInstance().getTagProperties(item.jsonConfig, item.jsonValues);
                // state to be written
                m_bTargetState = (TagFactory.getInstance().getEnableState(values.Item1, values.Item2)).Value;
            }
            catch (Exception ex)
            {
                iPartiallyFalse = NfcCoreAdapter.NFC_JALNOTOR_EXCEPTION;
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            e.Result = iPartiallyFalse;
        }
        #endregion

        /// <summary>
        /// Callback at the end of the Write worker run
        /// </summary>
        private void WriteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            writeWorker.RunWorkerCompleted -= WriteWorker_RunWorkerCompleted;
            writeWorker.DoWork -= WriteWorker_DoWork;

            // Only a write that ended with code 0 is reported finished; a failed one is left to the
            // control's write timeout, which marks it failed.
            if ((e.Result is int) && ((int)e.Result) == 0)
            {
                nfc.reportWriteFinished();
            }
            // Set even after a failed write, so the next read still runs the verification path.
            m_bwrited = true;
        }

        #region Utils
        //------------- IUserTheme
        /// <summary>
        /// Function to update the current user theme used in this component
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            // Passes the component theme to the UITheme overload, which does nothing.
            this.updateUserTheme(theme.component);
        }

        /// <summary>
        /// Function to update the current UI theme used in this component
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            // Do nothing.
        }
        //------------- IUserTheme

        //------------- IUpdateComponent
        /// <summary>
        /// Function to update the widget, eg sensors data.
        /// </summary>
        public void update()
        {
            // The label changes only when a reader name is present; otherwise the previous name
            // stays.
            if (false == NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty))
            {
                tbCurrentNfcReader.Text = NFCReaderController.getInstance().NfcReaderCurrent;
            }
        }
        //------------- IUpdateComponent

        //------------- IWidgetClass
        /// <summary>
        /// Function to release object
        /// </summary>
        public void release()
        {
        }
        //------------- IWidgetClass

        private string SendRequest(string strUrl)
        {
            // Sends a GET request with GZip decompression and returns the body. Any exception is
            // logged and gives an empty string, which callers see as no records or as not "OK".
            string strResult = string.Empty;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);
                request.AutomaticDecompression = DecompressionMethods.GZip;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    strResult = reader.ReadToEnd();
                }
            }
            catch(Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            return strResult;
        }

        /// <summary>
        /// Returns false (tag usable) only when exactly one accepted record exists, and fills the
        /// tag fields from it. For example, with restock off and records for customers "Stock" and
        /// "ACME", only the first counts, so the count is 1 and the result is false. Two stock
        /// records show a duplicate error, and none shows a not-registered error; both return true.
        /// </summary>
        private bool isDoublon(string strName, JalnotorTagTechno techno)
        {
            string strPage = "prodarch_ajax.php";
            // The name is URL-escaped and the techno is lowercased.
            string strParams = "action=get-duplicates&name=" + Uri.EscapeDataString(strName) +"&techno=" + techno.ToString().ToLower();
            string strUrl = AppConfiguration.getInstance().SStockServerUrl + strPage + "?" + strParams;
            string strResult = SendRequest(strUrl);

            Regex reg = new Regex(KEY_TAG_DOUBLON);
            int iMatchCount = 0;
            string strMatchId = string.Empty;

            foreach (Match match in reg.Matches(strResult))
            {
                if (true == m_bRestock)
                {
                    // With restock on, every record counts regardless of customer.
                    iMatchCount += 1;
                    strMatchId = match.Groups["id"].Value;
                }
                else if (true == Regex.IsMatch(RemoveCustomerCharacters(match.Groups["customer"].Value.ToLower()), KEY_TAG_CUSTOMER))
                {
                    iMatchCount += 1;
                    strMatchId = match.Groups["id"].Value;
                }
            }

            if (1 == iMatchCount)
            {
                m_strTagId = strMatchId;
                m_strTagName = strName;
                m_strParam1 = string.Empty;
                m_strParam2 = string.Empty;

                return false;
            }
            else if (iMatchCount > 1)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    tbError.Text = string.Format(LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_DuplicateTag"), strName);
                });
            }
            else
            {                
                Dispatcher.BeginInvoke(() =>
                {
                    tbError.Text = string.Format(LibLocalization.getInstance().TranslationDictionnary.get("NfcTagProductionEnable_NotRegisterTag"), strName);
                });
            }


            // Both failure paths clear the id and name so a later update cannot reuse the previous
            // tag.
            m_strTagId = string.Empty;
            m_strTagName = string.Empty;
            return true;
        }

        private string RemoveCustomerCharacters(string str)
        {
            foreach (string chr in charsToRemove)
            {
                str = str.Replace(chr, string.Empty);
            }
            return str;
        }

        /// <summary>
        /// Splits the order at the first '-': "1234-AB" gives ordernum 1234 and ofnum AB, while
        /// "1234" gives an empty ofnum. Success requires a response body of exactly "OK"; a CSV
        /// line is then appended.
        /// </summary>
        private bool updateDatabaseTag(JalnotorTagTechno techno)
        {
            bool bReturn = false;
            string strOrdernum = string.Empty;
            string strOfnum = string.Empty;

            int iPos = m_strOrder.IndexOf('-');
            if (iPos != -1)
            {
                strOrdernum = m_strOrder.Substring(0, iPos);
                strOfnum = m_strOrder.Substring(iPos + 1);
            }
            else
            {
                strOrdernum = m_strOrder;
            }

            string strPage = "prodarch_ajax.php";
            // The tag id and the Wirepas params are appended unescaped; ordernum, ofnum and client
            // are URL-escaped, and a null customer is sent as empty.
            string strParams = "action=stock-update&id=" + m_strTagId + "&techno=" + techno.ToString().ToLower() + "&ordernum=" + Uri.EscapeDataString(strOrdernum) + "&ofnum=" + Uri.EscapeDataString(strOfnum) + "&client=" + Uri.EscapeDataString(m_strCustomer ?? string.Empty);
            if (techno.Equals(JalnotorTagTechno.Wirepas))
            {
                strParams += "&param1=" + m_strParam1 + "&param2=" + m_strParam2;
            }

            string strUrl = AppConfiguration.getInstance().SStockServerUrl + strPage + "?" + strParams;
            bReturn = (SendRequest(strUrl).Equals("OK") ? true : false);

            if (bReturn == true)
            {
                // create tag record in file
                if (!Directory.Exists(KEY_DEFAULT_FOLDER))
                {
                    Directory.CreateDirectory(KEY_DEFAULT_FOLDER);
                }

                // The name joins the batch timestamp, customer and order text as typed, for
                // example TAGSTOP_<timestamp>_STOCK_1234-AB.csv, so one file collects a batch.
                string fileName = KEY_DEFAULT_FOLDER + "TAGSTOP_" + m_date.ToString("yyyyMMdd_hhmmss") + "_" + m_strCustomer + "_" + m_strOrder + ".csv";
                // The header is written only when the file is first created.
                if (!File.Exists(fileName))
                {
                    using (StreamWriter strW = File.AppendText(fileName))
                    {
                        strW.WriteLine("Mac Address;Advertising Name;Updated State");
                    }
                }

                using (StreamWriter strW = File.AppendText(fileName))
                {
                    // One line per tag: id, name (empty for Wirepas) and the target state as True
                    // or False.
                    strW.WriteLine(string.Format("{0};{1};{2}", m_strTagId, m_strTagName, m_bTargetState));
                }
            }

            return bReturn;
        }
        #endregion
    }
}
