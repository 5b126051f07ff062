/*
 * Shows a text box whose date is picked from a small borderless calendar window that pops up over
 * the owner window. The constructor builds the calendar and its window, and the button click shows
 * the window. Picking a date writes it into the text box as digits, hides and drops the window,
 * and raises evDateChanged with the new text. The window reference is set to null after each pick,
 * so the next click rebuilds both the calendar and the window before showing them.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BraviRen.Components.Hardware.Configuration.NfcComponents
{
    /// <summary>
    /// Interaction logic for TextboxCalendarSecure.xaml
    /// </summary>
    public partial class TextboxCalendarSecure : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Fixed pixel size of the pop-up calendar window, applied as its Width and Height.
        /// </summary>
        private const int I_WIDTH = 200;
        private const int I_HEIGHT = 200;

        /// <summary>
        /// Owner of the pop-up window; it is null when the constructor gets no parent.
        /// </summary>
        private Window m_owner;
        private Window calWindows = new Window();
        private Calendar internalCalendar = new Calendar();

        public event DateChangedEventHandler evDateChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public TextboxCalendarSecure(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            initializeInternalComponents();
            localizeComponents();
        }

        public void setPadding(Thickness t)
        {
            this.tbContent.Padding = t;
        }

        public void setMargin(Thickness t)
        {
            this.tbContent.Margin = t;
        }

        public void setValue(string value)
        {
            tbContent.Text = value;
        }

        public string getValue()
        {
            return tbContent.Text;
        }

        /// <summary>
        /// Replaces the field-initialised calendar and window with new ones and hooks the selection
        /// handler. It runs again on a click after a pick has nulled the window, so each calendar
        /// that is shown starts with no selection and is subscribed.
        /// </summary>
        public void initializeInternalComponents()
        {
            // Configure internal calendar
            internalCalendar = new Calendar();
            internalCalendar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            internalCalendar.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            internalCalendar.SelectedDatesChanged += Cal_SelectedDatesChanged;

            calWindows = new Window();
            calWindows.WindowStyle = WindowStyle.None;
            calWindows.Content = internalCalendar;
            calWindows.Width = I_WIDTH;
            calWindows.Height = I_HEIGHT;
            calWindows.Owner = m_owner;
            calWindows.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {

        }

        private void btnPopCalendarDialog_Click(object sender, RoutedEventArgs e)
        {
            if(calWindows == null)
            {
                // Recall initialize internal components method
                initializeInternalComponents();
            }
            calWindows.Show();
        }

        private void Cal_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes the day and month as two digits and the year as four, with no separators, so
            // day 7 of month 3 gives text starting "0703".
            tbContent.Text = string.Format("{0}{1}{2}", (internalCalendar.SelectedDate.Value.Day).ToString("00"), (internalCalendar.SelectedDate.Value.Month).ToString("00"), (internalCalendar.SelectedDate.Value.Year).ToString("0000"));
            // Detaches from the old calendar before its window is dropped, so only the calendar
            // built by the next initialisation updates the text.
            internalCalendar.SelectedDatesChanged -= Cal_SelectedDatesChanged;
            calWindows.Hide();
            calWindows = null;
            // Call event not null
            if (evDateChanged != null)
                evDateChanged(this, tbContent.Text);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnPopCalendarDialog.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
