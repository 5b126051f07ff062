using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;
using System.Windows;

namespace LanlaDor.Views.Dialog
{
    /// <summary>
    /// Opens the tool behind a Tools tile of the dashboard, chosen by the tile key; a key with no
    /// tool opens the under-construction wizard.
    /// </summary>
    public class DialogToolsFactory
    {
        /// <summary>
        /// Created on the first getInstance call and kept for the process.
        /// </summary>
        private static DialogToolsFactory m_instance = null;

        private DialogToolsFactory()
        {
        }

        public static DialogToolsFactory getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new DialogToolsFactory();
            }
            return m_instance;
        }

        public Window get(string strToolKey, Window parent, UITheme uitheme)
        {
            // Comparison is on the constant, so a null key matches nothing and falls through to
            // the under-construction wizard.
            if (ConfigurationKeys.KEY_TOOLS_CONFIGURATION_DISPLAY.Equals(strToolKey))
            {
                DialogComponentDesigner designer = new DialogComponentDesigner();
                designer.Owner = parent;
                // A null theme leaves the designer with its default look.
                if (uitheme != null)
                {
                    designer.updateUserTheme(uitheme);
                }
                return designer;
            }

            if (ConfigurationKeys.KEY_TOOLS_FRAME_CUSTOM.Equals(strToolKey))
            {
                return BraviRen.Dialog.DialogFactory.getFrameCustomDisplay(null, uitheme, parent);
            }

            if (ConfigurationKeys.KEY_TOOLS_TAGSET_INC.Equals(strToolKey))
            {
                UcIncrementalEntryTester tester = new UcIncrementalEntryTester();
                DialogSheet.DialogSheet dialog = new DialogSheet.DialogSheet(parent);
                dialog.addUserControl(tester);
                // The tool key itself is used as the title.
                dialog.setTitle(strToolKey);
                dialog.setPictogram(SegeoPictogram.GripperTool);
                dialog.setSimpleOk(true);
                // The dialog only offers OK. Hidden, unlike Collapsed, keeps the button's layout
                // space.
                dialog.setCancelButtonVisible(Visibility.Hidden);
                if (uitheme != null)
                {
                    dialog.updateUserTheme(uitheme);
                    // The tester control is themed separately from its hosting dialog.
                    tester.updateUserTheme(uitheme);
                }
                return dialog;
            }

            return WizardFactory.getInstance().getUnderConstruction(parent);
        }
    }
}
