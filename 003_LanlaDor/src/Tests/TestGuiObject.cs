/*
 * Base class for GUI tests. A subclass sets its control and target through setComponent, lists its
 * test names and runs them in startTestingInherit. Callers subscribe to evReportResult and call
 * startTesting, which runs the subclass only once both the control and the target are set.
 * Subclasses raise results through onReportResult as a test name and a pass/fail flag.
 */
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using System.Collections.Generic;
using System.Windows.Controls;

namespace LanlaDor.Tests
{
    public abstract class TestGuiObject
    {
        #region attributes
        protected UserControl m_userControlTests = null;

        public UserControl UserControlTests
        {
            get { return m_userControlTests; }
            set { m_userControlTests = value; }
        }

        protected object m_objTargetTest = null;
        public object ObjTargetTest
        {
            get { return m_objTargetTest; }
            set { m_objTargetTest = value; }
        }

        protected int m_iCurrentTest;
        #endregion

        /// <summary>
        /// These names become the rows of UcTestsExecution. The base class never adds to this list,
        /// so a subclass that leaves it empty shows no rows.
        /// </summary>
        protected List<string> m_lTestsAvailable = new List<string>();
        #region events
        public event ReportResultEventHandler evReportResult;
        #endregion

        #region events_proxies

        /// <summary>
        /// Raising the event with no subscriber does nothing.
        /// </summary>
        protected void onReportResult(string functioname, bool bResult)
        {
            if (evReportResult != null)
            {
                evReportResult(this, functioname, bResult);
            }
        }
        #endregion

        #region methods
        public abstract bool startTestingInherit();
        public void setComponent(UserControl control, object target)
        {
            m_userControlTests = control;
            m_objTargetTest = target;
        }
        /// <summary>
        /// To start tests, you must run this function
        /// </summary>
        /// <returns></returns>
        public bool startTesting()
        {
            // A missing control or target returns false without calling the subclass. An empty
            // string still counts as a target.
            if (m_userControlTests == null)
            {
                return false;
            }
            if (m_objTargetTest == null)
            {
                return false;
            }
            return startTestingInherit();
        }
        #endregion

        #region getter setter
        public List<string> getTestsAvailable()
        {
            return m_lTestsAvailable;
        }
        #endregion
    }
}
