using System;
using System.Collections.Generic;
using System.Windows.Controls;

using BraviRen.Components.Basics;

using LanlaDor.Views.Component.Navigation;

namespace LanlaDor.Controller
{
    /// <summary>
    /// Registry of the program's pages, each under the key of its left menu item, and of the
    /// dashboard's widget lines under their function key. It records the page shown before the
    /// current one, for the back buttons.
    /// </summary>
    public class Controller
    {
        private static Controller m_oInstance = null;

        private readonly List<Tuple<LeftMenuItem, UserControl>> m_lControls = new List<Tuple<LeftMenuItem, UserControl>>();
        private readonly Dictionary<string, UcWidgetLine> m_dicWidgetLines = new Dictionary<string, UcWidgetLine>();

        private string m_strCurrentPage = null;
        private string m_strLastNavigationPage = null;

        public static Controller getInstance()
        {
            if (m_oInstance == null)
                m_oInstance = new Controller();
            return m_oInstance;
        }

        private Controller()
        { }

        /// <summary>
        /// Registers a page under its menu item; a page already registered under the same key is
        /// replaced. The page becomes the current one when it is shown.
        /// </summary>
        public void add(LeftMenuItem item, UserControl control)
        {
            m_lControls.RemoveAll(pair => pair.Item1.getKey().Equals(item.getKey()));
            m_lControls.Add(new Tuple<LeftMenuItem, UserControl>(item, control));
            control.Loaded += (sender, e) => setCurrentPage(item.getKey());
        }

        public List<Tuple<LeftMenuItem, UserControl>> getControls()
        {
            return m_lControls;
        }

        /// <summary>
        /// The page registered under the key, or null.
        /// </summary>
        public UserControl getUIComponent(string key)
        {
            Tuple<LeftMenuItem, UserControl> pair = m_lControls.Find(p => p.Item1.getKey().Equals(key));
            return pair?.Item2;
        }

        /// <summary>
        /// Showing another page than the current one records the current one as the last
        /// navigation page.
        /// </summary>
        private void setCurrentPage(string key)
        {
            if (!key.Equals(m_strCurrentPage))
            {
                m_strLastNavigationPage = m_strCurrentPage;
                m_strCurrentPage = key;
            }
        }

        public LeftMenuItem getLeftMenuItem(string key)
        {
            Tuple<LeftMenuItem, UserControl> pair = m_lControls.Find(p => p.Item1.getKey().Equals(key));
            return pair?.Item1;
        }

        public string getLastNavigationPage()
        {
            return m_strLastNavigationPage;
        }

        public void addFunctions(string key, UcWidgetLine line)
        {
            m_dicWidgetLines[key] = line;
        }

        public UcWidgetLine getWidgetLineFunction(string key)
        {
            UcWidgetLine line;
            return m_dicWidgetLines.TryGetValue(key, out line) ? line : null;
        }
    }
}
