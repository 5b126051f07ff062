/*
 * Code-behind for a WPF user control that loads its XAML and exposes the inner text box as a
 * property.
 */
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components
{
    public partial class UcGridTextbox : UserControl
    {
        public UcGridTextbox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads return null until InitializeComponent has assigned tbValue.
        /// </summary>
        public TextBox box
        {
            get { return tbValue;  }
            set { tbValue = value; }
        }
    }
}
