/*
 * Edits one tag configuration parameter. It shows a JsonField's value, init, minimum, maximum and
 * item list, puts an editor suited to the display type into gridValue, and turns what the user
 * entered back into a JsonField. The usual sequence is: updateKey sets the key; updateType picks
 * the type; updateUI(EntrySettings) maps raw items to user-facing labels and calls
 * updateUI(JsonField) and then updateType again, which rebuilds the editor and re-validates.
 * currentField holds what is displayed. originalField holds the raw values, index-aligned with the
 * displayed items. diplays_integer records whether the integer boxes currently hold hexadecimal,
 * and getJsonfield reads that back. The edit handlers rebuild the field and pass it to matchValue,
 * which asks TagFactory to validate against the key in Tag and updates lblValidState.
 */
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcComponents;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using SyvoMex.Tools;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using static JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration.TagLora;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BraviRen.Components.Hardware.Configuration
{
    public partial class NfcConfigurationDisplayItem : UserControl, IUserControlBase, IUserTheme, IUserManagement
    {
        /// <summary>
        /// Raised with this control as argument after the value text changes or the value combo
        /// selection changes, so a parent can re-read getJsonfield; the specialised editor events
        /// further down do not raise it.
        /// </summary>
        public event NotifyConfigurationItemValueChanged evConfigurationItemValueChanged;

        /// <summary>
        /// Records which base the integer text boxes hold right now. manageDisplayHexa flips it,
        /// and getJsonfield and tryParseDisplayedInteger parse in the base it names.
        /// </summary>
        public enum eIntegerDisplayType
        {
            displayDecimal = 0,
            displayHexadecimal,
        }
        /// <summary>
        /// Put between sensor values by getFormatedLoraSensors, so two sensors read "a, b".
        /// </summary>
        private const string KEY_SEP = ", ";
        /// <summary>
        /// The field as displayed, whose items may be user-facing labels rather than raw values;
        /// each updateUI(JsonField) replaces it through the JsonField copy constructor.
        /// </summary>
        private JsonField currentField;
        /// <summary>
        /// Raw counterpart of currentField; its items are read by index so that a label selected in
        /// the UI can be turned back into the stored value. It is null when no label mapping was
        /// set up.
        /// </summary>
        private JsonField originalField;
        /// <summary>
        /// Accepts an optional minus sign, digits, then optionally '.' or ',' and more digits: "12"
        /// and "-3,5" match, while ".5", "1e3" and "1." do not.
        /// </summary>
        private Regex regDouble = new Regex(@"^-?\d+([\.,]\d+)?$");
        /// <summary>
        /// Set only when updateUI(object) receives a SensorsProperties; read by getNbSensors,
        /// getFormatedLoraSensors and the sensor branch of updateType.
        /// </summary>
        private SensorsProperties loraSensors;
        /// <summary>
        /// Holds the list value itself rather than a copy, so changes made to that collection
        /// elsewhere are seen when updateType validates it.
        /// </summary>
        private object elasonArrayValue;

        /// <summary>
        /// Changed only by updateType; it chooses the parse branch in getJsonfield and limits
        /// manageDisplayHexa to type_int.
        /// </summary>
        private EnuDisplayType currentType;
        /// <summary>
        /// Starts as displayDecimal, the enum's zero value, so the integer boxes are first assumed
        /// to hold decimal text.
        /// </summary>
        private eIntegerDisplayType diplays_integer;
        /// <summary>
        /// updateType replaces this with a new ComboBox or ComboBoxBoolean. The initial instance
        /// gives lockConfigurationItem something to disable before any combo has been built.
        /// </summary>
        private ComboBox cbbValue = new ComboBox();
        /// <summary>
        /// These editors are created in the constructor so lockConfigurationItem can disable them
        /// at any time. updateType swaps in fresh instances that are wired to this control's
        /// handlers.
        /// </summary>
        private TextboxCalendarSecure tbCalendar;
        private TextboxCalibrationSecure tbCalib;
        private TextboxExponentSecure tbExpo;
        /// <summary>
        /// Not created in the constructor, so it stays null until updateType handles
        /// type_int_array_poly_rh; this is why lockConfigurationItem checks it for null.
        /// </summary>
        private TextboxExponentRHSecure tbExpoRH;
        private ButtonLoraSensors btnLoraSensors;
        private ButtonElasonArray btnElasonArray;

        /// <summary>
        /// Kept apart from m_owner; the editors and dialogs built here are given m_owner.
        /// </summary>
        public Window Owner;

        /// <summary>
        /// Parent window passed to every editor and dialog created here; it may be null when the
        /// constructor got no parent.
        /// </summary>
        private Window m_owner;
        /// <summary>
        /// Copy of the key last passed to updateKey.
        /// </summary>
        private string m_strCoreKey = string.Empty;
        /// <summary>
        /// Settings from the last updateUI(EntrySettings). manageDisplayHexa reads its hexadecimal
        /// flag and Select_evObjectUpdated reads its label lists, so that call must come before
        /// either runs.
        /// </summary>
        private EntrySettings m_entry;


        /// <summary>
        /// The editors are built before initializeInternalComponents hooks TextChanged. From then
        /// on, any change to the value text runs validation, which reads Tag, so updateKey should
        /// come before any value is shown.
        /// </summary>
        public NfcConfigurationDisplayItem(Window parent = null)
        {
            InitializeComponent();

            m_owner = parent;
            tbCalendar = new TextboxCalendarSecure(parent);
            tbCalib = new TextboxCalibrationSecure(parent);
            tbExpo = new TextboxExponentSecure(parent);
            btnLoraSensors = new ButtonLoraSensors(parent);
            btnElasonArray = new ButtonElasonArray(parent);

            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Despite the parameter name, true shows the header row at 40 pixels and false collapses
        /// it to zero height.
        /// </summary>
        public void hideHeader(bool _bVisible)
        {
            if (_bVisible)
            {
                GridLength _rHeaderHeight = new GridLength(40, GridUnitType.Pixel);
                this.rowHeader.Height = _rHeaderHeight;
            }
            else
            {
                GridLength _rHeaderHeight = new GridLength(0, GridUnitType.Pixel);
                this.rowHeader.Height = _rHeaderHeight;
            }
        }

        /// <summary>
        /// With true, the init, maximum, minimum and items columns take equal star shares and the
        /// edit button column gets 50 pixels; with false, all five collapse to zero width. The LoRa
        /// sensors button is enabled only in the full layout, and only once sensors have been
        /// loaded.
        /// </summary>
        public void displayFullConfig(bool _bVisible)
        {
            if (_bVisible)
            {
                GridLength _rMainColWidth = new GridLength(1, GridUnitType.Star);
                this.colInit.Width = _rMainColWidth;
                this.colMax.Width = _rMainColWidth;
                this.colMin.Width = _rMainColWidth;
                this.colItems.Width = _rMainColWidth;

                GridLength _rBtnColWidth = new GridLength(50, GridUnitType.Pixel);
                this.colEditItems.Width = _rBtnColWidth;

                if (loraSensors != null)
                {
                    this.btnLoraSensors.IsEnabled = true;
                }

                if (elasonArrayValue != null)
                {
                    this.btnElasonArray.IsEnabled = true;
                }
            }
            else
            {
                GridLength _rHiddenColWidth = new GridLength(0, GridUnitType.Pixel);
                this.colInit.Width = _rHiddenColWidth;
                this.colMax.Width = _rHiddenColWidth;
                this.colMin.Width = _rHiddenColWidth;
                this.colItems.Width = _rHiddenColWidth;
                this.colEditItems.Width = _rHiddenColWidth;

                if (loraSensors != null)
                {
                    this.btnLoraSensors.IsEnabled = false;
                }

                if (elasonArrayValue != null)
                {
                    this.btnElasonArray.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Appends " :" unless the name already contains a colon anywhere: "Mode" becomes "Mode :"
        /// and "A:B" is left as is.
        /// </summary>
        public void setDisplayName(string name)
        {
            if (name.Contains(":"))
            {
                this.lblDisplayName.Text = name;
            }
            else
            {
                this.lblDisplayName.Text = name + " :";
            }
        }
        /// <summary>
        /// Tag is what matchValue and BtnHelp_Click read, and the button Tag is what
        /// BtnItemsEdit_Click reads. matchValue calls Tag.ToString(), so this must run before any
        /// value update triggers validation.
        /// </summary>
        public void updateKey(string key)
        {
            this.Tag = key;
            m_strCoreKey = key;
            this.btnItemsEdit.Tag = key;
        }

        /// <summary>
        /// Hooked once here; manageDisplayHexa detaches and re-attaches this handler around its own
        /// rewrites.
        /// </summary>
        public void initializeInternalComponents()
        {
            tbValue.TextChanged += TbValue_TextChanged;
        }
        public void localizeComponents()
        {

        }

        /// <summary>
        /// Ignores the role and always shows the reduced layout; the role-aware choice is the
        /// overload that takes bFullConfig.
        /// </summary>
        public void updateUI(EnuUserType user)
        {
            displayFullConfig(false);
        }
        public void updateUser(UserBase user)
        {
            updateUI(user.ERole);
        }
        /// <summary>
        /// Only the component part of the user theme applies to this control.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }
        /// <summary>
        /// Sets the background and foreground brushes only; the editors that updateType creates are
        /// not themed here.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.lblDisplayName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbValue.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            this.tbInit.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            this.tbMinimum.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            this.tbMaximum.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            cbItems.Foreground = ColorAdapter.getBrush(uitheme.text_input);

            lblDisplayName.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblInit.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblItems.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblMaximim.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblMinimum.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblValid.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblValue.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnItemsEdit.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
        /// <summary>
        /// The full layout is shown only to Superuser, Administrator and Support, and only when
        /// bFullConfig is true; every other combination gets the reduced layout.
        /// </summary>
        public void updateUI(EnuUserType user, bool bFullConfig)
        {
            if (user.Equals(EnuUserType.Superuser) || user.Equals(EnuUserType.Administrator) || user.Equals(EnuUserType.Support))
            {
                if (bFullConfig)
                {
                    this.displayFullConfig(true);
                }
                else
                {
                    this.displayFullConfig(false);
                }
            }
            else
            {
                this.displayFullConfig(false);
            }
        }
        /// <summary>
        /// Applies visibility and editability, then tries to replace raw items with user labels. It
        /// does this only when both label lists are non-empty and of equal length. Otherwise it
        /// redisplays currentField unchanged. In both cases it finishes by rebuilding the value
        /// editor for the current type.
        /// </summary>
        public void updateUI(EntrySettings entry)
        {
            // Stored through the EntrySettings constructor and used later by manageDisplayHexa and
            // Select_evObjectUpdated.
            m_entry = new EntrySettings(entry);

            // Collapsed rather than Hidden, so a hidden entry takes no space in the parent layout.
            this.Visibility = entry.bEntryVisible ? Visibility.Visible : Visibility.Collapsed;
            this.tbInit.IsEnabled = entry.bEntryEditable;
            this.tbMinimum.IsEnabled = entry.bEntryEditable;
            this.tbMaximum.IsEnabled = entry.bEntryEditable;
            this.cbItems.IsEnabled = entry.bEntryEditable;
            this.btnItemsEdit.IsEnabled = entry.bEntryEditable;

            // Stays null unless the label mapping applies; that null test later decides which
            // updateUI overload runs.
            JsonField displayedJsonfield = null;

            // Cloner pour éviter d'alterer les données
            JsonField clonedCurrentField = new JsonField(currentField);

            // Si on a les code original et les valeurs affichées, on recréé
            if (entry.lOriginalItems != null && entry.lDisplayedUserValues != null &&
                entry.lOriginalItems.Count != 0 && entry.lDisplayedUserValues.Count != 0 &&
                entry.lOriginalItems.Count == entry.lDisplayedUserValues.Count)
            {
                // Only items and value are filled in here. If no original item matches the current
                // value, value stays unset, and updateUI(JsonField) then disables the value box.
                // Example: current items [1,2,3] with value 3, originals [1,3] and labels
                // ["Low","High"] give items ["Low","High"] and value "High"; item 2 has no label
                // and is dropped.
                displayedJsonfield = new JsonField();
                displayedJsonfield.items = new List<object>();

                // Si on a déjà des items à remplacé
                if (clonedCurrentField.items != null)
                {
                    // The output follows the order of the current items, not the order of the
                    // label list. An item matched by several original entries adds one label per
                    // match.
                    foreach (var item in clonedCurrentField.items)
                    {
                        for (int i = 0; i < entry.lOriginalItems.Count; i++)
                        {
                            // Compared through ToString, so a numeric 3 matches a "3" in the
                            // settings.
                            if (item.ToString().Equals(entry.lOriginalItems[i].ToString()))
                            {
                                var display = entry.lDisplayedUserValues[i];
                                var original = entry.lOriginalItems[i];
                                displayedJsonfield.items.Add(display);

                                // On remplace la valeur actuelle
                                if (clonedCurrentField.value != null && clonedCurrentField.value.ToString().Equals(original.ToString()))
                                {
                                    displayedJsonfield.value = display;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On a pas d'items, on ajoute simplement
                    for (int i = 0; i < entry.lOriginalItems.Count; i++)
                    {
                        // With no current items, every label is added in the order of
                        // lOriginalItems.
                        var display = entry.lDisplayedUserValues[i];
                        var original = entry.lOriginalItems[i];
                        displayedJsonfield.items.Add(display);

                        // On remplace la valeur actuelle
                        if (clonedCurrentField.value != null && clonedCurrentField.value.ToString().Equals(original.ToString()))
                        {
                            displayedJsonfield.value = display;
                        }
                    }
                }
            }


            // Si on a un jsonfield à modifier, on l'applique, sinon l'autre par defaut
            if (displayedJsonfield != null)
            {
                // The clone becomes originalField, the raw side of the index lookup that
                // getJsonfield uses to turn a selected label back into a value.
                updateUI(displayedJsonfield, clonedCurrentField);
            }
            else
            {
                // Without a mapping, currentField is shown as is and originalField is reset to
                // null.
                updateUI(currentField);
            }

            // Re-run with the type from the last updateType call so the value editor is rebuilt
            // around the newly shown value.
            updateType(currentType);
        }
        /// <summary>
        /// Used by the sensor and array button events; null is ignored. A SensorsProperties only
        /// updates the text and loraSensors. Any other value replaces currentField with a fresh
        /// field that holds just that value, so its items and bounds are dropped. Setting the text
        /// also fires TbValue_TextChanged.
        /// </summary>
        public void updateUI(object o)
        {
            if (o != null)
            {
                this.tbValue.IsEnabled = true;
                if (o is SensorsProperties)
                {
                    // Shown as a comma-separated list of sensor values; currentField is left
                    // untouched in this case.
                    string sensors = getFormatedLoraSensors(o as SensorsProperties);
                    this.tbValue.Text = sensors;
                    loraSensors = o as SensorsProperties;
                }
                else
                {
                    this.tbValue.Text = o.ToString();
                    matchValue(o);

                    currentField = new JsonField();
                    currentField.value = o;
                }
            }
        }
        /// <summary>
        /// Fills each box from the field. A null value, init, minimum or maximum disables its box
        /// and leaves whatever text it had. Afterwards the integer display base is adjusted, and
        /// the field and optional raw field are stored as copies.
        /// </summary>
        public void updateUI(JsonField field, JsonField originalField = null)
        {
            if (field != null)
            {
                if (field.value != null)
                {
                    // Si on a une liste dans les valeurs, on affiche en utilisant la même theorie que dans le tag et on le sauvegarde
                    if (field.value is List<object>)
                    {
                        // A list value is shown space-separated, so [1,2,3] becomes "1 2 3".
                        this.tbValue.Text = String.Join(" ", field.value as List<object>);
                        // On modifie directement la collection
                        elasonArrayValue = field.value;
                    }
                    else
                    {
                        this.tbValue.Text = field.value.ToString();
                    }
                    this.tbValue.IsEnabled = true;
                    // The value is checked with the field's own bounds and items, not with those
                    // stored from a previous field.
                    this.matchValue(field.value, field.minimum, field.maximum, field.items);
                }
                else
                {
                    this.tbValue.IsEnabled = false;
                }

                if (field.init != null)
                {
                    this.tbInit.IsEnabled = true;
                    this.tbInit.Text = field.init.ToString();
                }
                else
                {
                    this.tbInit.IsEnabled = false;
                }
                if (field.minimum != null)
                {
                    this.tbMinimum.IsEnabled = true;
                    this.tbMinimum.Text = field.minimum.ToString();
                }
                else
                {
                    this.tbMinimum.IsEnabled = false;
                }
                if (field.maximum != null)
                {
                    this.tbMaximum.IsEnabled = true;
                    this.tbMaximum.Text = field.maximum.ToString();
                }
                else
                {
                    this.tbMaximum.IsEnabled = false;
                }
                // Si on a des items à afficher directement, on les ajoute à la combobox
                if (field.items != null)
                {
                    // The combo is rebuilt with string copies of the items and the first one is
                    // selected; manageDisplayHexa depends on these being strings.
                    this.cbItems.Items.Clear();
                    foreach (var item in field.items)
                    {
                        this.cbItems.Items.Add(item.ToString());
                    }
                    this.cbItems.SelectedIndex = 0;
                    this.cbItems.IsEnabled = true;
                    this.btnItemsEdit.Visibility = Visibility.Visible;
                }
                else
                {
                    this.cbItems.IsEnabled = false;
                    this.btnItemsEdit.Visibility = Visibility.Collapsed;
                }
                // Runs after the boxes are filled so the new text is converted. It relies on
                // currentType from an earlier updateType and reads m_entry when that type is
                // type_int.
                manageDisplayHexa();
                currentField = new JsonField(field);
                // Passing no raw field clears originalField, which turns off label-to-value
                // translation in getJsonfield.
                if (originalField != null)
                {
                    this.originalField = new JsonField(originalField);
                }
                else
                {
                    this.originalField = null;
                }
            }
        }

        /// <summary>
        /// Acts only for type_int. It switches the value, init, minimum, maximum and item texts
        /// between decimal and hexadecimal to match the entry's flag. The flag in diplays_integer
        /// prevents converting text twice, for example turning "10" into "0A" and then misreading
        /// "0A" again.
        /// </summary>
        public void manageDisplayHexa()
        {
            if (currentType.Equals(EnuDisplayType.type_int))
            {
                // Detached so that each intermediate rewrite does not validate a half-converted
                // set of boxes or raise the change event; it is re-attached at the end of the
                // method.
                tbValue.TextChanged -= TbValue_TextChanged;

                //Si la valeur doit être affichée en hexa
                if (m_entry.bEntryDisplayedHexadecimal)
                {
                    // Converts only from decimal. Each box that parses as Int32 becomes uppercase
                    // hex padded to an even length: "255" becomes "FF" and "10" becomes "A" and
                    // then "0A". A negative value such as -1 becomes "FFFFFFFF". Boxes that fail
                    // to parse are left as they are.
                    if (this.diplays_integer.Equals(eIntegerDisplayType.displayDecimal))
                    {
                        int check = 0;
                        if (Int32.TryParse(tbValue.Text, out check))
                        {
                            tbValue.Text = check.ToString("X");
                            if (((tbValue.Text.Length % 2) == 1))
                            {
                                tbValue.Text = "0" + tbValue.Text;
                            }
                            // The flag switches to hexadecimal as soon as any box converts, so
                            // later parsing treats all the integer boxes as hex.
                            this.diplays_integer = eIntegerDisplayType.displayHexadecimal;
                        }
                        if (Int32.TryParse(tbInit.Text, out check))
                        {
                            tbInit.Text = check.ToString("X");
                            if (((tbInit.Text.Length % 2) == 1))
                            {
                                tbInit.Text = "0" + tbInit.Text;
                            }
                            this.diplays_integer = eIntegerDisplayType.displayHexadecimal;
                        }

                        if (Int32.TryParse(tbMinimum.Text, out check))
                        {
                            tbMinimum.Text = check.ToString("X");
                            if (((tbMinimum.Text.Length % 2) == 1))
                            {
                                tbMinimum.Text = "0" + tbMinimum.Text;
                            }
                            this.diplays_integer = eIntegerDisplayType.displayHexadecimal;
                        }

                        if (Int32.TryParse(tbMaximum.Text, out check))
                        {
                            tbMaximum.Text = check.ToString("X");
                            if (((tbMaximum.Text.Length % 2) == 1))
                            {
                                tbMaximum.Text = "0" + tbMaximum.Text;
                            }
                            this.diplays_integer = eIntegerDisplayType.displayHexadecimal;
                        }

                        //Parcours les items de la combobox
                        List<string> displayItems = new List<string>();
                        // Numeric items are converted the same way and other strings are kept as
                        // they are. Items that are not strings are not carried over, because only
                        // displayItems is put back.
                        foreach (var item in cbItems.Items)
                        {
                            //Si l'item est bien un string
                            if (item is string)
                            {
                                if (Int32.TryParse((item as string), out check))
                                {
                                    string displayItem = check.ToString("X");
                                    if (((displayItem.Length % 2) == 1))
                                    {
                                        displayItem = "0" + displayItem;
                                    }
                                    displayItems.Add(displayItem);
                                    this.diplays_integer = eIntegerDisplayType.displayHexadecimal;
                                }
                                else
                                {
                                    displayItems.Add(item as string);
                                }
                            }
                        }

                        // The combo is cleared and refilled only after enumeration, because its
                        // Items collection cannot be changed while being enumerated.
                        cbItems.Items.Clear();

                        foreach (var item in displayItems)
                        {
                            cbItems.Items.Add(item);
                        }
                    }
                }
                else
                {
                    // Converts back to decimal only when the boxes currently hold hex. hexa_change
                    // flips the flag once all boxes and items are done, so each box in this pass
                    // sees the same flag.
                    bool hexa_change = false;
                    // Si on doit afficher en décmimal, on convertit le texte celon le type d'affichage actuel
                    if (this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal))
                    {
                        // Odd-length hex gets a leading zero, then is parsed as base-16 Int32: "A"
                        // becomes "0A" and then "10", and "FFFFFFFF" becomes "-1". Any text that
                        // fails to parse, including empty text, becomes "000000".
                        if (((tbValue.Text.Length % 2) == 1))
                        {
                            tbValue.Text = "0" + tbValue.Text;
                        }
                        try
                        {
                            tbValue.Text = Convert.ToInt32(tbValue.Text, 16).ToString();
                        }
                        catch
                        {
                            tbValue.Text = "000000";
                        }
                        hexa_change = true;
                    }

                    if ((this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal)))
                    {
                        if (((tbInit.Text.Length % 2) == 1))
                        {
                            tbInit.Text = "0" + tbInit.Text;
                        }
                        try
                        {
                            tbInit.Text = Convert.ToInt32(tbInit.Text, 16).ToString();
                        }
                        catch
                        {
                            tbInit.Text = "000000";
                        }
                        hexa_change = true;
                    }

                    if ((this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal)))
                    {
                        if (((tbMinimum.Text.Length % 2) == 1))
                        {
                            tbMinimum.Text = "0" + tbMinimum.Text;
                        }
                        try
                        {
                            tbMinimum.Text = Convert.ToInt32(tbMinimum.Text, 16).ToString();
                        }
                        catch
                        {
                            tbMinimum.Text = "000000";
                        }
                        hexa_change = true;
                    }

                    if ((this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal)))
                    {
                        if (((tbMaximum.Text.Length % 2) == 1))
                        {
                            tbMaximum.Text = "0" + tbMaximum.Text;
                        }
                        try
                        {
                            tbMaximum.Text = Convert.ToInt32(tbMaximum.Text, 16).ToString();
                        }
                        catch
                        {
                            tbMaximum.Text = "000000";
                        }
                        hexa_change = true;
                    }

                    //Parcours les items de la combobox
                    List<string> displayItems = new List<string>();
                    foreach (var item in cbItems.Items)
                    {
                        //Si l'item est bien un string
                        if (item is string)
                        {
                            // Items follow the same pad, parse and fallback rule as the boxes
                            // above.
                            if (this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal))
                            {
                                string str = item as string;
                                if (((str.Length % 2) == 1))
                                {
                                    str = "0" + str;
                                }
                                try
                                {
                                    str = Convert.ToInt32(str, 16).ToString();
                                }
                                catch
                                {
                                    str = "000000";
                                }

                                displayItems.Add(str);
                                hexa_change = true;
                            }
                            else
                            {
                                displayItems.Add(item as string);
                            }
                        }
                    }

                    cbItems.Items.Clear();

                    foreach (var item in displayItems)
                    {
                        cbItems.Items.Add(item);
                    }
                    if (hexa_change)
                    {
                        this.diplays_integer = eIntegerDisplayType.displayDecimal;
                    }
                }

                tbValue.TextChanged += TbValue_TextChanged;
            }
        }


        /// <summary>
        /// Rebuilds a JsonField from the editor that updateType put in gridValue, together with the
        /// init, minimum, maximum and items boxes, parsing by currentType. An empty gridValue
        /// returns a blank JsonField. The result is a new object and does not change currentField.
        /// </summary>
        public JsonField getJsonfield()
        {
            JsonField field = new JsonField();

            if (gridValue.Children.Count > 0)
            {
                // For a first child that is neither a ComboBox nor a TextBox, value stays an empty
                // string.
                object value = string.Empty;

                // On recupere la valeur celon le type d'element à traiter
                if (gridValue.Children[0] is ComboBox)
                {
                    value = (gridValue.Children[0] as ComboBox).SelectedValue;
                }
                else if (gridValue.Children[0] is TextBox)
                {
                    value = (gridValue.Children[0] as TextBox).Text;
                }

                // For integers, the order of precedence is: hex display parses tbValue as base-16
                // (0 on failure); then the label lookup through originalField; then a decimal
                // parse of the editor value; otherwise null.
                if (currentType.Equals(EnuDisplayType.type_int) || currentType.Equals(EnuDisplayType.type_int_array))
                {
                    // Si typé int, on assigne celon les données envoyées par le json ou par le souhait de l'utilisateur
                    long valueCheck = 0;
                    if (this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal))
                    {
                        try
                        {
                            // Reads tbValue directly rather than the editor value, because the hex
                            // text lives in tbValue.
                            field.value = Convert.ToInt64(tbValue.Text, 16);
                        }
                        catch
                        {
                            field.value = 0;
                        }
                    }

                    else if (originalField != null && originalField.items != null && currentField.items != null)
                    {
                        // Si on a des valeurs sélectionnable sur le champs, on essaie de récupéré sa correspodance sur l'index pour obtenir la valeur réelle
                        for (int i = 0; i < currentField.items.Count; i++)
                        {
                            if (currentField.items[i].ToString().Equals(value))
                            {
                                // on a trouvé l'element, on récupère l'index pour avoir la valeur réelle
                                field.value = originalField.items[i];
                            }
                        }
                    }
                    else if (long.TryParse(value.ToString(), out valueCheck))
                    {
                        field.value = valueCheck;
                    }
                    else
                    {
                        field.value = null;
                    }

                    // On assigne l'init, le minimum et le maximum
                    if (tryParseDisplayedInteger(tbInit.Text, out valueCheck))
                    {
                        field.init = valueCheck;
                    }
                    else
                    {
                        field.init = null;
                    }

                    if (tryParseDisplayedInteger(tbMinimum.Text, out valueCheck))
                    {
                        field.minimum = valueCheck;
                    }
                    else
                    {
                        field.minimum = null;
                    }

                    if (tryParseDisplayedInteger(tbMaximum.Text, out valueCheck))
                    {
                        field.maximum = valueCheck;
                    }
                    else
                    {
                        field.maximum = null;
                    }

                    // On assigne les items si le type les possèdes
                    if (currentType.Equals(EnuDisplayType.type_int_array))
                    {
                        if (originalField != null && originalField.items != null && currentField.items != null)
                        {
                            field.items = new List<object>();

                            // On assigne les items au field en temps que valeurs réelles
                            for (int i = 0; i < originalField.items.Count; i++)
                            {
                                field.items.Add(originalField.items[i]);
                            }
                        }
                        else
                        {
                            field.items = new List<object>();

                            // On assigne les items au field en temps que valeurs réelles
                            for (int i = 0; i < cbItems.Items.Count; i++)
                            {
                                if (tryParseDisplayedInteger(cbItems.Items[i].ToString(), out valueCheck))
                                {
                                    field.items.Add(valueCheck);
                                }
                            }
                        }
                    }
                }
                else if (currentType.Equals(EnuDisplayType.type_bool) || currentType.Equals(EnuDisplayType.type_int_display_bool))
                {
                    // "True" and "False" (any case) parse as booleans. For type_int_display_bool
                    // they are stored as 1 or 0, so "True" becomes 1. Numeric text is stored as an
                    // int, and anything else as null.
                    bool booleanCheck = false;
                    int intCheck = 0;

                    // Si typé int, on assigne celon les données envoyées par le json ou par le souhait de l'utilisateur
                    if (Boolean.TryParse(value.ToString(), out booleanCheck))
                    {
                        field.value = booleanCheck;
                        if (currentType.Equals(EnuDisplayType.type_int_display_bool))
                        {
                            field.value = booleanCheck ? 1 : 0;
                        }
                    }
                    else if (Int32.TryParse(value.ToString(), out intCheck))
                    {
                        field.value = intCheck;
                    }
                    else
                    {
                        field.value = null;
                    }

                    // On assigne l'init et on remet la valeur à null si on a pas de valeur
                    if (Boolean.TryParse(tbInit.Text, out booleanCheck))
                    {
                        field.init = booleanCheck;
                    }
                    else if (Int32.TryParse(tbInit.Text, out intCheck))
                    {
                        field.init = intCheck;
                    }
                    else
                    {
                        field.init = null;
                    }
                }
                else if (currentType.Equals(EnuDisplayType.type_double) || currentType.Equals(EnuDisplayType.type_double_array))
                {
                    // On vérifie le format de la chaine
                    if (regDouble.Match(tbValue.Text).Success)
                    {
                        field.value = CultureToolbox.getDouble(tbValue.Text);
                    }
                    else
                    {
                        field.value = null;
                    }
                    // On vérifie le format de l'init et on assigne, sinon null
                    if (regDouble.Match(tbInit.Text).Success)
                    {
                        field.init = CultureToolbox.getDouble(tbInit.Text);
                    }
                    else
                    {
                        field.init = null;
                    }

                    // Bit minimum
                    if (regDouble.Match(tbMinimum.Text).Success)
                    {
                        field.minimum = CultureToolbox.getDouble(tbMinimum.Text);
                    }
                    else
                    {
                        field.minimum = null;
                    }

                    // Bit maximum
                    if (regDouble.Match(tbMaximum.Text).Success)
                    {
                        field.maximum = CultureToolbox.getDouble(tbMaximum.Text);
                    }
                    else
                    {
                        field.maximum = null;
                    }

                    // On assigne les items si le type les possèdes
                    if (currentType.Equals(EnuDisplayType.type_double_array))
                    {
                        // Combo items that fail regDouble are left out of the items list.
                        field.items = new List<object>();

                        for (int i = 0; i < cbItems.Items.Count; i++)
                        {
                            if (regDouble.Match(cbItems.Items[i].ToString()).Success)
                            {
                                field.items.Add(CultureToolbox.getDouble(cbItems.Items[i].ToString()));
                            }
                        }
                    }
                }
                else if (currentType.Equals(EnuDisplayType.type_int_display_bool))
                {
                    field.value = (gridValue.Children[0] as ComboBoxBoolean).getValueAsInteger();
                }
                else if (currentType.Equals(EnuDisplayType.type_string_display_date))
                {
                    field.value = (gridValue.Children[0] as TextboxCalendarSecure).getValue();
                }
                else if (currentType.Equals(EnuDisplayType.type_int_array_calib))
                {
                    field.value = (gridValue.Children[0] as TextboxCalibrationSecure).getValue();
                }
                else if (currentType.Equals(EnuDisplayType.type_date_byte_3))
                {
                    // Reads two-digit groups from the editor text at positions 0-1, 2-3 and 6-7
                    // and writes each as two hex digits. Given "25122024", the bytes are 25, 12
                    // and 24, giving "190C18". Text shorter than 8 characters leaves value unset,
                    // and byte.Parse throws on non-digit groups.
                    string dateText = (gridValue.Children[0] as TextboxCalendarSecure).getValue();
                    if (dateText.Length >= 8)
                    {
                        var jour = dateText.Substring(0, 2);
                        var mois = dateText.Substring(2, 2);
                        var annee = dateText.Substring(6, 2);
                        var bytes = new byte[3];
                        bytes[0] = byte.Parse(jour);
                        bytes[1] = byte.Parse(mois);
                        bytes[2] = byte.Parse(annee);
                        string valueSend = string.Empty;
                        for (int i = 0; i < bytes.Length; i++)
                            valueSend += (bytes[i]).ToString("X2");
                        field.value = valueSend;
                    }
                }
                else if (currentType.Equals(EnuDisplayType.type_date_byte_4) || currentType.Equals(EnuDisplayType.type_date_byte_9))
                {
                    // Takes positions 0-1, 2-3, 4-5 and 6-7 but writes them in the order 0-1, 2-3,
                    // 6-7, 4-5. Given "25122401", the bytes are 25, 12, 1 and 24, giving
                    // "190C0118".
                    string dateText = (gridValue.Children[0] as TextboxCalendarSecure).getValue();
                    if (dateText.Length >= 8)
                    {
                        var jour = dateText.Substring(0, 2);
                        var mois = dateText.Substring(2, 2);
                        var annee = dateText.Substring(4, 2);
                        var modeAffichage = dateText.Substring(6, 2);

                        var bytes = new byte[4];
                        // The 9-byte form appends the current hour, minute and second, then two
                        // zero bytes, for 18 hex characters in all.
                        if (currentType.Equals(EnuDisplayType.type_date_byte_9))
                        {
                            bytes = new byte[9];
                            bytes[4] = byte.Parse((DateTime.Now.Hour).ToString());
                            bytes[5] = byte.Parse((DateTime.Now.Minute).ToString());
                            bytes[6] = byte.Parse((DateTime.Now.Second).ToString());
                            bytes[7] = byte.Parse("0");
                            bytes[8] = byte.Parse("0");
                        }

                        bytes[0] = byte.Parse(jour);
                        bytes[1] = byte.Parse(mois);
                        bytes[2] = byte.Parse(modeAffichage);
                        bytes[3] = byte.Parse(annee);
                        string valueSend = string.Empty;
                        for (int i = 0; i < bytes.Length; i++)
                            valueSend += (bytes[i]).ToString("X2");
                        field.value = valueSend;
                    }
                }
                else if (currentType.Equals(EnuDisplayType.type_int_array_poly))
                {
                    field.value = (gridValue.Children[0] as TextboxExponentSecure).getValue();
                }
                else if (currentType.Equals(EnuDisplayType.type_int_array_poly_rh))
                {
                    field.value = (gridValue.Children[0] as TextboxExponentRHSecure).getValue();
                }
                else
                {
                    // On assigne simplement la valeur contenu dans la boite
                    field.value = value.ToString();
                    field.init = tbInit.Text.Equals(string.Empty) ? null : tbInit.Text;
                    if (currentType.Equals(EnuDisplayType.type_string_array))
                    {
                        field.items = new List<object>();

                        for (int i = 0; i < (cbItems.Items.Count); i++)
                        {
                            field.items.Add(cbItems.Items[i].ToString());
                        }
                    }
                }
            }

            return field;
        }

        /// <summary>
        /// Parses an integer text in the base it is currently displayed in.
        /// </summary>
        private bool tryParseDisplayedInteger(string text, out long result)
        {
            // Hex parsing uses AllowHexSpecifier with the invariant culture, so "FF" gives 255 but
            // "0xFF" and "-1" fail. Decimal parsing uses the current culture's default integer
            // style, so "FF" fails there.
            if (this.diplays_integer.Equals(eIntegerDisplayType.displayHexadecimal))
            {
                return long.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result);
            }
            return long.TryParse(text, out result);
        }

        public SensorsProperties getLoraSensors()
        {
            return loraSensors;
        }
        /// <summary>
        /// Counts how many of Sensor1 to Sensor7 hold a non-null value (0 to 7) and returns the
        /// count as both init and value. loraSensors must already have been set by
        /// updateUI(object).
        /// </summary>
        public JsonField getNbSensors()
        {
            int count = 0;

            var jsonField = new JsonField();


            if (loraSensors.Sensor1 != null && loraSensors.Sensor1.value != null)
            {
                count++;
            }

            if (loraSensors.Sensor2 != null && loraSensors.Sensor2.value != null)
            {
                count++;
            }

            if (loraSensors.Sensor3 != null && loraSensors.Sensor3.value != null)
            {
                count++;
            }

            if (loraSensors.Sensor4 != null && loraSensors.Sensor4.value != null)
            {
                count++;
            }

            if (loraSensors.Sensor5 != null && loraSensors.Sensor5.value != null)
            {
                count++;
            }

            if (loraSensors.Sensor6 != null && loraSensors.Sensor6.value != null)
            {
                count++;
            }

            if (loraSensors.Sensor7 != null && loraSensors.Sensor7.value != null)
            {
                count++;
            }

            jsonField.init = count;
            jsonField.value = count;

            return jsonField;
        }

        /// <summary>
        /// Records the type and, where the branch's guard passes, clears gridValue, builds a fresh
        /// editor seeded from the current text or value, wires its change event to this control,
        /// and re-validates. Types without a branch here, and branches whose guard fails, leave the
        /// existing editor in place.
        /// </summary>
        public void updateType(EnuDisplayType type)
        {
            this.currentType = type;
            //si c'est un tableau
            if (type.Equals(EnuDisplayType.type_double_array) || type.Equals(EnuDisplayType.type_int_array) || type.Equals(EnuDisplayType.type_string_array))
            {
                // Array types switch to a combo only when the field has items; otherwise the
                // current editor stays.
                if (currentField != null && currentField.items != null)
                {
                    // The text is captured before the grid is cleared so the matching item can be
                    // preselected. If the text is not among the items, the first item is chosen:
                    // text "7" with items ["1","2"] selects "1".
                    string valueBackup = tbValue.Text;
                    this.gridValue.Children.Clear();
                    this.cbbValue = new ComboBox();
                    cbbValue.Margin = new Thickness(10);
                    cbbValue.Padding = new Thickness(5);
                    cbbValue.HorizontalAlignment = HorizontalAlignment.Stretch;
                    cbbValue.VerticalAlignment = VerticalAlignment.Stretch;
                    cbbValue.SelectionChanged += CbbValue_SelectionChanged;

                    //on construit la combobox
                    foreach (var item in currentField.items)
                    {
                        this.cbbValue.Items.Add(item.ToString());
                    }

                    //on selectionne l'item
                    this.cbbValue.SelectedItem = valueBackup;
                    if (cbbValue.SelectedItem == null)
                    {
                        cbbValue.SelectedIndex = 0;
                    }

                    // Added only after the selection is set, so the SelectionChanged fired by that
                    // selection sees an empty grid, skips matchValue and only raises the change
                    // event; the getJsonfield call that follows does the actual check.
                    this.gridValue.Children.Add(cbbValue);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value, field.minimum, field.maximum, field.items);
                }
            }
            else if ((type.Equals(EnuDisplayType.type_int_display_bool)) || (type.Equals(EnuDisplayType.type_bool)))
            {
                if (currentField != null && currentField.value != null)
                {
                    // On clean la grille
                    this.gridValue.Children.Clear();

                    // On peut maintennat construire le boolean
                    this.cbbValue = new ComboBoxBoolean();
                    cbbValue.Margin = new Thickness(10);
                    cbbValue.Padding = new Thickness(5);
                    (cbbValue as ComboBoxBoolean).setValue(currentField.value);
                    cbbValue.HorizontalAlignment = HorizontalAlignment.Stretch;
                    cbbValue.VerticalAlignment = VerticalAlignment.Stretch;
                    cbbValue.SelectionChanged += CbbValue_SelectionChanged;

                    this.gridValue.Children.Add(cbbValue);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value);
                }
            }
            else if ((type.Equals(EnuDisplayType.type_string_display_date)))
            {
                if (currentField != null && currentField.value != null)
                {
                    // Sauvegarde de backup
                    var valueBackup = tbValue.Text;

                    // On clean la grille
                    this.gridValue.Children.Clear();

                    // The calendar is seeded with the current value text, and date changes
                    // re-validate through TbCalendar_evDateChanged.
                    tbCalendar = new TextboxCalendarSecure(m_owner);
                    tbCalendar.setMargin(new Thickness(10));
                    tbCalendar.setPadding(new Thickness(5));
                    tbCalendar.evDateChanged += TbCalendar_evDateChanged;
                    tbCalendar.setValue(valueBackup);
                    this.gridValue.Children.Add(tbCalendar);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value);
                }
            }
            else if ((type.Equals(EnuDisplayType.type_date_byte_3) || type.Equals(EnuDisplayType.type_date_byte_4) || type.Equals(EnuDisplayType.type_date_byte_9)))
            {
                if (currentField != null && currentField.value != null)
                {
                    // Sauvegarde de backup
                    var valueBackup = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString("0000");

                    // On clean la grille
                    this.gridValue.Children.Clear();

                    tbCalendar = new TextboxCalendarSecure(m_owner);
                    tbCalendar.setMargin(new Thickness(10));
                    tbCalendar.setPadding(new Thickness(5));
                    tbCalendar.evDateChanged += TbCalendar_evDateChanged;
                    tbCalendar.setValue(valueBackup);
                    this.gridValue.Children.Add(tbCalendar);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value);
                }
            }
            else if ((type.Equals(EnuDisplayType.type_int_array_calib)))
            {
                if (currentField != null && currentField.value != null)
                {
                    // Sauvegarde de backup
                    var valueBackup = tbValue.Text;

                    // On clean la grille
                    this.gridValue.Children.Clear();

                    // The calibration editor is seeded from the value text; its change event
                    // re-validates through TbCalib_evCalibrationChanged.
                    tbCalib = new TextboxCalibrationSecure(m_owner);
                    tbCalib.setMargin(new Thickness(10));
                    tbCalib.setPadding(new Thickness(5));
                    tbCalib.evCalibrationChanged += TbCalib_evCalibrationChanged;
                    tbCalib.setValue(valueBackup);
                    this.gridValue.Children.Add(tbCalib);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value);
                }
            }
            else if ((type.Equals(EnuDisplayType.type_int_array_poly)))
            {
                if (currentField != null && currentField.value != null)
                {
                    // Sauvegarde de backup
                    var valueBackup = tbValue.Text;

                    // On clean la grille
                    this.gridValue.Children.Clear();

                    // The polynomial editor is seeded from the value text; its change event
                    // re-validates through TbExpo_evExponentChanged.
                    tbExpo = new TextboxExponentSecure(m_owner);
                    tbExpo.setMargin(new Thickness(10));
                    tbExpo.setPadding(new Thickness(5));
                    tbExpo.evExponentChanged += TbExpo_evExponentChanged;
                    tbExpo.setValue(valueBackup);
                    this.gridValue.Children.Add(tbExpo);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value);
                }
            }

            else if ((type.Equals(EnuDisplayType.type_int_array_poly_rh)))
            {
                if (currentField != null && currentField.value != null)
                {
                    // Sauvegarde de backup
                    var valueBackup = tbValue.Text;

                    // On clean la grille
                    this.gridValue.Children.Clear();

                    tbExpoRH = new TextboxExponentRHSecure(m_owner);
                    tbExpoRH.setMargin(new Thickness(10));
                    tbExpoRH.setPadding(new Thickness(5));
                    // The RH variant shares TbExpo_evExponentChanged with the plain polynomial
                    // editor.
                    tbExpoRH.evExponentChanged += TbExpo_evExponentChanged;
                    tbExpoRH.setValue(valueBackup);
                    this.gridValue.Children.Add(tbExpoRH);

                    //on check le field
                    JsonField field = getJsonfield();
                    this.matchValue(field.value);
                }
            }
            else if ((type.Equals(EnuDisplayType.type_sensor_lora_array)))
            {
                // On clean la grille
                this.gridValue.Children.Clear();

                // Rebuilt even when loraSensors is null, and the sensors object itself, rather
                // than text, is what gets validated.
                btnLoraSensors = new ButtonLoraSensors(m_owner);
                btnLoraSensors.Margin = new Thickness(10);
                btnLoraSensors.Padding = new Thickness(5);
                btnLoraSensors.evLoraSensorsChanged += TbLoraSensors_evLoraSensorsChanged;
                btnLoraSensors.setValue(loraSensors);
                this.gridValue.Children.Add(btnLoraSensors);

                //on check le field
                this.matchValue(loraSensors);
            }
            else if (type.Equals(EnuDisplayType.type_elason_array))
            {
                // Sauvegarde de backup
                var valueBackup = tbValue.Text;

                // On clean la grille
                this.gridValue.Children.Clear();

                // The button is seeded with the value text, but validation uses the stored list in
                // elasonArrayValue.
                btnElasonArray = new ButtonElasonArray(m_owner);
                btnElasonArray.Margin = new Thickness(10);
                btnElasonArray.Padding = new Thickness(5);
                btnElasonArray.evElasonArrayChanged += BtnElasonArray_evArrayChanged;
                btnElasonArray.setValue(valueBackup);
                this.gridValue.Children.Add(btnElasonArray);

                //on check le field
                this.matchValue(elasonArrayValue);
            }
        }


        // Fonctions de vérifications
        public void matchValue(object matchValue, object min = null, object max = null, object items = null)
        {
            // Tag must already hold the key set by updateKey. TagFactory decides validity from the
            // key, value, bounds and items, and the result shows as a green check or a red cross
            // glyph.
            string tag = this.Tag.ToString();
            if (TagFactory.getInstance().matchValue(tag, matchValue, min, max, items))
            {
                lblValidState.Text = SegeoPictogram.StatusCircleCheckmark.StrValue;
                lblValidState.Foreground = Brushes.LawnGreen;
            }
            else
            {
                lblValidState.Text = SegeoPictogram.StatusCircleErrorX.StrValue;
                lblValidState.Foreground = Brushes.Red;
            }
        }

        /// <summary>
        /// Joins the non-null sensor values in order from Sensor1 to Sensor7, so Sensor1 "T" and
        /// Sensor3 "H" give "T, H". When Sensor1 is missing, the result starts with the separator,
        /// as in ", B". Null input gives an empty string.
        /// </summary>
        public string getFormatedLoraSensors(SensorsProperties sensors)
        {
            string r = string.Empty;
            if (sensors != null)
            {
                if (sensors.Sensor1 != null && sensors.Sensor1.value != null)
                {
                    r += sensors.Sensor1.value.ToString();
                }

                if (sensors.Sensor2 != null && sensors.Sensor2.value != null)
                {
                    r += KEY_SEP + sensors.Sensor2.value.ToString();
                }

                if (sensors.Sensor3 != null && sensors.Sensor3.value != null)
                {
                    r += KEY_SEP + sensors.Sensor3.value.ToString();
                }

                if (sensors.Sensor4 != null && sensors.Sensor4.value != null)
                {
                    r += KEY_SEP + sensors.Sensor4.value.ToString();
                }

                if (sensors.Sensor5 != null && sensors.Sensor5.value != null)
                {
                    r += KEY_SEP + sensors.Sensor5.value.ToString();
                }

                if (sensors.Sensor6 != null && sensors.Sensor6.value != null)
                {
                    r += KEY_SEP + sensors.Sensor6.value.ToString();
                }

                if (sensors.Sensor7 != null && sensors.Sensor7.value != null)
                {
                    r += KEY_SEP + sensors.Sensor7.value.ToString();
                }
            }

            return r;
        }

        /// <summary>
        /// Makes the text boxes read-only and disables the other controls. It works on the
        /// instances that exist at the time of the call, so a later updateType brings in new
        /// editors that are enabled.
        /// </summary>
        public void lockConfigurationItem()
        {
            this.tbValue.IsReadOnly = true;
            this.cbbValue.IsEnabled = false;
            this.tbInit.IsReadOnly = true;
            this.tbMinimum.IsReadOnly = true;
            this.tbMaximum.IsReadOnly = true;
            this.cbItems.IsEnabled = false;
            this.btnItemsEdit.IsEnabled = false;
            this.btnLoraSensors.IsEnabled = false;
            this.btnElasonArray.IsEnabled = false;
            this.tbCalendar.IsEnabled = false;
            this.tbCalib.IsEnabled = false;
            this.tbExpo.IsEnabled = false;
            if (this.tbExpoRH != null)
            {
                this.tbExpoRH.IsEnabled = false;
            }
        }

        /// <summary>
        /// The button Tag carries the key from updateKey. The dialog receives the current items and
        /// the parameters available for that key, and reports the chosen list through
        /// Select_evObjectUpdated.
        /// </summary>
        private void BtnItemsEdit_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button && (sender as Button).Tag is string)
            {
                var list = TagFactory.getInstance().getAvailableParameters((sender as Button).Tag as string);
                var dialog = DialogFactory.getListColumnSelection(Select_evObjectUpdated, currentField.items, list, m_owner);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Looks up the localized name, description and constraints for the key in Tag and shows
        /// them in a modal dialog.
        /// </summary>
        private void BtnHelp_Click(object sender, RoutedEventArgs e)
        {
            var tag = this.Tag.ToString();
            var name = TagBleConstants.getLocalizedParameterName(tag);
            var desc = TagBleConstants.getLocalizedParameterDescription(tag);
            var constraints = TagBleConstants.getLocalizedParameterConstraints(tag);
            var dialog = DialogFactory.getParameterInformations(name, desc, constraints, m_owner);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Replaces the displayed items in place with the chosen list. When a label mapping exists,
        /// it rebuilds the raw list index by index from m_entry. For example, labels ["Low","High"]
        /// with raw values [1,3] and a choice of ["High","Extra"] give raw items [3,"Extra"],
        /// because unknown entries are kept as they are.
        /// </summary>
        private void Select_evObjectUpdated(object sender, object target)
        {
            // On roule tout les items du tag pour les ajouter dynamiquement sur la current object
            if (currentField.items != null && target is List<object>)
            {
                currentField.items.Clear();
                foreach (var item in target as List<object>)
                {
                    currentField.items.Add(item);
                }

                // Si on a une correspondance original on modifie les deux en même temps
                if (originalField != null && originalField.items != null)
                {
                    originalField.items.Clear();

                    foreach (var item in currentField.items)
                    {
                        bool ignore = false;
                        for (int i = 0; i < m_entry.lDisplayedUserValues.Count; i++)
                        {
                            if (item.ToString().Equals(m_entry.lDisplayedUserValues[i].ToString()))
                            {
                                originalField.items.Add(m_entry.lOriginalItems[i]);
                                ignore = true;
                                break;
                            }
                        }

                        if (!ignore)
                        {
                            originalField.items.Add(item);
                        }
                    }
                }

                // Both lists are redisplayed together so that getJsonfield's index lookup stays
                // aligned with the new items.
                updateUI(currentField, originalField);
            }
            else
            {
                // When there are no items or the result is not a list, the items are reset to an
                // empty list and nothing is redisplayed.
                currentField.items = new List<object>();
            }
        }

        /// <summary>
        /// Runs on every text change, including changes made in code. It validates with the rebuilt
        /// bounds and items and notifies listeners.
        /// </summary>
        private void TbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // On check le field en temps normal
            var field = getJsonfield();
            this.matchValue(field.value, field.minimum, field.maximum, field.items);
            evConfigurationItemValueChanged?.Invoke(this);
        }

        /// <summary>
        /// Bounds are not passed here, and a null value skips validation, but listeners are
        /// notified either way.
        /// </summary>
        private void CbbValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var field = getJsonfield();

            // On check le field en temps normal
            if (field.value != null)
            {
                this.matchValue(field.value, null, null, field.items);
            }
            evConfigurationItemValueChanged?.Invoke(this);
        }

        /// <summary>
        /// The specialised editors only re-validate, without bounds; they do not raise
        /// evConfigurationItemValueChanged.
        /// </summary>
        private void TbCalendar_evDateChanged(object sender, string formattedDate)
        {
            //on check le field
            JsonField field = getJsonfield();
            this.matchValue(field.value);
        }

        private void TbCalib_evCalibrationChanged(object sender, string target, string measured)
        {
            //on check le field
            JsonField field = getJsonfield();
            this.matchValue(field.value);
        }

        private void TbExpo_evExponentChanged(object sender, string polynomial, string coeff)
        {
            //on check le field
            JsonField field = getJsonfield();
            this.matchValue(field.value);
        }

        /// <summary>
        /// updateUI(o) updates the text, which runs the text validation; the matchValue on o itself
        /// runs last, so it decides the indicator.
        /// </summary>
        private void TbLoraSensors_evLoraSensorsChanged(object sender, object o)
        {
            updateUI(o);

            //on check le field
            this.matchValue(o);
        }

        private void BtnElasonArray_evArrayChanged(object sender, object o)
        {
            updateUI(o);

            //on check le field
            this.matchValue(o);
        }
    }
}
