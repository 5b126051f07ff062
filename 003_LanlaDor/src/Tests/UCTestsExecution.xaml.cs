/*
 * Lists the tests of one TestGuiObject as rows and marks each row with its result. setTest fills
 * DisplayTests from getTestsAvailable, and reportTest later updates the rows that match a test
 * name. The start button only raises evRequestTestsStart, leaving the run to whoever handles that
 * event.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace LanlaDor.Tests
{
    public partial class UcTestsExecution : UserControl, IUserControlBase, IUserTheme
    {
        public event RequestStartTestsingEventHandler evRequestTestsStart;

        //test to display
        public ObservableCollection<TestExecutionItem> DisplayTests = new ObservableCollection<TestExecutionItem>();

        public UcTestsExecution()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // DataContext is this ObservableCollection instance itself, which setTest clears and
            // refills rather than replaces.
            gridDisplayTests.DataContext = DisplayTests;
            btnStartTests.evClick += BtnStartTests_evClick;
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            btnStartTests.Content = LanlaDor.Properties.Resources.Generic_Start;
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            btnStartTests.updateUserTheme(uitheme);
        }

        /// <summary>
        /// To call when test are ready to be able to be executed
        /// </summary>
        /// <param name="tests"></param>
        public void setTest(TestGuiObject tests)
        {
            // A null test leaves the previous rows in place.
            if (tests == null)
            {
                return;
            }
            // Clearing first means a second call replaces the rows instead of appending to them.
            DisplayTests.Clear();
            foreach (string methodName in tests.getTestsAvailable())
            {
                TestExecutionItem item = new TestExecutionItem();
                item.TestName = methodName;
                DisplayTests.Add(item);
            }
        }

        /// <summary>
        /// To call when a test has an result
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="bResult"></param>
        public void reportTest(string functionName, bool bResult)
        {
            // Every row whose name matches exactly gets the result, so duplicate names are all
            // updated. An unknown name changes nothing.
            foreach (TestExecutionItem item in DisplayTests)
            {
                if (item.TestName.Equals(functionName))
                {
                    item.setResult(bResult);
                }
            }
        }

        #region events_handler
        private void BtnStartTests_evClick(object sender)
        {
            if (evRequestTestsStart != null)
            {
                // The event passes null as the test list, so handlers cannot use it to choose
                // which tests run.
                evRequestTestsStart(this, null);
            }
        }
        #endregion
    }
}
