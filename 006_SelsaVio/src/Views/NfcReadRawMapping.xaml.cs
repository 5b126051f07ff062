/*
 * Hosts a TagReadRawMapping view inside gridComponent and sends its read and write requests to the
 * NFCReaderController singleton. The hosted view raises evReadRawMapping and evWriteRawMapping,
 * and the handlers here call the reader directly. A read pushes the returned bytes back into the
 * view through updateData. An unpin button raises evUnpinApplication for the parent layout, and
 * theme updates are passed on to both the hosted view and the button.
 */
using System.Windows;
using System.Windows.Controls;

using System.Threading;

using BraviRen;
using SyvoMex;
using BraviRen.Components.Basics;
using SyvoMex.Icons;
using SyvoMex.Interfaces;


using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Hardware.Configuration;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using SelsaVio.Controller;


namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour NfcReadRawMapping.xaml
    /// </summary>
    public partial class NfcReadRawMapping : UserControl, IUserControlBase, IPinnableControl, IUserTheme
    {
        private bool                                m_bPinnedState;
        /// <summary>
        /// Hosted raw-mapping view. The constructor builds it with the owner window before
        /// initializeInternalComponents adds it to the grid and subscribes to its events.
        /// </summary>
        private TagReadRawMapping                   nfcReadRawMapping;
        private Window                              m_owner;
        /// <summary>
        /// Guards the call to writeRawNdefFormatted and is held only while that call runs.
        /// </summary>
        private Mutex                               m_mutex_write = new Mutex();

        public NfcReadRawMapping(Window parent = null)
        {

            this.InitializeComponent();

            // m_owner must be set before the hosted view is built, because that view receives it
            // as its parent.
            m_owner = parent;

            nfcReadRawMapping = new TagReadRawMapping(m_owner);

            // Needs the hosted view to exist already, since this wires its events and places it in
            // the grid.
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            btnUnpin.setPictogram(SegeoPictogram.Unpin);
            this.setUnpinButtonVisible(false);

            // The header row starts collapsed to zero height.
            setRowReaderVisible(false);

            // Clearing first leaves the hosted view as the grid's only child.
            gridComponent.Children.Clear();
            gridComponent.Children.Add(nfcReadRawMapping);

            nfcReadRawMapping.evReadRawMapping += NfcReadRawMapping_evReadRawMapping;
            nfcReadRawMapping.evWriteRawMapping += NfcReadRawMapping_evWriteRawMapping;

            // Seeds the view with an empty byte array and zeros, so it shows no data until the
            // first read.
            nfcReadRawMapping.updateData(new byte [0], 0, 0);
        }

        public void localizeComponents()
        {
            // The locale is taken from the current thread's culture before the lookups, so the
            // tooltip texts below come from that locale.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        /// <summary>
        /// Sets colHeader.Height to 60 pixels when visible or 0 when not; the header content stays
        /// in the tree either way.
        /// </summary>
        public void setRowReaderVisible(bool _bVisible)
        {
            GridLength graduatedHeight;

            if (_bVisible)
            {
                graduatedHeight = new GridLength(60, GridUnitType.Pixel);
                colHeader.Height = graduatedHeight;
            }
            else
            {
                graduatedHeight = new GridLength(0, GridUnitType.Pixel);
                colHeader.Height = graduatedHeight;
            }
        }

        public void setUnpinButtonVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                btnUnpin.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Collapsed removes the button from layout, so it takes no space while unpinned.
                btnUnpin.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void NfcReadRawMapping_evReadRawMapping(object sender)
        {
            // Synchronous read. Item1 carries the bytes and Item2 becomes updateData's second
            // argument. The size is read separately from ILastSizeRead on the controller after the
            // read returns.
            var mapping = NFCReaderController.getInstance().readRawByte();
            nfcReadRawMapping.updateData(mapping.Item1, mapping.Item2, NFCReaderController.getInstance().ILastSizeRead);
        }

        private void NfcReadRawMapping_evWriteRawMapping(object sender, byte[] mapping)
        {
            // WaitOne with no timeout waits until the mutex is free before writing the formatted
            // mapping.
            if (m_mutex_write.WaitOne())
            {
                NFCReaderController.getInstance().writeRawNdefFormatted(mapping);
                m_mutex_write.ReleaseMutex();
            }
        }

        /*
         *      IPinnableControl
         */
        /// <summary>
        /// event thrown when the user ask the unpin function.
        /// The parent must manage the  creation of a new component and the deletion of the current
        /// </summary>
        public event PinApplicationEventHandler evUnpinApplication;

        public bool isComponentPinned()
        {
            return m_bPinnedState;
        }

        public void setComponentPinState(bool bPinState)
        {
            // Only records the flag; the unpin button's visibility is handled separately through
            // setUnpinButtonVisible.
            m_bPinnedState = bPinState;
        }

        /// <summary>
        /// event thrown when the user ask the unpin function.
        /// The parent must manage the  creation of a new component and the deletion of the current
        /// </summary>
        /// <param name="sender"></param>
        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // throw the event pin for the parent layout. Parent must manage this event 
            evUnpinApplication?.Invoke(this, "", "", null);
        }

        /*
         *      IUserTheme
         */
        public void updateUserTheme(UserTheme theme)
        {
           // The whole UserTheme goes to the hosted view, while the button receives only its
           // component part.
           nfcReadRawMapping.updateUserTheme(theme);
            btnUnpin.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
           nfcReadRawMapping.updateUserTheme(uitheme);
            btnUnpin.updateUserTheme(uitheme);
        }
    }
}
