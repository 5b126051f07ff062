/*
 * Shows one item as a card with a title, a subtitle and four round buttons, and reports user
 * actions to its owner through two events. The up and down buttons raise evNotifyMove with the
 * control itself and a direction flag. The delete button raises evNotifyDeletion only after the
 * user confirms a dialog. The expand button flips m_bIsExpanded, and updateExpander turns that
 * flag into the chevron, the separator's visibility and whether the assigned controller sits in
 * stackedOptions. Colours come from the user theme at construction and are passed on to the
 * controller when it implements IUserTheme.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.DialogSheet;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.Definition
{
    /// <summary>
    /// Interaction logic for UcExpanderStateMachineItem.xaml
    /// </summary>
    public partial class UcExpanderStateMachineItem : UserControl, IUserControlBase, IUserTheme
    {
        #region attributs
       
        /// <summary>
        /// Starts false, so a new item is shown collapsed with a down chevron until IsExpanded is
        /// set or the expand button is clicked.
        /// </summary>
        private bool m_bIsExpanded;
        /// <summary>
        /// Whatever control is stored here is what updateExpander adds to stackedOptions on expand;
        /// it can be null, and then expanding shows only the separator.
        /// </summary>
        private UserControl m_ucConfigurationController;
        private string m_strKey = "0";

        #endregion
        #region properties
        public UserControl UcConfigurationController
        {
            get
            {
                return m_ucConfigurationController;
            }
            set
            {
                m_ucConfigurationController = value;
            }
        }
        public string StrKey
        {
            get
            {
                return m_strKey;
            }
            set
            {
                m_strKey = value;
            }
        }
        /// <summary>
        /// Setting this runs updateExpander straight away. So a controller assigned after
        /// IsExpanded is already true is not shown until IsExpanded is set to true again.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return m_bIsExpanded;
            }
            set
            {
                m_bIsExpanded = value;
                updateExpander();
            }
        }
        #endregion
        #region events
        public event NotifyItemMove evNotifyMove;
        public event DeleteItem evNotifyDeletion;
        #endregion

        #region constructors
        // constructors
        public UcExpanderStateMachineItem()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
       
        #endregion
        #region methods

        public void initializeInternalComponents()
        {
            // Every button gets its pictogram and its click handler here; the expand pictogram is
            // set again at once by updateExpander below.
            btnUpState.setPictogram(SyvoMex.Icons.SegeoPictogram.Up);
            btnUpState.evCircleButtonClick += BtnUpState_evCircleButtonClick;
            btnDownState.setPictogram(SyvoMex.Icons.SegeoPictogram.Down);
            btnDownState.evCircleButtonClick += BtnDownState_evCircleButtonClick;
            btnExpand.setPictogram(SyvoMex.Icons.SegeoPictogram.ChevronDownMed);
            btnExpand.evCircleButtonClick += BtnExpand_evCircleButtonClick;
            btnDelete.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            btnDelete.evCircleButtonClick += BtnDelete_evCircleButtonClick;
            // At construction the controller is still null, so only this control's own parts are
            // coloured; a controller assigned later gets the theme only on the next
            // updateUserTheme call.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
            // With m_bIsExpanded still false this shows the down chevron, hides the separator and
            // empties stackedOptions.
            updateExpander();
        }

        

        private void updateExpander()
        {
            if(m_bIsExpanded==true)
            {
                btnExpand.setPictogram(SyvoMex.Icons.SegeoPictogram.ChevronUpMed);
                sepRect.Visibility = Visibility.Visible;

                // The controller is added on expand unless the panel already holds it, and removed
                // on every collapse, because an element can have only one logical parent.
                if(m_ucConfigurationController!= null && !stackedOptions.Children.Contains(m_ucConfigurationController))
                {
                    stackedOptions.Children.Add(m_ucConfigurationController);
                }

            }
            else
            {
                btnExpand.setPictogram(SyvoMex.Icons.SegeoPictogram.ChevronDownMed);
                // Hidden keeps the separator's layout space, so the card keeps its height for that
                // line when collapsed.
                sepRect.Visibility = Visibility.Hidden;
                // Clear removes every child of stackedOptions, not just the controller; the
                // controller object itself stays in m_ucConfigurationController for the next
                // expand.
                stackedOptions.Children.Clear();
            }
        }

        private void BtnExpand_evCircleButtonClick(object sender)
        {
            // The field is flipped here rather than through IsExpanded, so a click and setting
            // IsExpanded to the opposite value have the same effect.
            m_bIsExpanded = !m_bIsExpanded;
            updateExpander();
        }

        private void BtnDelete_evCircleButtonClick(object sender)
        {
            // The dialog receives two resource strings in this order; ShowDialog returns a
            // nullable bool, so a refusal (false) or a dialog closed without an answer (null) both
            // skip deletion.
            List<string> listHandle = new List<string>();
            listHandle.Add(Properties.Resources.UcExpanderStateMachineItem_BtnDelete_Text);
            listHandle.Add(Properties.Resources.UcExpanderStateMachineItem_BtnDelete_Question);
            if (DialogFactory.getInstance().getDisplayTextLines(listHandle,null).ShowDialog() == true)
            {
                // With no subscriber nothing happens and the item stays; the owner gets this
                // control so it can remove it from its own collection.
                evNotifyDeletion?.Invoke(this);
            }
        }

        private void BtnDownState_evCircleButtonClick(object sender)
        {
            // The flag is false for down and true for up, as in the handler below.
            evNotifyMove?.Invoke(this,false);

        }

        private void BtnUpState_evCircleButtonClick(object sender)
        {
            evNotifyMove?.Invoke(this,true);

        }

        #endregion

        #region user theme interface
        public void localizeComponents()
        {
            btnExpand.setTooltipTitle(Properties.Resources.UcExpanderStateMachineItem_btnExpand_title);
            btnExpand.setTooltipExplanation(Properties.Resources.UcExpanderStateMachineItem_btnExpand_explanation);

            btnDelete.setTooltipTitle(Properties.Resources.UcExpanderStateMachineItem_btnDelete_title);
            btnDelete.setTooltipExplanation(Properties.Resources.UcExpanderStateMachineItem_btnDelete_explanation);

            btnUpState.setTooltipTitle(Properties.Resources.UcExpanderStateMachineItem_btnUpState_title);
            btnUpState.setTooltipExplanation(Properties.Resources.UcExpanderStateMachineItem_btnUpState_explanation);

            btnDownState.setTooltipTitle(Properties.Resources.UcExpanderStateMachineItem_btnDownState_title);
            btnDownState.setTooltipExplanation(Properties.Resources.UcExpanderStateMachineItem_btnDownState_explanation);
        }

        /// <summary>
        /// Only the main part of the user theme is used.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBorder.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            gridBorder.BorderBrush = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            elOuter.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            elInner.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);

            lblPicto.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            btnExpand.updateUserTheme(uitheme);
            btnDelete.updateUserTheme(uitheme);
            btnUpState.updateUserTheme(uitheme);
            btnDownState.updateUserTheme(uitheme);
            tbTitle.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            tbSubTitle.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            sepRect.Fill = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
            if(m_ucConfigurationController != null)
            {   
                // The controller is themed only if it implements IUserTheme; any other control
                // keeps its own colours.
                if(m_ucConfigurationController is IUserTheme)
                {
                     (m_ucConfigurationController as IUserTheme).updateUserTheme(uitheme);
                }
            }
        }

        public void setTitle(string strMessage)
        {
            tbTitle.Text = strMessage;
        }
        public void setSubtitle(string strMessage)
        {
            tbSubTitle.Text = strMessage;
        }

        /// <summary>
        /// This detaches the controller so it can be given another parent, but m_bIsExpanded stays
        /// as it was, so the chevron and separator still show the expanded state.
        /// </summary>
        public void release()
        {
            stackedOptions.Children.Clear();
        }
        #endregion
    }
}
