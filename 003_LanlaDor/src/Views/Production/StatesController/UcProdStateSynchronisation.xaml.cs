using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// View of the synchronisation step: how many tags of the batch are ready for the following
    /// steps, and each tag with its state. The step reports a Tuple of the tags (key to ready),
    /// whether the awaited steps are finished, and a message.
    /// </summary>
    public partial class UcProdStateSynchronisation : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// Last state object given to update, returned by get. It stays null until the first
        /// update.
        /// </summary>
        private StateMachineStateObject m_currentStateMachineObject;
        /// <summary>
        /// Kept so that tag rows built later take the current theme colours.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        public UcProdStateSynchronisation()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Tag);
            stateProgression.setResultUnknownState();
            // Applies the configured user theme at build time, so the view is themed before its
            // first report.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.StateMachineItem_CommonSynchronisation);
            sectionCheckSynchro.SectionTitle = Properties.Resources.UcProdStateSynchronisation_sectionCheckSynchro;
            lblNbTags.setDisplayLabel(Properties.Resources.UcProdStateSynchronisation_lblNbTagsLabel);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Rows already built keep their old colours. The next report rebuilds them with this
            // theme.
            m_currentTheme = uitheme;
            wTitle.updateUserTheme(uitheme);
            sectionCheckSynchro.updateUserTheme(uitheme);
            lblNbTags.updateUserTheme(uitheme);
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
        }

        /// <summary>
        /// Shows the tags of the step's report.
        /// </summary>
        private void updateTags(object report)
        {
            // Any other object, including null, is ignored, and the display keeps the last tags
            // shown. The dictionary maps a tag key to whether that tag is ready.
            if (!(report is Tuple<Dictionary<int, bool>, bool, string> tags))
                return;

            stateProgression.setProgressionMessage(tags.Item3);
            // Ready count over total, e.g. 3 ready tags out of 5 in the batch shows "3 / 5".
            lblNbTags.setValue(string.Format("{0} / {1}", tags.Item1.Count(x => x.Value), tags.Item1.Count));

            // The rows are rebuilt from scratch on every report, so a tag missing from the new
            // dictionary disappears from the list.
            stackedTags.Children.Clear();
            foreach (KeyValuePair<int, bool> tag in tags.Item1)
            {
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
                CirclePicto picto = new CirclePicto();
                // A tag that is not ready shows the question mark, not an error glyph.
                picto.setPictogram(tag.Value ? SegeoPictogram.StatusCircleCheckmark : SegeoPictogram.StatusCircleQuestionMark);
                picto.updateUserTheme(m_currentTheme);
                row.Children.Add(picto);
                row.Children.Add(new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(5, 0, 0, 0),
                    Text = TagProductionController.getInstance().getTagName(tag.Key),
                    Foreground = ColorAdapter.getBrush(m_currentTheme.text_main)
                });
                stackedTags.Children.Add(row);
            }
        }

        #region IStateMachineUserControl
        public object get()
        {
            return m_currentStateMachineObject;
        }

        /// <summary>
        /// The view takes no input object; the tags come only through update and the process
        /// reports.
        /// </summary>
        public void set(object o)
        {
        }

        public void setTitle(string title)
        {
            wTitle.setTitle(title);
        }

        public void update(StateMachineStateObject so)
        {
            m_currentStateMachineObject = so;
            // A null state object still replaces the stored one, but leaves the tags list as it
            // was.
            updateTags(so?.OCurrentStateObject);
        }

        /// <summary>
        /// This view has no adapter settings, so the file name handed on by the factory changes
        /// nothing.
        /// </summary>
        public void setGuiAdapterFile(string filename)
        {
        }

        public void startProcess(object startObject)
        {
            // Only the result is reset; the tags of the previous run stay shown until the next
            // report.
            stateProgression.setResultUnknownState();
        }

        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            stateProgression.setProgressionPurcentage(purcentage);
            updateTags(progressionObject);
        }

        public void completedProcess(bool bResult, object completedObject)
        {
            stateProgression.setResultState(bResult, true);
            updateTags(completedObject);
        }

        public void templateComponent()
        {
        }
        #endregion
    }
}
