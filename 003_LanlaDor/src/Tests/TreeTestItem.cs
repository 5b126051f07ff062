/*
 * Node of the available-tests tree. Groups hold a title and child Items, which the constructor
 * creates empty. Leaves also set Type and Test.
 */
using System;
using System.Collections.ObjectModel;

namespace LanlaDor.Tests
{
    public class TreeTestItem
    {
        public TreeTestItem()
        {
            Items = new ObservableCollection<TreeTestItem>();
        }
        public string Title { get; set; }
        public string KeyObject { get; set; }//contains name of the component to find

        public Type Type { get; set; }
        public TestGuiObject Test { get; set; }
        public ObservableCollection<TreeTestItem> Items { get; set; }
    }
}
