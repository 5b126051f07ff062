using BraviRen.Dialog.Controls;
using DmCommonClassLibrary.Model.Mqtt;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using LanlaDor.Configuration;
using LanlaDor.Model.Production.Groups;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Navigation.Components;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Builds the dialogs of the program: each one is a DialogSheet hosting one of the sheet items
    /// of this folder, themed with the current user theme.
    /// </summary>
    public class DialogFactory
    {
        /// <summary>
        /// Created on the first getInstance call and kept for the rest of the program, since
        /// nothing resets it.
        /// </summary>
        private static DialogFactory m_instance = null;

        /// <summary>
        /// Private, so getInstance is the only way to obtain the factory.
        /// </summary>
        private DialogFactory()
        {
        }

        public static DialogFactory getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new DialogFactory();
            }
            return m_instance;
        }

        #region Common
        /// <summary>
        /// Places the item in the dialog, sets title and pictogram and applies the user theme.
        /// </summary>
        private T build<T>(T dialog, System.Windows.Controls.UserControl item, string title, SegeoPictogram picto, Window parent) where T : DialogSheet
        {
            dialog.addUserControl(item);
            dialog.setTitle(title);
            dialog.setPictogram(picto);
            // Without a parent the dialog has no Owner, so CenterOwner has no window to centre on.
            if (parent != null)
            {
                dialog.Owner = parent;
            }
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The theme is read on every build, so a theme change reaches dialogs built afterwards
            // but not ones already shown.
            UITheme theme = DmConfiguration.getInstance().CfgUser.UserTheme.main;
            dialog.updateUserTheme(theme);
            // The hosted item is themed too only when it implements IUserTheme. Other items keep
            // their own look.
            if (item is IUserTheme)
            {
                (item as IUserTheme).updateUserTheme(theme);
            }
            return dialog;
        }

        /// <summary>
        /// Dialog that only informs: OK closes it, there is nothing to cancel.
        /// </summary>
        private DialogSheet buildInformation(System.Windows.Controls.UserControl item, string title, SegeoPictogram picto, Window parent)
        {
            DialogSheet dialog = build(new DialogSheet(parent), item, title, picto, parent);
            dialog.setSimpleOk(true);
            // Hidden rather than Collapsed, so the cancel button still takes its place in the
            // layout.
            dialog.setCancelButtonVisible(Visibility.Hidden);
            return dialog;
        }

        /// <summary>
        /// Dialog asking a reason; OK is accepted only once a reason is typed, the reason is handed
        /// to evObjectUpdated.
        /// </summary>
        private DialogSheet buildReason(NotifyObjectUpdatedEventHandler evObjectUpdated, string message, Window parent)
        {
            UcProdUnlockReason reason = new UcProdUnlockReason();
            reason.setDisplaytext(message);
            // With a null handler nothing is subscribed. The dialog still opens, but the typed
            // reason is passed to no one from here.
            if (evObjectUpdated != null)
            {
                reason.evObjectUpdated += evObjectUpdated;
            }
            // The message serves both as the text shown in the control and as the dialog title.
            return build(new DialogSheet(parent), reason, message, SegeoPictogram.Edit, parent);
        }
        #endregion

        #region Questions and texts
        /// <summary>
        /// Shows the lines one under the other; true when the user answers OK.
        /// </summary>
        public DialogSheet getDisplayTextLines(List<string> lines, Window parent = null)
        {
            UcAskQuestion question = new UcAskQuestion();
            // string.Join throws on a null list. An empty list gives an empty question.
            question.setQuestion(string.Join(System.Environment.NewLine, lines));

            DialogSheet dialog = build(new DialogSheet(parent), question, string.Empty, SegeoPictogram.StatusCircleQuestionMark, parent);
            // Unlike buildInformation, the cancel button stays visible here.
            dialog.setSimpleOk(true);
            return dialog;
        }

        public DialogSheet getNotYetAvailable(Window parent = null)
        {
            return buildInformation(new UcWsUnderConstruction(), string.Empty, SegeoPictogram.Warning, parent);
        }

        /// <summary>
        /// Text entries: one box per key, prefilled with the value of the same index; the texts
        /// come back as a List of string.
        /// </summary>
        public DevelopperEntry getEntries(NotifyObjectUpdatedEventHandler evObjectUpdated, List<string> keys, Window parent = null)
        {
            return getEntries(evObjectUpdated, keys, null, parent);
        }

        public DevelopperEntry getEntries(NotifyObjectUpdatedEventHandler evObjectUpdated, List<string> keys, List<string> values, Window parent = null)
        {
            GetEntry entry = new GetEntry();
            entry.addExpectedEntries(keys, values);
            if (evObjectUpdated != null)
            {
                entry.evObjectUpdated += evObjectUpdated;
            }
            return build(new DevelopperEntry(parent), entry, string.Empty, SegeoPictogram.Input, parent);
        }

        /// <summary>
        /// Group name and the name shown to the user; the result is a GroupInfo.
        /// </summary>
        public DialogSheet getGroupName(NotifyObjectUpdatedEventHandler evObjectUpdated, string strGroupName, string strGroupDisplayName, Window parent = null)
        {
            GetEntry entry = new GetEntry();
            entry.addExpectedEntries(new List<string>() { Properties.Resources.UcGroupNameUpdate_ltbGroupName, Properties.Resources.UcGroupNameUpdate_ltbGroupUserDisplay },
                                     new List<string>() { strGroupName, strGroupDisplayName });
            // The wrapper is subscribed even when evObjectUpdated is null. The null check happens
            // at the Invoke.
            entry.evObjectUpdated += (sender, target) =>
            {
                List<string> texts = target as List<string>;
                // Only a result of exactly two texts, in the order of the keys above, becomes a
                // GroupInfo. Any other result is dropped without raising the event.
                if (texts != null && texts.Count == 2)
                {
                    evObjectUpdated?.Invoke(sender, new GroupInfo() { StrGroupName = texts[0], StrGroupDisplayname = texts[1] });
                }
            };
            return build(new DialogSheet(parent), entry, Properties.Resources.UcGroupNameUpdate_ltbGroupName, SegeoPictogram.Edit, parent);
        }

        /// <summary>
        /// Moves items between the current and the available list; the current list comes back.
        /// </summary>
        public DialogSheet getItemsListSelector(NotifyObjectUpdatedEventHandler evObjectUpdated, List<object> current, List<object> available, Window parent = null)
        {
            UcColumnListSelection list = new UcColumnListSelection();
            list.addCurrentItems(current);
            list.addAvailableItems(available);
            // Called after both lists are filled, so the available list is compared against the
            // full current list.
            list.cleanDuplicateAvailableList();
            if (evObjectUpdated != null)
            {
                list.evObjectUpdated += evObjectUpdated;
            }
            return build(new DialogSheet(parent), list, string.Empty, SegeoPictogram.List, parent);
        }
        #endregion

        #region Production
        public DialogSheet getReason(string message, Window parent = null)
        {
            // No handler is passed, so the typed reason is not forwarded from here.
            return buildReason(null, message, parent);
        }

        public DialogSheet getDataBaseRecordReason(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            return buildReason(evObjectUpdated, Properties.Resources.UcProdStateDataBaseRecord_Title, parent);
        }

        public DialogSheet getProductionRejectTagReason(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            return buildReason(evObjectUpdated, Properties.Resources.UcProductionStateMachine_btnDeleteCurrentTag_explain, parent);
        }

        public DialogSheet getProductionStopProductionReason(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            return buildReason(evObjectUpdated, Properties.Resources.UcProductionStateMachine_btnStop_explain, parent);
        }

        public DialogSheet getProductionUnlockReason(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            return buildReason(evObjectUpdated, Properties.Resources.UcProdUnlockReason_user_message, parent);
        }

        /// <summary>
        /// Message and picture shown between two steps; with the automatic tester the dialog
        /// closes by itself.
        /// </summary>
        public DialogSheet getDisplayTransition(string message, string imagePath, bool bAutomaticTester, Window parent = null)
        {
            UcProdTransitionInformation transition = new UcProdTransitionInformation();
            transition.setDisplayMessage(message);
            transition.setDisplayImage(imagePath);

            DialogSheet dialog = buildInformation(transition, string.Empty, SegeoPictogram.Info, parent);
            // Set after buildInformation, so it applies to the OK-only dialog already configured.
            dialog.setAutomaticTester(bAutomaticTester);
            return dialog;
        }

        public DialogSheet getProductionFinished(string strLogFileName, string strTagIdLogFileName, Window parent = null)
        {
            UcProdFinishInformations finish = new UcProdFinishInformations();
            finish.setDisplayMessage(Properties.Resources.UcMassProduction_ProductionFinish);
            finish.setFilePath(strLogFileName, strTagIdLogFileName);
            // The same resource text serves as both the message and the title.
            return buildInformation(finish, Properties.Resources.UcMassProduction_ProductionFinish, SegeoPictogram.StatusCircleCheckmark, parent);
        }

        public DialogSheet getUserActionComponent(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            UcUserActionCompoSelector selector = new UcUserActionCompoSelector();
            if (evObjectUpdated != null)
            {
                selector.evObjectUpdated += evObjectUpdated;
            }
            return build(new DialogSheet(parent), selector, string.Empty, SegeoPictogram.Add, parent);
        }

        public DialogSheet getAddStateMachineItem(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            UcStateItemSelector selector = new UcStateItemSelector();
            if (evObjectUpdated != null)
            {
                selector.evObjectUpdated += evObjectUpdated;
            }
            return build(new DialogSheet(parent), selector, string.Empty, SegeoPictogram.Add, parent);
        }

        /// <summary>
        /// Intelligent mode of an Elason tag, for the given formats; changes are made on the tag.
        /// </summary>
        public DialogSheet getIntelligentModeDisplay(TagElasonBase tag, List<EnuTagBleFormat> formats, Window parent = null)
        {
            UcWsIntelligentModeConfiguration intelligentMode = new UcWsIntelligentModeConfiguration();
            intelligentMode.set(tag, formats);
            return buildInformation(intelligentMode, string.Empty, SegeoPictogram.Settings, parent);
        }

        /// <summary>
        /// Read-only display of NFC configuration lines.
        /// </summary>
        public DialogSheet getNfcConfigurationDisplay(List<string> lines, Window parent = null)
        {
            UcAskQuestion display = new UcAskQuestion();
            display.setQuestion(string.Join(System.Environment.NewLine, lines));
            return buildInformation(display, string.Empty, SegeoPictogram.Document, parent);
        }

        /// <summary>
        /// Read-only display of the NFC configuration (JSON) held by a production file.
        /// </summary>
        public DialogSheet getProductionFileNfcConfigurationDisplay(string strJson, Window parent = null)
        {
            BraviRen.Components.Tools.JsonTree tree = new BraviRen.Components.Tools.JsonTree();
            tree.setJson(strJson);
            return buildInformation(tree, string.Empty, SegeoPictogram.Document, parent);
        }

        /// <summary>
        /// Edits an incremental entry of the production; the edited entry comes back.
        /// </summary>
        public DialogSheet getEditIncrementalEntry(LanlaDor.Model.Production.TagIncrementalEntryBase entry, NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null)
        {
            UcIncrementalEntry editor = new UcIncrementalEntry();
            editor.setValues(entry);
            if (evObjectUpdated != null)
            {
                editor.evObjectUpdated += evObjectUpdated;
            }
            // A null entry gives a null title instead of throwing here.
            return build(new DialogSheet(parent), editor, entry?.StrUserDisplayName, SegeoPictogram.Edit, parent);
        }
        #endregion

        #region Hardware
        /// <summary>
        /// Lists the tags seen by the hardware; the chosen tag comes back.
        /// </summary>
        public DialogSheet getTagSlection(NotifyObjectUpdatedEventHandler evObjectUpdated, string strHardwareName, Window parent = null)
        {
            UcTagSelection selection = new UcTagSelection(strHardwareName);
            if (evObjectUpdated != null)
            {
                selection.evObjectUpdated += evObjectUpdated;
            }
            return build(new DialogSheet(parent), selection, strHardwareName, SegeoPictogram.Tag, parent);
        }

        public DialogSheet getScannerFeatures(NotifyObjectUpdatedEventHandler evObjectUpdated, Window parent = null, UITheme uitheme = null)
        {
            UcBleScanDisplayOptions options = new UcBleScanDisplayOptions();
            if (evObjectUpdated != null)
            {
                options.evObjectUpdated += evObjectUpdated;
            }
            // build has already applied the user theme. A given uitheme is applied afterwards and
            // so replaces it on both the dialog and the options control.
            DialogSheet dialog = build(new DialogSheet(parent), options, Properties.Resources.UcBleScanDisplayOptions_cbSelectionOptions, SegeoPictogram.Filter, parent);
            if (uitheme != null)
            {
                dialog.updateUserTheme(uitheme);
                options.updateUserTheme(uitheme);
            }
            return dialog;
        }

        /// <summary>
        /// Topic to read on a broker; the edited MqttTopic comes back.
        /// </summary>
        public DialogSheet getMqttTopicConfiguration(NotifyObjectUpdatedEventHandler evObjectUpdated, MqttTopic topic, Window parent = null)
        {
            UcMqttTopicConfiguration configuration = new UcMqttTopicConfiguration();
            configuration.setValues(topic);
            if (evObjectUpdated != null)
            {
                configuration.evObjectUpdated += evObjectUpdated;
            }
            // The broker address of the topic is the title. A null topic gives a null title.
            return build(new DialogSheet(parent), configuration, topic?.StrBrokerAdress, SegeoPictogram.Settings, parent);
        }

        /// <summary>
        /// Broker host, user and password; the given configuration object comes back
        /// filled with them.
        /// </summary>
        public DialogSheet getBrokerConfiguration(NotifyObjectUpdatedEventHandler evObjectUpdated, MqttConfigurationObject configuration, Window parent = null)
        {
            // A null configuration throws here. The host object is captured by the handler below,
            // so edits land in the caller's own configuration object.
            MqttHostConfiguration host = configuration.HostConfiguration;
            GetEntry entry = new GetEntry();
            entry.addExpectedEntries(new List<string>() { Properties.Resources.UcMqttBrokerConfiguration_host_name,
                                                          Properties.Resources.UcMqttBrokerConfiguration_mqtt_user_name,
                                                          Properties.Resources.UcMqttBrokerConfiguration_mqtt_user_password },
                                     new List<string>() { host.StrBrokerHost, host.StrBrokerUser, host.StrBrokerPassword });
            entry.evObjectUpdated += (sender, target) =>
            {
                List<string> texts = target as List<string>;
                // Only exactly three texts, in the order host, user, password, update the host and
                // raise the event. Any other result leaves the host unchanged.
                if (texts != null && texts.Count == 3)
                {
                    host.StrBrokerHost = texts[0];
                    host.StrBrokerUser = texts[1];
                    host.StrBrokerPassword = texts[2];
                    // The object raised is the same configuration instance the caller passed in,
                    // not a copy.
                    evObjectUpdated?.Invoke(sender, configuration);
                }
            };
            return build(new DialogSheet(parent), entry, Properties.Resources.UcMqttBrokerConfiguration_host_name, SegeoPictogram.Settings, parent);
        }

        /// <summary>
        /// NFC password and PACK, prefilled with the given ones; they come back as
        /// NfcSecurityInfos once both are valid.
        /// </summary>
        public DialogNfcSecureElement getNfcSecureElement(NotifyObjectUpdatedEventHandler evObjectUpdated, string strPassword, string strPack, Window parent = null)
        {
            UcNfcPassword password = new UcNfcPassword();
            password.setValues(new NfcSecurityInfos() { sPassword = strPassword, sPack = strPack });
            if (evObjectUpdated != null)
            {
                password.evObjectUpdated += evObjectUpdated;
            }
            // Built on DialogNfcSecureElement rather than a plain DialogSheet, and returned as
            // that type.
            return build(new DialogNfcSecureElement(parent), password, Properties.Resources.UcNfcPassword_dialog_nfc_secure_element, SegeoPictogram.Lock, parent);
        }
        #endregion

        #region Application
        /// <summary>
        /// News of the current version, read from the news file.
        /// </summary>
        public DialogSheet getUpdateNewsWindow(Window parent = null)
        {
            UcUpdateInformation news = new UcUpdateInformation();
            // The news is loaded before the dialog is built, so the text is in place when it is
            // shown.
            news.loadNews();
            return buildInformation(news, string.Empty, SegeoPictogram.DevUpdate, parent);
        }
        #endregion
    }
}
