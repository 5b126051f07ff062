using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Components.Basics;

using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Asks the user for one text per expected entry, each under its label and prefilled with its
    /// default value. The other entry dialogs of this folder build on it (addEntry, translate).
    /// </summary>
    public class GetEntry : UserControl, IDialogInterface, IUserTheme
    {
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        private readonly StackPanel m_stackedEntries = new StackPanel();
        private readonly List<LabelizedTextbox> m_lEntries = new List<LabelizedTextbox>();

        public GetEntry()
        {
            Content = m_stackedEntries;
        }

        /// <summary>
        /// One text box per label; defaults are paired with the labels by index, a missing default
        /// leaves its box empty.
        /// </summary>
        public void addExpectedEntries(List<string> lstExpectedEntries, List<string> lstDefaultValues)
        {
            for (int i = 0; i < lstExpectedEntries.Count; i++)
            {
                LabelizedTextbox entry = new LabelizedTextbox(lstExpectedEntries[i]);
                entry.setValue((lstDefaultValues != null && i < lstDefaultValues.Count) ? lstDefaultValues[i] : string.Empty);
                m_lEntries.Add(entry);
                addEntry(entry);
            }
        }

        /// <summary>
        /// Stacks an input under the previous ones; it follows the user theme with them.
        /// </summary>
        protected void addEntry(FrameworkElement entry)
        {
            entry.Margin = new Thickness(5);
            m_stackedEntries.Children.Add(entry);
        }

        /// <summary>
        /// The text of the key in the culture of the current thread.
        /// </summary>
        protected static string translate(string key)
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            return LibLocalization.getInstance().TranslationDictionnary.get(key);
        }

        /// <summary>
        /// The texts typed, in the order of the expected entries.
        /// </summary>
        public List<string> getUserEntries()
        {
            List<string> entries = new List<string>();
            foreach (LabelizedTextbox entry in m_lEntries)
            {
                entries.Add(entry.getValue());
            }
            return entries;
        }

        public virtual object getValues()
        {
            return getUserEntries();
        }

        public virtual void setValues(object values)
        {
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
            foreach (UIElement entry in m_stackedEntries.Children)
            {
                (entry as IUserTheme)?.updateUserTheme(uitheme);
            }
        }
    }
}
