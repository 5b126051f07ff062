using System.Windows;

namespace LanlaDor.Views.Dialog
{
    /// <summary>
    /// Tells the user that another instance of the program is already running.
    /// </summary>
    public partial class InstanceAlreadyExist : Window
    {
        public InstanceAlreadyExist()
        {
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
