/*
 * Reuses the secure exponent text box and changes only which dialog opens. It opens the RH
 * exponent dialog, seeded with the inherited coefficient, exponent and owner, and that dialog
 * reports through the base class's update and cancel handlers.
 */
using BraviRen.Dialog;
using SyvoMex.Interfaces;
using System.Windows;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    public class TextboxExponentRHSecure : TextboxExponentSecure
    {
        public TextboxExponentRHSecure(Window parent = null) : base(parent)
        {

        }

        public override void popDialog()
        {
            DialogFactory.getRHExponentValues(new NotifyObjectUpdatedEventHandler(ValuesUpdated_evObjectUpdated), new NotifyDialogCancelledEvent(Dialog_evDialogCancelled), m_strCoeff, m_strExponent, m_owner).ShowDialog();
        }
    }
}
