using JalnotorCommunicationLibrary.Nfc.NfcReader;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Log;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Tools;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour ApplicationSettings.xaml
    /// </summary>
    public partial class ApplicationSettings : UserControl, IUserControlBase, IUserTheme, IUpdateComponent
    {
        // Variables
        private LabelizedLabel currNfc = new LabelizedLabel();
        /// <summary>
        /// Shows the count of allowed readers as text, set to "0" when none are found.
        /// </summary>
        private LabelizedLabel numberReaderAvailableNfc = new LabelizedLabel();
        /// <summary>
        /// Filled from the allowed reader list; its selected value is what the set button makes the
        /// active reader.
        /// </summary>
        private LabelizedCombobox availableNfc = new LabelizedCombobox();

        private CircleButton detectNfc = new CircleButton();
        private CircleButton setCurrentNfc = new CircleButton();

        // Constructor
        /// <summary>
        /// Constructor of application settings
        /// </summary>
        public ApplicationSettings()
        {
            // InitializeComponent must run first so the named XAML elements (gridMain,
            // stackedOptions, sectionNfcConfiguration) exist before the setup below touches them.
            this.InitializeComponent();

            // Initializations
            initializeInternalComponents();

            // Localize components
            localizeComponents();

            // Update display
            updateNfcInformations();
        }

        // Implementation of IUserControlBase
        /// <summary>
        /// Initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Configuration of NFC detection
            detectNfc.setPictogram(SyvoMex.Icons.SegeoPictogram.Refresh);
            // Clicking detect refreshes the reader list and the current reader display without
            // changing the active reader.
            detectNfc.evCircleButtonClick += DetectNfc_evCircleButtonClick;
            sectionNfcConfiguration.addFeatures(detectNfc);

            // Configuration of NFC setting
            setCurrentNfc.setPictogram(SyvoMex.Icons.SegeoPictogram.SetTile);
            // Clicking set takes whatever is selected in availableNfc, so nothing is applied until
            // a reader has been selected.
            setCurrentNfc.evCircleButtonClick += SetCurrentNfc_evCircleButtonClick;
            sectionNfcConfiguration.addFeatures(setCurrentNfc);

            // Add information to stack panel
            stackedOptions.Children.Add(currNfc);
            // Children are added in this order, so the panel shows current reader, then reader
            // count, then the list of readers.
            stackedOptions.Children.Add(numberReaderAvailableNfc);
            stackedOptions.Children.Add(availableNfc);

            // Update user theme
            updateUserTheme(new UserTheme().main);
        }
        /// <summary>
        /// Localize components
        /// </summary>
        public void localizeComponents()
        {
            sectionNfcConfiguration.setSectionName(Properties.Resources.ResourceManager.GetString("ApplicationSettings_sectionNfcConfiguration"));

            detectNfc.setTooltipTitle(Properties.Resources.ResourceManager.GetString("ApplicationSettings_detectNfc_TooltipTitle"));
            detectNfc.setTooltipExplanation(Properties.Resources.ResourceManager.GetString("ApplicationSettings_detectNfc_TooltipExplanation"));

            setCurrentNfc.setTooltipTitle(Properties.Resources.ResourceManager.GetString("ApplicationSettings_setCurrentNfc_TooltipTitle"));
            setCurrentNfc.setTooltipExplanation(Properties.Resources.ResourceManager.GetString("ApplicationSettings_setCurrentNfc_TooltipExplanation"));

            currNfc.setDisplayLabel(Properties.Resources.ResourceManager.GetString("ApplicationSettings_currNfc"));
            numberReaderAvailableNfc.setDisplayLabel(Properties.Resources.ResourceManager.GetString("ApplicationSettings_numberReaderAvailableNfc"));
            availableNfc.setDisplayLabel(Properties.Resources.ResourceManager.GetString("ApplicationSettings_availableNfc"));
        }

        // Implementation of IUserTheme
        /// <summary>
        /// Update current user theme
        /// </summary>
        /// <param name="theme">Theme to apply</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the theme is used here; the NFC views use the component part
            // instead.
            updateUserTheme(theme.main);
        }
        /// <summary>
        /// Update current user theme
        /// </summary>
        /// <param name="uitheme">Theme to apply</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Background
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);

            // Section
            sectionNfcConfiguration.updateUserTheme(uitheme);

            // Applies colors
            currNfc.updateUserTheme(uitheme);
            availableNfc.updateUserTheme(uitheme);
            numberReaderAvailableNfc.updateUserTheme(uitheme);
        }

        // Internal methods
        /// <summary>
        /// Click on detect NFC button
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        private void DetectNfc_evCircleButtonClick(object sender)
        {
            updateNfcInformations();
        }
        /// <summary>
        /// Click on set current NFC button
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        private void SetCurrentNfc_evCircleButtonClick(object sender)
        {
            // Local variables
            string sSelectedReader = availableNfc.getSelectedValue();

            // On défini le lecteur actif
            NFCReaderController.getInstance().setCurrentReader(sSelectedReader);

            // Mise à jour du lecteur actif
            currNfc.setValue(NFCReaderController.getInstance().NfcReaderCurrent);
        }

        // Externs methods
        /// <summary>
        /// Update NFC informations
        /// </summary>
        /// <returns>True if update is done</returns>
        public bool updateNfcInformations()
        {
            // Any exception from the reader controller is logged and reported as false, so the
            // constructor and the detect button never throw from here.
            try
            {
                List<string> lListOfTransition = NFCReaderController.getInstance().getNfcReaderAllowed();
                // With no allowed reader the list is left untouched and the current reader shows a
                // fixed text instead of the controller value.
                if(lListOfTransition.Count > 0)
                {
                    // On retrouve le lecteur actuel
                    currNfc.setValue(NFCReaderController.getInstance().NfcReaderCurrent);

                    // On retrouve les lecteurs possibles
                    availableNfc.addValues(lListOfTransition);

                    // On défini le nombre de lecteur disponible
                    numberReaderAvailableNfc.setValue(lListOfTransition.Count.ToString());

                    // On sélectionne le premier élément de la liste
                    availableNfc.setSelectedIndex(0);
                }
                else
                {
                    // On retrouve le lecteur actuel
                    currNfc.setValue("No NFC reader");

                    // On défini le nombre de lecteur disponible
                    numberReaderAvailableNfc.setValue((0).ToString());
                }

                // True means the display was refreshed, including the empty case, not that a
                // reader was found.
                return true;
            }
            catch (Exception e)
            {
                // Log error
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(e));

                return false;
            }
        }
        /// <summary>
        /// Update component
        /// </summary>
        public void update()
        {
        }
        /// <summary>
        /// Release ressources
        /// </summary>
        public void release()
        {
        }
    }
}
