/*
 * Renders a wiki heading as a label plus a separator rectangle, both drawn in the subtitle colour
 * of the user's main theme. setWikiLevel sets the label's size through setFontSize and gives the
 * label and the rectangle the same margin, so deeper levels indent both together. The colours are
 * applied from the configured theme at construction and again on each updateUserTheme call.
 */
using System.Windows.Controls;
using SyvoMex.Interfaces;
using BraviRen.Tools;
using SyvoMex.Model.Themes;

using LanlaDor.Configuration;

namespace LanlaDor.Views.Navigation.Wiki {
    /// <summary>
    /// Interaktionslogik für UcWikiTitle.xaml
    /// </summary>
    public partial class UcWikiTitle : UserControl, IUserTheme {
        // ======================= Members ================================================
        // ======================= constructors and related ===============================
        public UcWikiTitle() {
            InitializeComponent();
            updateUserTheme( DmConfiguration.getInstance().CfgUser.UserTheme );
        }
        // ======================= callbacks for UI elements ==============================
        // ======================= public interface =======================================
        public void setTitle( string _strTitle ) {
            lblTitle.Content = _strTitle;
        }
        public void setWikiLevel( EnuWikiLevel _level ) {
            setFontSize( _level.Fontsize );
            // The label and the rectangle share one margin: for example, h2 indents each by 20 on
            // the left and leaves a 10 gap below.
            rectSeparator.Margin = _level.Margin;
            lblTitle.Margin = _level.Margin;
        }


        // ======================= private methods ========================================
        /// <summary>
        /// fits to user main theme
        /// </summary>
        /// <param name="theme">color-theme</param>
        public void updateUserTheme( UserTheme theme ) {
            updateUserTheme( theme.main );
        }
        public void updateUserTheme( UITheme uitheme ) {
            rectSeparator.Fill = ColorAdapter.getBrush( uitheme.text_subtitle );
            lblTitle.Foreground = ColorAdapter.getBrush( uitheme.text_subtitle );
        }
        /// <summary>
        /// setFontSize is public, so a caller can change only the label size without touching the
        /// margins set by setWikiLevel.
        /// </summary>
        public void setFontSize( double _dSize ) {
            lblTitle.FontSize = _dSize;
        }
    }
}
