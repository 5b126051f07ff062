/*
 * Edits the options for showing raw NFC data: a display type chosen from a combo box and a user
 * separator typed into a text box. The constructor fills both inputs with defaults, and setValues
 * overwrites them from an NfcRawDisplayOptions object. getValues reads the inputs back into a new
 * options object, and onNotifyUpdate sends that object to evObjectUpdated subscribers.
 */
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Logique d'interaction pour NfcDisplayType.xaml
    /// </summary>
    public partial class NfcDisplayType : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        public NfcDisplayType()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
           
            // The combo box entries are the enum names in the order raw, sector, elason. Index 0
            // therefore makes raw the default, which matches the fallback in getValues.
            List<string> values = new List<string>();
            values.Add(NfcRawDisplayOptions.NfcDisplayType.raw.ToString());
            values.Add(NfcRawDisplayOptions.NfcDisplayType.sector.ToString());
            values.Add(NfcRawDisplayOptions.NfcDisplayType.elason.ToString());
            this.cbbDisplayType.addValues(values);
            this.cbbDisplayType.setSelectedIndex(0);

            // The separator starts with the class default until setValues supplies another value.
            this.tbUserSeparator.setValue(NfcRawDisplayOptions.DEFAULT_USER_SEP);

            // A default theme is applied until a caller passes its own.
            this.updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {

            // The locale is set to the current thread culture before the labels are looked up.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            this.tbUserSeparator.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcDisplayType_tbUserSeparator_label"));
            this.cbbDisplayType.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("NfcDisplayType_cbbDisplayType_label"));
        }

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Builds a new options object on each call and maps the selected text back to the enum by
        /// comparing it with the enum names. Any text other than sector or elason becomes raw.
        /// </summary>
        public object getValues()
        {
            NfcRawDisplayOptions fullDisplayOptions = new NfcRawDisplayOptions();
            fullDisplayOptions.User_Separator = this.tbUserSeparator.getValue ();

            if (this.cbbDisplayType.getSelectedValue().Equals(NfcRawDisplayOptions.NfcDisplayType.sector.ToString()))
            {
                fullDisplayOptions.display_type = NfcRawDisplayOptions.NfcDisplayType.sector;
            }
            else if (this.cbbDisplayType.getSelectedValue().Equals(NfcRawDisplayOptions.NfcDisplayType.elason.ToString()))
            {
                fullDisplayOptions.display_type = NfcRawDisplayOptions.NfcDisplayType.elason;
            }
            else
            {
                fullDisplayOptions.display_type = NfcRawDisplayOptions.NfcDisplayType.raw;
            }

            return fullDisplayOptions;

        }

        public void onNotifyUpdate(object target)
        {
            // The target argument is not used; subscribers always receive a freshly built options
            // object.
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }

        /// <summary>
        /// Values of any other type are ignored; otherwise the separator and the display type are
        /// pushed into the two inputs.
        /// </summary>
        public void setValues(object values)
        {
            if (values is NfcRawDisplayOptions)
            {
                NfcRawDisplayOptions rawDisplayOptions = values as NfcRawDisplayOptions;

                this.tbUserSeparator.setValue(rawDisplayOptions.User_Separator);
                this.cbbDisplayType.setSelectedValue(rawDisplayOptions.display_type);
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main UITheme of the user theme is used, and it is passed on to both inputs.
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.tbUserSeparator.updateUserTheme(uitheme);
            this.cbbDisplayType.updateUserTheme(uitheme);
        }
    }
}
