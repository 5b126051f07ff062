using System.ComponentModel;

namespace LanlaDor.Tests
{
    /// <summary>
    /// Row of the tests execution grid: the test name and its last result, empty until the test
    /// reports.
    /// </summary>
    public class TestExecutionItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_strResult = string.Empty;

        public string TestName { get; set; }

        public string Result
        {
            get { return m_strResult; }
        }

        public void setResult(bool bResult)
        {
            m_strResult = bResult ? Properties.Resources.Generic_operation_success : Properties.Resources.Generic_operation_failed;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Result)));
        }
    }
}
