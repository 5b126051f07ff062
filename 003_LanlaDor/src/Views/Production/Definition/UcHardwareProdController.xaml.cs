using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.Definition
{
    /// <summary>
    /// A hardware of the production (reader, radio...): its techno, name and address. Without
    /// hardware it invites to drop one: a map item dropped on it becomes its hardware and is
    /// reported by evUpdated.
    /// </summary>
    public partial class UcHardwareProdController : UserControl, IUserTheme
    {
        public event NotifyObjecUpdateEventHandler evUpdated;

        /// <summary>
        /// Unknown until a drop or setTechno.
        /// </summary>
        private EnuAvailableTechno m_eTechno = EnuAvailableTechno.Unknown;
        /// <summary>
        /// Drops are accepted until disableAnimation is called.
        /// </summary>
        private bool m_bAnimation = true;

        public UcHardwareProdController()
        {
            InitializeComponent();
            // Shows the invitation to drop a hardware.
            setTechno(EnuAvailableTechno.Unknown);
            Drop += UcHardwareProdController_Drop;
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Unknown shows the invitation to drop a hardware.
        /// </summary>
        public void setTechno(EnuAvailableTechno eTechno)
        {
            m_eTechno = eTechno;
            tbTechno.Text = eTechno.ToString();
            // Any other techno leaves the title and subtitle as they are; setTitle and setSubtitle
            // set them.
            if (eTechno.Equals(EnuAvailableTechno.Unknown))
            {
                tbTitle.Text = Properties.Resources.UcHardwareProdController_Hardware_Unknown;
                tbSubtitle.Text = Properties.Resources.UcHardwareProdController_Hardware_Unknown_subtitle;
            }
        }

        public EnuAvailableTechno getTechno()
        {
            return m_eTechno;
        }

        public void setTitle(string strTitle)
        {
            tbTitle.Text = strTitle;
        }

        public void setSubtitle(string strSubtitle)
        {
            tbSubtitle.Text = strSubtitle;
        }

        /// <summary>
        /// A display only: no hardware can be dropped on it.
        /// </summary>
        public void disableAnimation()
        {
            m_bAnimation = false;
            // AllowDrop false stops the drop events; the handler also ignores drops once
            // m_bAnimation is false.
            AllowDrop = false;
        }

        private void UcHardwareProdController_Drop(object sender, DragEventArgs e)
        {
            if (!m_bAnimation)
                return;
            // The first format whose data is an ObjectMapItem wins; a drop without one changes
            // nothing and raises no event.
            foreach (string strFormat in e.Data.GetFormats())
            {
                if (e.Data.GetData(strFormat) is ObjectMapItem item)
                {
                    setTechno(item.EAssociatedtechno);
                    setTitle(item.StrObjectName);
                    setSubtitle(item.EAssociatedtechno.ToString());
                    // Raised once per drop, after the texts show the new hardware.
                    evUpdated?.Invoke(this, item);
                    return;
                }
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Border and subtitle share the subtitle colour.
            gridBorder.BorderBrush = ColorAdapter.getBrush(uitheme.text_subtitle);
            tbTechno.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbSubtitle.Foreground = ColorAdapter.getBrush(uitheme.text_subtitle);
        }
    }
}
