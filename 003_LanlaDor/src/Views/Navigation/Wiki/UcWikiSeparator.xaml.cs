/*
 * Provides fixed-height vertical spacing between wiki entries.
 */
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Wiki {
    /// <summary>
    /// Interaktionslogik für UcWikiSeparator.xaml
    /// </summary>
    public partial class UcWikiSeparator : UserControl {
        // ======================= Members ================================================
        // ======================= constructors and related ===============================
        public UcWikiSeparator() {
            InitializeComponent();
            // Equal minimum, maximum and explicit height pin the spacer at 50 whatever room its
            // container offers.
            MinHeight = 50;
            MaxHeight = 50;
            Height = 50;
        }
        /// <summary>
        /// The height is 60 minus the level's SepMargin, so deeper levels get smaller gaps: h1
        /// gives 50, the same as the default constructor, h2 gives 40, and a paragraph gives 10.
        /// </summary>
        public UcWikiSeparator( EnuWikiLevel level ) {
            InitializeComponent();
            MinHeight = 60 - level.SepMargin;
            MaxHeight = 60 - level.SepMargin;
            Height = 60 - level.SepMargin;
        }
        // ======================= callbacks for UI elements ==============================
        // ======================= public interface =======================================
        // ======================= private methods ========================================
    }
}
