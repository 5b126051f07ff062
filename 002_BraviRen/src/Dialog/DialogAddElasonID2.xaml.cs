using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using JalnotorTagClassLibrary.JalnotorTags.Common.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax;


using BraviRen.Components.Basics;
using BraviRen.Model.Elason;
using SyvoMex.Interfaces;

using SyvoMex.Model.Themes;
using BraviRen.Tools;
using SyvoMex.Tools;
using System.Text.RegularExpressions;


namespace BraviRen.Dialog
{
    /// <summary>
    /// Interaction logic for DialogAddElasonID2.xaml
    /// </summary>
    public partial class DialogAddElasonID2 : Window, IUserControlBase, IUserTheme
    {
        #region Variables

        /// <summary>
        /// Accepts 2 to 1024 hex characters, i.e. 1 to 512 bytes. The pattern itself allows an odd
        /// count, so CheckValues rejects odd lengths before applying it.
        /// </summary>
        private static readonly string REG_MATCH_BYTE_VALUES = "^[a-fA-F0-9]{2,1024}$";


        public DialogAddElasonID2(Window parent = null)
        {
            InitializeComponent();
            // The controls are filled before localization sets their labels. Owner is needed for
            // WindowStartupLocation.CenterOwner to take effect.
            initializeInternalComponents();
            localizeComponents();
            Owner = parent;
        }

        /// <summary>
        /// Set by SetCurrentDisplayItem. It decides whether the ID1 comes from the label or the
        /// combo and whether GetElasonData rebuilds the TLV.
        /// </summary>
        private bool m_bIsID1DefinitionMode = false;
        #endregion

        #region Properties

        private ElasonDisplayItem m_currentDisplayItem = new ElasonDisplayItem();

        #endregion

        #region IUserControlBase Members

        public void initializeInternalComponents()
        {
            // The type and format lists are filled here. SetCurrentDisplayItem may replace the
            // type list when an item carries a TLV.
            cbbTypeID2.addValues(EnuID2TypeHelper.GetEnumAsString());
            cbbTypeData.addValues(EnuID2FormatHelper.GetFormatAsListString());

            List<string> lstStrings = null;

            lstStrings = new List<string>();
            ID1s.getInstance().getAvailableIds().ForEach(id1 =>
            {
                lstStrings.Add(id1.ToString("x2") + " - " + ID1s.getInstance().getIdDescription(id1));
            });
            cbbUserID1Value.addValues(lstStrings);
            // The handler is attached after the list is filled, so it reacts to user selections.
            cbbUserID1Value.evSelectionChanged += this.CbbUserID1Value_evSelectionChanged;

            // Hide Format Control
            // Hide format selection as it does not need actually
            cbbTypeData.Visibility = Visibility.Collapsed;

            // Launch color updating
            updateUserTheme(new UserTheme());
        }

        /// <summary>
        /// Localize the graphical components
        /// </summary>
        public void localizeComponents()
        {
            // The locale follows the current thread culture and must be set before any lookup
            // below.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            lblID1Value.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID1_Value"));
            lblID1Description.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID1_Description"));
            cbbUserID1Value.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID1_User_Value"));
            lblUserID1Description.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID1_User_Description"));

            cbbTypeID2.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID2_Type"));
            cbbTypeData.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID2_Format"));
            tbFormattedByteValue.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("DialogAddElasonID2_ID2_Byte_Value"));

            // Clears any validation message so the dialog opens without an error shown.
            tbErrorMessage.Text = string.Empty;
        }

        #endregion

        #region IUserTheme Members

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the theme is applied to the controls.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            lblID1Value.updateUserTheme(uitheme);
            lblID1Description.updateUserTheme(uitheme);
            cbbUserID1Value.updateUserTheme(uitheme);
            lblUserID1Description.updateUserTheme(uitheme);

            cbbTypeID2.updateUserTheme(uitheme);
            cbbTypeData.updateUserTheme(uitheme);
            tbFormattedByteValue.updateUserTheme(uitheme);

            // Separator
            sep01.Fill = ColorAdapter.getBrush(uitheme.text_main);
            sep02.Fill = ColorAdapter.getBrush(uitheme.text_main);

