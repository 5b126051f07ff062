/*
 * Draws a pictogram centred in two ellipses and paints them with the default theme at
 * construction. The inner ellipse takes the background colour, and the outer ellipse and glyph
 * take the main text colour, so the outer one shows as a ring.
 */
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour CirclePicto.xaml
    /// </summary>
    public partial class CirclePicto : UserControl,IUserControlBase,IUserTheme
    {
        public CirclePicto()
        {
            this.InitializeComponent();

            this.initializeInternalComponents();

            this.localizeComponents();

        }

        public void initializeInternalComponents()
        {
            this.updateUserTheme(new UserTheme().component);
        }

        #region IUserControlBase

        public void localizeComponents()
        {
            
        }

        #endregion IUserControlBase

        #region IUserTheme

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            this.elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            this.lblPicto.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion IUserTheme

        public void setPictogram(SegeoPictogram picto)
        {
            this.lblPicto.Content = picto.StrValue;
        }

        /// <summary>
        /// Scales everything from one width: for 40 the outer ellipse is 40 wide, the inner 36 and
        /// the glyph font 10; heights are left unchanged.
        /// </summary>
        public void setSize(double dSize)
        {
            this.elOuter.Width = dSize;
            this.elInner.Width = dSize - 4.0;
            this.lblPicto.FontSize = dSize / 4.0;
        }

    
    }
}
