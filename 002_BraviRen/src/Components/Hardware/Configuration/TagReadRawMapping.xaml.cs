/*
 * Shows a tag's raw memory as hex text and lets the user save, load and copy it, and runs a timed
 * loop that writes raw files back to a tag. The read button only raises evReadRawMapping.
 * Displayed data enters through the public updateData, which turns bytes into the hex string kept
 * in m_strCurrentReadMemory and renders it through the current NfcRawDisplayOptions. Save, load,
 * copy and the display-options dialog all work from that same string. The write loop runs on a
 * BackgroundWorker that decodes each listed file into bytes, raises evWriteRawMapping once per
 * file and posts status text that the UI thread shows in tbStateProgram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Tools;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Logique d'interaction pour TagReadRawMapping.xaml
    /// </summary>
    public partial class TagReadRawMapping : UserControl , IUserControlBase, IUserTheme
    {
        /* ----------- [Members] ----------------------------------------------------------------------------------------------- */
        #region Members
        /* ....... [Private] ................................................................................................. */
        #region Private

        /* .... [References] .................................................................................................. */
        #region References

        private Window  m_owner                     = null;

        #endregion /// [References]

        /* .... [Components] .................................................................................................. */
        #region Components

        private CircleButton    btnRead             = new CircleButton();
        private CircleButton    btnUserDisplay      = new CircleButton();
        private CircleButton    btnDisableReader    = new CircleButton();
        private CircleButton    btnSaveRawBuffer    = new CircleButton();
        private CircleButton    btnLoadRawBuffer    = new CircleButton();
        private CircleButton    btnProgramSequence  = new CircleButton();
        private CircleButton    btnCopyContent      = new CircleButton();

        #endregion /// [Components]

        /* .... [Variables] ................................................................................................... */
        #region Variables

        /* .... [Class] .................................................................................................... */
        #region Class 

        private string                  m_strCurrentReadMemory      = string.Empty;

        /// <summary>
        /// Display options applied every time m_strCurrentReadMemory is rendered. They are replaced
        /// only after the user confirms the options dialog.
        /// </summary>
        private NfcRawDisplayOptions    m_currentNfcDisplayOption   = new NfcRawDisplayOptions();

        /// <summary>
        /// Last confirmed loop configuration. It is handed back to the loop dialog as its starting
        /// value and passed to the worker as its argument.
        /// </summary>
        private NfcProgramLoopConfiguration m_currentNfcProgrammationLoop = new NfcProgramLoopConfiguration();

        #endregion /// [Class]
    
        /* .... [Objects] .................................................................................................... */
        #region Objects
        
        private BackgroundWorker        m_workerProgram             = new BackgroundWorker();

       
        #endregion /// [Objects]

        #endregion /// [Variables]

        /* .... [UI] .................................................................................................... */
        #region UI

        private UITheme                 m_uitheme                   = new UserTheme().component;

        #endregion /// [UI]

        #endregion /// [Private]
        #endregion /// [Members]

        /* ----------- [Constructor] ------------------------------------------------------------------------------------------- */
        #region Constrcutor

        /* ....... [Public] ................................................................................................... */
        #region Public

        public TagReadRawMapping( Window parent = null )
        {
            // Must run first: wTitle, sectionRaw and the other named elements used by the setup
            // methods below come from the XAML.
            InitializeComponent();

            m_owner = parent;

            // Builds and themes the toolbar buttons before localizeComponents sets their tooltips,
            // so those calls act on configured buttons.
            initializeInternalComponents();

            // Texts follow the thread's culture at construction time. Changing culture later has
            // no effect unless this method is called again.
            localizeComponents();
        }
        #endregion /// [Public]

        #endregion /// [Constrcutor]

        /* ----------- [Events] ----------------------------------------------------------------------------------------------- */
        #region Events

        /* ....... [Public] ................................................................................................... */
        #region Public

        public event ReadRawMAppingRequestEventHandler evReadRawMapping = null;

        /// <summary>
        /// Raised from M_workerProgram_DoWork with each file's decoded bytes. Handlers therefore
        /// run on the BackgroundWorker thread, not the UI thread.
        /// </summary>
        public event WriteRawMAppingRequestEventHandler evWriteRawMapping = null;  
        
        #endregion /// [Public]

        #endregion /// [Events]

        /* ----------- [Methods] ------------------------------------------------------------------------------------------ */
        #region Methods

        /* ....... [Public] ................................................................................................... */
        #region Public

        /* .... [Initialization] .............................................................................................. */
        #region Initialization
        public void initializeInternalComponents( )
        {
            wTitle.setPictogram( SyvoMex.Icons.SegeoPictogram.SmartcardVirtual );
            wTitle.setUnpinButtonVisible( false );

            btnRead.setPictogram( SyvoMex.Icons.SegeoPictogram.Refresh );
            btnRead.evCircleButtonClick += new ClickHandler( BtnRead_evCircleButtonClick );

            btnUserDisplay.setPictogram( SyvoMex.Icons.SegeoPictogram.RedEye );
            btnUserDisplay.evCircleButtonClick += new ClickHandler( BtnUserDisplay_evCircleButtonClick );

            btnDisableReader.setPictogram( SyvoMex.Icons.SegeoPictogram.PowerButton );
            btnDisableReader.evCircleButtonClick += new ClickHandler( BtnDisableReader_evCircleButtonClick );

            btnSaveRawBuffer.setPictogram( SyvoMex.Icons.SegeoPictogram.SaveAs );
            btnSaveRawBuffer.evCircleButtonClick += new ClickHandler( BtnSaveRawBuffer_evCircleButtonClick );

            btnLoadRawBuffer.setPictogram( SyvoMex.Icons.SegeoPictogram.OpenFile );
            btnLoadRawBuffer.evCircleButtonClick += new ClickHandler( BtnLoadRawBuffer_evCircleButtonClick );

            btnProgramSequence.setPictogram( SyvoMex.Icons.SegeoPictogram.ReadingList );
            btnProgramSequence.evCircleButtonClick += new ClickHandler( BtnProgramSequence_evCircleButtonClick );

            btnCopyContent.setPictogram( SyvoMex.Icons.SegeoPictogram.Copy );
            btnCopyContent.evCircleButtonClick += new ClickHandler( BtnCopyContent_evCircleButtonClick );

            // Buttons are added in this order, so the section's feature bar shows them in this
            // sequence. btnDisableReader is built and themed but never added here.
            sectionRaw.addFeatures( btnCopyContent );
            sectionRaw.addFeatures( btnProgramSequence );
            sectionRaw.addFeatures( btnLoadRawBuffer );
            sectionRaw.addFeatures( btnSaveRawBuffer );
            sectionRaw.addFeatures( btnRead );
            sectionRaw.addFeatures( btnUserDisplay );


            // Starts from default display options, so text rendered before the user opens the
            // options dialog uses the defaults.
            m_currentNfcDisplayOption = new NfcRawDisplayOptions();

            // Applies the default theme to every child. It also stores a copy in m_uitheme, which
            // the options dialog later receives.
            updateUserTheme( new UserTheme().component );
            
        }

        public void localizeComponents( )
        {

            // Uses the culture name of the current thread, for example "fr-FR", so every get call
            // below looks up that locale.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale( System.Threading.Thread.CurrentThread.CurrentCulture.Name );

            btnRead.setTooltipTitle         ( LibLocalization.getInstance().TranslationDictionnary.get( "Generic_Read" ) );
            btnRead.setTooltipExplanation   ( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRaw_Read_explanation" ) );

            btnUserDisplay.setTooltipTitle  ( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnUserDisplay" ) );
            btnUserDisplay.setTooltipExplanation( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnUserDisplay_explanation" ) );

            btnDisableReader.setTooltipTitle( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnDisableReader" ) );
            btnDisableReader.setTooltipExplanation( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnDisableReader_explanation" ) );

            btnSaveRawBuffer.setTooltipTitle( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnSaveRawBuffer" ) );
            btnSaveRawBuffer.setTooltipExplanation( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnSaveRawBuffer_explanation" ) );

            btnLoadRawBuffer.setTooltipTitle( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnLoadRawBuffer" ) );
            btnLoadRawBuffer.setTooltipExplanation( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnLoadRawBuffer_explanation" ) );

            btnProgramSequence.setTooltipTitle( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnProgramSequence" ) );
            btnProgramSequence.setTooltipExplanation( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_btnProgramSequence_explanation" ) );
                
            btnCopyContent.setTooltipTitle( LibLocalization.getInstance().TranslationDictionnary.get( "UcTagConfigureNfc_btnCopyContent" ) );
            btnCopyContent.setTooltipExplanation( LibLocalization.getInstance().TranslationDictionnary.get( "UcTagConfigureNfc_btnCopyContent_explanation" ) );

            wTitle.setTitle                 ( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_ReadRaw_Configuration" ) );
            sectionRaw.setSectionName       ( LibLocalization.getInstance().TranslationDictionnary.get( "NfcReadRawMapping_sectionRaw" ) );
        }
        #endregion /// [Initialization]

        #endregion /// [Public]

        /* ....... [Internal] ................................................................................................. */
        #region Internal

        /* .... [Events Process] .............................................................................................. */
        #region Events Process
        
        private void BtnRead_evCircleButtonClick( object sender)
        {
            // Raised only when someone subscribed. This control does not read the tag itself;
            // displayed data arrives later through updateData.
            if (this.evReadRawMapping != null)
                this.evReadRawMapping(this); ;
        }

        private void BtnUserDisplay_evCircleButtonClick( object sender )
        {
            // The dialog starts from the current options and is owned by m_owner. It gets a colour
            // scheme derived from the last applied theme.
            DialogOkCancel dOpt = DialogFactory.getNfcUserPreference( m_currentNfcDisplayOption, this.m_owner, ColorAdapter.switchTheme( this.m_uitheme ) );
            bool? result = dOpt.ShowDialog();
            // A null result (dialog closed without a choice) counts as cancel, the same as false.
            if( result.GetValueOrDefault() == true )
            {
                Object objConfigurationOption = dOpt.getValue();
                if( objConfigurationOption != null && objConfigurationOption is NfcRawDisplayOptions )
                {
                    // Re-renders the stored hex with the newly chosen options before they are
                    // kept, so the view matches the selection at once.
                    this.tbDisplayRawRecord.Text = update( 
                        this.m_strCurrentReadMemory
                        , objConfigurationOption as NfcRawDisplayOptions);

                    // Stores a new instance built from the returned options rather than the
                    // dialog's object. Later renders and the next dialog use it.
                    this.m_currentNfcDisplayOption = new NfcRawDisplayOptions( objConfigurationOption as NfcRawDisplayOptions );
                }
            }
        }

        private void BtnLoadRawBuffer_evCircleButtonClick( object sender )
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "Raw NFC Files | *.rawnfc";
            if (openFileDialog.ShowDialog() == true)
            {
                // The whole file text becomes the current memory string. The next save writes it
                // back unchanged, and it renders through the current options.
                this.m_strCurrentReadMemory = System.IO.File.ReadAllText( openFileDialog.FileName );

                this.tbDisplayRawRecord.Text = update( 
                      this.m_strCurrentReadMemory
                    , this.m_currentNfcDisplayOption);
                    
            }
        }
        private void BtnSaveRawBuffer_evCircleButtonClick( object sender )
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Raw NFC Files | *.rawnfc"; 
            if( saveFileDialog.ShowDialog() == true )
            {
                // Writes the stored hex string, not the formatted text in tbDisplayRawRecord.
                // Saving before any read or load writes an empty file.
                System.IO.File.WriteAllText( saveFileDialog.FileName, this.m_strCurrentReadMemory);
            }
        }
        private void BtnProgramSequence_evCircleButtonClick( object sender )
        {
            // Only one program loop may run at a time. Clicks during a run are ignored, and a stop
            // goes through btnStopProcess instead.
            if( this.m_workerProgram.IsBusy == true )
                return;

            DialogOkCancel dOpt = DialogFactory.getNfcProgrammationLoop( m_currentNfcProgrammationLoop, this.m_owner );

            bool? result = dOpt.ShowDialog();
            if( result.GetValueOrDefault() == true )
            {
                Object objConfigurationOption = dOpt.getValue();
                if( objConfigurationOption != null && objConfigurationOption is NfcProgramLoopConfiguration )
                {
                    this.m_currentNfcProgrammationLoop = new NfcProgramLoopConfiguration( objConfigurationOption as NfcProgramLoopConfiguration );
                    
                    // A fresh worker per run means handlers are attached exactly once to it.
                    // M_workerProgram_RunWorkerCompleted detaches them again when the run ends.
                    this.m_workerProgram = new BackgroundWorker();
                    this.m_workerProgram.WorkerSupportsCancellation   = true;
                    this.m_workerProgram.WorkerReportsProgress        = true;

                    this.m_workerProgram.DoWork             += new DoWorkEventHandler( M_workerProgram_DoWork );
                    this.m_workerProgram.ProgressChanged    += new ProgressChangedEventHandler( M_workerProgram_ProgressChanged );
                    this.m_workerProgram.RunWorkerCompleted += new RunWorkerCompletedEventHandler( M_workerProgram_RunWorkerCompleted );
                    // Passes the stored configuration as the DoWork argument. DoWork falls back to
                    // a default configuration if the argument has another type.
                    this.m_workerProgram.RunWorkerAsync( this.m_currentNfcProgrammationLoop);
                    
                    // Switches the panel to its running state: the stop panel is shown and both
                    // the data and no-data panels are hidden.
                    this.updateProgramMode( true );
                }
            }
        }

        private void BtnCopyContent_evCircleButtonClick( object sender )
        {
            string strDisplayMessage = string.Empty;

            try
            {
                // The second argument keeps the text on the clipboard after the application exits.
                // What is copied is the formatted text, not the raw hex string.
                Clipboard.SetDataObject( this.tbDisplayRawRecord.Text, true );
                strDisplayMessage = LibLocalization.getInstance().TranslationDictionnary.get( "Generic_Copy" );
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // Clipboard access raises ExternalException when the clipboard cannot be opened.
                // The user still gets a popup, with a different message.
                strDisplayMessage = LibLocalization.getInstance().TranslationDictionnary.get( "Error_Base_External_Exception_Copy" );
            }
            catch
            {
                strDisplayMessage = LibLocalization.getInstance().TranslationDictionnary.get( "Error_Base_Exception_Copy" );
                // ignore if something wrong happen or we cannot copy 
            }

            // The popup is shown in every case, with the success or error text chosen above, and
            // is disposed when the block ends.
            using (NotificationPopup np = new NotificationPopup( EnuPopupNotificationLevel.Information ))
            {
                np.setMessage( strDisplayMessage );
                np.notifyUser();
            }           
        }

        private void BtnDisableReader_evCircleButtonClick( object sender)
        {
            

        }

        private void btnStopProcess_Click( object sender, RoutedEventArgs e )
        {
            // Only sets CancellationPending. DoWork polls it after each file's wait and after each
            // pass, so stopping can take up to wait_loop_seconds plus the short pauses.
            this.m_workerProgram.CancelAsync();
        }
        #endregion /// [Events Process]

        #endregion /// [Internal]

        /* ....... [Private] .................................................................................................. */
        #region Private

        /* .... [Events Process] .............................................................................................. */
        #region Events Process

        private void M_workerProgram_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            // Raised on the UI thread because RunWorkerAsync was called from it. Removing the
            // handlers leaves the finished worker with no links to this control.
            this.m_workerProgram.DoWork                 -= new DoWorkEventHandler( M_workerProgram_DoWork );
            this.m_workerProgram.ProgressChanged        -= new ProgressChangedEventHandler( M_workerProgram_ProgressChanged );
            this.m_workerProgram.RunWorkerCompleted     -= new RunWorkerCompletedEventHandler( M_workerProgram_RunWorkerCompleted );
            
            // Restores the idle state: the stop panel is hidden and the no-data panel is shown,
            // whether the run finished or was cancelled.
            this.updateProgramMode( false );
        }

        private void M_workerProgram_ProgressChanged( object sender, ProgressChangedEventArgs e )
        {
            // Every progress report from DoWork carries a string, either the file/counter line or
            // "Operation Cancelled". Other payloads are ignored.
            if( e.UserState is string )
            {
                this.tbStateProgram.Text = e.UserState as string;
            }
        }
        
        private void M_workerProgram_DoWork( object sender, DoWorkEventArgs e )
        {
            bool bContinue              = true;
            int iCounter                = 0;

            // Defaults guard against a missing or wrongly typed argument. RunWorkerAsync in this
            // file always passes a NfcProgramLoopConfiguration.
            NfcProgramLoopConfiguration cProgram = new NfcProgramLoopConfiguration();

            if( e.Argument is NfcProgramLoopConfiguration )
            {
                cProgram = e.Argument as NfcProgramLoopConfiguration;
            }

            // With the once condition, the do-while runs a single pass over the files. Any other
            // condition repeats until cancellation.
            if( cProgram.condition == NfcProgramLoopConfiguration.eLoopConition.once )
                bContinue              = false;

            do
            {
                // An empty file list gives a pass with no writes; cancellation is still checked
                // after each pass below.
                foreach( string strFilePut in cProgram.files )
                {
                    // Reads the file as text. The first 32 characters are dropped below and the
                    // rest is parsed as hex.
                    string strRead = System.IO.File.ReadAllText( strFilePut );

                    string strDisplay = string.Format( "Writing file : {0}\r\nCounter loop : {1}", strFilePut, iCounter );
                    // Percentage is always 0. Only the user-state string is used, shown by
                    // M_workerProgram_ProgressChanged.
                    m_workerProgram.ReportProgress( 0, strDisplay ); 

                    // Keeps everything from character 32 onward. For a 40-character file, the
                    // remaining 8 characters decode to 4 bytes.
                    strRead = strRead.Substring( 32, strRead.Length - 32 );

                    // Converts the remaining hex text to bytes. Decoding and its handling of bad
                    // input belong to NfcRawDisplayOptions.
                    byte[] value = NfcRawDisplayOptions.StringToByteArray( strRead );

                    // At least 4 bytes are needed because the two-byte length form reads value[2]
                    // and value[3]. Shorter data is skipped with no write event.
                    if( value.Length >= 4 )
                    {
                        List<byte> lLength = new List<byte>();

                        // 0xFF in byte 1 selects a two-byte big-endian length in bytes 2 and 3.
                        // For 01 FF 01 20, the list [01,20] is reversed to [20,01] and padded to
                        // [20,01,00,00], which gives 0x0120 = 288.
                        if( value[ 1 ] == 0xFF )
                        {
                            lLength = value.Skip( 2 ).Take( 2 ).ToList();
                            lLength.Reverse();
                            lLength.Add( 0x00 );
                            lLength.Add( 0x00 );
                        }
                        else
                        {
                            // Otherwise byte 1 alone is the length. For 03 05 .., the list [05] is
                            // padded to [05,00,00,00] and gives 5; the Reverse on one item changes
                            // nothing.
                            lLength = value.Skip( 1 ).Take( 1 ).ToList();
                            lLength.Reverse();

                            lLength.Add( 0x00 );
                            lLength.Add( 0x00 );
                            lLength.Add( 0x00 );
                        }

                        // BitConverter reads the four bytes little-endian on the usual platforms.
                        // That is why the big-endian bytes were reversed and zero-padded on the
                        // high side.
                        int size = BitConverter.ToInt32( lLength.ToArray( ), 0 );
                        // Copy valid data area only filed by firmware.
                        byte[] valueData = new byte[ size ];
                        // Copies the first size bytes starting at index 0, header bytes included.
                        // With size 5 the event gets value[0] through value[4].
                        Array.Copy( value, valueData, size );

                        // One write request per file, sent synchronously from this worker thread.
                        // The handler must finish before the wait below starts.
                        evWriteRawMapping?.Invoke( this, valueData );
                    }


                    // Waits the configured seconds after every file, even the last of a pass. A
                    // value of 0 skips only this wait.
                    System.Threading.Thread.Sleep( cProgram.wait_loop_seconds * 1000 );

                    // Per-file check, so a stop request ends the loop before the next file. The
                    // remaining files of the pass are still iterated, each with its own wait.
                    if( m_workerProgram.CancellationPending )
                    {
                        bContinue = false;
                        e.Cancel = true;

                        m_workerProgram.ReportProgress( 0, "Operation Cancelled" );
                    }

                    System.Threading.Thread.Sleep( 50 );
                }

                // Counts finished passes. It is shown as the loop counter in each progress line,
                // starting at 0 for the first pass.
                iCounter++;

                // The bContinue test keeps a second "Operation Cancelled" report from being sent
                // when the per-file check already handled the cancel.
                if( bContinue && m_workerProgram.CancellationPending )
                {
                    bContinue = false;
                    e.Cancel = true;

                    m_workerProgram.ReportProgress( 0, "Operation Cancelled" );
                }

                // Fixed 200 ms pause between passes. It also paces the loop when the file list is
                // empty.
                System.Threading.Thread.Sleep( 200 );
            }
            while( bContinue );
        }

        #endregion /// [Events Process] 

        /* .... [Methods] ..................................................................................................... */
        #region Methods

        public void updateProgramMode( bool bStart )
        {
            // Resetting with an empty array hides the info panel and the stop panel first. The
            // branch below then sets the two panels for the requested mode.
            this.updateData( new byte[ 0 ], 0, 0 );
            if( bStart == true )
            {
                // Running mode: only the stop panel stays visible, since updateData already
                // collapsed stackedInfos.
                this.stackedStopProgramProcess.Visibility = Visibility.Visible;
                this.stackedDisplayNoData.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.stackedStopProgramProcess.Visibility = Visibility.Collapsed;
                this.stackedDisplayNoData.Visibility = Visibility.Visible;
            }           
                
        }

        public void updateData( byte[] value, long ellapsed, long lSizeRead)
        {
            // Empty input means nothing to show: the no-data panel appears and the stored hex
            // string keeps its previous value.
            if( value.Length > 0 )
            {
                this.stackedStopProgramProcess.Visibility   = Visibility.Collapsed;
                this.stackedDisplayNoData.Visibility        = Visibility.Collapsed;
                this.stackedInfos.Visibility                = Visibility.Visible;

                // ellapsed and lSizeRead are only displayed, never checked. They come from the
                // caller as the read time in ms and the size in octets.
                this.tbDisplayTiming.Text = string.Format( "Ellapsed Read Time : {0} ms", ellapsed );
                this.tbDisplaySize.Text = string.Format( "Schema Size : {0} octets", lSizeRead );

                // Turns bytes into uppercase hex without separators, for example { 0x0A, 0xFF }
                // into "0AFF". This is the format that save writes and load reads back.
                string strHex = BitConverter.ToString( value ).Replace( "-", "" );
                this.m_strCurrentReadMemory = strHex;
                this.tbDisplayRawRecord.Text = update( this.m_strCurrentReadMemory,this.m_currentNfcDisplayOption );
            }
            else
            {
                this.stackedStopProgramProcess.Visibility = Visibility.Collapsed;
                this.stackedDisplayNoData.Visibility = Visibility.Visible;
                this.stackedInfos.Visibility = Visibility.Collapsed;
            }
        }

        public string update(string config, NfcRawDisplayOptions options )
        {
            // All formatting is done by the options object. This method only passes the hex string
            // through to it.
            return options.update( config );
        }

        #endregion /// [Methods]
        
        /* .... [IUserTheme] .................................................................................................. */
        #region [IUserTheme]
        public void updateUserTheme( SyvoMex.Model.Themes.UserTheme theme )
        {
            // Delegates to the UITheme overload, which does the actual work.
            updateUserTheme( theme.component );
        }

        public void updateUserTheme( SyvoMex.Model.Themes.UITheme uitheme )
        {
            // Colours each element, including those created in code, then forwards the theme to
            // the composite controls so their children update too.
            gridBackground.Background           = ColorAdapter.getBrush( uitheme.background );
            wTitle.updateUserTheme              ( uitheme );


            btnRead.updateUserTheme             ( uitheme );
            btnUserDisplay.updateUserTheme      ( uitheme );
            btnDisableReader.updateUserTheme    ( uitheme );
            btnSaveRawBuffer.updateUserTheme    ( uitheme );
            btnLoadRawBuffer.updateUserTheme    ( uitheme );
            btnProgramSequence.updateUserTheme  ( uitheme );
            btnCopyContent.updateUserTheme      ( uitheme );

            tbDisplayTiming.Foreground          = ColorAdapter.getBrush( uitheme.text_main );
            tbDisplaySize.Foreground            = ColorAdapter.getBrush( uitheme.text_main );
            tbDisplayRawRecord.Foreground       = ColorAdapter.getBrush( uitheme.text_main );

            borderStacked.BorderBrush           = ColorAdapter.getBrush( uitheme.text_main );
            borderStackedPRogram.BorderBrush    = ColorAdapter.getBrush( uitheme.text_main );
            
            tbPictoNo.Foreground                = ColorAdapter.getBrush( uitheme.text_main );
            tbPictoProgram.Foreground           = ColorAdapter.getBrush( uitheme.text_main );

            tbSoftwareName.Foreground           = ColorAdapter.getBrush( uitheme.text_main );
            tbStateProgram.Foreground           = ColorAdapter.getBrush( uitheme.text_main );

            btnStopProcess.BorderBrush          = ColorAdapter.getBrush( uitheme.text_main );
            btnStopProcess.Foreground           = ColorAdapter.getBrush( uitheme.text_main );

            this.sectionRaw.updateUserTheme     ( uitheme );

            // Keeps a separate UITheme built from the applied one. The display-options dialog is
            // coloured from this stored value.
            m_uitheme = new UITheme( uitheme );
        }
        #endregion /// [IUserTheme]

        #endregion /// [Private]

        #endregion
    }
}
