/*
 * Shows a test panel for an incremental ID entry: update stores a new entry object and fills a
 * summary with the passed entry's properties, or with a fallback message when it is null. The
 * Increment and Reset buttons then act on the stored entry and show its next value in the ID box.
 * The theme and localized button texts are applied once, in the constructor.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Production;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    public partial class UcIncrementalEntryTester : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// A default entry exists from the start, so the button handlers and updateIdValue have an
        /// object to use before update is first called.
        /// </summary>
        private IncrementalVariableSpecific m_entry = new();

        public UcIncrementalEntryTester()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because the event wiring and theme touch
            // controls created there.
            initializeInternalComponents();

            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnIncrement.evClick += BtnIncrement_evClick;
            btnReset.evClick += BtnReset_evClick;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            btnIncrement.setButtonText(Properties.Resources.Generic_Increment);
            btnReset.setButtonText(Properties.Resources.Generic_Reset);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbLabelID.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            btnIncrement.updateUserTheme(uitheme);
            btnReset.updateUserTheme(uitheme);
        }

        public void update(IncrementalVariableSpecific entry)
        {
            // The buttons work on this new object built from the argument, while the summary below
            // is drawn from the argument itself.
            m_entry = new IncrementalVariableSpecific(entry);

            updateGui(entry);
        }

        /**
         * GUI requests
         */
        private void updateGui(IncrementalVariableSpecific entry)
        {
            // Clearing first stops repeated update calls from stacking old summaries.
            stackedSummary.Children.Clear();

            if (entry != null)
            {
                tbLabelID.Text = TranslateIncrementVariable.getKey(entry.EIncrementalVar);

                // Each public property of the entry's runtime type gets one labelled row showing
                // its name and its value's ToString text.
                foreach (var prop in entry.GetType().GetProperties())
                {
                    LabelizedLabel label = new()
                    {
                        Margin = new Thickness(10)
                    };

                    label.setDisplayLabel(prop.Name);
                    label.setValue(prop.GetValue(entry).ToString());

                    stackedSummary.Children.Add(label);
                }
            }
            else
            {
                TextBlock tb = new()
                {
                    Text = "The parameters defined don't allow you to generate an incremental entry. We are so sorry :(",
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    FontSize = 26,
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(5)
                };

                stackedSummary.Children.Add(tb);
            }

            // This runs in both branches, so the ID box shows m_entry's value even when the
            // summary shows the fallback message.
            updateIdValue();
        }

        private void updateIdValue()
        {
            tbID.Text = m_entry.getNextValue();
        }

        private void BtnReset_evClick(object sender)
        {
            m_entry.ResetIdValue();
            updateIdValue();
        }

        private void BtnIncrement_evClick(object sender)
        {
            // Increment only asks m_entry for getNextValue again and shows the result, so any
            // advance of the ID happens inside that call.
            updateIdValue();
        }
    }
}
