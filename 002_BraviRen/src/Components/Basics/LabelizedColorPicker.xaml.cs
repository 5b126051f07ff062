/*
 * A labelled color field whose chosen color lives only as tbValue's background brush. Both
 * setColor and a pick in the Xceed color picker write that brush, and getColor reads its channels
 * back into a SyvoMex Color.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.UI;
using BraviRen.Tools;
using Color = SyvoMex.Model.UI.Color;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedColorPicker.xaml
    /// </summary>
    public partial class LabelizedColorPicker : UserControl, IUserTheme
    {
        public LabelizedColorPicker()
        {
            this.InitializeComponent();
            // Without this subscription, picks in the color picker would never reach tbValue.
            this.colorPickerSelect.SelectedColorChanged += ColorPickerSelect_SelectedColorChanged;

        }
        public void setDisplayLabel(string _strValue)
        {
            this.lblDisplaytext.Content = _strValue;
            // The " : " suffix is added only when the text has no colon, e.g. "Fill" becomes "Fill
            // : " but "Fill:" is kept as is.
            if (!(this.lblDisplaytext.Content as string).Contains(":")) { this.lblDisplaytext.Content = _strValue + " : "; }
        }
        public void setColor(Color color)
        {
            this.tbValue.Background = ColorAdapter.getBrush(color);


        }
        public Color getColor()
        {
            // Each cast assumes tbValue.Background is a SolidColorBrush. Only the ARGB channels
            // are copied.
            return new Color { A = (this.tbValue.Background as SolidColorBrush).Color.A, B = (this.tbValue.Background as SolidColorBrush).Color.B, G = (this.tbValue.Background as SolidColorBrush).Color.G, R = (this.tbValue.Background as SolidColorBrush).Color.R };
        }
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblDisplaytext.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.colorPickerSelect.Foreground = ColorAdapter.getBrush(uitheme.text_input);
        }

        private void ColorPickerSelect_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            // Clearing the picker gives a null NewValue, which leaves the current brush unchanged.
            if (e.NewValue.HasValue)
            {
                if (e.NewValue.HasValue)
                {
                    // The constructor takes the channels in the order A, R, G, B.
                    Color color = new Color(e.NewValue.Value.A, e.NewValue.Value.R, e.NewValue.Value.G, e.NewValue.Value.B);
                    this.tbValue.Background = ColorAdapter.getBrush(color);
                }
            }
        }
    }
}
