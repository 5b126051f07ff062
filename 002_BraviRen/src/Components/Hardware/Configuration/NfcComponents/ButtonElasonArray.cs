/*
 * A WPF button that shows a list value as its caption: setValue stores the raw object and sets
 * Content to the joined text, and getValue reads that caption back as a string. The click handler
 * is attached once, in the constructor.
 */
using SyvoMex.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    public class ButtonElasonArray : Button, IUserControlBase
    {
        private const string KEY_SEP = ", ";

        private object m_value;
        private Window m_owner;

        public event ElasonArrayValueChangedEventHandler evElasonArrayChanged;

        public ButtonElasonArray(Window parent = null)
        {
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.Click += ButtonElasonArray_Click;
        }

        public void localizeComponents()
        {
            
        }

        public void setValue(object array)
        {
            m_value = array;

            this.Content = getFormatedArray(array);
        }

        public string getValue()
        {
            return this.Content.ToString();
        }

        /// <summary>
        /// Only a List&lt;object&gt; is joined, with ", " between items, so [1, 2, 3] gives "1, 2,
        /// 3". Null, a List&lt;string&gt; and any other type give an empty string.
        /// </summary>
        public string getFormatedArray(object value)
        {
            string s = string.Empty;
            if(value != null && value is List<object>)
            {
                s = string.Join(KEY_SEP, value as List<object>);
            }
            return s;
        }

        private void ButtonElasonArray_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
