using System;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Components.Basics;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Input of a tag added by hand: its name and its address, given back as a
    /// Tuple&lt;string, string&gt;, or null (dialog kept open) while the address is empty.
    /// </summary>
    public class AddTagManually : UserControl, IDialogInterface, IUserTheme
    {
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        private readonly LabelizedTextbox m_ltbName = new LabelizedTextbox();
        private readonly LabelizedTextbox m_ltbAddress = new LabelizedTextbox();

        public AddTagManually()
        {
            StackPanel stacked = new StackPanel();
            m_ltbName.Margin = new Thickness(5);
            m_ltbAddress.Margin = new Thickness(5);
            stacked.Children.Add(m_ltbName);
            stacked.Children.Add(m_ltbAddress);
            Content = stacked;

            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            m_ltbName.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Name"));
            m_ltbAddress.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("AddTagManually_Address"));
        }

        public void setValues(object values)
        {
            if (values is Tuple<string, string> tag)
            {
                m_ltbName.setValue(tag.Item1);
                m_ltbAddress.setValue(tag.Item2);
            }
        }

        public object getValues()
        {
            if (string.IsNullOrEmpty(m_ltbAddress.getValue()))
            {
                return null;
            }
            return new Tuple<string, string>(m_ltbName.getValue(), m_ltbAddress.getValue());
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_ltbName.updateUserTheme(uitheme);
            m_ltbAddress.updateUserTheme(uitheme);
        }
    }
}
