/*
 * Shows a panel for picking one value per hardware technology (Nfc, Bluetooth, Url, Wirepas, Lora)
 * plus a broker IP and port, and stores them in the production configuration. The constructor
 * builds the controls, then labels them and assigns each selector its technology, then fills them
 * from the saved dictionary; each step needs the previous one's controls in place. The save button
 * writes the seven values as key/value pairs, and loading matches the same keys back. Selector
 * keys come from each selector's display label at the time of the call, while the broker keys are
 * fixed constants.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LanlaDor.Configuration;
using LanlaDor.Model;
using LanlaDor.Views.Navigation.Components;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production;

/// <summary>
/// Interaction logic for UcProductionHardwareConfiguration.xaml
/// Allow user to select between available hardware modules 
/// </summary>
public partial class UcProductionHardwareConfiguration : UserControl, IUserControlBase, IUserTheme
{
    #region Attribut

    /// <summary>
    /// Width shared by the broker IP and port boxes, which are right-aligned so they line up.
    /// </summary>
    private const int I_MAX_WIDTH = 450;
    /// <summary>
    /// The five selectors are created in initializeInternalComponents, so they are null until that
    /// method has run.
    /// </summary>
    private UcProdHardSelection phsNfc;
    private UcProdHardSelection phsBluetooth;
    private UcProdHardSelection phsUrl;
    private UcProdHardSelection phsWirepas;
    private UcProdHardSelection phsLora;
    /// <summary>
    /// Unlike the selectors, the broker boxes exist from field initialisation, before the
    /// constructor body runs.
    /// </summary>
    private readonly BraviRen.Components.Basics.LabelizedTextbox ltbBrokerIp = new();
    private readonly BraviRen.Components.Basics.LabelizedTextbox ltbBrokerPort = new();
    private readonly Window m_owner;

    #endregion

    #region Constructeur

    /// <summary>
    /// Constructor
    /// </summary>
    public UcProductionHardwareConfiguration(Window? parent = null)
    {
        this.InitializeComponent();
        // The null-forgiving operator only silences the compiler, so when no parent is given this
        // stays null and that null is handed to every selector.
        this.m_owner = parent!;
        this.initializeInternalComponents();
        this.localizeComponents();
        // The saved values are matched once the selectors have been given their technology.
        this.updateGui(DmConfiguration.getInstance().CfgProduction.DicHardwareConfiguration);
    }

    #endregion

    #region Method

    /// <summary>
    /// Must run after InitializeComponent, because it uses the XAML-defined btnSave and
    /// stackedGroups.
    /// </summary>
    public void initializeInternalComponents()
    {
        this.btnSave.setPictogram(SegeoPictogram.Save);
        this.btnSave.evCircleButtonClick += this.BtnSave_evCircleButtonClick;
        this.phsNfc = new UcProdHardSelection(this.m_owner);
        this.phsBluetooth = new UcProdHardSelection(this.m_owner);
        this.phsUrl = new UcProdHardSelection(this.m_owner);
        this.phsWirepas = new UcProdHardSelection(this.m_owner);
        this.phsLora = new UcProdHardSelection(this.m_owner);
        this.phsNfc.setPictogram(SegeoPictogram.Play);
        this.phsBluetooth.setPictogram(SegeoPictogram.Play);
        this.phsUrl.setPictogram(SegeoPictogram.Play);
        this.phsWirepas.setPictogram(SegeoPictogram.Play);
        this.phsLora.setPictogram(SegeoPictogram.Play);
        this.phsNfc.Margin = new Thickness(5);
        this.phsBluetooth.Margin = new Thickness(5);
        this.phsUrl.Margin = new Thickness(5);
        this.phsWirepas.Margin = new Thickness(5);
        this.phsLora.Margin = new Thickness(5);
        this.ltbBrokerIp.Margin = new Thickness(5);
        this.ltbBrokerIp.Width = I_MAX_WIDTH;
        this.ltbBrokerIp.HorizontalAlignment = HorizontalAlignment.Right;
        this.ltbBrokerPort.Margin = new Thickness(5);
        this.ltbBrokerPort.Width = I_MAX_WIDTH;
        this.ltbBrokerPort.HorizontalAlignment = HorizontalAlignment.Right;
        // The order of these Add calls is the top-to-bottom order on screen: the five selectors,
        // then IP, then port.
        this.stackedGroups.Children.Add(this.phsNfc);
        this.stackedGroups.Children.Add(this.phsBluetooth);
        this.stackedGroups.Children.Add(this.phsUrl);
        this.stackedGroups.Children.Add(this.phsWirepas);
        this.stackedGroups.Children.Add(this.phsLora);
        this.stackedGroups.Children.Add(this.ltbBrokerIp);
        this.stackedGroups.Children.Add(this.ltbBrokerPort);
        // The theme is applied only after all selectors exist, because updateUserTheme calls into
        // each of them.
        this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
    }

    /// <summary>
    /// Must follow initializeInternalComponents, since it calls the selectors that method creates.
    /// </summary>
    public void localizeComponents()
    {
        this.lblTitleHardware.Content = Properties.Resources.lblTitleHardware_lblTitleHardware;

        this.btnSave.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnSave_title);
        this.btnSave.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnSave_explain);
        this.phsNfc.setTechno(EnuAvailableTechno.Nfc);
        this.phsBluetooth.setTechno(EnuAvailableTechno.Bluetooth);
        this.phsUrl.setTechno(EnuAvailableTechno.Url);
        this.phsWirepas.setTechno(EnuAvailableTechno.Wirepas);
        this.phsLora.setTechno(EnuAvailableTechno.Lora);

        this.ltbBrokerIp.setDisplayLabel(Properties.Resources.UcProductionHardwareConfiguration_ltbBrokerIp);
        this.ltbBrokerPort.setDisplayLabel(Properties.Resources.UcProductionHardwareConfiguration_ltbBrokerPort);
        this.sectionSmMainHardware.SectionTitle = Properties.Resources.UcStateMachineConfiguration_SectionHardware;
    }


    public void updateUserTheme(UserTheme theme)
    {
        // Only the theme's main palette is used by this control.
        this.updateUserTheme(theme.main);
    }

    /// <summary>
    /// Forwards the palette to each child control so the whole panel is restyled in one call.
    /// </summary>
    public void updateUserTheme(UITheme uitheme)
    {
        this.lblTitleHardware.Foreground =
            BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
        this.btnSave.updateUserTheme(uitheme);
        this.phsNfc.updateUserTheme(uitheme);
        this.phsBluetooth.updateUserTheme(uitheme);
        this.phsUrl.updateUserTheme(uitheme);
        this.phsWirepas.updateUserTheme(uitheme);
        this.phsLora.updateUserTheme(uitheme);
        this.ltbBrokerIp.updateUserTheme(uitheme);
        this.ltbBrokerPort.updateUserTheme(uitheme);
        this.sectionSmMainHardware.updateUserTheme(uitheme);
    }

    // Add all hardware configuration to configuration file
    private void BtnSave_evCircleButtonClick(object sender)
    {
        // Each selector key is its display label up to the first space, e.g. "AB CD" gives "AB". A
        // label without a space makes IndexOf return -1, and Remove then throws
        // ArgumentOutOfRangeException. The list order matches the on-screen order.
        List<Tuple<string, string>> lstTuple =
        [
            new Tuple<string, string>(
                this.phsNfc.getDisplayLabel()
                    .Remove(this.phsNfc.getDisplayLabel().IndexOf(' ')),
                this.phsNfc.getValue()),
            new Tuple<string, string>(
                this.phsBluetooth.getDisplayLabel()
                    .Remove(this.phsBluetooth.getDisplayLabel().IndexOf(' ')),
                this.phsBluetooth.getValue()),
            new Tuple<string, string>(
                this.phsUrl.getDisplayLabel().Remove(this.phsUrl.getDisplayLabel()
                    .IndexOf(' ')), this.phsUrl.getValue()),
            new Tuple<string, string>(
                this.phsWirepas.getDisplayLabel().Remove(this.phsWirepas.getDisplayLabel()
                    .IndexOf(' ')), this.phsWirepas.getValue()),
            new Tuple<string, string>(
                this.phsLora.getDisplayLabel().Remove(this.phsLora.getDisplayLabel()
                    .IndexOf(' ')), this.phsLora.getValue()),
            new Tuple<string, string>(ConfigurationProduction.KEY_HARDWARE_MS_BROKER_IP,
                this.ltbBrokerIp.getValue()),
            new Tuple<string, string>(ConfigurationProduction.KEY_HARDWARE_MS_BROKER_PORT,
                this.ltbBrokerPort.getValue())
        ];
        // Only writes the configuration. The controls are not reloaded from what was saved.
        DmConfiguration.getInstance().CfgProduction.saveHardwareConfiguration(lstTuple);
    }

    // Key under which a selector's value is saved: its display label cut at the first space
    private static string getSavedKey(string label)
    {
        // For example, "AB CD" gives 2 and "AB", while "ABCD" gives -1 and the whole label is
        // kept, so this never throws on a label without a space.
        int iSpace = label.IndexOf(' ');
        return iSpace < 0 ? label : label.Remove(iSpace);
    }

    // Update gui from a dictionary of current hardware configuration
    private void updateGui(Dictionary<string, string> dicHard)
    {
        // Keys that match no control are skipped, and controls whose key is absent keep their
        // current value.
        foreach (KeyValuePair<string, string> kp in dicHard)
        {
            // This compares the key with the selector's current display label cut at the first
            // space, so the result depends on what that label holds at the moment this runs.
            if (kp.Key.Equals(getSavedKey(this.phsNfc.getDisplayLabel())))
            {
                // The checks run in order and the first match wins, so if two selectors produced
                // the same key, only the earlier one would receive the value.
                this.phsNfc.setValue(kp.Value);
            }
            else if (kp.Key.Equals(getSavedKey(this.phsBluetooth.getDisplayLabel())))
            {
                this.phsBluetooth.setValue(kp.Value);
            }
            else if (kp.Key.Equals(getSavedKey(this.phsUrl.getDisplayLabel())))
            {
                this.phsUrl.setValue(kp.Value);
            }
            else if (kp.Key.Equals(getSavedKey(this.phsWirepas.getDisplayLabel())))
            {
                this.phsWirepas.setValue(kp.Value);
            }
            else if (kp.Key.Equals(getSavedKey(this.phsLora.getDisplayLabel())))
            {
                this.phsLora.setValue(kp.Value);
            }
            else if (kp.Key.Equals(ConfigurationProduction.KEY_HARDWARE_MS_BROKER_IP))
            {
                this.ltbBrokerIp.setValue(kp.Value);
            }
            else if (kp.Key.Equals(ConfigurationProduction.KEY_HARDWARE_MS_BROKER_PORT))
            {
                // Values are passed through unchanged, so any text stored under the port key is
                // shown as is.
                this.ltbBrokerPort.setValue(kp.Value);
            }
        }
    }

    #endregion
}
