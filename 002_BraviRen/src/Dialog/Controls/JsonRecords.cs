using System;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Components.Basics;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Input of the two JSON records written to an NFC tag (configuration and values), and
    /// whether the configuration goes to the first sector. getValues gives them as a
    /// Tuple&lt;string, string, bool&gt;, or null (dialog kept open) while both records are empty.
    /// </summary>
    public class JsonRecords : UserControl, IDialogInterface, IUserTheme
    {
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        private readonly LabelizedTextbox m_ltbConfiguration = new LabelizedTextbox();
        private readonly LabelizedTextbox m_ltbValues = new LabelizedTextbox();
        private readonly LabelizedSwitch m_lswConfigFirstSector = new LabelizedSwitch();

        public JsonRecords()
        {
            StackPanel stacked = new StackPanel();
            foreach (FrameworkElement element in new FrameworkElement[] { m_ltbConfiguration, m_ltbValues, m_lswConfigFirstSector })
            {
                element.Margin = new Thickness(5);
                stacked.Children.Add(element);
            }
            Content = stacked;

            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            m_ltbConfiguration.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_Configuration"));
            m_ltbValues.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_Values"));
            m_lswConfigFirstSector.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("JsonRecords_ConfigurationFirstSector"));
            m_lswConfigFirstSector.setSwitchState(true);
        }

        public object getValues()
        {
            if (string.IsNullOrEmpty(m_ltbConfiguration.getValue()) && string.IsNullOrEmpty(m_ltbValues.getValue()))
            {
                return null;
            }
            return new Tuple<string, string, bool>(m_ltbConfiguration.getValue(), m_ltbValues.getValue(), m_lswConfigFirstSector.getSwitchState());
        }

        public void setValues(object values)
        {
            if (values is Tuple<string, string, bool> records)
            {
                m_ltbConfiguration.setValue(records.Item1);
                m_ltbValues.setValue(records.Item2);
                m_lswConfigFirstSector.setSwitchState(records.Item3);
            }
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
            m_ltbConfiguration.updateUserTheme(uitheme);
            m_ltbValues.updateUserTheme(uitheme);
            m_lswConfigFirstSector.updateUserTheme(uitheme);
        }
    }
}
