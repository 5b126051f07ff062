/*
 * Event signature forwarding a sender and Windows Forms mouse event arguments.
 */
using System.Windows.Forms;

namespace LanlaDor.Controller
{
    public delegate void LeftMouseClickEventHandler(object sender, MouseEventArgs e);
}
