/*
 * Renders one dashboard property as a row with a title, a visibility switch and move-up and
 * move-down buttons. Each user action is reported through evStatusChange with the property name
 * and three flags. The switch raises the event with its new value and shows or hides the move
 * buttons, while each move button raises it with only its own direction flag set. The property
 * name given to the constructor is what listeners receive for the whole life of the row.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// Logique d'interaction pour UcDashboardConfPosition.xaml
    /// </summary>
    public partial class UcDashboardConfPosition : UserControl, IUserControlBase, IUserTheme
    {
        public event StatusChangedHandler evStatusChange;
        private string m_strPropertyName = "";
        /// <summary>
        /// The label text set by localizeComponents is replaced right after by
        /// setDisplayPropertyName with the raw property name.
        /// </summary>
        public UcDashboardConfPosition(string _strPropertyName)
        {
            InitializeComponent();
            localizeComponents();
            m_strPropertyName = _strPropertyName;
            setDisplayPropertyName(_strPropertyName);
            initializeInternalComponents();
        }
        public void initializeInternalComponents()
        {
            btnMoveUp.setPictogram(SyvoMex.Icons.SegeoPictogram.ChevronUp);
            btnMoveDown.setPictogram(SyvoMex.Icons.SegeoPictogram.ChevronDown);
            btnMoveUp.evCircleButtonClick += BtnMoveUp_evCircleButtonClick;
            btnMoveDown.evCircleButtonClick += BtnMoveDown_evCircleButtonClick;
            ucSwithchVisibility.evCheckChanged += UcSwithchVisibility_evCheckChanged;
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            string strTitle = string.Format(Properties.Resources.UcUserSettings_UcDisplaySection_ConfigDashboardItem, m_strPropertyName);

            setDisplayPropertyName(strTitle);
            this.btnMoveUp.setTooltipTitle(Properties.Resources.UcWidgetLine_btnMoveUp_title);
            this.btnMoveDown.setTooltipTitle(Properties.Resources.UcWidgetLine_btnMoveDown_title);

            string strExpMoveUp = string.Format(Properties.Resources.UcWidgetLine_btnMoveUp_explanation , m_strPropertyName);
            string strExpMoveDown = string.Format(Properties.Resources.UcWidgetLine_btnMoveDown_explanation , m_strPropertyName);

            this.btnMoveUp.setTooltipExplanation(strExpMoveUp);
            this.btnMoveDown.setTooltipExplanation(strExpMoveDown);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblTitleProperty.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnMoveUp.updateUserTheme(uitheme);
            btnMoveDown.updateUserTheme(uitheme);
            this.ucSwithchVisibility.updateUserTheme(uitheme);
        }
        public string getPropertyName()
        {
            return m_strPropertyName;
        }
        /// <summary>
        /// Adds a trailing " : " when the text has no colon at all, so "Speed" shows as "Speed : "
        /// while "Speed: max" is shown unchanged. A null name throws.
        /// </summary>
        public void setDisplayPropertyName(string _strPropertyName)
        {
            if(!_strPropertyName.Contains(":"))
            {
                _strPropertyName += " : ";
            }
            lblTitleProperty.Content = _strPropertyName;
        }

        /// <summary>
        /// One flag drives both the switch's setEnable call and the visibility of the move buttons.
        /// </summary>
        public void setPinState(bool _bIsPinned)
        {
            ucSwithchVisibility.setEnable(_bIsPinned);
            setPositionButtonvisible(_bIsPinned);
        }

        public bool getPinState()
        {
            return ucSwithchVisibility.getState();
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the buttons' space, so the row layout does not shift
        /// when they appear or disappear.
        /// </summary>
        public void setPositionButtonvisible(bool bVisibleState)
        {
            if (bVisibleState)
            {
                this.btnMoveUp.Visibility = Visibility.Visible;
                this.btnMoveDown.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnMoveUp.Visibility = Visibility.Hidden;
                this.btnMoveDown.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Listeners are notified before the move buttons are shown or hidden. Both move flags are
        /// false, so this call signals only a visibility change.
        /// </summary>
        private void UcSwithchVisibility_evCheckChanged(object sender, bool bCheckValue)
        {
            this.evStatusChange?.Invoke(this,m_strPropertyName , bCheckValue, false ,false);
            setPositionButtonvisible(bCheckValue);
        }

        private void BtnMoveUp_evCircleButtonClick(object sender)
        {
            // The visibility flag is passed as false here whatever the switch shows, so listeners
            // must check the move flags first to tell a move from a hide.
            this.evStatusChange?.Invoke(this,m_strPropertyName , false, true, false);
        }

        private void BtnMoveDown_evCircleButtonClick(object sender)
        {
            this.evStatusChange?.Invoke(this, m_strPropertyName, false, false, true);
        }
    }
}
