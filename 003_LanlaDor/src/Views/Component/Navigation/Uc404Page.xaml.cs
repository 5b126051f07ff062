/*
 * Error page control: the plain constructor only loads its XAML, while the other shows the missing
 * key and the exception's details.
 */
using System;
using System.Windows.Controls;

namespace LanlaDor.Views.Component.Navigation
{
    /// <summary>
    /// Logique d'interaction pour Uc404Page.xaml
    /// </summary>
    public partial class Uc404Page : UserControl
    {
        public Uc404Page()
        {
            InitializeComponent();
        }
        public Uc404Page(string _strReason, Exception e)
        {
            InitializeComponent();
            string _strComment = string.Format("Cannot find component with key : {0}", _strReason);
            lblExplicitReason.Content = _strComment;
            // ToString includes the type, message, inner exceptions and stack trace, not only
            // Message.
            tbExceptionBlock.Text = e.ToString();
        }
    }
}
