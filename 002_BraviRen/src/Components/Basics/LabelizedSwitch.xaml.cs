/*
 * A label paired with an on/off switch and an optional help column. evSwitchChanged has no backing
 * field: its add and remove accessors forward handlers to the inner switch's evCheckChanged, so
 * that control raises them. CompoTag likewise reads and writes the inner switch's Tag. On
 * construction, the help column is hidden and the switch is right-aligned; localizeComponents has
 * nothing to translate here.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Interaction logic for LabelizedSwitch.xaml
    /// </summary>
    public partial class LabelizedSwitch : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IComponentConnector
    {
        #region event
        /// <summary>
        /// Held only to serialize handler subscription and removal on the forwarding event below.
        /// </summary>
        private Object lockThis = new Object();
        public event CheckHandlerChanged evSwitchChanged
        {
            add 
            {
                lock (lockThis)
                {
                    switchState.evCheckChanged += value;
                }
            }
            remove
            {
                lock (lockThis)
                {
                    switchState.evCheckChanged -= value;
                }
            }
        }
#endregion

        #region attributes

        /// <summary>
        /// Nothing is stored on this control; the value goes straight to the inner switch.
        /// </summary>
        public Object CompoTag { get { return switchState.Tag; } set { switchState.Tag = value; } }
        #endregion

        #region constructors
        public LabelizedSwitch()
        {
            // Creates switchState, colHelp and lblDisplaytext before the setup calls below use
            // them.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region public methods

        public void initializeInternalComponents()
        {
            // The help column starts at 0 px and becomes 20 px when setColumHelpVisible(true) is
            // called.
            setColumHelpVisible(false);
            setHorizontalAlignment(HorizontalAlignment.Right);
        }
        public void localizeComponents()
        {
        }
        public void setHorizontalAlignment(HorizontalAlignment alignement)
        {
            // Aligns only the switch within its cell, not the whole control.
            switchState.HorizontalAlignment = alignement;
        }
            public void setColumHelpVisible(Boolean _bVisible)
        {
            if (_bVisible == true)
            {
                System.Windows.GridLength gridLength = new System.Windows.GridLength(20, System.Windows.GridUnitType.Pixel);
                colHelp.Width = gridLength;
            }
            else
            {
                System.Windows.GridLength gridLength = new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel);
                colHelp.Width = gridLength;
            }
        }
        
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            lblDisplaytext.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
        }

        public void setSwitchState(Boolean bEnableState)
        {
            // Sets the switch's state; getSwitchState reads it back from the same inner control.
            switchState.setEnable(bEnableState);
        }

        public Boolean getSwitchState()
        {
            return switchState.getState();
        }

        public void setDisplayLabel(String _strValue)
        {
            lblDisplaytext.Content = _strValue;
            // Appends " : " only when the text has no colon, so "Mode" becomes "Mode : " while
            // "Mode:" is kept unchanged.
            if( !((lblDisplaytext.Content as String).Contains(":")))
            {
                lblDisplaytext.Content = _strValue+" : ";
            }
        }
        #endregion
    }
}
