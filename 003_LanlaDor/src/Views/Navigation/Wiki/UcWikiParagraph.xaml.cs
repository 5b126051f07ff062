/*
 * Displays one block of wiki paragraph text in the subtitle colour of the user's main theme. The
 * constructor applies the configured theme right away. setWikiLevel then copies the level's font
 * size and margin onto the same text block that setParagraph fills, so the two calls can come in
 * either order.
 */
using System.Windows.Controls;
using SyvoMex.Interfaces;
using BraviRen.Tools;
using SyvoMex.Model.Themes;

using LanlaDor.Configuration;

namespace LanlaDor.Views.Navigation.Wiki {
    /// <summary>
    /// Interaktionslogik für UcWikiParagraph.xaml
    /// </summary>
    public partial class UcWikiParagraph : UserControl, IUserTheme {
        // ======================= Members ================================================
        // ======================= constructors and related ===============================
        public UcWikiParagraph() {
            InitializeComponent();
            updateUserTheme( DmConfiguration.getInstance().CfgUser.UserTheme );
        }
        // ======================= callbacks for UI elements ==============================
        public void updateUserTheme( UserTheme theme ) {
            // Only the main UI theme of the user theme is used; any other parts are ignored by
            // this control.
            updateUserTheme( theme.main );
        }
        public void updateUserTheme( UITheme uitheme ) {
            tbParagraphBlock.Foreground = ColorAdapter.getBrush( uitheme.text_subtitle );
        }
        // ======================= public interface =======================================
        public void setParagraph( string _strParagraph ) {
            tbParagraphBlock.Text = _strParagraph;
        }
        public void setWikiLevel( EnuWikiLevel level ) {
            tbParagraphBlock.FontSize = level.Fontsize;
            tbParagraphBlock.Margin = level.Margin;
        }
        // ======================= private methods ========================================
    }
}
