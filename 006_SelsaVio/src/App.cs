using System;
using System.Windows;

namespace SelsaVio
{
    /// <summary>
    /// Start of the program: shows the main window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new MainWindow());
        }
    }
}
