/*
 * Hosts a TagReadRaw panel and answers its read, write, erase and watch requests by calling the
 * NFC reader synchronously. After each read or write, updateData pushes the strings, the reader
 * status and the last read size back to the panel. The watch request toggles tag watching. While
 * watching is on, a detected tag is read and shown, and a removed tag clears the panel. Reader tag
 * events are queued to the control's dispatcher before touching the panel. The unpin button and
 * pin flag work as in the other NFC views.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour NfcReadRaw.xaml
    /// </summary>
    public partial class NfcReadRaw : UserControl, IUserControlBase, IUserTheme, IPinnableControl
    {
        private bool m_bPinnedState = false;
        private TagReadRaw nfcReadRaw = null;
        private Window m_owner = null;
        public NfcReadRaw(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            // The panel must exist before initializeInternalComponents, which places it in the
            // grid and subscribes to its events.
            this.nfcReadRaw = new TagReadRaw(parent);
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void setRowReaderVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                GridLength newHeight = new GridLength(60, GridUnitType.Pixel);
                this.colHeader.Height = newHeight;
            }
            else
            {
                GridLength newHeight = new GridLength(0, GridUnitType.Pixel);
                this.colHeader.Height = newHeight;
            }
        }

        public void initializeInternalComponents()
        {
            this.btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            this.btnUnpin.setPictogram(SegeoPictogram.Unpin);
            this.setUnpinButtonVisible(false);
            this.setRowReaderVisible(false);

            // Clearing first leaves the panel as the only child of gridComponent.
            this.gridComponent.Children.Clear();
            this.gridComponent.Children.Add(this.nfcReadRaw);

            // register event from TagReadRaw
            nfcReadRaw.evReadRequest += NfcReadRaw_evReadRequest;
            nfcReadRaw.evWriteRequest += NfcReadRaw_evWriteRequest;
            nfcReadRaw.evWatchrequest += NfcReadRaw_evWatchrequest;
            nfcReadRaw.evEraseRequest += NfcReadRaw_evEraseRequest;

            // Starts the panel blank: empty config and value, status 0 and size 0.
            nfcReadRaw.updateData(string.Empty, string.Empty, 0, 0);
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(
                System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            this.btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        public event PinApplicationEventHandler evUnpinApplication;
        public bool isComponentPinned()
        {
            return m_bPinnedState;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bPinnedState = bPinState;
        }

        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // On renvoie ce qu on appel un event synchrone
            // Il révèle la demande de l'utilisateur d'unpin la solution
            // En la passant en argument on s'assure que la solution appelante est bien unpin
            if (evUnpinApplication != null)
            {
                evUnpinApplication(this, "", "", null);
            }
        }
        public void setUnpinButtonVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                this.btnUnpin.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnUnpin.Visibility = Visibility.Collapsed;
            }
        }



        private void NfcReadRaw_evWatchrequest(object sender)
        {
            // The toggle follows the reader's own watching flag. The tag handlers are removed
            // before stopping and added before starting, so they are registered only for the
            // watching period and not added twice across toggles.
            if (NFCReaderController.getInstance().BNfcIsWatching)
            {
                NFCReaderController.getInstance().evTagDetected -= NfcReadRaw_evTagDetected;
                NFCReaderController.getInstance().evTagRemoved -= NfcReadRaw_evTagRemoved;
                NFCReaderController.getInstance().stoptWatch();
            }
            else
            {
                NFCReaderController.getInstance().evTagDetected += NfcReadRaw_evTagDetected;
                NFCReaderController.getInstance().evTagRemoved += NfcReadRaw_evTagRemoved;
                NFCReaderController.getInstance().startWatch();
            }
            // Udpate watching state
            nfcReadRaw.watchingButtonState(NFCReaderController.getInstance().BNfcIsWatching);
        }

        private void NfcReadRaw_evWriteRequest(object sender, string config, string value, bool isjson)
        {
            // With isjson the config and value strings go to writeJson. Otherwise config is turned
            // into bytes by ConversionTools.ToByteArray and written raw, and value is only echoed
            // back to the panel.
            if (isjson)
            {
                // Runs on the UI thread; the panel receives the inputs as written, the write
                // status from Item2 and the size from the reader's last read, not from this write.
                Tuple<bool, long> writted = NFCReaderController.getInstance().writeJson(config, value);
                // Update the actual state
                this.nfcReadRaw.updateData(
                    config, 
                    value,
                    writted.Item2,
                    NFCReaderController.getInstance().ILastSizeRead);
            }
            else
            {
                byte[] rawConfiguration = ConversionTools.ToByteArray(config);
                Tuple<bool, long> result = NFCReaderController.getInstance().writeRawConfiguration(rawConfiguration);
                this.nfcReadRaw.updateData(
                    config, 
                    value, 
                    result.Item2,
                    NFCReaderController.getInstance().ILastSizeRead);
            }
        }

        private void NfcReadRaw_evReadRequest(object sender)
        {
            // Read directly on the UI thread with no try, so an exception from readJson leaves the
            // event raiser to handle it.
            Tuple<string, string, long> jsonconfig = NFCReaderController.getInstance().readJson();

            this.nfcReadRaw.updateData(
                jsonconfig.Item1, 
                jsonconfig.Item2,
                jsonconfig.Item3,
                NFCReaderController.getInstance().ILastSizeRead);
        }
        private void NfcReadRaw_evEraseRequest(object sender)
        {
            // The panel is not refreshed after erasing; its current contents stay until the next
            // read or tag event.
            NFCReaderController.getInstance().clearRawConfiguration();
        }
        private void NfcReadRaw_evTagRemoved(object sender)
        {
            // The update is queued to this control's dispatcher, so the panel is changed on its UI
            // thread whichever thread raises the reader event.
            this.Dispatcher.BeginInvoke(
                new System.Action(delegate
                {
                    this.nfcReadRaw.updateData(
                        string.Empty,
                        string.Empty,
                        0,
                        0);
                }));
        }

        private void NfcReadRaw_evTagDetected(object sender)
        {
            this.Dispatcher.BeginInvoke(
                new System.Action(delegate
                {
                    // Disable the tag watcher
                    NFCReaderController.getInstance().pausetWatch();
                    // continuetWatch is reached only when readJson and updateData return normally.
                    Tuple<string, string, long> jsonconfig = NFCReaderController.getInstance().readJson();
                    this.nfcReadRaw.updateData(
                        jsonconfig.Item1,
                        jsonconfig.Item2,
                        jsonconfig.Item3,
                        NFCReaderController.getInstance().ILastSizeRead);
                    // Reactivate the tag watcher
                    NFCReaderController.getInstance().continuetWatch();
                }
            ));
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the user theme is used, forwarded to the UITheme overload
            // that themes both the button and the panel.
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.btnUnpin.updateUserTheme(uitheme);
            this.nfcReadRaw.updateUserTheme(uitheme);
        }

    }
}
