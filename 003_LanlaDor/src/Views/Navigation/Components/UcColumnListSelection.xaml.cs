/*
 * Lets the user pick a subset of items by moving them between an available list and a current
 * list. Circle buttons move the selected item either way, send every current item back, or add new
 * entries through a dialog. Moved items go to the top of the target list, while dialog entries are
 * appended at the end of the available list. Callers fill both lists with addAvailableItems and
 * addCurrentItems and may call cleanDuplicateAvailableList to drop available items already chosen.
 * They read the choice back through getValues or the evObjectUpdated event raised by
 * onNotifyUpdate.
 */
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.DialogSheet;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// Logique d'interaction pour UcColumnListSelection.xaml
    /// </summary>
    public partial class UcColumnListSelection : UserControl , IUserControlBase , IUserTheme , IDialogInterface
    {
        public UcColumnListSelection()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Wires the four buttons' click events to the moves below and applies the theme from the
        /// user configuration, so it needs the buttons that InitializeComponent creates.
        /// </summary>
        public void initializeInternalComponents()
        {
            this.btnToCurrent.setPictogram(SyvoMex.Icons.SegeoPictogram.PageRight);
            this.btnToAvailable.setPictogram(SyvoMex.Icons.SegeoPictogram.PageLeft);
            this.btnToClear.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            this.btnUserAdd.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            this.btnToCurrent.evCircleButtonClick += BtnToCurrent_evCircleButtonClick;
            this.btnToAvailable.evCircleButtonClick += BtnToAvailable_evCircleButtonClick;
            this.btnToClear.evCircleButtonClick += BtnToClear_evCircleButtonClick;
            this.btnUserAdd.evCircleButtonClick += BtnUserAdd_evCircleButtonClick;
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.btnToCurrent.setTooltipTitle(Properties.Resources.UcColumnListSelection_addToCurrent);
            this.btnToAvailable.setTooltipTitle(Properties.Resources.UcColumnListSelection_addToAvailable);
            this.btnToClear.setTooltipTitle(Properties.Resources.UcColumnListSelection_addClear);
            this.btnUserAdd.setTooltipTitle(Properties.Resources.UcColumnListSelection_addAddNew);

            this.btnToCurrent.setTooltipExplanation(Properties.Resources.UcColumnListSelection_addToCurrent_explain);
            this.btnToAvailable.setTooltipExplanation(Properties.Resources.UcColumnListSelection_addToAvailable_explain);
            this.btnToClear.setTooltipExplanation(Properties.Resources.UcColumnListSelection_addClear_explain);
            this.btnUserAdd.setTooltipExplanation(Properties.Resources.UcColumnListSelection_addAddNew_explain);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.btnToCurrent.updateUserTheme(uitheme);
            this.btnToAvailable.updateUserTheme(uitheme);
            this.btnToClear.updateUserTheme(uitheme);
            this.btnUserAdd.updateUserTheme(uitheme);
        }

        public void addAvailableItems(List<object> items)
        {
            foreach (var item in items)
            {
                listAvailableItems.Items.Add(item);
            }
        }

        public void addCurrentItems(List<object> items)
        {
            foreach (var item in items)
            {
                listCurrentItems.Items.Add(item);
            }
        }
        /// <summary>
        /// Removes from the available list every item whose ToString text equals that of any
        /// current item, so items are matched by text, not by reference. For example, an available
        /// "Speed" is dropped when the current list also holds "Speed". Removals are gathered first
        /// and applied in a second loop so the list is not changed while it is being enumerated.
        /// </summary>
        public void cleanDuplicateAvailableList()
        {
            List<object> luObjectsToRemove = new List<object>();

            foreach(var itemAvailable in listAvailableItems.Items)
            {
                foreach (var itemCurrent in listCurrentItems.Items)
                {
                    if (itemAvailable.ToString().Equals(itemCurrent.ToString()))
                    {
                        luObjectsToRemove.Add(itemAvailable);
                    }
                }
            }
            foreach(var itemToRemove in luObjectsToRemove)
            {
                listAvailableItems.Items.Remove(itemToRemove);
            }
        }

        /// <summary>
        /// Copies the current items first, because switchAvailable removes from the list being
        /// walked. Each item is inserted at index 0 of the available list, so the order flips: a
        /// current list of A, B, C leaves the available list starting with C, B, A.
        /// </summary>
        public void clearCurrentList()
        {
            List<object> luObjectsToRemove = new List<object>();

            foreach (var itemCurrent in listCurrentItems.Items)
            {
                luObjectsToRemove.Add(itemCurrent);
            }
            foreach (var item in luObjectsToRemove)
            {
                switchAvailable(item);
            }
        }

        private void switchAvailable(object target)
        {
            this.listAvailableItems.Items.Insert(0,target);
            //clean from aside list
            this.listCurrentItems.Items.Remove(target);
        }

        /// <summary>
        /// Returns a new list holding the current items in display order, so changing it does not
        /// change the list box.
        /// </summary>
        public List<object> getCurrentList()
        {
            List<object> lObjectSelected = new List<object>();
            foreach (var itemCurrent in listCurrentItems.Items)
            {
                lObjectSelected.Add(itemCurrent);
            }

            return lObjectSelected;
        }

        /// <summary>
        /// Does nothing when no available item is selected; otherwise the selection goes to the top
        /// of the current list.
        /// </summary>
        private void BtnToCurrent_evCircleButtonClick(object sender)
        {
            if(listAvailableItems.SelectedItem != null)
            {
                object selected = listAvailableItems.SelectedItem;
                //put into aside list
                this.listCurrentItems.Items.Insert(0, selected);
                //clean from main list
                listAvailableItems.Items.Remove(listAvailableItems.SelectedItem);
            }
        }

        /// <summary>
        /// Mirrors the move above, taking the selection from the current list back to the top of
        /// the available list.
        /// </summary>
        private void BtnToAvailable_evCircleButtonClick(object sender)
        {
            if (listCurrentItems.SelectedItem != null)
            {
                object selected = listCurrentItems.SelectedItem;
                //put into main list
                this.listAvailableItems.Items.Insert(0, selected);
                //clean from aside list
                listCurrentItems.Items.Remove(listCurrentItems.SelectedItem);
            }
        }

        private void BtnToClear_evCircleButtonClick(object sender)
        {
            clearCurrentList();
        }

        private void BtnUserAdd_evCircleButtonClick(object sender)
        {
            List<string> lName =new List<string>();
            lName.Add("Dev. Entry");
            // Shows the dialog modally with one named entry; its update callback adds whatever
            // strings were entered.
            DevelopperEntry dialog = DialogFactory.getInstance().getEntries(
                DevelopperEntry_NotifyObjectUpdated , lName,null);
            dialog.ShowDialog();
        }

        private void DevelopperEntry_NotifyObjectUpdated(object sender, object target)
        {
            // Only a List<string> is accepted and any other payload is ignored; each string is
            // appended at the end of the available list.
            if (target is List<string>)
            {
                List<string> strings = target as List<string>;
                foreach (string item in strings)
                {
                    listAvailableItems.Items.Add(item);
                }
            }
        }
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Always returns a fresh copy of the current list, and setValues ignores its argument.
        /// </summary>
        public object getValues()
        {
            return getCurrentList();
        }

        public void setValues(object values)
        {
            //no direct set
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, getValues());
        }
    }
}
