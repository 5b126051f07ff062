/*
 * Edits a tag's custom-frame settings (sensor format, frame type and a custom frame text) and
 * previews that text decoded into frame items. A host loads a tag through
 * updateNfcConfiguration(config, values), which keeps the parsed tag in m_tagConfiguration and
 * fills the controls, and later calls getConfigurationUpdated to write the controls back into that
 * same tag. The same settings also travel as a FrameCustomConfiguration: get builds one from the
 * controls, set applies one, and these move through JSON files, the import dialog and the write
 * request. The format and frame-type comboboxes may show user-defined labels in place of raw
 * values, so every fill, read and selection of them goes through the preference mapping in
 * updateComboboxFormat, getSelectedValue and setSelectedValue. Reading and writing the tag itself
 * is left to whoever handles the two request events.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Common;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames.Wrapper;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration
{
  /// <summary>
  /// Interaction logic for TagCustomFrames.xaml
  /// </summary>
  public partial class TagCustomFrames : UserControl, IUserControlBase, IUserTheme, IUserManagement
  {
    /// <summary>
    /// Raised by the read button with the clicked button as sender; this control performs no read
    /// itself.
    /// </summary>
    public event ReadRequestClickHandler evReadRequestClickHandler;
    /// <summary>
    /// Raised by the write button with this control and a tag built by TagElasonFactory from get();
    /// the third argument is null here.
    /// </summary>
    public event WriteRequestClickHandler evWriteRequestClickHandler;

    /// <summary>
    /// Stamped into every configuration that get builds, and so into every saved file; it is a
    /// mutable static shared by all instances.
    /// </summary>
    public static string KEY_FCC_CONFIGURATION_VERSION = "1.0.0";
    /// <summary>
    /// Used in both the open and the save filters, so files saved here are listed when opening.
    /// </summary>
    public static string KEY_FCC_FILE_EXTENSION = "elacf";
    private CircleButton m_ReadNfc = new CircleButton();
    private CircleButton m_WriteNfc = new CircleButton();
    private CircleButton m_OpenFile = new CircleButton();
    private CircleButton m_SaveFile = new CircleButton();
    private CircleButton m_ComputeFc = new CircleButton();
    private CircleButton m_ShowAsDialog = new CircleButton();
    private CircleButton m_Import = new CircleButton();
    private CircleButton m_Display = new CircleButton();

    /// <summary>
    /// Tag kept by the last successful updateNfcConfiguration(config, values);
    /// getConfigurationUpdated edits and returns this same object. A later failed load leaves it as
    /// it was.
    /// </summary>
    private object m_tagConfiguration;
    private Window m_owner;
    /// <summary>
    /// Shown in the preview area when the tag parses but is not a TagElasonBase; its message is set
    /// in localizeComponents.
    /// </summary>
    private TagReadError m_errorWrongVersion = new TagReadError();
    /// <summary>
    /// Shown when parsing yields nothing or throws.
    /// </summary>
    private TagReadError m_error = new TagReadError();

    /// <summary>
    /// Theme of the last updateUserTheme call, passed on to the pop-up windows this control opens.
    /// </summary>
    private UITheme m_uitheme = new UITheme();
    private EnuUserType m_currentUserType = EnuUserType.None;

    #region Functions

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public TagCustomFrames(Window parent = null)
    {
      // Named XAML elements such as wTitle and the sections exist only after this call, so the
      // setup below must follow it.
      InitializeComponent();

      this.initializeInternalComponents();
      this.localizeComponents();
      // Stored last; only the button handlers read it, which happens after construction.
      this.m_owner = parent;
    }

    public void initializeInternalComponents()
    {
      wTitle.setUnpinButtonVisible(false);
      this.wTitle.setPictogram(SegeoPictogram.Puzzle);

      //Read NFC
      this.m_ReadNfc.setPictogram(SegeoPictogram.Refresh);
      m_ReadNfc.evCircleButtonClick += M_ReadNfc_evCircleButtonClick;
      //Write NFC
      this.m_WriteNfc.setPictogram(SegeoPictogram.Edit);
      m_WriteNfc.evCircleButtonClick += M_WriteNfc_evCircleButtonClick;
      //Open File
      m_OpenFile.setPictogram(SegeoPictogram.OpenFile);
      m_OpenFile.evCircleButtonClick += M_OpenFile_evCircleButtonClick;
      //Save File
      m_SaveFile.setPictogram(SegeoPictogram.SaveAs);
      m_SaveFile.evCircleButtonClick += M_SaveFile_evCircleButtonClick;
      //Show as Dialog
      this.m_ShowAsDialog.setPictogram(SegeoPictogram.FullScreen);
      m_ShowAsDialog.evCircleButtonClick += M_ShowAsDialog_evCircleButtonClick;
      //Compute
      this.m_ComputeFc.setPictogram(SegeoPictogram.Work);
      m_ComputeFc.evCircleButtonClick += M_ComputeFc_evCircleButtonClick;
      //Import
      this.m_Import.setPictogram(SegeoPictogram.Download);
      m_Import.evCircleButtonClick += M_Import_evCircleButtonClick;
      //Display
      this.m_Display.setPictogram(SegeoPictogram.List);
      m_Display.evCircleButtonClick += M_Display_evCircleButtonClick;

      // File, tag and preset actions go into the main section, while compute and show-as-dialog
      // sit with the payload display.
      sectionMain.addFeatures(m_OpenFile);
      sectionMain.addFeatures(m_SaveFile);
      sectionMain.addFeatures(m_WriteNfc);
      sectionMain.addFeatures(m_ReadNfc);
      sectionMain.addFeatures(m_Import);
      sectionMain.addFeatures(m_Display);

      sectionPayloadDisplay.addFeatures(m_ComputeFc);
      sectionPayloadDisplay.addFeatures(m_ShowAsDialog);

      // Fills the display-type box with every DisplayType value as boxed enum objects, which
      // getDisplaytype later matches with Equals; payload is selected by default.
      List<Object> l_elements = new List<object>();
      foreach (UIFrameCustom.DisplayType elem in Enum.GetValues(typeof(UIFrameCustom.DisplayType)).Cast<UIFrameCustom.DisplayType>().ToList())
      {
        l_elements.Add(elem);
      }
      this.cbbDisplayType.addValues(l_elements);
      this.cbbDisplayType.setSelectedValue(UIFrameCustom.DisplayType.payload);

      // Applies a default theme at once, which also sets m_uitheme before any dialog can use it.
      this.updateUserTheme(new UserTheme().component);
    }

    public void localizeComponents()
    {
      // The locale follows the current thread culture and must be set before the lookups below,
      // which all go through the same shared dictionary.
      LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

      this.wTitle.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Title"));

      this.sectionMain.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_section"));

      this.m_ReadNfc.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Read"));
      this.m_ReadNfc.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_Read_explanation"));

      this.m_WriteNfc.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Write"));
      this.m_WriteNfc.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("NfcReadRaw_Write_explanation"));

      this.m_OpenFile.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_OpenFile"));
      this.m_OpenFile.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_OpenFile_explanation"));

      this.m_SaveFile.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_SaveFile"));
      this.m_SaveFile.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_SaveFile_explanation"));

      this.m_Import.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Import"));
      this.m_Import.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Import_explanation"));

      this.m_Display.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Display"));
      this.m_Display.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Display_explanation"));

      this.m_ShowAsDialog.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_ShowAsDialog"));
      this.m_ShowAsDialog.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_ShowAsDialog_explanation"));

      this.m_ComputeFc.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_m_ComputeFc"));
      this.m_ComputeFc.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_m_ComputeFc_explanation"));

      this.sectionTagFormat.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_sectionTagFormat"));
      this.sectionPayloadDisplay.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_sectionPayloadDisplay"));

      this.cbbTagFormat.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_TagFormat"));
      this.cbbTagFrameType.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_FrameType"));
      this.tbCustomFrame.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_FrameCustom"));
      this.cbbDisplayType.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_DisplayType"));

      // Only the wrong-version panel receives a message here; m_error keeps whatever it already
      // shows.
      this.m_errorWrongVersion.updateErrorMessage(LibLocalization.getInstance().TranslationDictionnary.get("TagCustomFrames_Wrong_Tag_Version"));
    }

    /// <summary>
    /// Update User theme
    /// </summary>
    /// <param name="theme"></param>
    public void updateUserTheme(UserTheme theme)
    {
      // Delegates to the UITheme overload with the component part of the user theme.
      this.updateUserTheme(theme.component);
    }
    /// <summary>
    /// Update User theme
    /// </summary>
    /// <param name="uitheme"></param>
    public void updateUserTheme(UITheme uitheme)
    {
      this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

      this.wTitle.updateUserTheme(uitheme);
      this.sectionMain.updateUserTheme(uitheme);
      this.sectionPayloadDisplay.updateUserTheme(uitheme);
      this.sectionTagFormat.updateUserTheme(uitheme);
      this.m_ReadNfc.updateUserTheme(uitheme);
      this.m_WriteNfc.updateUserTheme(uitheme);
      this.m_OpenFile.updateUserTheme(uitheme);
      this.m_SaveFile.updateUserTheme(uitheme);
      this.m_Import.updateUserTheme(uitheme);
      this.m_Display.updateUserTheme(uitheme);
      this.cbbTagFormat.updateUserTheme(uitheme);
      this.cbbTagFrameType.updateUserTheme(uitheme);
      this.tbCustomFrame.updateUserTheme(uitheme);
      this.cbbDisplayType.updateUserTheme(uitheme);
      this.m_ComputeFc.updateUserTheme(uitheme);
      this.m_ShowAsDialog.updateUserTheme(uitheme);
      this.m_errorWrongVersion.updateUserTheme(uitheme);
      this.m_error.updateUserTheme(uitheme);

      // Kept as a new UITheme constructed from the argument; the display, import and
      // show-as-dialog handlers pass it on.
      this.m_uitheme = new UITheme(uitheme);
    }
    #endregion

    #region Events
    /// <summary>
    /// Callback given to the import dialog; only a FrameCustomConfiguration is applied, any other
    /// object is ignored.
    /// </summary>
    private void CustomFrame_evObjectUpdated(object sender, object target)
    {
      if (target is FrameCustomConfiguration)
      {
        this.set(target as FrameCustomConfiguration);
      }
    }

    private void M_Display_evCircleButtonClick(object sender)
    {
      // Opened modally with null as first argument, unlike the import dialog, so no result is
      // handed back to this control.
      Window l_uiPopIn = DialogFactory.getFrameCustomDisplay(null, this.m_uitheme, this.m_owner);
      l_uiPopIn.ShowDialog();
    }

    private void M_Import_evCircleButtonClick(object sender)
    {
      // The selection dialog is always opened as None, whatever the current user type is. The
      // chosen preset comes back through CustomFrame_evObjectUpdated.
      Window l_uiPopIn = DialogFactory.getFrameCustomSelect(CustomFrame_evObjectUpdated, this.m_uitheme, this.m_owner, EnuUserType.None);
      l_uiPopIn.ShowDialog();
    }

    private void M_ReadNfc_evCircleButtonClick(object sender)
    {
      evReadRequestClickHandler?.Invoke(sender);
    }

    private void M_WriteNfc_evCircleButtonClick(object sender)
    {
      // The tag's buffer is the current text, while its items come from the last computed preview.
      this.evWriteRequestClickHandler?.Invoke(this, TagElasonFactory.getInstance().getTagFromCustomFrame(this.get()), null);
    }

    private void M_ComputeFc_evCircleButtonClick(object sender)
    {
      // Rebuilds the inline preview from the current text; get and getFcItems see new items only
      // after this runs.
      this.updateCurrentPayload();
    }

    /// <summary>
    /// Display current payload in a separated window
    /// </summary>
    /// <param name="sender"></param>
    private void M_ShowAsDialog_evCircleButtonClick(object sender)
    {
      // A plain modal window centred on the owner and painted with the stored theme background.
      Window displayDialog = new System.Windows.Window
      {
        Owner = this.m_owner,
        WindowStartupLocation = WindowStartupLocation.CenterOwner,
        Background = ColorAdapter.getBrush(this.m_uitheme.background)
      };
      UIFrameCustom tmp = new UIFrameCustom();
      // The separate window unwraps the text box afresh, so it may differ from the inline preview
      // if the text changed since the last compute. As in updateCurrentPayload, unwrapping errors
      // are logged and reported.
      try
      {
        if (!String.IsNullOrEmpty(this.tbCustomFrame.getValue()))
        {
          List<FrameCustomItem> fcItems = FramecustomWrapper.unwrap(this.tbCustomFrame.getValue());
          tmp.update(fcItems, getDisplaytype());
        }
      }
      catch (Exception ex)
      {
        LoggerHandler.getInstance().Logger.add(new LogItem(ex));
        System.Windows.MessageBox.Show(LibLocalization.getInstance().TranslationDictionnary.get("Probably_Wrong_CustomFrame_Input"), LibLocalization.getInstance().TranslationDictionnary.get("Generic_Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
        return;
      }

      tmp.HorizontalAlignment = HorizontalAlignment.Stretch;
      tmp.VerticalAlignment = VerticalAlignment.Stretch;
      tmp.Margin = new Thickness(10);

      displayDialog.Content = tmp;
      displayDialog.ShowDialog();
    }

    private void M_SaveFile_evCircleButtonClick(object sender)
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = "Custom Frame Files | *." + TagCustomFrames.KEY_FCC_FILE_EXTENSION;
      if (saveFileDialog.ShowDialog() == true)
      {
        // The saved JSON holds the current text but the items of the last computed preview.
        string json = this.get().toJson();
        // Overwrites any existing file with the chosen name.
        File.WriteAllText(saveFileDialog.FileName, json);
      }
    }

    private void M_OpenFile_evCircleButtonClick(object sender)
    {
      Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
      openFileDialog.Filter = "Custom Frame Files | *." + TagCustomFrames.KEY_FCC_FILE_EXTENSION;
      if (openFileDialog.ShowDialog() == true)
      {
        string json = File.ReadAllText(openFileDialog.FileName);
        FrameCustomConfiguration tmp = new FrameCustomConfiguration();
        // Parsed into a fresh object so set applies only the fields the file provides; set then
        // recomputes the preview.
        tmp.fromJson(json);
        this.set(tmp);
      }
    }
    #endregion

    #region Custom Frames
    /// <summary>
    /// Replaces the preview with a new UIFrameCustom built from the text and the selected display
    /// type. Empty text gives an empty frame; text that fails to unwrap is logged and reported, and
    /// the empty frame is still added, so the preview area always ends with one frame.
    /// </summary>
    private void updateCurrentPayload()
    {
      this.stackedDynamicDisplay.Children.Clear();

      UIFrameCustom displayFrame = new UIFrameCustom();
      try
      {
        if (!String.IsNullOrEmpty(this.tbCustomFrame.getValue()))
        {
          List<FrameCustomItem> fcItems = FramecustomWrapper.unwrap(this.tbCustomFrame.getValue());
          displayFrame.update(fcItems, getDisplaytype());
        }
      }
      catch (Exception ex)
      {
        LoggerHandler.getInstance().Logger.add(new LogItem(ex));
        System.Windows.MessageBox.Show(LibLocalization.getInstance().TranslationDictionnary.get("Probably_Wrong_CustomFrame_Input"), LibLocalization.getInstance().TranslationDictionnary.get("Generic_Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      this.stackedDynamicDisplay.Children.Add(displayFrame);
    }

    /// <summary>
    /// Builds a configuration from the controls; format and type go through getSelectedValue, so
    /// they hold raw values rather than shown labels. If a step throws, fields set before it keep
    /// their values and the rest stay at their defaults, so callers may get a partly filled object.
    /// </summary>
    public FrameCustomConfiguration get()
    {
      FrameCustomConfiguration l_fcc = new FrameCustomConfiguration();

      try
      {
        l_fcc.version = KEY_FCC_CONFIGURATION_VERSION;
        l_fcc.format = this.getSelectedValue(this.cbbTagFormat, TagElasonConstants.KEY_TAG_SENSOR_FORMAT);
        l_fcc.type = this.getSelectedValue(this.cbbTagFrameType, TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE);
        l_fcc.buffer = this.tbCustomFrame.getValue();
        // Copied into a new list from the current preview, not decoded from the buffer assigned
        // above.
        l_fcc.infos = new List<FrameCustomItem>(this.getFcItems());
      }
      catch { }

      return l_fcc;
    }

    /// <summary>
    /// Applies only the non-null parts of a configuration; a null argument or null fields leave the
    /// matching controls unchanged. Its infos are never read: the preview is always rebuilt from
    /// the text box instead.
    /// </summary>
    public void set(FrameCustomConfiguration fcc)
    {
      if (fcc != null && fcc.format != null)
        this.setSelectedValue(this.cbbTagFormat, TagElasonConstants.KEY_TAG_SENSOR_FORMAT, fcc.format.ToString());
      if (fcc != null && fcc.type != null)
        this.setSelectedValue(this.cbbTagFrameType, TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE, fcc.type.ToString());
      if (fcc != null && fcc.buffer != null)
        this.tbCustomFrame.setValue(fcc.buffer);

      this.updateCurrentPayload();
    }

    /// <summary>
    /// Maps the selected box object back to a DisplayType; no selection or an unrecognised object
    /// gives raw. For example, selecting shortened returns shortened.
    /// </summary>
    private UIFrameCustom.DisplayType getDisplaytype()
    {
      UIFrameCustom.DisplayType l_type = UIFrameCustom.DisplayType.raw;

      object l_selectedTop = cbbDisplayType.getSelectedObject();
      if (l_selectedTop != null)
      {
        if (l_selectedTop.Equals(UIFrameCustom.DisplayType.raw)) 
          l_type = UIFrameCustom.DisplayType.raw;
        else if (l_selectedTop.Equals(UIFrameCustom.DisplayType.developper))
          l_type = UIFrameCustom.DisplayType.developper;
        else if (l_selectedTop.Equals(UIFrameCustom.DisplayType.shortened))
          l_type = UIFrameCustom.DisplayType.shortened;
        else if (l_selectedTop.Equals(UIFrameCustom.DisplayType.payload))
          l_type = UIFrameCustom.DisplayType.payload;
      }
      return l_type;
    }

    /// <summary>
    /// Retrieve the fc items from the interface (mixed with frame+custom types)
    /// </summary>
    /// <returns></returns>
    public List<FrameCustomItem> getFcItems()
    {
      List<FrameCustomItem> fcItems = new List<FrameCustomItem>();

      // Only the first child counts, and only when it is a UIFrameCustom; while an error panel is
      // shown there, an empty list is returned.
      if (this.stackedDynamicDisplay.Children.Count > 0 && this.stackedDynamicDisplay.Children[0] is UIFrameCustom)
        return (this.stackedDynamicDisplay.Children[0] as UIFrameCustom).getFrameCustomItems();

      return fcItems;
    }
    #endregion
    /// <summary>
    /// Empties the preview and hides the format and display sections; callers hide
    /// stackedFormatOptions themselves.
    /// </summary>
    public void clearPanel()
    {
      this.stackedDynamicDisplay.Children.Clear();

      this.sectionTagFormat.Visibility = Visibility.Collapsed;
      this.sectionPayloadDisplay.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Initialize Combobox to apply 
    /// </summary>
    private LabelizedCombobox updateComboboxFormat(LabelizedCombobox cb, string key, JsonField property)
    {
      // Fills a combobox from a tag field, showing user-defined labels when the preference entry
      // for key maps raw values one to one (both lists present and of equal length). The key is
      // kept in cb.Tag.
      cb.Tag = key;

      EntrySettings l_settings = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON, key);
      if (l_settings != null &&
          l_settings.lOriginalItems != null &&
          l_settings.lDisplayedUserValues != null &&
          l_settings.lOriginalItems.Count == l_settings.lDisplayedUserValues.Count)
      {
        cb.clearValues();
        // With a mapping but a null property the box is only cleared; its enabled state is left as
        // it was.
        if (property != null)
        {
          string l_valueToDisplay = String.Empty;
          List<string> l_valuesToDisplay = new List<string>();
          
          // Example: originals [0,1,2], labels [A,B,C], items [1,2] and value 2 give the list
          // [B,C] with C selected. Items with no matching original are dropped, and a value with
          // no match selects the empty string.
          foreach(object l_val in property.items)
          {
            for (int i = 0; i < l_settings.lOriginalItems.Count; i++)
            {
              if (l_settings.lOriginalItems[i].ToString().Equals(l_val.ToString()))
              {
                l_valuesToDisplay.Add(l_settings.lDisplayedUserValues[i]);
              }
              if(l_settings.lOriginalItems[i].ToString().Equals(property.value.ToString()))
              {
                l_valueToDisplay = l_settings.lDisplayedUserValues[i];
              }
            }
          }

          cb.addValues(l_valuesToDisplay);
          cb.setSelectedValue(l_valueToDisplay);
          cb.setEnable(true);
        }
      }
      else
      {
        cb.clearValues();
        if (property != null)
        {
          // Without a mapping the raw items and value are shown as they are; a missing field
          // disables the box.
          cb.addValues(property.items);
          cb.setSelectedValue(property.value);
          cb.setEnable(true);
        }
        else cb.setEnable(false);
      }

      return cb;
    }

    /// <summary>
    /// Returns the raw value behind the selected label. With labels [A,B,C] for originals [0,1,2],
    /// selecting B returns "1"; a label not in the list, or no mapping at all, returns the box text
    /// unchanged.
    /// </summary>
    public string getSelectedValue(LabelizedCombobox cb, string key)
    {
      EntrySettings l_settings = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON, key);
      if (l_settings != null &&
          l_settings.lOriginalItems != null &&
          l_settings.lDisplayedUserValues != null &&
          l_settings.lOriginalItems.Count == l_settings.lDisplayedUserValues.Count)
      {
        String l_object = cb.getSelectedValue();
        for (int i = 0; i < l_settings.lOriginalItems.Count; i++)
        {
          // The label is the receiver of Equals, so a null selection simply matches nothing.
          if (l_settings.lDisplayedUserValues[i].Equals(l_object))
          {
            return l_settings.lOriginalItems[i].ToString();
          }
        }
        return l_object;
      }
      else
      {
        return cb.getSelectedValue();
      }
    }

    /// <summary>
    /// Selects the label for a raw value: with originals [0,1,2] and labels [A,B,C], value "2"
    /// selects C. An empty box is first filled with every label; a value with no match is selected
    /// as given, and the last matching original wins.
    /// </summary>
    public void setSelectedValue(LabelizedCombobox cb, string key, string value)
    {
      EntrySettings l_settings = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getEntry(TagFactoryWrapperUserPreferences.KEY_ELASON, key);
      if (l_settings != null &&
          l_settings.lOriginalItems != null &&
          l_settings.lDisplayedUserValues != null &&
          l_settings.lOriginalItems.Count == l_settings.lDisplayedUserValues.Count)
      {
        if (cb.getValues().Count <= 0)
          cb.addValues(new List<string>(l_settings.lDisplayedUserValues));

        string displayValue = value;
        for (int i = 0; i < l_settings.lOriginalItems.Count; i++)
        {
          if (l_settings.lOriginalItems[i].ToString().Equals(value))
          {
            displayValue = l_settings.lDisplayedUserValues[i].ToString();
          }
        }
        cb.setSelectedValue(displayValue);
      }
      else
      {
        cb.setSelectedValue(value);
      }
    }

    /// <summary>
    /// To call after initializing nfc reading, to update tag configuration
    /// </summary>
    bool updateNfcConfiguration(TagElasonBase tag)
    {
      // Shows a tag in the controls: both sections become visible, the comboboxes take its
      // sensor_format and ble_frame_type fields, and the text takes custom_frame.value or empty.
      // The preview is then recomputed from that text, and the result is always true.
      this.stackedDynamicDisplay.Children.Clear();
      this.sectionTagFormat.Visibility = Visibility.Visible;
      this.sectionPayloadDisplay.Visibility = Visibility.Visible;

      this.updateComboboxFormat(cbbTagFormat, TagElasonConstants.KEY_TAG_SENSOR_FORMAT, tag.properties.sensor_format);
      this.updateComboboxFormat(cbbTagFrameType, TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE, tag.properties.ble_frame_type);

      // A tag without a custom frame clears the text, so no frame from an earlier tag stays on
      // screen.
      if (tag.custom_frame != null)
      {
        this.tbCustomFrame.setValue(tag.custom_frame.value.ToString());
      }
      else
      {
        this.tbCustomFrame.setValue(String.Empty);
      }

      this.updateCurrentPayload();

      return true;
    }

    /// <summary>
    /// Called with the data of a read: config and values go to TagFactory and the result decides
    /// what is shown. A TagElasonBase is kept and displayed; any other non-null tag shows the
    /// wrong-version panel; a null result or an exception shows the generic error, and those three
    /// paths return false.
    /// </summary>
    public bool updateNfcConfiguration(string config, string values)
    {
      try
      {
        Tuple<object, object> output = TagFactory.getInstance().getTagProperties(config, values);
        if (output != null && output.Item1 != null && output.Item1 is TagElasonBase)
        {
          // Stored before display so that getConfigurationUpdated works on this exact object.
          this.m_tagConfiguration = output.Item1;

          this.stackedFormatOptions.Visibility = Visibility.Visible;
          return this.updateNfcConfiguration(output.Item1 as TagElasonBase);
        }
        else if (output != null && output.Item1 != null)
        {
          this.clearPanel();
          this.stackedFormatOptions.Visibility = Visibility.Collapsed;
          // Added after clearPanel so it is the only child; getFcItems then returns an empty list.
          this.stackedDynamicDisplay.Children.Add(this.m_errorWrongVersion);
          return false;
        }
        else
        {
          this.clearPanel();
          this.stackedFormatOptions.Visibility = Visibility.Collapsed;
          this.stackedDynamicDisplay.Children.Add(this.m_error);
          return false;
        }
      }
      catch (Exception ex)
      {
        LoggerHandler.getInstance().Logger.add(new LogItem(ex));
        this.clearPanel();
        this.stackedFormatOptions.Visibility = Visibility.Collapsed;
        this.stackedDynamicDisplay.Children.Add(this.m_error);
        return false;
      }
    }

    /// <summary>
    /// Writes the controls back into the stored tag and returns it, or null if no tag was loaded.
    /// Both selections must parse as integers, otherwise the tag comes back unchanged; for example,
    /// an unmapped label such as "A" fails the parse.
    /// </summary>
    public object getConfigurationUpdated()
    {
      if (this.m_tagConfiguration != null)
      {
        if (this.m_tagConfiguration is TagElasonBase)
        {
          string l_sFormat = getSelectedValue(this.cbbTagFormat, TagElasonConstants.KEY_TAG_SENSOR_FORMAT);
          string l_sBleFrameType = getSelectedValue(this.cbbTagFrameType, TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE);
          int l_iFormat = -1;
          int l_iBleFrameType = -1;
          if (Int32.TryParse(l_sFormat, out l_iFormat) &&
              Int32.TryParse(l_sBleFrameType, out l_iBleFrameType))
          {
            (this.m_tagConfiguration as TagElasonBase).properties.sensor_format.value = l_iFormat;
            (this.m_tagConfiguration as TagElasonBase).properties.ble_frame_type.value = l_iBleFrameType;
            // Empty text keeps whatever custom_frame the tag already had; non-empty text replaces
            // it with a new field.
            if (!String.IsNullOrEmpty(this.tbCustomFrame.getValue()))
            {
              (this.m_tagConfiguration as TagElasonBase).custom_frame = new JsonField();
              (this.m_tagConfiguration as TagElasonBase).custom_frame.value = this.tbCustomFrame.getValue();
            }
          }
        }
        return this.m_tagConfiguration;
      }

      return null;
    }

    /// <summary>
    /// Only Superuser, Administrator and Manufacturer may edit the frame text and display type; any
    /// other role gets both disabled. The file, read and write buttons are not touched.
    /// </summary>
    public void updateUI(EnuUserType user)
    {
      bool enable = false;
      if (user.Equals(EnuUserType.Superuser) ||
          user.Equals(EnuUserType.Administrator) ||
          user.Equals(EnuUserType.Manufacturer))
      {
        enable = true;
      }
      else
      {
        enable = false;
      }

      this.tbCustomFrame.setEnable(enable);
      this.cbbDisplayType.setEnable(enable);

      this.m_currentUserType = user;
    }

    /// <summary>
    /// Passes the user's role on to updateUI.
    /// </summary>
    public void updateUser(UserBase user)
    {
      this.updateUI(user.ERole);
    }
    #endregion //Functions
  }
}
