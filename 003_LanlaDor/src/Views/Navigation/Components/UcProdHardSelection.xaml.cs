using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// Production hardware of one technology: its name, typed or picked with the hardware
    /// selection wizard the button opens.
    /// </summary>
    public partial class UcProdHardSelection : UserControl, IUserTheme
    {
        private Window m_owner;

        private EnuAvailableTechno m_eTechno = EnuAvailableTechno.Unknown;

        public UcProdHardSelection(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            btnSelect.evCircleButtonClick += BtnSelect_evCircleButtonClick;
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// The label is the technology name followed by a space and the hardware title, so the
        /// text before the first space names the technology.
        /// </summary>
        public void setTechno(EnuAvailableTechno eTechno)
        {
            m_eTechno = eTechno;
            ltbHardware.setDisplayLabel(string.Format("{0} {1}", eTechno, Properties.Resources.lblTitleHardware_lblTitleHardware));
        }

        public string getDisplayLabel()
        {
            return ltbHardware.getDisplayLabel();
        }

        public string getValue()
        {
            return ltbHardware.getValue();
        }

        public void setValue(string strHardwareName)
        {
            ltbHardware.setValue(strHardwareName);
        }

        public void setPictogram(SegeoPictogram picto)
        {
            btnSelect.setPictogram(picto);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            ltbHardware.updateUserTheme(uitheme);
            btnSelect.updateUserTheme(uitheme);
        }

        /// <summary>
        /// For the Production function the hardware selection wizard finishes on the selected
        /// hardware, whose name becomes the value.
        /// </summary>
        private void BtnSelect_evCircleButtonClick(object sender)
        {
            WizardFactory.getInstance().getQuickStartProgrammers(HardwareSelected_evNotifyCoreMapItemAvailable, EnuGuiAllowedFunction.Production, m_eTechno, m_owner).ShowDialog();
        }

        private void HardwareSelected_evNotifyCoreMapItemAvailable(object item)
        {
            if (item is WizardStepByStepMapping && (item as WizardStepByStepMapping).MappingObject is ObjectMapItem)
            {
                setValue(((item as WizardStepByStepMapping).MappingObject as ObjectMapItem).StrObjectName);
            }
        }
    }
}
