/*
 * Shows a localized message about a newer version and opens links from its text in the system's
 * default handler. Nothing is initialised beyond the XAML, and the text is looked up once, at
 * construction.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using LanlaDor;
using LanlaDor.Controller;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using BraviRen.Tools;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcUpdateVersion.xaml
    /// </summary>
    public partial class UcUpdateVersion : UserControl, IUserControlBase
    {
        public UcUpdateVersion()
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            
        }

        public void localizeComponents()
        {
            // The locale has to be set from the current thread culture before the lookup,
            // otherwise the text would come from whatever locale was last set.
            BraviRen.LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.tbMessage.Text = BraviRen.LibLocalization.getInstance().TranslationDictionnary.get("UcUpdateVersion_Explain");
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the shell open the URL with its registered handler instead of
            // treating it as an executable. Handled stops any further navigation of the same
            // request.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
