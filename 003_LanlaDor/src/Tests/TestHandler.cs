/*
 * Delegates for requesting a test run by a list of names, reporting one function's pass or fail,
 * and changes in the selected test tree item.
 */
using System.Collections.Generic;

namespace LanlaDor.Tests
{
    public delegate void RequestStartTestsingEventHandler(object sender, List<string> tests);

    public delegate void ReportResultEventHandler(object sender, string functionName, bool bResult);

    public delegate void SelectedTreeTestItemChangedEventHandler(object sender, TreeTestItem item);
}