            // Title
            tbTitleID1.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbTitleID2.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion

        #region Event

        /// <summary>
        /// Only string selections are handled, since combo entries are the "xx - description"
        /// strings built at initialization.
        /// </summary>
        private void CbbUserID1Value_evSelectionChanged(object sender, object item)
        {
            if (item is string)
            {
                UpdateValueFromCombo(item as string);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Update values from Combo
        /// </summary>
        private void UpdateValueFromCombo(string value)
        {
            string[] tabString = value.Split('-');
            if (tabString.Length > 0)
            {
                // Only the first '-' separated segment is parsed, so a dash inside the description
                // does not affect the ID1.
                int id1 = Convert.ToInt32(tabString[0].Replace(" ", ""), 16);
                lblUserID1Description.setValue(ID1s.getInstance().getIdDescription(id1));
            }
        }

        /// <summary>
        /// Get Id1 value that depends of 2 states (as it is an user def, or elason prtoocol def)
        /// </summary>
        /// <returns></returns>
        private int GetId1IntergerValue()
        {
            if (m_bIsID1DefinitionMode)
            {
                string[] tabString = cbbUserID1Value.getSelectedValue().Split('-');
                if (tabString.Length > 0)
                {
                    // Combo entries are built as "xx - description", so the text before the first
                    // '-' is the hex ID1.
                    return Convert.ToInt32(tabString[0].Replace(" ", ""), 16);
                }
            }
            else
            {
                // In fixed mode the label holds the ID1 written by SetId1Infos in "x2" hex format.
                return Convert.ToInt32(lblID1Value.getValue(), 16);
            }
            // Reached only in user mode when the split yields nothing. 0 is returned as the ID1.
            return 0;
        }

        /// <summary>
        /// Set Id1 informations that depends of user def id1 or not
        /// </summary>
        /// <param name="ID1">Id1 int value</param>
        /// <param name="ID1Description">Id1 description</param>
        /// <param name="bUserID1Definition">Flag that says if we are in user def id1 mode</param>
        private void SetId1Infos(uint ID1, string ID1Description, bool bUserID1Definition = false)
        {
            if (!bUserID1Definition)
            {
                stackFixID1Entries.Visibility = Visibility.Visible;
                stackUserID1Entries.Visibility = Visibility.Collapsed;
                lblID1Value.setValue(ID1.ToString("x2"));
                lblID1Description.setValue(ID1Description);
            }
            else
            {
                stackFixID1Entries.Visibility = Visibility.Collapsed;
                stackUserID1Entries.Visibility = Visibility.Visible;
                // Refreshes the description from whatever entry the user combo currently shows.
                UpdateValueFromCombo(cbbUserID1Value.getSelectedValue());
            }
        }

        /// <summary>
        /// Set de information to a custom rule
        /// </summary>
        public void SetCurrentDisplayItem(ElasonDisplayItem item, bool EditExisting = false, bool bUserID1Definition = false)
        {
            if (item != null)
            {
                // The dialog works on a new ElasonDisplayItem built from the given item.
                // GetElasonData copies it again.
                m_currentDisplayItem = new ElasonDisplayItem(item);
                m_bIsID1DefinitionMode = bUserID1Definition;

                SetId1Infos(item.ID1, item.Description, m_bIsID1DefinitionMode);

                // If the element does not exist, we set the list of possible ID2
                // knwowing given TLV inside
                if (item.AssociatedElasonTvl != null)
                {
                    cbbTypeID2.clearValues();
                    List<string> id2Strings = new List<string>
                    {
                        EnuID2Type.value.ToString(),
                        EnuID2Type.minimum.ToString(),
                        EnuID2Type.maximum.ToString(),
                        EnuID2Type.items.ToString()
                    };

                    // When adding, ID2 types already present in the TLV content are removed from
                    // the choices. Each type can then be added at most once per ID1.
                    if (!EditExisting)
                    {
                        m_currentDisplayItem.AssociatedElasonTvl.content.ForEach(tlvId02 =>
                        {
                            if ((int)EnuID2Type.value == tlvId02.tag.value)
                            {
                                id2Strings.Remove(EnuID2Type.value.ToString());
                            }
                            else if ((int)EnuID2Type.minimum == tlvId02.tag.value)
                            {
                                id2Strings.Remove(EnuID2Type.minimum.ToString());
                            }
                            else if ((int)EnuID2Type.maximum == tlvId02.tag.value)
                            {
                                id2Strings.Remove(EnuID2Type.maximum.ToString());
                            }
                            else if ((int)EnuID2Type.items == tlvId02.tag.value)
                            {
                                id2Strings.Remove(EnuID2Type.items.ToString());
                            }
                        });
                    }
                    else if (!bUserID1Definition)     // Edit existing id2 rule
                    {
                        // When editing a fixed ID1 rule, the type is locked to the existing one.
                        // Only the byte value can change.
                        id2Strings.Clear();
                        id2Strings.Add(item.ID2Type.ToString());
                    }

                    cbbTypeID2.addValues(id2Strings);
                }

                // Set byte values hex string only in edition mode
                if (EditExisting)
                {
                    // The existing bytes are shown as hex only when editing. A new rule starts
                    // with an empty value.
                    tbFormattedByteValue.setValue(ConversionTools.ByteArrayToString(item.Values));
                }
            }
        }

        /// <summary>
        /// Extract the new element added from form values
        /// </summary>
        public ElasonDisplayItem GetElasonData()
        {
            // Copy all the given display item
            ElasonDisplayItem newItem = new ElasonDisplayItem(m_currentDisplayItem);


            // Stays 0 when no selection matches. The ID2 child built below then carries tag 0.
            uint id2Value = 0;
            // check in which mode we are
            EnuID2Type idType = EnuID2Type.unknown;

            // Check already defined ID2 for this element
            if (cbbTypeID2.getSelectedValue().Equals(EnuID2Type.value.ToString()))
            {
                id2Value = (uint)EnuID2Type.value;
                idType = EnuID2Type.value;
            }
            else if (cbbTypeID2.getSelectedValue().Equals(EnuID2Type.minimum.ToString()))
            {
                id2Value = (uint)EnuID2Type.minimum;
                idType = EnuID2Type.minimum;
            }
            else if (cbbTypeID2.getSelectedValue().Equals(EnuID2Type.maximum.ToString()))
            {
                id2Value = (uint)EnuID2Type.maximum;
                idType = EnuID2Type.maximum;
            }
            else if (cbbTypeID2.getSelectedValue().Equals(EnuID2Type.items.ToString()))
            {
                id2Value = (uint)EnuID2Type.items;
                idType = EnuID2Type.items;
            }

            // The ID2 fields are only overwritten when one of the four known types is selected.
            // Otherwise they keep the values copied from the current display item.
            if ((id2Value > 0) && !idType.Equals(EnuID2Type.unknown))
            {
                newItem.ID2 = id2Value;
                newItem.ID2Displayed = id2Value.ToString("x2");
                newItem.ID2Type = idType;

                // Convert ByteString to ByteArray to get the value
                byte[] id2BaseToByteArray = ConversionTools.ToByteArray(tbFormattedByteValue.getValue());
                // Values and LengthID2Block always describe the same byte count taken from the
                // text box.
                newItem.Values = new byte[id2BaseToByteArray.Length];
                newItem.LengthID2Block = (uint)id2BaseToByteArray.Length;

                newItem.DisplayedValue = ConversionTools.ByteArrayToString(id2BaseToByteArray);
                Array.Copy(id2BaseToByteArray, newItem.Values, (int)newItem.LengthID2Block);
            }

            // Set informations in sepcific mode case
            if (m_bIsID1DefinitionMode)
            {
                // In ID1 definition mode the ID1 comes from the combo selection, not from the item
                // that was passed in, and the whole TLV is rebuilt from scratch.
                newItem.ID1 = (uint)GetId1IntergerValue();
                newItem.ID1Displayed = newItem.ID1.ToString("x2");
                newItem.Description = ID1s.getInstance().getIdDescription(GetId1IntergerValue());
                newItem.DescriptionDisplayed = ID1s.getInstance().getIdDescription(GetId1IntergerValue());

                newItem.AssociatedElasonTvl = new ElasonTlv();
                // ID1 is encoded on 16 bits, hence the tag length of 2 and the two raw bytes.
                byte[] id1ToByeArray = ConvertHexadecimal.getInterger16ToByteArray((short)newItem.ID1);

                // Set the ID1 TLConfiguration
                newItem.AssociatedElasonTvl.tag = new JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax.Tag
                {
                    friendlyname = newItem.Description,
                    value = (int)newItem.ID1,
                    length = 2,
                    typeid = EnuIdentifiantsLevel.ID1,
                    rawvalue = new byte[] { id1ToByeArray[0], id1ToByeArray[1] }
                };

                // Set the tlv id2 content
                byte[] id2BaseToByteArray = ConversionTools.ToByteArray(tbFormattedByteValue.getValue());
                // In ID1 definition mode the rule holds exactly one ID2 child, built from the
                // typed hex string. Its tag is one byte and its length is the Elason length field
                // of the value size (direct below 0x80, extended above), so 3 bytes give 0x03.
                newItem.AssociatedElasonTvl.content.Add(
                    new ElasonTlv
                    {
                        tag = new JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax.Tag
                        {
                            friendlyname = ID2s.getInstance().getIdDescription((int)id2Value),
                            value = (int)id2Value,
                            length = 1,
                            typeid = EnuIdentifiantsLevel.ID2,
                            rawvalue = new byte[] { (byte)id2Value }
                        },

                        length = JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax.Length.create(id2BaseToByteArray.Length),

                        value = new byte[id2BaseToByteArray.Length]
                    }
                );

                // Assign value
                Array.Copy(id2BaseToByteArray, newItem.AssociatedElasonTvl.content[0].value, id2BaseToByteArray.Length);


                // Set value id1, only id2 for now
                int indexCopy = 0;
                int id1Length = 0;
                // Each child record takes one tag byte, its length field bytes and its value bytes.
                // One ID2 child holding 3 bytes gives 1 + 1 + 3 = 5.
                newItem.AssociatedElasonTvl.content.ForEach(item =>
                {
                    // 1 for the Identfiant id2 byte, then the length field bytes
                    id1Length += 1 + item.length.length + item.value.Length;
                });

                // First create the ID1 value address
                newItem.AssociatedElasonTvl.value = new byte[id1Length];
                newItem.AssociatedElasonTvl.content.ForEach(item =>
                {
                    // Each child is written as tag byte, then length field bytes, then value bytes,
                    // matching the size counted above. The tag is truncated to a single byte.
                    newItem.AssociatedElasonTvl.value[indexCopy] = (byte)item.tag.value;
                    Array.Copy(item.length.rawvalue, 0, newItem.AssociatedElasonTvl.value, indexCopy + 1, item.length.length);
                    Array.Copy(item.value, 0, newItem.AssociatedElasonTvl.value, indexCopy + 1 + item.length.length, item.value.Length);
                });

                // Set the raw id1 value
                newItem.AssociatedElasonTvl.length = JalnotorTagClassLibrary.JalnotorTags.Elason.Syntax.Length.create(id1Length);
            }

            return newItem;
        }

        /// <summary>
        /// Check if the given values are correct
        /// </summary>
        public bool CheckValues()
        {
            // An odd number of hex digits cannot form whole bytes. "abc" is rejected here even
            // though the pattern would match it.
            if (tbFormattedByteValue.getValue().Length % 2 == 1)
                return false;

            // ID2
            string btValue = tbFormattedByteValue.getValue();

            Regex regex1 = new Regex(REG_MATCH_BYTE_VALUES);
            return regex1.Match(btValue).Success;
        }

        #endregion

        #region Event

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (CheckValues())
            {
                // A true result tells the caller the values passed CheckValues and can be read
                // with GetElasonData.
                DialogResult = true;
                this.Close();
            }
            else
            {
                // Shown when the text has an odd length, contains non-hex characters, or falls
                // outside 2 to 1024 characters. The dialog stays open so the user can correct it.
                tbErrorMessage.Text = "The byte values is not correct. You have to enter an hexadecimal string (0 - 9, A - F) between 2 and 1024 charset.";

            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // A false result tells the caller to discard the form values.
            DialogResult = false;
            this.Close();
        }

        #endregion

    }
}
