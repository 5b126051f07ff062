/*
 * Shows one wiki line made of a comment text followed by a hyperlink, coloured from the user's
 * configured theme. setHyperlink stores the target both in filepath and in the hyperlink's
 * NavigateUri. When navigation is requested, the handler reads filepath rather than the URI and
 * opens it only if a file exists at that path. The file opens in a WebBrowser hosted by a new
 * modal window. setWikiLevel gives both text parts the level's font size but applies the margin
 * only to the comment.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Documents;
using System.IO;
using SyvoMex.Interfaces;
using BraviRen.Tools;
using SyvoMex.Model.Themes;

using LanlaDor.Configuration;

namespace LanlaDor.Views.Navigation.Wiki {
    /// <summary>
    /// Interaktionslogik für UcWikiLink.xaml
    /// </summary>
    public partial class UcWikiLink : UserControl, IUserTheme {
        // ======================= Members ================================================
        string filepath = string.Empty;
        // ======================= constructors and related ===============================
        public UcWikiLink() {
            InitializeComponent();
            // Applies the stored user theme at construction, so the comment text starts in the
            // configured input-text colour.
            updateUserTheme( DmConfiguration.getInstance().CfgUser.UserTheme );
        }
        // ======================= callbacks for UI elements ==============================
        public void updateUserTheme( UserTheme theme ) {
            updateUserTheme( theme.main );
        }
        public void updateUserTheme( UITheme uitheme ) {
            tbComment.Foreground = ColorAdapter.getBrush( uitheme.text_input );
        }
        // ======================= public interface =======================================
        public void setWikiLevel( EnuWikiLevel level ) {
            tbComment.FontSize = level.Fontsize;
            hyperlinkValue.FontSize = level.Fontsize;

            tbComment.Margin = level.Margin;
        }
        public void setParagraph( string _strParagraph ) {
            tbComment.Text = _strParagraph;
        }
        public void setHyperlink( string displayValue, string uriValue ) {
            // filepath is assigned before anything that can throw. If new Uri rejects the value,
            // for example a relative path, filepath still holds it. The display text has already
            // been replaced by then, NavigateUri keeps its previous value, and the exception is
            // swallowed.
            try {
                filepath = uriValue;

                hyperlinkValue.Inlines.Clear();
                Run run = new Run( displayValue );
                hyperlinkValue.Inlines.Add( run );
                hyperlinkValue.NavigateUri = new Uri( uriValue );
            }
            catch( Exception ) {
            }

        }

        private void hyperlinkValue_RequestNavigate( object sender, RequestNavigateEventArgs e ) {
            // Only an existing local file is opened; any other target makes the click do nothing
            // here.
            if( File.Exists( filepath ) ) {
                WebBrowser browser = new WebBrowser();
                browser.Navigate( filepath );

                Window win = new Window();
                browser.HorizontalAlignment = HorizontalAlignment.Stretch;
                browser.VerticalAlignment = VerticalAlignment.Stretch;
                win.Content = browser;
                // ShowDialog blocks until the user closes the browser window.
                win.ShowDialog();
            }
        }
    }
}
