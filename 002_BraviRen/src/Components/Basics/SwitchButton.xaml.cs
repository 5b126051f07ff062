/*
 * Wraps a checkbox styled as a switch and raises evCheckChanged with the new state each time its
 * Checked or Unchecked event fires.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour SwitchButton.xaml
    /// </summary>
    public partial class SwitchButton : UserControl, IUserTheme
    {
        //------------------------------------------------------------
        // Events
        //------------------------------------------------------------
        public event CheckHandlerChanged evCheckChanged;

        public SwitchButton()
        {
            InitializeComponent();
        }

        public bool getState()
        {
            // The cast throws if IsChecked is null, which happens only in the indeterminate state.
            return (bool)cbSiwtch.IsChecked;
        }

        private bool setAnimation(String storyboard, double duration)
        {
            // Walks the style's third setter to its control template, finds the named storyboard
            // and sets its first key frame to zero seconds; any missing or mistyped step throws
            // and returns false.
            try
            {
                ((((((this.Resources["OrangeSwitchStyle"] as Style)
                .Setters[2] as Setter).Value as ControlTemplate)
                    .Resources[storyboard] as Storyboard).Children[0] as DoubleAnimationUsingKeyFrames)
                        .KeyFrames[0] as SplineDoubleKeyFrame).KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0));
                return true;
            }
            catch
            {
                return false;
            }
            

        }


        public void setEnable(bool _bEnable)
        {
            // Setting the value raises Checked or Unchecked only when it changes, and through them
            // evCheckChanged.
            this.cbSiwtch.IsChecked = _bEnable;
        }

        private void cbSiwtch_Checked(object sender, RoutedEventArgs e)
        {
            // Send event
            evCheckChanged?.Invoke(this, true);
        }

        private void cbSiwtch_Unchecked(object sender, RoutedEventArgs e)
        {
            // Send event
            evCheckChanged?.Invoke(this, false);
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main section of the theme is passed on, and that overload changes nothing.
            this.updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {

        }
    }
}
