/*
 * A user control that loads a production statistics file the user picks and shows it in four
 * parts: the state machine header, per-step statistics, per-step summaries and global totals. The
 * open button's callback gives the chosen path to the ProductionTimeStatistics singleton, calls
 * read(), then calls updateProductionStatistics, which fills every section from that singleton and
 * closes its logger. The search box only rebuilds the per-step statistics list, keeping the rows
 * whose JSON text contains the typed string. Two expander containers built in field initializers
 * hold the generated rows. The stored UITheme colours each row as it is created.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using LanlaDor.Controller.Production;
using LanlaDor.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using LanlaDor.Model.Production;
using LanlaDor.Configuration;
using BraviRen.Components.Basics;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Logique d'interaction pour UcProductionStatistics.xaml
    /// </summary>
    public partial class UcProductionStatistics : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Filter typed in the search box; the search handlers write it and updateStepsStatistics
        /// reads it. An empty string means no filtering. Matching uses string.Contains, which is
        /// ordinal and case-sensitive, so "tag" does not match "Tag".
        /// </summary>
        private string m_strFilterValue = string.Empty;
        /// <summary>
        /// Outer container for the per-step statistics rows. It exists from construction so
        /// initializeInternalComponents can add it to stackedStepStatistics; its rows are cleared
        /// and rebuilt on every refresh.
        /// </summary>
        private ExpanderContainer expanderStatistics = new();
        public UcProductionStatistics()
        {
            // Must run first so that the XAML-named elements (btnOpen, tbSearch, the stack panels
            // and labels) exist before the next two calls wire events and set texts on them.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Outer container for the per-step summary rows built from DicStepSummary. It is added to
        /// stackedStepSummary once, in initializeInternalComponents.
        /// </summary>
        private ExpanderContainer expanderSummary = new();
        /// <summary>
        /// Newly built step rows take their colours from this field; updateUserTheme(UITheme)
        /// assigns it, so rows created after a theme change use the current theme.
        /// </summary>
        private UITheme m_currentUiTheme = new UITheme();
        /// <summary>
        /// Update GUI element
        /// </summary>
        private void updateProductionStatistics()
        {
            // Expects read() to have already loaded the singleton, because every step below only
            // reads its properties.
            updateStateMachine();
            // Each outer container is collapsed before its rows are replaced, so a newly loaded
            // file opens with both lists folded.
            expanderStatistics.updateCollapsedState(true);
            updateStepsStatistics();
            expanderSummary.updateCollapsedState(true);
            updateStepsSummary();
            updateGlobalSummary();
            // Runs last, after all four sections have taken their values from the singleton.
            ProductionTimeStatistics.getInstance().closeLogger();
        }

        /// <summary>
        /// Fills the fixed header labels; numeric values are shown with their default ToString
        /// text.
        /// </summary>
        private void updateStateMachine()
        {
            lblDmVersion.setValue(ProductionTimeStatistics.getInstance().StrDMVersion);
            lblSmName.setValue(ProductionTimeStatistics.getInstance().StrSMName);
            lblSmVersion.setValue(ProductionTimeStatistics.getInstance().ISMVersion.ToString());
            lblTagNumber.setValue(ProductionTimeStatistics.getInstance().UiTags.ToString());
            lblStartTime.setValue(ProductionTimeStatistics.getInstance().StrDateStart);
        }

        private void updateStepsStatistics()
        {
            // Clearing first is what stops each keystroke from adding a second copy of the rows
            // already shown.
            expanderStatistics.clearUIElements();

            // One collapsed child expander per step, in LSteps order, titled with the step name
            // and key.
            foreach (SmiTimeStatistics sts  in ProductionTimeStatistics.getInstance().LSteps)
            {
                // With an empty filter every step is shown. Otherwise only steps whose toJson()
                // text contains the filter are kept, so the match runs over the whole serialized
                // step rather than one field. Both branches build the same row.
                if (m_strFilterValue.Equals(string.Empty))
                {
                    ExpanderContainer stepExpander = new();
                    stepExpander.setTitles(sts.StrName, sts.StrKey);
                    addStatistics(sts, stepExpander);
                    stepExpander.updateCollapsedState(true);
                    expanderStatistics.addUIElement(stepExpander);
                }
                else
                {
                    // Example: with filter "Rej", a step is kept only if the exact substring "Rej"
                    // occurs somewhere in its JSON text.
                    if (sts.toJson().Contains(m_strFilterValue))
                    {
                        ExpanderContainer stepExpander = new();
                        stepExpander.setTitles(sts.StrName, sts.StrKey);
                        addStatistics(sts, stepExpander);
                        stepExpander.updateCollapsedState(true);
                        expanderStatistics.addUIElement(stepExpander);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one collapsed expander per DicStepSummary entry, in dictionary enumeration order.
        /// The search filter does not apply to this list.
        /// </summary>
        private void updateStepsSummary()
        {
            expanderSummary.clearUIElements();

            foreach (KeyValuePair<string, SmiTimeStatistics> key in ProductionTimeStatistics.getInstance().DicStepSummary)
            {

                ExpanderContainer stepExpander = new();
                stepExpander.setTitles(key.Value.StrName, key.Value.StrKey);
                addSummary(key.Value, stepExpander);
                stepExpander.updateCollapsedState(true);
                // Needed here because addSummary, unlike addStatistics, themes only the labels and
                // not the expander that holds them.
                stepExpander.updateUserTheme(m_currentUiTheme);
                expanderSummary.addUIElement(stepExpander);
            }
        }

        /// <summary>
        /// Totals for the whole file. GlobalTimeSpan uses TimeSpan's default text, for example
        /// "01:02:03" for one hour, two minutes and three seconds.
        /// </summary>
        private void updateGlobalSummary()
        {
            lblGlobalTagNumber.setValue(ProductionTimeStatistics.getInstance().UiGlobalTags.ToString());
            lblGlobalTime.setValue(ProductionTimeStatistics.getInstance().GlobalTimeSpan.ToString());
            lblGlobalRepeat.setValue(ProductionTimeStatistics.getInstance().IGlobalRepeat.ToString());
            lblGlobalReject.setValue(ProductionTimeStatistics.getInstance().IGlobalReject.ToString());
        }

        /// <summary>
        /// Adds the message row only when StrMessage is neither null nor empty. The tag, step time,
        /// verification time and user action rows are always added. Every label takes
        /// m_currentUiTheme before it is added.
        /// </summary>
        private void addStatistics(SmiTimeStatistics sts, ExpanderContainer expander)
        {
            if (sts.StrMessage != null && !sts.StrMessage.Equals(string.Empty))
            {
                LabelizedLabel lblStepMessage = new(" Message : ");
                lblStepMessage.setValue(sts.StrMessage);
                lblStepMessage.updateUserTheme(m_currentUiTheme);
                expander.addUIElement(lblStepMessage);
            }

            LabelizedLabel lblNumberTag = new("Number of tags processed : ");
            lblNumberTag.setValue(sts.ITags.ToString());
            lblNumberTag.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblNumberTag);

            LabelizedLabel lblStepTime = new("Step time : ");
            lblStepTime.setValue(sts.DStepTime.ToString());
            lblStepTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblStepTime);

            LabelizedLabel lblVerificationTime = new("Verification time : ");
            lblVerificationTime.setValue(sts.DActionTime.ToString());
            lblVerificationTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblVerificationTime);

            LabelizedLabel lblUserAction = new("User Action : ");
            lblUserAction.setValue(sts.StrActionType.ToString());
            lblUserAction.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblUserAction);

            // Themes the step container itself after its labels are added.
            expander.updateUserTheme(m_currentUiTheme);
        }

        /// <summary>
        /// Lays out three groups (done, repeat, reject), each giving a count, a step time and a
        /// verification time. The message row follows the same non-null, non-empty rule as in
        /// addStatistics.
        /// </summary>
        private void addSummary(SmiTimeStatistics sts, ExpanderContainer expander)
        {
            if (sts.StrMessage != null && !sts.StrMessage.Equals(string.Empty))
            {
                LabelizedLabel lblStepMessage = new(" Message : ");
                lblStepMessage.setValue(sts.StrMessage);
                lblStepMessage.updateUserTheme(m_currentUiTheme);
                expander.addUIElement(lblStepMessage);
            }

            LabelizedLabel lblNumberTag = new("Global Number of tags done : ");
            lblNumberTag.setValue(sts.ITags.ToString());
            lblNumberTag.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblNumberTag);

            // Here the theme is set before the value; both are applied before the label is added,
            // so the result is the same as in the other rows.
            LabelizedLabel lblDone = new LabelizedLabel(" Done : ");
            lblDone.updateUserTheme(m_currentUiTheme);
            lblDone.setValue(sts.IStepDone.ToString());
            expander.addUIElement(lblDone);

            LabelizedLabel lblStepTime = new("Step time : ");
            lblStepTime.setValue(sts.DDoneStepTime.ToString());
            lblStepTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblStepTime);

            LabelizedLabel lblVerificationTime = new("Verification time : ");
            lblVerificationTime.setValue(sts.DDoneActionTime.ToString());
            lblVerificationTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblVerificationTime);

            // Gets no value and works as a heading for the repeat rows that follow; " Reject : "
            // below plays the same role for the reject rows.
            LabelizedLabel lblRepeat = new LabelizedLabel(" Repeat : ");
            lblRepeat.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblRepeat);

            LabelizedLabel lblRepeatValue = new("Number of repeat : ");
            lblRepeatValue.setValue(sts.IRepeat.ToString());
            lblRepeatValue.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblRepeatValue);

            LabelizedLabel lblStepRepeatTime = new("Step time : ");
            lblStepRepeatTime.setValue(sts.DRepeatStepTime.ToString());
            lblStepRepeatTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblStepRepeatTime);

            LabelizedLabel lblVerificationRepeatTime = new("Verification time : ");
            lblVerificationRepeatTime.setValue(sts.DRepeatActionTime.ToString());
            lblVerificationRepeatTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblVerificationRepeatTime);

            LabelizedLabel lblReject = new LabelizedLabel(" Reject : ");
            lblReject.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblReject);

            LabelizedLabel lblRejectValue = new("Number of reject : ");
            lblRejectValue.setValue(sts.IReject.ToString());
            lblRejectValue.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblRejectValue);

            LabelizedLabel lblStepRejectTime = new("Step time : ");
            lblStepRejectTime.setValue(sts.DRejectStepTime.ToString());
            lblStepRejectTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblStepRejectTime);

            LabelizedLabel lblVerificationRejectTime = new("Verification time : ");
            lblVerificationRejectTime.setValue(sts.DRejectActionTime.ToString());
            lblVerificationRejectTime.updateUserTheme(m_currentUiTheme);
            expander.addUIElement(lblVerificationRejectTime);
       }

        /// <summary>
        /// Clearing the search box resets the filter and rebuilds the list, so all steps come back.
        /// </summary>
        private void TbSearch_evTextEmpty(object sender)
        {
            m_strFilterValue = string.Empty;
            updateStepsStatistics();
        }

        /// <summary>
        /// Each text change rebuilds the whole step list from LSteps using the new filter.
        /// </summary>
        private void TbSearch_evTextChange(object sender, string strTextValue)
        {
            m_strFilterValue = strTextValue;
            updateStepsStatistics();
        }


        /// <summary>
        /// Initialize all internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            btnOpen.setPictogram(SyvoMex.Icons.SegeoPictogram.Folder);
            // These handlers are subscribed once per call. Calling this method a second time would
            // subscribe them twice and add the same containers to the panels again.
            btnOpen.evCircleButtonClick += BtnOpen_evCircleButtonClick;
            tbSearch.evTextChange += TbSearch_evTextChange;
            tbSearch.evTextEmpty += TbSearch_evTextEmpty;
            // The containers created in the field initializers are placed in the XAML stack panels
            // here; that is their only link to the visual tree.
            stackedStepStatistics.Children.Add(expanderStatistics);
            stackedStepSummary.Children.Add(expanderSummary);
        }

        /// <summary>
        /// Update language label of internal elements
        /// </summary>
        public void localizeComponents()
        {
            // Tooltips, section names and the search placeholder come from the resource file,
            // while the field labels below are fixed English strings.
            btnOpen.setTooltipTitle(LanlaDor.Properties.Resources.UcProductionStatistics_btnOpen_title);
            btnOpen.setTooltipExplanation(LanlaDor.Properties.Resources.UcProductionStatistics_btnOpen_explain);
            sectionStateMachine.setSectionName(LanlaDor.Properties.Resources.UcProductionStatistics_sectionStateMachine);
            sectionStepStatistics.setSectionName(LanlaDor.Properties.Resources.UcProductionStatistics_sectionStepStatistics);
            sectionStepSummary.setSectionName(LanlaDor.Properties.Resources.UcProductionStatistics_sectionStepSummary);
            sectionGlobalSummary.setSectionName(LanlaDor.Properties.Resources.UcProductionStatistics_sectionGlobalSummary);

            lblDmVersion.setDisplayLabel("Device Manager Version : ");
            lblSmName.setDisplayLabel("State Machine Name : ");
            lblSmVersion.setDisplayLabel("State Machine Version : ");
            lblTagNumber.setDisplayLabel("Number of Tags : ");
            lblStartTime.setDisplayLabel("Start Time : ");

            lblGlobalTagNumber.setDisplayLabel("Global Number of tags done : ");
            lblGlobalTime.setDisplayLabel("Global time : ");
            lblGlobalRepeat.setDisplayLabel("Global Repeat : ");
            lblGlobalReject.setDisplayLabel("Global Reject : ");
            tbSearch.setPlaceholderValue(LanlaDor.Properties.Resources.UcProductionStatistics_tbSearch_Placeholder);

            // The outer containers reuse their section names as titles, with an empty second
            // title.
            expanderStatistics.setTitles(LanlaDor.Properties.Resources.UcProductionStatistics_sectionStepStatistics, string.Empty);
            expanderSummary.setTitles(LanlaDor.Properties.Resources.UcProductionStatistics_sectionStepSummary, string.Empty);
        }

        /// <summary>
        /// Update UI theme with new parameter
        /// </summary>
        /// <param name="theme">new theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the UserTheme is used; the call forwards to the UITheme
            // overload.
            updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update UI theme with one color theme element
        /// </summary>
        /// <param name="uitheme">new theme element</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Stored before anything else, so rows built by later refreshes or filter changes use
            // this theme.
            m_currentUiTheme = uitheme;
            // The title colour comes from the theme's text_main value through ColorAdapter.
            lblTitleProdStatistics.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            
            sectionStateMachine.updateUserTheme(uitheme);
            sectionStepStatistics.updateUserTheme(uitheme);
            sectionStepSummary.updateUserTheme(uitheme);
            sectionGlobalSummary.updateUserTheme(uitheme);

            btnOpen.updateUserTheme(uitheme);
            lblDmVersion.updateUserTheme(uitheme);
            lblSmName.updateUserTheme(uitheme);
            lblSmVersion.updateUserTheme(uitheme);
            lblTagNumber.updateUserTheme(uitheme);
            lblStartTime.updateUserTheme(uitheme);

            lblGlobalTagNumber.updateUserTheme(uitheme);
            lblGlobalTime.updateUserTheme(uitheme);
            lblGlobalRepeat.updateUserTheme(uitheme);
            lblGlobalReject.updateUserTheme(uitheme);

            expanderStatistics.updateUserTheme(uitheme);
            expanderSummary.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Set background color of all display zone element
        /// </summary>
        /// <param name="_brTarget">new brush to use</param>
        public void setBackgroundColor(System.Windows.Media.Brush _brTarget)
        {

        }

        /// <summary>
        /// Set foreground color of all display text
        /// </summary>
        /// <param name="_brTarget">new brush to use</param>
        public void setColor(System.Windows.Media.Brush _brTarget)
        {

        }

        /// <summary>
        /// Set new font size of internal element
        /// </summary>
        /// <param name="_dSize">new font size to use</param>
        public void setFontSize(double _dSize)
        {

        }

        #region callback
        private void BtnOpen_evCircleButtonClick(object sender)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The dialog offers one filter built from FILE_EXTENTION. For an extension "e", the
            // filter string is "Production statistics .e|*.e".
            openFileDialog.Filter = $"Production statistics .{ProductionTimeStatistics.FILE_EXTENTION}|*.{ProductionTimeStatistics.FILE_EXTENTION}";
            openFileDialog.FilterIndex = 0;
            // ShowDialog returns a nullable bool, so both false and null count as cancel and leave
            // the current display unchanged.
            if (openFileDialog.ShowDialog() == true)
            {
                string strStatisticsPath = openFileDialog.FileName;
                // The order is required: set the path, load the file, then refresh the display,
                // because updateProductionStatistics reads only what read() has loaded into the
                // singleton.
                ProductionTimeStatistics.getInstance().setLogfilePath(strStatisticsPath);
                ProductionTimeStatistics.getInstance().read();
                updateProductionStatistics();
            }
        }
        #endregion
    }
}
