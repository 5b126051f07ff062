/*
 * Shows a pictogram glyph inside two stacked rings whose diameter and glyph font size follow the
 * application size. The constructor builds the XAML tree before running the two setup hooks, since
 * those hooks can only reach named elements after that. Colours come from the theme's main part:
 * the background fills the outer ring, and the main text colour draws both the inner ring's
 * outline and the glyph.
 */
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Resizing;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using System.Windows.Controls;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Composant : Pictogrammes de l'utilisateur
    /// </summary>
    public partial class RoundPicto : UserControl, IUserControlBase, IUserTheme, IResizeApplication
    {
        public RoundPicto()
        {
            this.InitializeComponent();

            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void setPictogram(SegeoPictogram picto)
        {
            this.lblUserPicto.Content = picto.StrValue;
        }

        public void initializeInternalComponents()
        {

        }

        public void localizeComponents()
        {

        }

        /// <summary>
        /// Both rings always get the same square size, so getPictoSize can read it back from
        /// BorderRing's width alone.
        /// </summary>
        public void setPictoSize(int size)
        {
            this.BorderRing.Width = this.BorderRing.Height = size;
            this.BackgroundRing.Width = this.BackgroundRing.Height = size;
        }

        public void shortDisplay(bool bDisplayState)
        {

        }

        public void updateFontCoefficient(double coefficient)
        {

        }

        public void updateScreenSize(eApplicationSize appSize)
        {
            // For example, Medium gives 60-unit rings and a 24 font. Any size other than these
            // three leaves the current values unchanged.
            if (appSize.Equals(eApplicationSize.Fullscreen))
            {
                this.setPictoSize(80);
                this.lblUserPicto.FontSize = 48;
            }
            else if (appSize.Equals(eApplicationSize.Medium))
            {
                this.setPictoSize(60);
                this.lblUserPicto.FontSize = 24;
            }
            else if (appSize.Equals(eApplicationSize.Small))
            {
                this.setPictoSize(40);
                this.lblUserPicto.FontSize = 12;
            }
        }

        public double getPictoSize()
        {
            return this.BorderRing.Width;
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.BorderRing.Fill = ColorAdapter.getBrush(uitheme.background);
            this.BackgroundRing.Stroke = ColorAdapter.getBrush(uitheme.text_main);
            this.lblUserPicto.Foreground= ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
