namespace BraviRen.Components.Basics
{
    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using BraviRen.Dialog;
    using Dialog.Controls;

    /// <summary>
    /// Column selection for values.
    /// </summary>
    public partial class ColumnListSelection : UserControl, IUserTheme, IUserControlBase, IDialogInterface
    {
        /// <summary>
        /// Predefine size of the windows (height).
        /// </summary>
        private const int I_HEIGTH_LIGHT_WINDOWS = 250;

        /// <summary>
        /// Object updated event listener.
        /// </summary>
        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        /// <summary>
        /// Initialize the component.
        /// </summary>
        public ColumnListSelection()
        {
            // The named buttons are created here, so setting pictograms and wiring clicks must
            // come after this call.
            InitializeComponent();

            // Click handlers are attached once here; calling this method again would attach them a
            // second time and each click would then run twice.
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Initializing internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Pictogram icons
            this.btnToCurrent.setPictogram(SegeoPictogram.PageRight);
            this.btnToAvailable.setPictogram(SegeoPictogram.PageLeft);
            this.btnToClear.setPictogram(SegeoPictogram.Delete);
            this.btnUserAdd.setPictogram(SegeoPictogram.Add);

            // click event
            this.btnToCurrent.evCircleButtonClick += BtnToCurrent_evCircleButtonClick;
            this.btnToAvailable.evCircleButtonClick += BtnToAvailable_evCircleButtonClick;
            this.btnToClear.evCircleButtonClick += BtnToClear_evCircleButtonClick;
            this.btnUserAdd.evCircleButtonClick += BtnUserAdd_evCircleButtonClick;

        }

        /// <summary>
        /// Localize components
        /// </summary>
        public void localizeComponents()
        {
            // Sets the shared localization instance to this thread's culture before any lookup, so
            // every tooltip below resolves in the same locale.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            this.btnToCurrent.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnToCurrent"));
            this.btnToAvailable.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnToAvailable"));
            this.btnToClear.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnToClear"));
            this.btnUserAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnUserAdd"));

            this.btnToCurrent.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnToCurrent_explain"));
            this.btnToAvailable.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnToAvailable_explain"));
            this.btnToClear.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnToClear_explain"));
            this.btnUserAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_btnUserAdd_explain"));
        }

        /// <summary>
        /// Add a items set to the available list.
        /// </summary>
        /// <param name="items">Values to push in "Availables listbox control".</param>
        public void addAvailableItems(List<object> items)
        {
            // A null list throws here; duplicates are added as given, and nothing is checked
            // against the current list.
            foreach (var item in items)
            {
                this.listAvailableItems.Items.Add(item);
            }
        }

        /// <summary>
        /// Add a items set to the current list.
        /// </summary>
        /// <param name="items">Values to push in "Current listbox control".</param>
        public void addCurrentItems(List<object> items)
        {
            foreach (var item in items)
            {
                this.listCurrentItems.Items.Add(item);
            }
        }

        /// <summary>
        /// This method allow, when data are pushed in the available section.
        /// To clean this list of elements already else.
        /// </summary>
        public void cleanDuplicateAvailableList()
        {
            // Matches are collected first and removed afterwards, because removing from Items
            // while iterating it would invalidate the enumerator.
            List<object> alreadyContainedItem = new List<object>();
            foreach (var avItem in this.listAvailableItems.Items)
            {
                foreach (var curItem in this.listCurrentItems.Items)
                {
                    // Items are compared by their ToString text, not by reference, so a typed
                    // entry "A" also removes an available object whose text is "A". A null item
                    // throws here.
                    if (avItem.ToString().Equals(curItem.ToString()))
                        alreadyContainedItem.Add(avItem);
                }
            }

            foreach (var currentItem in alreadyContainedItem)
            {
                // Remove drops only the first equal instance, so an available item added twice
                // under the same reference leaves one copy behind.
                this.listAvailableItems.Items.Remove(currentItem);
            }
        }

        /// <summary>
        /// Clear the current list selected
        /// </summary>
        public void clearCurrentList()
        {
            // we build explicitly a copy to avoid automagic list change.
            List<object> currentItemsCopy = new List<object>();
            // Iterating a copy matters because switchAvailable removes from listCurrentItems,
            // which would break enumeration of the live collection.
            foreach (var currentItem in this.listCurrentItems.Items)
            {
                currentItemsCopy.Add(currentItem);
            }

            // using the iterable copy we clear the current list.
            foreach (var currentItem in currentItemsCopy)
            {
                // Each item is inserted at index 0, so the cleared items end up in reverse order
                // at the top of the available list: current [A, B, C] becomes available [C, B, A,
                // ...].
                this.switchAvailable(currentItem);
            }
        }

        /// <summary>
        /// Switch the target value in the available Items list.
        /// </summary>
        /// <param name="target">Expected value to push</param>
        private void switchAvailable(object target)
        {
            // Insert before Remove: the item is placed at the top of the other list, then the
            // first equal instance leaves the current list.
            this.listAvailableItems.Items.Insert(0, target);
            this.listCurrentItems.Items.Remove(target);
        }

