/*
 * Lets the user pick a component type from a production tree and shows a preview of it. Each
 * change of tree selection builds an instance of the item's display type, puts it in the grid and
 * records the item's type, which getValues returns to the dialog. A state machine container is
 * recorded without any preview. setValues and localizeComponents are empty, so the selection only
 * ever comes from the tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Views.Designer;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Logique d'interaction pour UcStateItemSelector.xaml
    /// </summary>
    public partial class UcStateItemSelector : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        /// <summary>
        /// Last accepted type, or null until a selection succeeds or after a non-visual display
        /// type; getValues returns it as is.
        /// </summary>
        private Type? m_currentType = null;

        public UcStateItemSelector()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because it fills and subscribes to
            // treeComponents, which the XAML creates.
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            this.treeComponents.feedTreeView(UcComponentTree.TreeComponentDisplay.Production);
            this.treeComponents.evSelectTreeItemChanged += TreeComponents_evSelectTreeItemChanged;
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {

        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.treeComponents.updateUserTheme(uitheme);
        }

        public object getValues()
        {
            return this.m_currentType;
        }

        public event NotifyObjectUpdatedEventHandler? evObjectUpdated;

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }

        public void setValues(object values)
        {

        }

        private void TreeComponents_evSelectTreeItemChanged(object sender, TreeDisplayItem item)
        {
            if (item != null)
            {
                if (null != item.Type)
                {
                    // specific case of the state machine container
                    if (item.Type == typeof(StateMachineContainer))
                    {
                        // The grid is not cleared here, so the preview from the previous selection
                        // stays on screen while the container type is the one recorded.
                        this.m_currentType = item.Type;
                        return;
                    }

                    // DisplayType needs a parameterless constructor. Each selection builds a fresh
                    // instance, even when the same item is picked again.
                    object o = Activator.CreateInstance(item.DisplayType);
                    if (o is UIElement)
                    {
                        // check if the component might be customise and templated
                        if (o is IStateMachineUserControl)
                        {
                            (o as IStateMachineUserControl)?.templateComponent();
                        }

                        // Clearing first keeps at most one preview in the grid.
                        this.gridDisplay.Children.Clear();
                        this.gridDisplay.Children.Add((UIElement)o);
                        this.m_currentType = item.Type;
                    }
                    else
                    {
                        // A display type that is not a UIElement clears the recorded type but
                        // leaves the previous preview visible.
                        this.m_currentType = null;
                    }
                }
            }
        }
    }
}
