/*
 * Read-only row that shows one sensor as a label and value, with a delete button.
 * setSensorDisplayValues stores the value in the Tag of both the row and its button, so code that
 * handles the button click can tell which sensor to remove.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LanlaDor.Views.Dialog.DialogSheet.DialogSheetItem
{
    /// <summary>
    /// Interaction logic for UcStackedLoRaSensorItem.xaml
    /// </summary>
    public partial class UcStackedLoRaSensorItem : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Subscriptions are passed straight to the remove button's click event under a private
        /// lock object; the row raises nothing itself.
        /// </summary>
        public event ClickHandler evRemoveSensor { 
            add { lock( this.lockThis ) { btnRemoveSensor.evCircleButtonClick += value;} }
            remove { lock (this.lockThis) { btnRemoveSensor.evCircleButtonClick -= value; } }
        }

        object lockThis = new object();

        public UcStackedLoRaSensorItem()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnRemoveSensor.setPictogram( SegeoPictogram.Delete );
            // The sensor field is disabled, so its value changes only through
            // setSensorDisplayValues.
            this.tbSensor.setEnable(false);
        }
        public void localizeComponents()
        {
            btnRemoveSensor.setTooltipTitle(LanlaDor.Properties.Resources.UcStackedLoRaSensorItem_btnremoveSensor);
            btnRemoveSensor.setTooltipExplanation(LanlaDor.Properties.Resources.UcStackedLoRaSensorItem_btnremoveSensor_explain);
        }
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme( theme.main );
        }
        public void updateUserTheme(UITheme uitheme)
        {
            btnRemoveSensor.updateUserTheme( uitheme );
            tbSensor.updateUserTheme( uitheme );
        }
        public void setSensorDisplayValues(string name, string value)
        {
            tbSensor.setDisplayLabel(name);
            tbSensor.setValue(value);
            this.Tag = value;
            btnRemoveSensor.Tag = value;
        }
        /// <summary>
        /// Changes only the label; the shown value and both Tags keep what setSensorDisplayValues
        /// set.
        /// </summary>
        public void updateDisplayLabel(string name)
        {
            tbSensor.setDisplayLabel(name);
        }
    }
}
