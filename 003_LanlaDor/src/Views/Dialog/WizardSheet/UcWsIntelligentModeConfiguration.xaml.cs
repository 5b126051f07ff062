/*
 * Hosts a TagIntelligentMode editor in production mode with a save button, and stores the edited
 * settings as the tag configuration of ProductionController. set receives a tag and its BLE sensor
 * formats, rewrites the tag's sensor format list as numeric format IDs, keeps a copy in m_tag, and
 * loads the tag into the editor. Saving and isDataSaved build the current values the same way: a
 * copy of m_tag with every non-null editor property laid over it. isDataSaved compares those
 * values with the controller's stored configuration as JSON text and shows an error dialog when
 * they differ.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Error;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsIntelligentModeConfiguration.xaml
    /// </summary>
    public partial class UcWsIntelligentModeConfiguration : UserControl, IUserTheme
    {
        /// <summary>
        /// Editor control built with a null argument; set loads a tag into it through
        /// updateNfcConfiguration.
        /// </summary>
        private TagIntelligentMode m_intelligentMode = new TagIntelligentMode(null);
        /// <summary>
        /// Created in code and added to sectionParameters as a feature button, with its click wired
        /// in initializeInternalComponents.
        /// </summary>
        private CircleButton m_btnSaveCurrent = new CircleButton();

        /// <summary>
        /// Base tag from the last set call that received a TagElasonBase; while it is null,
        /// getTagValues yields no tag and saving does nothing.
        /// </summary>
        private TagElasonBase? m_tag = null;

        private bool m_bDataSaved;

        public UcWsIntelligentModeConfiguration()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Education);
            m_btnSaveCurrent.setPictogram(SegeoPictogram.Save);
            m_btnSaveCurrent.evCircleButtonClick += M_btnSaveCurrent_evCircleButtonClick;
            // Puts the editor in its production layout before it is added to the panel.
            m_intelligentMode.updateForProduction();

            sectionParameters.addFeatures(m_btnSaveCurrent);
            stackedDynamicConfig.Children.Add(m_intelligentMode);

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            m_btnSaveCurrent.setTooltipTitle(LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_m_btnSaveCurrent);
            m_btnSaveCurrent.setTooltipExplanation(LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_m_btnSaveCurrent_explain);

            sectionParameters.SectionTitle = LanlaDor.Properties.Resources.UcReadWriteMain_btnFeatureIntelligentMode;
        }


        public void updateUserTheme(UserTheme theme)
        {
            // This view uses the component palette of the theme, not the main one.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
        }

        private void M_btnSaveCurrent_evCircleButtonClick(object sender)
        {
            Tuple<object?, object?> tagValues = getTagValues();

            // Item1 is null only when set never received a TagElasonBase, so nothing is stored in
            // that case.
            if (tagValues.Item1 != null)
            {
                // The configuration is stored first, so checkTagConfiguration runs against the new
                // values.
                ProductionController.getInstance().setTagConfiguration(tagValues);
                ProductionController.getInstance().checkTagConfiguration();
            }
        }

        public bool isDataSaved()
        {
            Tuple<object?, object?> tag = ProductionController.getInstance().getTagConfiguration();
            Tuple<object?, object?> values = getTagValues();

            // Both items are serialized with TagFactory.getJson and compared as strings, the tag
            // first and then the second item; only exact text equality counts as saved.
            if (TagFactory.getInstance().getJson(tag.Item1!).Equals(TagFactory.getInstance().getJson(values.Item1!)) && TagFactory.getInstance().getJson(tag.Item2!).Equals(TagFactory.getInstance().getJson(values.Item2!)))
            {
                return true;
            }
            else
            {
                // On mismatch the error display is opened through ShowDialog before false is
                // returned, so callers get the message without reporting it themselves.
                BaseError error = new BaseError();
                error.StrErrorMessage = LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_DataNotSaved;

                WizardFactory.getInstance().getErrorDisplay(error, null!)!.ShowDialog();
                return false;
            }
        }


        /// <summary>
        /// The formats replace the tag's sensor_format items in the given order, each mapped
        /// through getBluetoothSensor, and this changes the passed tag before m_tag is built from
        /// it. A tag of another type skips this step and leaves m_tag as it was, but still goes to
        /// the editor.
        /// </summary>
        public void set(object tag, List<EnuTagBleFormat> formats)
        {
            if (tag is TagElasonBase)
            {
                (tag as TagElasonBase)!.properties.sensor_format.items.Clear();

                foreach (EnuTagBleFormat bluetoothSensor in formats)
                {
                    (tag as TagElasonBase)!.properties.sensor_format.items.Add(getBluetoothSensor(bluetoothSensor));
                }

                m_tag = new TagElasonBase();
                m_tag.copy((tag as TagElasonBase)!);
            }

            m_intelligentMode.updateNfcConfiguration(tag);
        }

        private Tuple<object?, object?> getTagValues()
        {
            if (m_tag != null)
            {
                // A fresh TagElasonBase is filled from m_tag and the editor's values are laid over
                // it, so m_tag itself is never written here. Properties the editor leaves null
                // keep their m_tag value; if the editor sets only one property, every other
                // property comes from m_tag.
                TagElasonBase returnTag = new TagElasonBase();
                returnTag.copy(m_tag);

                TagElasonBase tempTag = new TagElasonBase();
                tempTag.copy(m_intelligentMode.get());

                foreach (EnuElasonProperties enuProperty in tempTag.getNonNullProperties())
                {
                    returnTag.setProperty(tempTag.getProperty(enuProperty), enuProperty);
                }

                // The second item is always null in this view.
                return new Tuple<object?, object?>(returnTag, null);
            }
            return new Tuple<object?, object?>(null, null);
        }

        /// <summary>
        /// Maps a BLE format to its ID2s format constant: THERMO gives FORMAT_T, both ProbeV0 and
        /// ProbeV1 give FORMAT_TF_EN, and any format not listed gives FORMAT_NONE.
        /// </summary>
        private int getBluetoothSensor(EnuTagBleFormat format)
        {
            if (format.Equals(EnuTagBleFormat.battery))
            {
                return ID2s.Formats.FORMAT_ID;
            }
            else if (format.Equals(EnuTagBleFormat.THERMO))
            {
                return ID2s.Formats.FORMAT_T;
            }
            else if (format.Equals(EnuTagBleFormat.HUMIDITY))
            {
                return ID2s.Formats.FORMAT_RHT;
            }
            else if (format.Equals(EnuTagBleFormat.magnetic))
            {
                return ID2s.Formats.FORMAT_MAG;
            }
            else if (format.Equals(EnuTagBleFormat.MOTION))
            {
                return ID2s.Formats.FORMAT_MOV;
            }
            else if (format.Equals(EnuTagBleFormat.ANGLE))
            {
                return ID2s.Formats.FORMAT_ANG;
            }
            else if (format.Equals(EnuTagBleFormat.i_BEACON_FRAME))
            {
                return ID2s.Formats.FORMAT_IBEACON;
            }
            else if (format.Equals(EnuTagBleFormat.EDDYSTONE_EUID))
            {
                return ID2s.Formats.FORMAT_EDDYSTONE;
            }
            else if (format.Equals(EnuTagBleFormat.io))
            {
                return ID2s.Formats.FORMAT_DIGI_IN;
            }
            else if (format.Equals(EnuTagBleFormat.ioOut))
            {
                return ID2s.Formats.FORMAT_DIGI_OUT;
            }
            else if (format.Equals(EnuTagBleFormat.analog))
            {
                return ID2s.Formats.FORMAT_ANALOG_IN;
            }
            else if (format.Equals(EnuTagBleFormat.pir))
            {
                return ID2s.Formats.FORMAT_PIR;
            }
            else if (format.Equals(EnuTagBleFormat.ENVIRONMENTAL))
            {
                return ID2s.Formats.FORMAT_T_EN;
            }
            else if (format.Equals(EnuTagBleFormat.it))
            {
                return ID2s.Formats.FORMAT_TD;
            }
            else if (format.Equals(EnuTagBleFormat.ProbeV0))
            {
                return ID2s.Formats.FORMAT_TF_EN;
            }
            else if (format.Equals(EnuTagBleFormat.ProbeV1))
            {
                return ID2s.Formats.FORMAT_TF_EN;
            }
            else if (format.Equals(EnuTagBleFormat.proxi))
            {
                return ID2s.Formats.FORMAT_PROXIR;
            }
            else if (format.Equals(EnuTagBleFormat.loop))
            {
                return ID2s.Formats.FORMAT_TOUCH;
            }

            return ID2s.Formats.FORMAT_NONE;
        }
    }
}
