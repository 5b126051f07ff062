/*
 * Wraps a ToggleButton so callers can read or set its checked state, and relays the toggle's
 * Checked handler to subscribers as evCheckChanged with the current state.
 */
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// UcToggleButton.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UcToggleButton : UserControl
    {
        public event CheckHandlerChanged evCheckChanged;

        public UcToggleButton()
        {
            InitializeComponent();
        }

        public bool getState()
        {
            // Throws when IsChecked is null, the indeterminate state.
            return toggleButton.IsChecked.Value;
        }
        public void setEnable(bool bCheck)
        {
            toggleButton.IsChecked = bCheck;
        }

        private void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // With no subscribers the event is null, so the call is skipped.
            if (null != evCheckChanged)
                evCheckChanged(this, getState());
        }
    }
}