        /// <summary>
        /// Obtain the current list value (User entry are included)
        /// </summary>
        /// <returns>List of values available</returns>
        public List<object> getCurrentList()
        {
            List<object> ret = new List<object>();

            // Returns a snapshot copy; changing the returned list does not change the control.
            foreach (var item in this.listCurrentItems.Items)
            {
                ret.Add(item);
            }

            return ret;
        }

        /// <summary>
        /// Event click associate to the "btnToCurrent" component.
        /// Will push selected value to the current items list.
        /// </summary>
        /// <param name="sender">Send object caller</param>
        private void BtnToCurrent_evCircleButtonClick(object sender)
        {
            // With no selection the click does nothing.
            if (this.listAvailableItems.SelectedItem != null)
            {
                object target = this.listAvailableItems.SelectedItem;
                // The selected object is captured before it is moved, because removing it from the
                // source list clears SelectedItem.
                this.listCurrentItems.Items.Insert(0, target);
                // Remove drops the first equal instance, which for duplicated objects may not be
                // the selected row.
                this.listAvailableItems.Items.Remove(this.listAvailableItems.SelectedItem);
            }
        }

        /// <summary>
        /// Event click associate to the "btnToAvailable" component.
        /// Will push selected value to the available items list.
        /// </summary>
        /// <param name="sender">Send object caller</param>
        private void BtnToAvailable_evCircleButtonClick(object sender)
        {
            if (this.listCurrentItems.SelectedItem != null)
            {
                object target = this.listCurrentItems.SelectedItem;
                // Same order as the move to current: capture the selection, insert it at the top
                // of the target, then remove it from the source.
                this.listAvailableItems.Items.Insert(0, target);
                this.listCurrentItems.Items.Remove(this.listCurrentItems.SelectedItem);
            }
        }

        /// <summary>
        /// Event click associate to the "btnToClear" component.
        /// Will push all current items in available items and clear current items.
        /// </summary>
        /// <param name="sender">Send object caller</param>
        private void BtnToClear_evCircleButtonClick(object sender)
        {
            this.clearCurrentList();
        }

        /// <summary>
        /// Event click associate to the "btnUserAdd" component.
        /// This will open a dialog window to add value to the current items list.
        /// </summary>
        /// <param name="sender">Send object caller</param>
        private void BtnUserAdd_evCircleButtonClick(object sender)
        {
            List<string> lstExpectedEntries = new List<string>();
            List<string> lstDefaultValues = new List<string>();

            lstExpectedEntries.Add(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_Dev_Entry"));
            // One prompt with an empty default, paired by index with lstExpectedEntries.
            lstDefaultValues.Add(string.Empty);

            GetEntry ucDevEntry = new GetEntry();
            ucDevEntry.addExpectedEntries(lstExpectedEntries, lstDefaultValues);

            // Passing null gives the dialog no owner window; it is centred on the screen instead.
            DialogOkCancel dialog = new DialogOkCancel(null)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            dialog.addUserControl(ucDevEntry);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("ColumnListSelection_GetUserEntry"));
            dialog.setPictogram(SegeoPictogram.Input);
            dialog.Height = I_HEIGTH_LIGHT_WINDOWS;

            // ShowDialog returns a nullable bool, so only an explicit OK adds entries; Cancel or
            // closing the window returns false or null.
            if (dialog.ShowDialog() == true)
            {
                foreach (string strUserEntry in ucDevEntry.getUserEntries())
                {
                    // User entries go straight to the end of the current list as strings, with no
                    // duplicate check and no ToString comparison against the available list.
                    this.listCurrentItems.Items.Add(strUserEntry);
                }
            }
        }

        /// <summary>
        /// Event on notify user input update.
        /// </summary>
        /// <param name="sender">Send object caller</param>
        /// <param name="target">Target object updated on send</param>
        private void DevelopperEntry_NotifyObjectUpdated(object sender, object target)
        {
            if (target is List<string>)
            {
                // Only a List<string> payload is handled; any other type is ignored.
                foreach (var value in target as List<string>)
                {
                    this.listAvailableItems.Items.Add(value);
                }
            }
        }

        /// <summary>
        /// Generic getter for the component.
        /// </summary>
        /// <returns>Object values</returns>
        public object getValues()
        {
            // Returns a new List<object> snapshot of the current items, user entries included.
            return this.getCurrentList();
        }

        /// <summary>
        /// Generic setter for the component.
        /// </summary>
        /// <param name="values">Expected values</param>
        public void setValues(object values)
        {
            // Bypass for this component.
        }

        /// <summary>
        /// Event listener notifyer for component value update
        /// </summary>
        /// <param name="target">Target object to notify</param>
        public void onNotifyUpdate(object target)
        {
            // The target argument is ignored; listeners always receive this control and a fresh
            // snapshot of the current list.
            this.evObjectUpdated?.Invoke(this, this.getValues());
        }

        /// <summary>
        /// Update this component UI element with theme
        /// </summary>
        /// <param name="theme">User theme</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is applied to this control.
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update this component UI element with theme
        /// </summary>
        /// <param name="uitheme">UI theme</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Only the four buttons are themed; the two list views keep their default look.
            this.btnToCurrent.updateUserTheme(uitheme);
            this.btnToAvailable.updateUserTheme(uitheme);
            this.btnToClear.updateUserTheme(uitheme);
            this.btnUserAdd.updateUserTheme(uitheme);
        }
    }
}
