using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Production;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.Definition
{
    /// <summary>
    /// The sequences of the production configuration, one line each: name, key and version, its
    /// number of steps and where it stands; its button asks to view it (evViewRequested).
    /// </summary>
    public partial class UcStateMachineAllowed : UserControl, IUserTheme
    {
        public event ViewClickedEventHandler evViewRequested;

        /// <summary>
        /// The three lists grow together, one item per line; entries are only ever added.
        /// </summary>
        private readonly List<StateMachineEntry> m_lEntries = new List<StateMachineEntry>();
        private readonly List<TextBlock> m_lTexts = new List<TextBlock>();
        private readonly List<CircleButton> m_lButtons = new List<CircleButton>();

        public UcStateMachineAllowed()
        {
            InitializeComponent();
        }

        public List<StateMachineEntry> getStateMachineEntries()
        {
            // The list itself, not a copy.
            return m_lEntries;
        }

        public void addStateMachineEntry(StateMachineEntry entry)
        {
            m_lEntries.Add(entry);

            Grid line = new Grid { Margin = new Thickness(2) };
            line.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            line.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            TextBlock text = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = string.Format("{0} ({1}) v{2} - {3} steps{4}{5}{6}{7}",
                    entry.StrStateMachineName, entry.StrStateMachineKey, entry.IVersion, entry.IStateMachineNumberState,
                    entry.BIsInLocalFolder ? " - local" : string.Empty,
                    entry.BIsInProductionFile ? " - production" : string.Empty,
                    entry.BIsValidated ? string.Empty : " - to validate",
                    entry.BIsUpToDate ? string.Empty : " - not up to date")
            };
            Grid.SetColumn(text, 0);
            line.Children.Add(text);

            CircleButton btnView = new CircleButton();
            btnView.setPictogram(SegeoPictogram.Edit);
            // Raised with the entry of this line.
            btnView.evCircleButtonClick += (sender) => evViewRequested?.Invoke(this, entry);
            Grid.SetColumn(btnView, 1);
            line.Children.Add(btnView);

            m_lTexts.Add(text);
            m_lButtons.Add(btnView);
            stackedEntries.Children.Add(line);

            // Reapplied after each addition so the new line takes the theme colours.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            foreach (TextBlock text in m_lTexts)
            {
                text.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            }
            foreach (CircleButton button in m_lButtons)
            {
                button.updateUserTheme(uitheme);
            }
        }
    }
}
