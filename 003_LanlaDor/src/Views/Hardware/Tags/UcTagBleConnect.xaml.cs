/*
 * Hosts a WPF panel that talks to one Bluetooth tag through an MsBluetoothSendCommand channel and
 * rebuilds its command buttons from what the tag reports about itself. subscribeConnection must
 * run first to create the channel and hook its completion event. setTagMacAddress then stores the
 * tag id and queues three identity queries. Each reply comes back through
 * BleMsCommand_evCommandCompleted, which stores the text in one of three shared string fields and
 * reruns parseTagInfo. That parse derives firmware version, LED/buzzer presence and format, then
 * initializeAvailableCommands repopulates the options, data logger and diagnostic sections.
 * Clicking one of those generated buttons sends its command to the same tag id through the same
 * channel.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller.Factory;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Hardware.Tags
{
    /// <summary>
    /// Interaction logic for UcTagBleConnect.xaml
    /// </summary>
    public partial class UcTagBleConnect : UserControl, IUserControlBase, IUserTheme, IPinnableControl, IConnectable
    {
        /// <summary>
        /// Reply text that is still shown in a notification but is never copied into the response
        /// box, so the last meaningful reply stays visible.
        /// </summary>
        private const String KEY_COMMAND_ACK = "ACK_COMMAND_FAILED";
        /// <summary>
        /// Substring searched in the firmware reply; when present the EN12830 data logger command
        /// family is used instead of the classic one.
        /// </summary>
        private const String KEY_EN12830 = "12830";

        /// <summary> Event launch when the application is "unpinned" (external usage) </summary>
        public event PinApplicationEventHandler evUnpinApplication;

        /// <summary>
        /// Only stored and returned by the pin-state helpers; this class never reads it for its own
        /// behaviour.
        /// </summary>
        private Boolean m_bPinState = false;

        /// <summary>
        /// Placeholder theme until initializeInternalComponents applies the configured one; later
        /// replaced by a copy on every updateUserTheme call.
        /// </summary>
        private UITheme m_uitheme = new UserTheme().component;

        /// <summary>
        /// Tag identifier (the MAC address) that becomes the first item of every command tuple
        /// sent, and is passed along when the control is unpinned.
        /// </summary>
        private String m_strTagId = String.Empty;

        /// <summary>
        /// Raw reply texts of the firmware, hardware and formats queries; each keeps its last
        /// value, so parseTagInfo always sees the newest reply of every kind received so far.
        /// </summary>
        private String m_strFwInfo = String.Empty;
        private String m_strHwInfo = String.Empty;
        private String m_strFormats = String.Empty;
        private String m_strSerial = String.Empty;

        /// <summary>
        /// Stays empty until a firmware reply matches the version pattern; it selects the command
        /// set returned by the command factory.
        /// </summary>
        private String m_strfwVersion = String.Empty;
        /// <summary>
        /// Starts as the ID format, which keeps the data logger section hidden until a formats
        /// reply names another format.
        /// </summary>
        private String m_strTagFormat = TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID;

        /// <summary>
        /// Captures hex digits and dots after "Version: ", e.g. "Version: 1.2.3" gives "1.2.3"; the
        /// optional CRLF lets the match end a line.
        /// </summary>
        private static Regex STR_TAG_VERSION = new Regex("Version: (?<version>[0-9a-fA-F\\.]+)(\\r\\n)?");
        /// <summary>
        /// LED and buzzer are considered present only when the hardware reply contains the exact
        /// "YES" text; any other text, or no reply yet, means absent.
        /// </summary>
        private static Regex STR_TAG_LED = new Regex("LED: YES(\\r\\n)?");
        private static Regex STR_TAG_BUZZER = new Regex("Buzzer: YES(\\r\\n)?");
        /// <summary>
        /// Captures the text inside the double quotes after "Current format: ", e.g. Current
        /// format: "ABC" gives ABC; the dot does not cross line breaks.
        /// </summary>
        private static Regex STR_TAG_FORMAT = new Regex("Current format: \\\"(?<format>.+)\\\"(\\r\\n)?");

        /// <summary>
        /// Created by subscribeConnection; every command send and the unsubscribe go through it, so
        /// calling them before subscribeConnection finds it null.
        /// </summary>
        private MsBluetoothSendCommand bleMsCommand;

        private Boolean m_bScanning = false;

        /// <summary>
        /// Set by parseTagInfo from the hardware reply; they gate the LED and buzzer toggle
        /// buttons.
        /// </summary>
        private Boolean m_bLed = false;

        private Boolean m_bBuzz = false;

        // Buttons
        private CircleButton btnSaveResponse = new CircleButton();


        /// <summary>
        /// UcTagBleConnect constructor.
        /// initialize component.
        /// </summary>
        public UcTagBleConnect()
        {
            // The generated components must exist before the next two calls touch the named
            // controls.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Initialize default value for theses componenents
        /// </summary>
        public void initializeInternalComponents()
        {
            // The save button is created in code and placed in the result section header rather
            // than declared in markup.
            this.sectionResult.addFeatures(btnSaveResponse);

            // Events
            wTitle.evUnpin += WTitle_evUnpin;
            // The retry button resends the three identity queries; the save button writes the
            // response box to a file.
            btnRetryTagInfo.evCircleButtonClick += BtnRetryTagInfo_evCircleButtonClick;
            btnSaveResponse.evCircleButtonClick += btnSaveResponse_evCircleButtonClick;

            // Response
            tbResponse.MaxLines = 15;
            // The box is only filled from command replies, so the user can read and scroll but not
            // edit it.
            tbResponse.IsReadOnly = true;
            tbResponse.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;

            // Applies the theme from the current user configuration rather than the placeholder
            // field value.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        /// <summary>
        /// Applies multilangage strings in this component labels
        /// </summary>
        public void localizeComponents()
        {
            this.wTitle.setTitle       (LanlaDor.Properties.Resources.UcTagBleConnect_Title);
            this.wTitle.setPictogram   (SegeoPictogram.Link);

            this.sectionTagInfo.setSectionName(LanlaDor.Properties.Resources.UcTagBleConnect_SectionTagInfo);

            this.btnRetryTagInfo.setPictogram(SegeoPictogram.Refresh);
            this.btnRetryTagInfo.setTooltipTitle(LanlaDor.Properties.Resources.UcTagBleConnect_BtnRetryTagInfo_Title);
            this.btnRetryTagInfo.setTooltipExplanation(LanlaDor.Properties.Resources.UcTagBleConnect_BtnRetryTagInfo_Explanation);

            this.lblMacAddress.setDisplayLabel  (LanlaDor.Properties.Resources.UcTagBleConnect_LblMacAddress);

            this.lblFwVersion.setDisplayLabel   (LanlaDor.Properties.Resources.UcTagBleConnect_LblFwVersion);

            this.lblTagFormat.setDisplayLabel   (LanlaDor.Properties.Resources.UcTagBleConnect_LblTagFormat);

            this.lbPassword.setDisplayLabel     (LanlaDor.Properties.Resources.UcTagBleConnect_LbPassword);

            this.lbtArgument.setDisplayLabel    (LanlaDor.Properties.Resources.UcTagBleConnect_LbtArgument);

            this.sectionOptions.setSectionName  (LanlaDor.Properties.Resources.UcTagBleConnect_SectionOptions);

            this.sectionDataLogger.setSectionName(LanlaDor.Properties.Resources.UcTagBleConnect_SectionDataLogger);

            this.sectionDiag.setSectionName     (LanlaDor.Properties.Resources.UcTagBleConnect_SectionDiag);

            this.sectionResult.setSectionName   (LanlaDor.Properties.Resources.UcTagBleConnect_SectionResult);

            this.btnSaveResponse.setPictogram(SegeoPictogram.Save);
            this.btnSaveResponse.setTooltipTitle(LanlaDor.Properties.Resources.UcTagBleConnect_BtnSaveResponse_Title);
            this.btnSaveResponse.setTooltipExplanation(LanlaDor.Properties.Resources.UcTagBleConnect_BtnSaveResponse_Explanation);
        }

        /// <summary>
        /// WTitle evUnpin evenet.
        /// Raises the evUnpinApplication Eevnt.
        /// </summary>
        /// <param name="sender"></param>
        private void WTitle_evUnpin(object sender)
        {
            // The channel is closed before the event is raised, so the receiver of the unpin event
            // gets a control that no longer listens to the tag.
            unsubscribeConnection();

            // Passes the tag id and the tag-connect key so the receiver can recreate an equivalent
            // view; the last argument is null.
            evUnpinApplication?.Invoke(this, this.m_strTagId, TagsFactory.STR_KEY_TAG_CONNECT, null);
        }

        /// <summary>
        /// Helper
        /// Indicates user controll state: Docked or Pinned
        /// </summary>
        /// <returns>True: This control component is pinned - False: This component  is docked </returns>
        public bool isComponentPinned()
        {
            return m_bPinState;
        }

        /// <summary>
        /// Helper
        /// Sets component pin state
        /// </summary>
        /// <param name="bPinState">True will pin the component - False will dock the component</param>
        public void setComponentPinState(bool bPinState)
        {
            m_bPinState = bPinState;
        }

        /// <summary>
        /// Update User configuration theme on every components
        /// </summary>
        // Method called when item is selected (from : UserConfiguration)
        // to fit the theme selected
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Updating the color scheme of current component to the assigned user UI Theme
        /// </summary>
        /// <param name="uitheme">New UI Theme</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Keeps its own copy so later rebuilds in initializeAvailableCommands can reapply the
            // same colours.
            m_uitheme = new UITheme    (uitheme);

            this.gridBackground.Background      = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);

            this.wTitle.updateUserTheme         (uitheme);
            this.sectionOptions.updateUserTheme (uitheme);


            // Every themable child of the information stack gets the theme.
            foreach (UIElement children in this.stackedInformation.Children)
            {
                if (children is IUserTheme)
                {
                    (children as IUserTheme).updateUserTheme(this.m_uitheme);
                }
            }

            // In the tag info stack, circle buttons are skipped, so only the other themable
            // children there are recoloured.
            foreach (UIElement children in this.stackedTagInfos.Children)
            {
                if (children is IUserTheme && !(children is CircleButton))
                {
                    (children as IUserTheme).updateUserTheme(this.m_uitheme);
                }
            }
        }

        /// <summary>
        /// Open a new channel of communication
        /// </summary>
        /// <param name="hardwareName">Name of the bluetooth hardware to connect</param>
        public void subscribeConnection(String hardwareName)
        {
            // A new channel object is created on each call and its completion event is hooked to
            // this control's handler.
            this.bleMsCommand = new MsBluetoothSendCommand();
            this.bleMsCommand.subscribeConnection(hardwareName);
            this.bleMsCommand.evCommandCompleted += BleMsCommand_evCommandCompleted;
        }

        /// <summary>
        /// Close the current channel of communication
        /// </summary>
        public void unsubscribeConnection()
        {
            // Requires that subscribeConnection has run, since the channel field is only assigned
            // there.
            this.bleMsCommand.unsubscribeConnection();
        }

        /// <summary>
        /// Get all information about the connected tag
        /// </summary>
        private void getTagInfo()
        {
            // Tuple items are tag id, command value, password, arguments and the flag that the
            // click handler calls bWaitingTime.
            List<Tuple<String, String, String, String, Boolean>> commandsList = new List<Tuple<string, string, String, String, Boolean>> ();

            commandsList.Add(new Tuple<string, string, String, String, Boolean>(this.m_strTagId, JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD, String.Empty, String.Empty, false));
            commandsList.Add(new Tuple<string, string, String, String, Boolean>(this.m_strTagId, JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD, String.Empty, String.Empty, false));
            // Only the formats query, the last of the three, has the flag set; the queries carry
            // no password or arguments.
            commandsList.Add(new Tuple<string, string, String, String, Boolean>(this.m_strTagId, JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD, String.Empty, String.Empty, true));


            // Replies arrive later, one per command, through BleMsCommand_evCommandCompleted,
            // which routes them by command value.
            this.bleMsCommand.executeCommands(commandsList);
        }

        /// <summary>
        /// Parse the information got from the tag
        /// </summary>
        private void parseTagInfo()
        {
            Match match;

            // A failed match leaves the previous version and label untouched, so a second
            // unmatched reply does not erase a known version.
            match = STR_TAG_VERSION.Match(this.m_strFwInfo);
            if (match.Success)    
            {
                m_strfwVersion = match.Groups["version"].Value;
                lblFwVersion.setValue(this.m_strfwVersion);
            }

            // Unlike version and format, these flags are recomputed on every call, so they fall
            // back to false whenever the hardware text lacks the markers.
            match = STR_TAG_LED.Match(this.m_strHwInfo);
            this.m_bLed = match.Success;
            match = STR_TAG_BUZZER.Match(this.m_strHwInfo);
            this.m_bBuzz = match.Success;

            // As with the version, a failed match keeps the previous format, initially the ID
            // format.
            match = STR_TAG_FORMAT.Match(this.m_strFormats);
            if (match.Success)
            {
                m_strTagFormat = match.Groups["format"].Value;
                this.lblTagFormat.setValue(this.m_strTagFormat);
            }

            // Buttons are rebuilt after every reply, so the sections can change up to three times
            // as the identity replies come in.
            this.initializeAvailableCommands();
        }

        /// <summary>
        /// Add buttons to sections according to the specific tag
        /// </summary>
        private void initializeAvailableCommands()
        {
            // All three sections are emptied first so a rebuild never duplicates buttons from the
            // previous pass.
            this.sectionOptions.clearFeatures();
            this.sectionDataLogger.clearFeatures();
            this.sectionDiag.clearFeatures();

            // The version picks the command set; each family key maps to a list of commands, and
            // missing keys are treated as an empty family below.
            Dictionary<String, List<JalnotorBleCommand>> dicPerCommands = JalnotorBleCommandFactory.getInstance().getCommandsPerFamilly(this.m_strfwVersion);

            Int32 nNbBtn = 0;

            // Counts the buttons actually added, so the fallback label appears when every command
            // is filtered out.
            if (dicPerCommands.ContainsKey(JalnotorBleCommandFactory.KEY_COMMANDS))
            {
                foreach (JalnotorBleCommand command in dicPerCommands[JalnotorBleCommandFactory.KEY_COMMANDS])
                {
                    // Do not add buttons to sections if the user is not administrator
                    if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.User))
                    {
                        // Only a plain User role hides administrator commands; any other role sees
                        // every command of the family.
                        if (command.Etargetuser.Equals(EnuUserType.Administrator))
                        {
                            continue;
                        }
                    }

                    // Do not add buuton to toggle led if there is no led
                    if ((command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_LED_ON) || command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_LED_OFF)) && !this.m_bLed)
                        continue;

                    // Do not add buuton to toggle buzzer if there is no buzzer
                    if ((command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_BUZZED_ON) || command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_BUZZED_OFF)) && !this.m_bBuzz)
                        continue;

                    // The counter reset command is kept only for the four input-type formats (MAG,
                    // MOV, IN_DI, IN_TOR); with any other format it is skipped.
                    if (command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_RAZ_COUNT_UART_CMD))
                        if (!this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG) &&
                            !this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV) &&
                            !this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI) &&
                            !this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_TOR))
                            continue;

                    // Output on/off commands, in both their command and string forms, are kept
                    // only for the OUT_DO and OUT_TOR formats.
                    if (command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_CMD) || command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_STR)
                        || command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_CMD) || command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_STR))
                        if (!this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO) && !this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_TOR))
                            continue;

                    // Each command that survives every filter gets its own button in the options
                    // section.
                    this.addButtonToSection(command, this.sectionOptions);
                    nNbBtn++;
                }
            }

            // With zero options the label shows the tag id as caption and the localized no-option
            // text as value, instead of an empty section.
            if (nNbBtn == 0)
            {
                this.lblOptions.setDisplayLabel(m_strTagId);
                this.lblOptions.setValue(LanlaDor.Properties.Resources.UcTagBleConnect_NoOption);

                this.lblOptions.Visibility = Visibility.Visible;
            }
            else
            {
                this.lblOptions.Visibility = Visibility.Collapsed;
            }

            // Not add buttons of DataLogger section if the format is one of the three, because 
            // there are no datalogger information on those formats  ( OTS-315 )
            nNbBtn = 0;
            // ID, iBeacon and Eddystone formats get no data logger buttons; since the counter is
            // reset just above, the section then collapses.
            if (!this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID) && 
                !this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IBEACON) &&
                !this.m_strTagFormat.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_EDDYSTONE))
            {
                String strDataLoggerFamilly = JalnotorBleCommandFactory.KEY_DATA_LOGGER_CLASSIC;

                // e.g. a firmware reply containing "12830" selects the EN12830 family; otherwise
                // the classic family applies.
                if (this.m_strFwInfo.Contains(KEY_EN12830))
                {
                    strDataLoggerFamilly = JalnotorBleCommandFactory.KEY_DATA_LOGGER_EN12830;
                }

                // If the factory has no entry for the chosen family, nothing is added and the
                // section is collapsed.
                if (dicPerCommands.ContainsKey(strDataLoggerFamilly))
                {
                    foreach (JalnotorBleCommand command in dicPerCommands[strDataLoggerFamilly])
                    {
                        // Do not add buttons to sections if the user is not administrator
                        if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.User))
                        {
                            if (command.Etargetuser.Equals(EnuUserType.Administrator))
                            {
                                continue;
                            }
                        }

                        this.addButtonToSection(command, this.sectionDataLogger);
                        nNbBtn++;
                    }
                }
            }
            
            // The data logger and diagnostic sections are hidden entirely when empty, whereas the
            // options section keeps a message.
            if (nNbBtn == 0)
            {
                this.sectionDataLogger.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.sectionDataLogger.Visibility = Visibility.Visible;
            }

            nNbBtn = 0;
            // Diagnostic commands pass only the role filter; hardware and format do not restrict
            // them.
            if (dicPerCommands.ContainsKey(JalnotorBleCommandFactory.KEY_DIAGS))
            {
                foreach (JalnotorBleCommand command in dicPerCommands[JalnotorBleCommandFactory.KEY_DIAGS])
                {
                    // Do not add buttons to sections if the user is not administrator
                    if (DmConfiguration.getInstance().CfgUser.CurrentUser.ERole.Equals(EnuUserType.User))
                    {
                        if (command.Etargetuser.Equals(EnuUserType.Administrator))
                        {
                            continue;
                        }
                    }

                    this.addButtonToSection(command, this.sectionDiag);
                    nNbBtn++;
                }
            }

            if (nNbBtn == 0)
            {
                this.sectionDiag.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.sectionDiag.Visibility = Visibility.Visible;
            }

            // Reapplies the stored theme after the rebuild so controls inside the sections share
            // the current colours.
            this.updateUserTheme(m_uitheme);
        }

        /// <summary>
        /// Add a command button
        /// </summary>
        /// <param name="command">Command type</param>
        /// <param name="section">Section where to put the button</param>
        private void addButtonToSection(JalnotorBleCommand command, DisplaySection section)
        {
            // Every generated button shares one click handler; the command object is stored in Tag
            // so the handler can tell buttons apart.
            CircleButton btn = new CircleButton();
            btn.setPictogram(command.Picto);
            btn.Margin = new Thickness(0, 0, 0, 0);
            btn.evCircleButtonClick += Btn_evCircleButtonClick;
            btn.Tag = command;
            btn.setTooltipTitle(command.StrAssociatedComment);
            btn.setTooltipExplanation(command.StrAssociatedExplanation);
            section.addFeatures(btn);
        }

        /// <summary>
        /// Set the mac address of the tag
        /// </summary>
        /// <param name="strId">Mac address</param>
        public void setTagMacAddress(String strId)
        {
            // The id is stored before querying because getTagInfo puts it into every command
            // tuple.
            this.m_strTagId = strId;

            this.lblMacAddress.setValue(this.m_strTagId);

            // Starts the identity queries, so the channel must already be subscribed.
            this.getTagInfo();
        }

        /// <summary>
        /// Throw the right command when a button is clicked
        /// </summary>
        /// <param name="sender"></param>
        private void Btn_evCircleButtonClick(object sender)
        {
            // Only buttons created by addButtonToSection carry a command in Tag; other senders are
            // ignored.
            if (sender is CircleButton && (sender as CircleButton).Tag is JalnotorBleCommand)
            {
                JalnotorBleCommand command = (sender as CircleButton).Tag as JalnotorBleCommand;

                // Looking if the password sould be added
                Boolean bPasswordRequired = command.BIsAdminPasswordRequired || command.BIsBlePasswordRequired;
                Boolean bArgumentsAllowed = command.BIsArgumentsAllowed;

                // Password and argument fields are read only when the command uses them, otherwise
                // empty strings are sent.
                String strPassword = bPasswordRequired ? this.lbPassword.getValue() : String.Empty;
                String strArguments = bArgumentsAllowed ? this.lbtArgument.getValue() : String.Empty;

                // Check if the command need to wait for an answer
                Boolean bWaitingTime = false;
                // The wait flag is set only for data logger get, log string and read data
                // commands.
                if (command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_GET) ||
                    command.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_LOG_UART_STR) ||
                    command.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_DATA_STR))
                {
                    bWaitingTime = true;
                }

                // Sends when no password is needed or a non-empty one was typed; a required but
                // empty password falls through to the error notification and nothing is sent.
                if (!bPasswordRequired || !strPassword.Equals(String.Empty))
                {
                    // Add the command
                    List<Tuple<String, String, String, String, Boolean>> commandsList = new List<Tuple<string, string, String, String, Boolean>>();
                    // One command per click, with the same five-item layout as the identity
                    // queries.
                    commandsList.Add(new Tuple<string, string, String, String, Boolean>(m_strTagId, command.StrCommandValue, strPassword, strArguments, bWaitingTime));

                    // Send it !
                    this.bleMsCommand.executeCommands(commandsList);
                    return;
                }

                // Reached only when a password is required and the password field is empty.
                using (NotificationWindow feedback = new NotificationWindow(EnuNotificationLevel.Error))
                {
                    feedback.Owner = System.Windows.Application.Current.MainWindow;
                    feedback.setMessage(LanlaDor.Properties.Resources.DialogFactory_PasswordRequired);
                    feedback.notifyUser();
                }
            }
        }

        /// <summary>
        /// On command completed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="command"></param>
        private void BleMsCommand_evCommandCompleted(object sender, Tuple<string, string, string> command)
        {
            // Every reply, including the three identity replies and the acknowledgement-failure
            // text, is announced in an information notification.
            using (NotificationWindow feedback = new NotificationWindow(EnuNotificationLevel.Information))
            {
                feedback.Owner = System.Windows.Application.Current.MainWindow;
                feedback.setMessage(command.Item3);
                feedback.notifyUser();
            }

            // Item2 is the command value that was sent and Item3 the reply text; each of the three
            // identity queries updates its own field before reparsing.
            if (command.Item2.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD))
            {
                this.m_strFwInfo = command.Item3;
                this.parseTagInfo();
            }
            else if (command.Item2.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD))
            {
                this.m_strHwInfo = command.Item3;
                this.parseTagInfo();
            }
            else if (command.Item2.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD))
            {
                this.m_strFormats = command.Item3;
                this.parseTagInfo();
            }

            // Any other reply, including the identity replies, replaces the whole response box
            // content.
            if (!command.Item3.Equals(KEY_COMMAND_ACK))
                this.tbResponse.Text = command.Item3;
        }

        /// <summary>
        /// Get tag information when button is clicked
        /// </summary>
        /// <param name="sender"></param>
        private void BtnRetryTagInfo_evCircleButtonClick(object sender)
        {
            // Resends all three queries for the current tag id; each reply triggers another parse
            // and rebuild.
            this.getTagInfo();
        }

        private void btnSaveResponse_evCircleButtonClick(object sender)
        {
            // The filter limits the dialog to .txt files.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Text file | *.txt";

            if (dialog.ShowDialog() == true)
            {
                // Writes the response box text as a whole, replacing any existing content of the
                // chosen file; nothing is written if the dialog is cancelled.
                File.WriteAllText(dialog.FileName, this.tbResponse.Text);
            }
        }
    }
}
