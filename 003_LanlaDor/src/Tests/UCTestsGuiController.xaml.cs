/*
 * Hosts the test tool. gridOptions swaps between the test tree and the execution list, and
 * gridDisplay shows the selected test's control. Picking a tree leaf stores its TestGuiObject in
 * m_test and shows its control. The tests button loads m_test's names into the execution list, and
 * a start request runs m_test and routes each reported result back to the matching row. m_test is
 * the state these handlers share.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Tests
{
    public partial class UcTestsGuiController : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Null until a tree item carrying a Test is chosen. While it is null, start requests do
        /// nothing and setTest leaves the list as it was.
        /// </summary>
        private TestGuiObject m_test = null;

        #region embedded components
        /// <summary>
        /// Both panels are created once and swapped into gridOptions, so returning to one shows the
        /// same instance.
        /// </summary>
        private UcTreeTestAvailable m_treeAvailableTests = new UcTreeTestAvailable();
        private UcTestsExecution m_testExecution = new UcTestsExecution();
        #endregion

        public UcTestsGuiController()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            m_treeAvailableTests.evSelectedTestChanged += M_treeAvailableTests_evSelectedTestChanged;
            // The tree is the panel shown at start.
            updateOptions(m_treeAvailableTests);

            m_testExecution.evRequestTestsStart += M_testExecution_evRequestTestsStart;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {

        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            m_testExecution.updateUserTheme(uitheme);
            stackedMenu.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            btnTestsDisplay.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            btnManageComm.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            btnManageTests.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
        }

        #region methods
        /// <summary>
        /// To call to set options
        /// </summary>
        /// <param name="control"></param>
        public void updateOptions(UserControl control)
        {
            // Clearing first detaches the current panel. A WPF element can have only one parent,
            // so re-adding a panel that is still a child would throw.
            gridOptions.Children.Clear();
            gridOptions.Children.Add(control);
        }

        /// <summary>
        /// To change test
        /// </summary>
        /// <param name="control"></param>
        public void updateGui(UserControl control)
        {
            // Each tree leaf owns one control, so reselecting a test puts the same instance back
            // here after it is detached.
            gridDisplay.Children.Clear();
            gridDisplay.Children.Add(control);
        }

        /// <summary>
        /// Manage connection of the displayed test component
        /// </summary>
        /// <param name="item"></param>
        private void manageConnection(ObjectMapItem item)
        {
            if (gridDisplay.Children.Count > 0)
            {
                UserControl genericSerial = gridDisplay.Children[0] as UserControl;
            }
        }
        #endregion
        #region events_handler
        private void btnTestsDisplay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            updateOptions(m_treeAvailableTests);
        }

        private void M_treeAvailableTests_evSelectedTestChanged(object sender, TreeTestItem item)
        {
            // Items without a Test leave both the display and m_test unchanged.
            if (item != null)
            {
                if (item.Test != null)
                {
                    updateGui(item.Test.UserControlTests);
                    m_test = item.Test;
                }
            }
        }

        private void M_commManager_evConnetionSuccess(object sender, ObjectMapItem item)
        {
            manageConnection(item);
        }

        private void btnManageComm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void btnManageTests_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            updateOptions(m_testExecution);
            // Reloading on every open picks up a test chosen since the last visit.
            m_testExecution.setTest(m_test);
        }

        private void M_testExecution_evRequestTestsStart(object sender, List<string> tests)
        {
            if (m_test == null)
            {
                return;
            }
            // The result handler is subscribed once, before the run, so results raised during the
            // run are reported exactly once.
            m_test.evReportResult -= M_test_evReportResult;
            m_test.evReportResult += M_test_evReportResult;
            // The bool returned by startTesting is not used. Only the reported results change the
            // list.
            m_test.startTesting();
        }

        private void M_test_evReportResult(object sender, string functionName, bool bResult)
        {
            // Rows are matched by name, so the names raised must equal those in getTestsAvailable.
            m_testExecution.reportTest(functionName, bResult);
        }
        #endregion
    }
}
