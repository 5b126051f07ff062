using System.Collections.Generic;
using System.Windows;

namespace SelsaVio.Controller
{
    /*  Pages of the main window, by key
     */
    public class ViewController
    {
        private static ViewController m_oInstance = null;
        private Dictionary<string, UIElement> m_dicViews = new Dictionary<string, UIElement>();

        private ViewController()
        {
        }

        public static ViewController getInstance()
        {
            if (m_oInstance == null) m_oInstance = new ViewController();
            return m_oInstance;
        }

        /*  Register a page under its key; a key registered again takes the new page
         */
        public void add(string key, UIElement element)
        {
            m_dicViews[key] = element;
        }

        /*  The page of a key, null when the key is not registered
         */
        public UIElement get(string key)
        {
            UIElement element;
            return m_dicViews.TryGetValue(key, out element) ? element : null;
        }
    }
}
