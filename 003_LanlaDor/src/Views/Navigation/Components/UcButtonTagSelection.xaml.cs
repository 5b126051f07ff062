/*
 * Shows one selectable tag as a themed button with labels for a MAC address, a tag name, a source
 * and a pictogram, and reports clicks through evClick with the stored key. setMacAdress sets both
 * the key and its label, StrKey sets only the key, and the other setters only change what is
 * displayed.
 */
using BraviRen.Tools;
using LanlaDor.Views.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// Logique d'interaction pour UcButtonTagSelection.xaml
    /// </summary>
    public partial class UcButtonTagSelection : UserControl , IUserTheme
    {
        public event ClickTagSelectionEventHandler evClick;

        /// <summary>
        /// Setting StrKey changes the key sent on click without touching the MAC address label, so
        /// the two can differ.
        /// </summary>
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

        string m_strKey = string.Empty;
        public void setMacAdress(string _strMacAdress)
        {
            lblMacAdressDisplay.Content = _strMacAdress;
            m_strKey = _strMacAdress;
        }

        public void setTagName(string _strTagName)
        {
            lblTagNameDisplay.Content = _strTagName;
        }

        public void setSource(string _strSource)
        {
            lblSourceDisplay.Content = _strSource;
        }

        public void setPictogram(EnuAvailablePictogram _picto)
        {
            lblPicto.Content = _picto.StrValue;
        }

        public UcButtonTagSelection()
        {
            InitializeComponent();
        }

        private void btnTag_Click(object sender, RoutedEventArgs e)
        {
            // Raises evClick with the current key. With no subscriber the click does nothing, and
            // before any key is set the key is an empty string.
            evClick?.Invoke(this, m_strKey);
        }
        public void updateUserTheme(UserTheme theme)
        {
            // Uses the theme's component colors, not the main colors that the two other controls
            // below use.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnTag.Background = ColorAdapter.getBrush(uitheme.background);
            btnTag.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            lblMacAdressDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblTagNameDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblSourceDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lblPicto.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
