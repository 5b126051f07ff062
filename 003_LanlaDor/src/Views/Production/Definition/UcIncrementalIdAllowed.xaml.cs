using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using JalnotorTagClassLibrary.JalnotorTags;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model.Production;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.Definition
{
    /// <summary>
    /// The incremental entries a sequence offers for its tags, one line each: its name (edited in
    /// place) and its variables. The add button adds an entry of the sequence's techno, the
    /// delete button of a line removes it.
    /// </summary>
    public partial class UcIncrementalIdAllowed : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Empty until setIncrementalEntries.
        /// </summary>
        private TagIncrementalEntries m_entries = new TagIncrementalEntries();
        private UITheme m_currentTheme = new UITheme();

        public UcIncrementalIdAllowed()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnAdd.setPictogram(SegeoPictogram.Add);
            btnAdd.evCircleButtonClick += BtnAdd_evCircleButtonClick;
            // Also builds the lines (none yet), which needs stackedEntries from
            // InitializeComponent.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            btnAdd.setTooltipTitle(Properties.Resources.UcIncrementalIdAllowed_btnAdd_title);
            btnAdd.setTooltipExplanation(Properties.Resources.UcIncrementalIdAllowed_btnAdd_explain);
        }

        public void setIncrementalEntries(TagIncrementalEntries entries)
        {
            // The lines are rebuilt from the stored entries.
            m_entries = new TagIncrementalEntries(entries);
            updateGui();
        }

        public TagIncrementalEntries getIncrementalEntries()
        {
            // The edited object itself: name edits, additions and deletions are already in it.
            return m_entries;
        }

        private void BtnAdd_evCircleButtonClick(object sender)
        {
            TagIncrementalEntryBase entry;
            // The techno is read at click time: Wirepas gets a wirepas_id entry, Quuppa a name_qp
            // entry, any other techno a name_ble entry.
            JalnotorTagTechno eTechno = ProductionController.getInstance().ETechno;
            if (eTechno.Equals(JalnotorTagTechno.Wirepas))
            {
                entry = new TagWirepasEntry();
                entry.LVariableSpecific.Add(new IncrementalVariableSpecific { EIncrementalVar = EnuIncrementalVariable.wirepas_id });
            }
            else if (eTechno.Equals(JalnotorTagTechno.Quuppa))
            {
                entry = new TagQuuppaEntry();
                entry.LVariableSpecific.Add(new IncrementalVariableSpecific { EIncrementalVar = EnuIncrementalVariable.name_qp });
            }
            else
            {
                entry = new TagIncrementalEntry();
                entry.LVariableSpecific.Add(new IncrementalVariableSpecific { EIncrementalVar = EnuIncrementalVariable.name_ble });
            }
            // Default name from the techno and the count: with 2 entries, "Wirepas 3". After a
            // deletion a name may repeat: deleting "X 1" of "X 1", "X 2" makes the next one "X 2".
            entry.StrUserDisplayName = string.Format("{0} {1}", eTechno, m_entries.Entries.Count + 1);
            m_entries.Entries.Add(entry);
            updateGui();
        }

        private void updateGui()
        {
            // Every change rebuilds all lines from m_entries; no line is kept.
            stackedEntries.Children.Clear();
            foreach (TagIncrementalEntryBase entry in m_entries.Entries)
            {
                Grid line = new Grid { Margin = new Thickness(2) };
                line.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                line.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                line.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                LabelizedTextbox ltbName = new LabelizedTextbox();
                ltbName.setDisplayLabel(Properties.Resources.UcIncrementalEntry_ltbDisplayName);
                ltbName.setValue(entry.StrUserDisplayName);
                // Each line edits its own entry; typing changes the entry without rebuilding, so
                // the text box keeps its focus.
                ltbName.evTextChanged += (sender, e) => entry.StrUserDisplayName = ltbName.getValue();
                ltbName.updateUserTheme(m_currentTheme);
                Grid.SetColumn(ltbName, 0);
                line.Children.Add(ltbName);

                TextBlock tbVariables = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = string.Join(", ", entry.LVariableSpecific.Select(variable => variable.ToString())),
                    Foreground = ColorAdapter.getBrush(m_currentTheme.text_main)
                };
                Grid.SetColumn(tbVariables, 1);
                line.Children.Add(tbVariables);

                CircleButton btnDelete = new CircleButton();
                btnDelete.setPictogram(SegeoPictogram.Delete);
                btnDelete.evCircleButtonClick += (sender) =>
                {
                    // Removed by reference, so only this line's entry goes, even when two entries
                    // share a name.
                    m_entries.Entries.Remove(entry);
                    updateGui();
                };
                btnDelete.updateUserTheme(m_currentTheme);
                Grid.SetColumn(btnDelete, 2);
                line.Children.Add(btnDelete);

                stackedEntries.Children.Add(line);
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Stored before rebuilding, because the lines take their colours from m_currentTheme.
            m_currentTheme = uitheme;
            btnAdd.updateUserTheme(uitheme);
            updateGui();
        }
    }
}
