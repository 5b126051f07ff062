using System.Windows;

using SyvoMex.Icons;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Ok / Cancel window hosting one dialog sheet item; DialogFactory builds and fills it.
    /// </summary>
    public class DialogSheet : DialogOkCancel
    {
        /// <summary>
        /// With a simple OK the OK button confirms and closes the dialog even when the hosted
        /// control gives no values (messages, confirmations).
        /// </summary>
        private bool m_bSimpleOk = false;

        public DialogSheet(Window parent = null) : base(parent)
        {
            // Runs after DialogOkCancel's own OK handler, which closes only when the hosted
            // control gives values or fails.
            btnActionOk.evClick += BtnSimpleOk_evClick;
        }

        private void BtnSimpleOk_evClick(object sender)
        {
            if (m_bSimpleOk && (DialogResult == null))
            {
                DialogResult = true;
                OnClose();
            }
        }

        public void setSimpleOk(bool bSimpleOk)
        {
            m_bSimpleOk = bSimpleOk;
        }

        public void setPictogram(SegeoPictogram picto)
        {
            lblPicto.Content = picto.StrValue;
        }
    }
}
