/*
 * Provides a text box whose hint is stored as its real text and recognised by comparing it with
 * m_strPlaceholderValue. Gaining focus clears the hint, losing focus restores it when the text is
 * empty or whitespace, and getValue and isTextEmpty treat the hint as no value. Edits are reported
 * through evTextChange and evTextEmpty, with hint text filtered out.
 */
#region

using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour PlaceholderText.xaml
    /// </summary>
    public partial class PlaceholderText : UserControl, IUserTheme
    {

        #region internal events
        public event TextChangedEventHandler evTextChange;
        public event TextEmpyEventHandler evTextEmpty;
        #endregion

        #region internal members
        private String m_strPlaceholderValue = "Placeholder text here ...";
        private UITheme m_currentTheme = new UITheme();
        #endregion

        #region Constructor
        public PlaceholderText()
        {
            InitializeComponent();

            // Runs before the TextChanged handler is attached, so inserting the initial hint
            // raises neither event.
            checkPlaceholder();

            this.GotFocus += RemoveText;
            this.LostFocus += AddText;
            tbPlaceholder.TextChanged += UcPlaceholderTextbox_TextChanged;
        }
        #endregion

        /// <summary>
        /// Change placeholder value
        /// </summary>
        public void setPlaceholderValue(String _strValue)
        {
            m_strPlaceholderValue = _strValue;

            // This overwrites whatever the box holds, typed text included; since the field was
            // updated first, the resulting TextChanged matches the hint and raises no event.
            tbPlaceholder.Text = m_strPlaceholderValue;

            checkPlaceholder();
        }

        /// <summary>
        /// Check if placeholder is already used
        /// </summary>
        private void checkPlaceholder()
        {
            // Whitespace-only input is replaced by the hint, and because it then equals the hint,
            // TextChanged raises no event for it.
            if(String.IsNullOrWhiteSpace(tbPlaceholder.Text))
            {
                tbPlaceholder.Text = m_strPlaceholderValue;
                tbPlaceholder.Foreground = Brushes.Gray;
            }
        }

        /// <summary>
        /// Clear text value and reset place holder
        /// </summary>
        public void clearValue()
        {
            // Clearing raises evTextEmpty through TextChanged; the hint that checkPlaceholder sets
            // next raises nothing.
            tbPlaceholder.Text = String.Empty;

            checkPlaceholder();
        }

        /// <summary>
        /// Add a custom padding for texboxes
        /// </summary>
        public void setPadding(Thickness padding)
        {
            tbPlaceholder.Padding = padding;
        }

        /// <summary>
        /// event remove placeholder text
        /// </summary>
        public void RemoveText(object sender, EventArgs e)
        {
            // Only exact hint text is cleared, so typed input survives refocusing; clearing also
            // triggers TextChanged with empty text, so evTextEmpty fires here.
            if (tbPlaceholder.Text.Equals(m_strPlaceholderValue))
            {
                tbPlaceholder.Text = String.Empty;
                // Black and Gray are set directly here and in checkPlaceholder, replacing the
                // text_main brush set by updateUserTheme.
                tbPlaceholder.Foreground = Brushes.Black;
            }
        }
        /// <summary>
        /// event add text
        /// </summary>
        public void AddText(object sender, EventArgs e)
        {
            checkPlaceholder();
        }

        /// <summary>
        /// Get the current value in the component
        /// </summary>
        public String getValue()
        {
            // Typed text identical to the hint cannot be told apart from it and is returned as
            // empty.
            if (tbPlaceholder.Text.Equals(m_strPlaceholderValue))
                return String.Empty;
            else
                return tbPlaceholder.Text;
        }

        /// <summary>
        /// determine if the current textbox is empty or not
        /// </summary>
        public Boolean isTextEmpty()
        {
            // Whitespace-only text is not empty here, although checkPlaceholder replaces it once
            // focus is lost.
            if (tbPlaceholder.Text.Equals(m_strPlaceholderValue))
                return true;
            else if (tbPlaceholder.Text.Equals(String.Empty))
                return true;
            else
                return false;
        }

        private void UcPlaceholderTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: typing "ab" raises evTextChange with "a" then "ab"; deleting both raises
            // evTextChange("a") then evTextEmpty; text equal to the hint raises neither.
            if(!tbPlaceholder.Text.Equals(m_strPlaceholderValue))
            {
                if(!tbPlaceholder.Text.Equals(String.Empty))
                {
                    if(evTextChange != null)
                        evTextChange(this, tbPlaceholder.Text);
                }
                else
                {
                    if (evTextEmpty != null)
                        evTextEmpty(this);
                }
            }
        }

        /// <summary>
        /// update user theme on components
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            // Uses the component part of the theme, whereas ParameterInformations and
            // PlaceholderPassword take main.
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// update color theme
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {

            tbPlaceholder.Background = ColorAdapter.getBrush(uitheme.background);
            tbPlaceholder.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            m_currentTheme = new UITheme(uitheme);
        }
    }
}
