/*
 * Defines a fixed set of five wiki levels, four headings and a paragraph, each carrying the font
 * size, margin and separator offset that the wiki controls apply. The constructor is private, so
 * the only instances are the static fields. Each instance computes its layout values once, from
 * its level number, when it is created. The title, paragraph and link controls copy Fontsize and
 * Margin in their setWikiLevel methods, and the separator subtracts SepMargin from 60 to get its
 * height.
 */
using System.Windows;

namespace LanlaDor.Views.Navigation.Wiki {
    public class EnuWikiLevel {
        public static readonly EnuWikiLevel h1 = new EnuWikiLevel( 1 );
        public static readonly EnuWikiLevel h2 = new EnuWikiLevel( 2 );
        public static readonly EnuWikiLevel h3 = new EnuWikiLevel( 3 );
        public static readonly EnuWikiLevel h4 = new EnuWikiLevel( 4 );
        public static readonly EnuWikiLevel p = new EnuWikiLevel( 5 );
        private int level;
        private double fontsize;
        private Thickness margin;
        private int sepMargin;


        private EnuWikiLevel( int _level ) {
            level = _level;
            updateFromWikiLevel( _level );
        }

        public int Level { get { return level; } }
        public double Fontsize { get { return fontsize; } }
        public Thickness Margin { get { return margin; } }
        public int SepMargin { get { return sepMargin; } }


        /// <summary>
        /// Deeper levels get a larger left indent and separator offset and a smaller font: for
        /// example, h3 indents by 40 and uses size 20. p has the same indent and size as h4 but no
        /// bottom margin. A number outside 1 to 5 would leave all three values at their zero
        /// defaults.
        /// </summary>
        private void updateFromWikiLevel( int _level ) {

            if( _level.Equals( 1 ) ) {
                margin = new Thickness( 10, 0, 10, 10 );
                sepMargin = 10;
                fontsize = 36;
            } else if( _level.Equals( 2 ) ) {
                margin = new Thickness( 20, 0, 10, 10 );
                sepMargin = 20;
                fontsize = 28;
            } else if( _level.Equals( 3 ) ) {
                margin = new Thickness( 40, 0, 10, 10 );
                sepMargin = 30;
                fontsize = 20;
            } else if( _level.Equals( 4 ) ) {
                margin = new Thickness( 60, 0, 10, 10 );
                sepMargin = 40;
                fontsize = 16;
            } else if( _level.Equals( 5 ) ) {
                margin = new Thickness( 60, 0, 10, 0 );
                sepMargin = 50;
                fontsize = 16;
            }
        }
    }
}
