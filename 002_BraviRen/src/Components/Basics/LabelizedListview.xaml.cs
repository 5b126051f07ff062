/*
 * A labelled list control whose add, remove and clear buttons do not change the list themselves.
 * Instead, they raise evAdd, evRemove (with the current selection) and evClear, and the owner
 * reacts by calling addItem, removeItem or clearItems. The constructor builds the XAML elements,
 * wires the buttons and applies a default theme, then sets localized tooltips. Items live only in
 * the inner list's Items collection, which Count, getItems and getSelected read directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour LabelizedListview.xaml
    /// </summary>
    public partial class LabelizedListview : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IComponentConnector
    {
        #region attributes

        /// <summary>
        /// Read live from the inner list, so the value changes as soon as addItem, removeItem or
        /// clearItems runs.
        /// </summary>
        public int Count { get => listValues.Items.Count;  }
        #endregion

        #region events

        /// <summary>
        /// Handlers only receive the sender (and, for removal, the selected item); they are
        /// responsible for changing the list.
        /// </summary>
        public event NotifyAddEventHandler evAdd;
        public event NotifyRemoveEventHandler evRemove;
        public event NotityClearEventHandler evClear;
        #endregion

        #region constructors
        public LabelizedListview()
        {
            // Must run first: it creates btnAdd, btnRemove, btnClear, listValues and
            // lblDisplaytext, which the next two calls use.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion

        #region public methods

        public void initializeInternalComponents()
        {
            btnAdd.evCircleButtonClick += BtnAdd_evCircleButtonClick;
            btnAdd.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            btnRemove.evCircleButtonClick += BtnRemove_evCircleButtonClick;
            btnRemove.setPictogram(SyvoMex.Icons.SegeoPictogram.Remove);
            btnClear.evCircleButtonClick += BtnClear_evCircleButtonClick;
            btnClear.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            // Gives the buttons and label colours from a default-constructed theme until the
            // application pushes its own through updateUserTheme.
            updateUserTheme(new SyvoMex.Model.Themes.UserTheme());
        }
        public void localizeComponents()
        {
            // Sets the dictionary locale from the thread culture name (for example "fr-FR") before
            // the six lookups below, so all tooltips come from that locale.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            btnAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add"));
            btnRemove.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove"));
            btnClear.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Clear"));
            btnAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Add_Item"));
            btnRemove.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Remove_Item"));
            btnClear.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Clear_Generic"));
        }
        public void setDisplayLabel(String label)
        {
            lblDisplaytext.Content = label;
        }
        private void BtnAdd_evCircleButtonClick(object sender)
        {
            // With no subscriber, pressing the button does nothing at all.
            if (evAdd != null)
            {
                evAdd.Invoke(this);
            }
        }
        private void BtnRemove_evCircleButtonClick(object sender)
        {
            if (evRemove != null)
            {
                // getSelected() returns null when nothing is selected, so subscribers must accept
                // a null item.
                evRemove.Invoke(this, getSelected());
            }
        }
        private void BtnClear_evCircleButtonClick(object sender)
        {
            if (evClear != null)
            {
                evClear.Invoke(this);
            }
        }
        /// <summary>
        /// The list must be non-null; elements are appended in order, and duplicates are added
        /// again rather than skipped.
        /// </summary>
        public void addItems(List<Object> items)
        {
            foreach (object o in items)
            {
                addItem(o);
            }
        }

        public void addItem(Object item)
        {
            listValues.Items.Add(item);
        }

        public void removeItem(Object target)
        {
            // A null target and an item not in the list are both ignored; only the first matching
            // entry is removed.
            if (target == null)
            {
                return;
            }
            if (listValues.Items.Contains(target))
            {
                listValues.Items.Remove(target);
            }
        }
        public void clearItems()
        {
            listValues.Items.Clear();
        }
        /// <summary>
        /// Return the List of items given by the user
        /// </summary>
        /// <returns>the list of items</returns>
        public List<Object> getItems()
        {
            // Builds a new list holding the same item references, so callers can add to or remove
            // from the result without touching the control.
            List<Object> items = new List<Object>();
            foreach (Object item in listValues.Items)
            {
                items.Add(item);
            }
            return items;
        }
        /// <summary>
        /// Return the selected item on the list
        /// </summary>
        /// <returns>the selected item, or null</returns>
        public Object getSelected()
        {
            if (listValues.SelectedItem != null)
            {
                return listValues.SelectedItem;
            }

            return null;
        }
        /// <summary>
        /// Hide all the buttons on the component
        /// </summary>
        /// <param name="bHide">true to hide, otherwise false</param>
        public void HideButtons(bool bHide)
        {
            if (bHide)
            {
                // Hidden rather than Collapsed keeps the panel's layout space, so the list does
                // not shift when the buttons are toggled.
                stackedActions.Visibility = Visibility.Hidden;
            }
            else
            {
                stackedActions.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// update the component when the app theme is loaded
        /// </summary>
        /// <param name="theme">the theme</param>
        public void updateUserTheme(SyvoMex.Model.Themes.UserTheme theme)
        {
            // Only the main part of the user theme is used.
            updateUserTheme(theme.main);
        }
        /// <summary>
        /// update the component when the app theme is loaded
        /// </summary>
        /// <param name="uitheme">the theme</param>
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            btnAdd.updateUserTheme(uitheme);
            btnRemove.updateUserTheme(uitheme);
            btnClear.updateUserTheme(uitheme);
            // Buttons receive the whole UITheme, while the label only takes text_main, converted
            // to a brush.
            lblDisplaytext.Foreground = BraviRen.Tools.ColorAdapter.getBrush(uitheme.text_main);
        }
        #endregion
    }
}
