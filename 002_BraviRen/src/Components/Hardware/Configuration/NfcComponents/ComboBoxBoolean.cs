/*
 * A combo box holding the two items false and true, starting on false. It accepts booleans, whole
 * numbers or text and reports its choice as a bool or as 0/1.
 */
using SyvoMex.Interfaces;
using System;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    public class ComboBoxBoolean : ComboBox, IUserControlBase
    {
        public ComboBoxBoolean()
        {
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.Items.Add(false);
            this.Items.Add(true);
            this.SelectedIndex = 0;
        }

        public void localizeComponents()
        {

        }

        public void setValue(object value)
        {
            if (value is bool)
            {
                this.setValue((bool)value);
                return;
            }

            // Integer types go through Int32.Parse of their text, so a long, uint or ulong beyond
            // the int range throws OverflowException. Other types, such as double, fall through
            // and leave the selection unchanged.
            if (value is int || value is short || value is long || value is ushort || value is uint || value is ulong)
            {
                int newVal = Int32.Parse(value.ToString());
                this.setValue(newVal);
                return;
            }

            // Matching is case-insensitive against "true" and "false"; any other text changes
            // nothing.
            if (value is string)
            {
                string strBool = value as string;
                if(strBool.ToLower().Equals(true.ToString().ToLower()))
                {
                    setValue(true);
                    return;
                }
                if (strBool.ToLower().Equals(false.ToString().ToLower()))
                {
                    setValue(false);
                    return;
                }
            }
        }

        public void setValue(bool value)
        {
            this.SelectedValue = value;
        }

        /// <summary>
        /// Only 1 selects true; 0, 2 and -1 all select false.
        /// </summary>
        public void setValue(int value)
        {
            if (1 == value)
            {
                this.SelectedValue = true;
                return;
            }

            this.SelectedValue = false;
        }

        public bool getValue()
        {
            return (bool)this.SelectedValue;
        }

        public int getValueAsInteger()
        {
            if (this.getValue())
            {
                return 1;
            }
            return 0;
        }
    }

}
