using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

using LanlaDor.Configuration;

namespace LanlaDor.Views.Navigation.Wiki {
    /// <summary>
    /// Builds the help pages from the wiki items: titles, paragraphs, links and separators, one
    /// under the other.
    /// </summary>
    public class WikiFactory {
        // ======================= Members ================================================
        private static WikiFactory m_instance = null;
        // ======================= constructors and related ===============================
        private WikiFactory() {
        }

        /// <summary>
        /// Created on first call, without locking. The factory keeps no state: each call builds a
        /// new page.
        /// </summary>
        public static WikiFactory getInstance() {
            if( m_instance == null ) {
                m_instance = new WikiFactory();
            }
            return m_instance;
        }
        // ======================= public interface =======================================
        /// <summary>
        /// About page: presentation, software version, supported hardware, then a link to each
        /// guide found in the documentation folder.
        /// </summary>
        public UserControl getAbout() {
            // Sections stack in this order; each separator takes the level of the section it
            // closes.
            StackPanel stackedPage = new StackPanel();

            stackedPage.Children.Add( getTitle( Properties.Resources.UcWikiPage_About_title, EnuWikiLevel.h1 ) );
            stackedPage.Children.Add( getParagraph( Properties.Resources.UcWikiPage_About_presentation_text, EnuWikiLevel.p ) );
            stackedPage.Children.Add( new UcWikiSeparator( EnuWikiLevel.h1 ) );

            stackedPage.Children.Add( getTitle( Properties.Resources.UcWikiPage_About_Software, EnuWikiLevel.h2 ) );
            stackedPage.Children.Add( getTitle( Properties.Resources.UcWikiPage_About_versions, EnuWikiLevel.h3 ) );
            stackedPage.Children.Add( getParagraph( Versions.getSoftwareVersion(), EnuWikiLevel.p ) );
            stackedPage.Children.Add( new UcWikiSeparator( EnuWikiLevel.h2 ) );

            stackedPage.Children.Add( getTitle( Properties.Resources.UcWikiPage_About_supportedHardware, EnuWikiLevel.h2 ) );
            stackedPage.Children.Add( getParagraph( Properties.Resources.UcWikiPage_About_supporteDescription, EnuWikiLevel.p ) );
            stackedPage.Children.Add( new UcWikiSeparator( EnuWikiLevel.h2 ) );

            stackedPage.Children.Add( getTitle( Properties.Resources.UcWikiPage_About_documentations, EnuWikiLevel.h2 ) );
            string strDocumentationFolder = DmConfiguration.getInstance().getDocumentationFolder();
            // Without a documentation folder the documentations title stays, with no link under
            // it.
            if( Directory.Exists( strDocumentationFolder ) ) {
                ConfigurationDocumentation documentation = new ConfigurationDocumentation( strDocumentationFolder );
                // Key: text shown; value: file path relative to the documentation folder.
                foreach( KeyValuePair<string, string> doc in documentation.getFoundDocumentations() ) {
                    UcWikiLink link = new UcWikiLink();
                    link.setWikiLevel( EnuWikiLevel.p );
                    link.setParagraph( doc.Key );
                    // The target is made absolute from the folder, so it does not depend on the
                    // current directory.
                    link.setHyperlink( doc.Value, Path.GetFullPath( Path.Combine( strDocumentationFolder, doc.Value ) ) );
                    stackedPage.Children.Add( link );
                }
            }

            ScrollViewer scroll = new ScrollViewer();
            // The scroll bar appears only when the page is taller than its space.
            scroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scroll.Content = stackedPage;

            // Returned as a UserControl, like the other pages.
            UserControl page = new UserControl();
            page.Content = scroll;
            return page;
        }
        // ======================= private methods ========================================
        private UcWikiTitle getTitle( string strTitle, EnuWikiLevel level ) {
            UcWikiTitle title = new UcWikiTitle();
            title.setTitle( strTitle );
            title.setWikiLevel( level );
            return title;
        }

        private UcWikiParagraph getParagraph( string strParagraph, EnuWikiLevel level ) {
            UcWikiParagraph paragraph = new UcWikiParagraph();
            paragraph.setParagraph( strParagraph );
            paragraph.setWikiLevel( level );
            return paragraph;
        }
    }
}
