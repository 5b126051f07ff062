/*
 * Code-behind for the welcome page, which only loads its XAML.
 */
using System.Windows.Controls;

namespace LanlaDor.Views
{
    public partial class UcWelcomePage : UserControl
    {
        public UcWelcomePage()
        {
            InitializeComponent();
        }
    }
}
