/*
 * Builds a user-profile form in code, fills it from the configured current user and writes the
 * edited profile to a file in that user's directory. The constructor loads the XAML first, then
 * creates, sizes and themes the inputs and top-bar buttons, then sets localized labels and fills
 * the gender and country lists. updatePageFromConfiguration later copies the current user from the
 * DmConfiguration singleton into the inputs through setProfile. Pressing save builds the file path
 * from the current user's directory and calls saveCurrentUser, which serializes what getProfile
 * returns only when both password fields match. The back and connection buttons only raise
 * evBackPage and evLoginRequest for the host to handle.
 */
namespace LanlaDor.Views.Navigation.Pages
{
    using BraviRen.Components.Basics;
    using BraviRen.Components.Tools;
    using LanlaDor.Configuration;
    using LanlaDor.Model.User;
    using LanlaDor.Properties;
    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;
    using SyvoMex.Model.Users;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UcUserProfile.xaml.
    /// </summary>
    public partial class UcUserProfile : UserControl, IBasePage
    {
        /// <summary>
        /// Holds the window passed to the constructor; it is null when the page is created without
        /// a parent.
        /// </summary>
        private Window m_owner;

        /// <summary>
        /// The back event.
        /// </summary>
        public event BackPageEventHandler? evBackPage;

        /// <summary>
        /// The event requesting a login.
        /// </summary>
        public event LoginRequestedEventHandler? evLoginRequest;

        #region Internal components

        /// <summary>
        /// The English texts given to these constructors are replaced by localized labels in
        /// localizeComponents, which runs right after the controls are built.
        /// </summary>
        LabelizedTextbox m_inputFirstName = new LabelizedTextbox("First name");
        LabelizedTextbox m_inputLastName = new LabelizedTextbox("Last name");
        LabelizedCombobox m_inputGender = new LabelizedCombobox("Gender");
        LabelizedTextbox m_inputCorporation = new LabelizedTextbox("Corporation");
        LabelizedTextbox m_inputEmail = new LabelizedTextbox("Email");
        LabelizedTextbox m_inputCity = new LabelizedTextbox("City");
        /// <summary>
        /// The two address inputs are joined into one stored address by getProfile and split back
        /// only as far as putting everything into the first field in setProfile.
        /// </summary>
        LabelizedTextbox m_inputAdressField01 = new LabelizedTextbox("Adress");
        LabelizedTextbox m_inputAdressField02 = new LabelizedTextbox("Adress additionnal");
        LabelizedTextbox m_inputZipCode = new LabelizedTextbox("Zip code");
        /// <summary>
        /// Filled in localizeComponents with one entry per region display name, sorted and without
        /// duplicates.
        /// </summary>
        LabelizedCombobox m_inputCountries = new LabelizedCombobox("Contry");
        /// <summary>
        /// Disabled in initializeInternalComponents, so its value comes only from setProfile and is
        /// the login that saveCurrentUser checks against the configuration.
        /// </summary>
        LabelizedTextbox m_inputLogin = new LabelizedTextbox("Login");
        
        /// <summary>
        /// setProfile does not write to either password input, so after a profile is loaded they
        /// keep whatever was typed before; saveCurrentUser requires the two values to be equal
        /// before it writes anything.
        /// </summary>
        LabelizedPassword m_inputPassword = new LabelizedPassword("Password");
        LabelizedPassword m_inputConfirmPassword = new LabelizedPassword("Confirm Password");

        /// <summary>
        /// Created here rather than in XAML and handed to the top bar in
        /// initializeInternalComponents, in the order connection, save, back.
        /// </summary>
        CircleButton btnUserConnection = new CircleButton();
        CircleButton btnSaveProfile = new CircleButton();
        CircleButton btnQuitPage = new CircleButton();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UcUserProfile"/> class.
        /// </summary>
        public UcUserProfile(Window parent = null)
        {
            // Must run before the next two calls, because they use the XAML-named elements topbar,
            // stackUserCurrentProfile and ucProfilePictureSelector.
            InitializeComponent();
            // Builds and themes the controls before localizeComponents sets their labels and fills
            // the combobox lists.
            initializeInternalComponents();
            localizeComponents();

            // Assigned after the controls are built; none of the setup calls above read it.
            m_owner = parent;
        }

        /// <summary>
        /// The initialize internal components.
        /// </summary>
        public void initializeInternalComponents()
        {
            // Button configuration     
            btnUserConnection.setPictogram(SegeoPictogram.GuestUser);
            // Each top-bar button shows only a pictogram; its meaning is given by the tooltip
            // texts set in localizeComponents.
            btnSaveProfile.setPictogram(SegeoPictogram.Save);
            btnQuitPage.setPictogram(SegeoPictogram.Back);

            // Button margin
            btnUserConnection.Margin = new Thickness(5);
            btnSaveProfile.Margin = new Thickness(5);
            btnQuitPage.Margin = new Thickness(5);

            // Add buttons to top bar
            topbar.addActionners(btnUserConnection);
            // The buttons are added in the same order they are listed here.
            topbar.addActionners(btnSaveProfile);
            topbar.addActionners(btnQuitPage);

            // Inputs configuration
            m_inputFirstName.Margin = new Thickness(5);
            m_inputLastName.Margin = new Thickness(5);
            m_inputGender.Margin = new Thickness(5);
            m_inputCorporation.Margin = new Thickness(5);
            m_inputEmail.Margin = new Thickness(5);
            m_inputCity.Margin = new Thickness(5);
            m_inputAdressField01.Margin = new Thickness(5);
            m_inputAdressField02.Margin = new Thickness(5);
            m_inputZipCode.Margin  = new Thickness(5);
            m_inputCountries.Margin = new Thickness(5);
            m_inputLogin.Margin = new Thickness(5);
            m_inputPassword.Margin = new Thickness(5);
            m_inputConfirmPassword.Margin= new Thickness(5);

            // Inputs configuration
            m_inputLogin.setEnable(false);

            // Add components to panel
            stackUserCurrentProfile.Children.Add(new DisplaySection(Properties.Resources.UcUserProfile_AboutYou));
            // Children are added in display order: an about-you header, the personal and address
            // inputs, then a second header and the account inputs. The theme loops in
            // updateUserTheme walk this same list.
            stackUserCurrentProfile.Children.Add(m_inputFirstName);
            stackUserCurrentProfile.Children.Add(m_inputLastName);
            stackUserCurrentProfile.Children.Add(m_inputGender);
            stackUserCurrentProfile.Children.Add(m_inputCorporation);
            stackUserCurrentProfile.Children.Add(m_inputEmail);
            stackUserCurrentProfile.Children.Add(m_inputCity);
            stackUserCurrentProfile.Children.Add(m_inputAdressField01);
            stackUserCurrentProfile.Children.Add(m_inputAdressField02);
            stackUserCurrentProfile.Children.Add(m_inputZipCode);
            stackUserCurrentProfile.Children.Add(m_inputCountries);
            // Separates the personal details from the login and password inputs that follow.
            stackUserCurrentProfile.Children.Add(new DisplaySection(Properties.Resources.UcUserProfile_Information_User));
            stackUserCurrentProfile.Children.Add(m_inputLogin);
            stackUserCurrentProfile.Children.Add(m_inputPassword);
            stackUserCurrentProfile.Children.Add(m_inputConfirmPassword);

            // Set sizes
            m_inputFirstName.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputLastName.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputGender.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputCorporation.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputEmail.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputCity.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputAdressField01.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputAdressField02.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputZipCode.MaxWidth   = GuiConstants.MAX_WIDHT;
            m_inputCountries.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputLogin.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputPassword.MaxWidth = GuiConstants.MAX_WIDHT;
            m_inputConfirmPassword.MaxWidth = GuiConstants.MAX_WIDHT;


            // With MinWidth equal to MaxWidth, each input is held at exactly
            // GuiConstants.MAX_WIDHT, so the Stretch alignment below cannot make it wider or
            // narrower.
            m_inputFirstName.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputLastName.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputGender.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputCorporation.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputEmail.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputCity.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputAdressField01.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputAdressField02.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputZipCode.MinWidth   = GuiConstants.MAX_WIDHT;
            m_inputCountries.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputLogin.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputPassword.MinWidth = GuiConstants.MAX_WIDHT;
            m_inputConfirmPassword.MinWidth = GuiConstants.MAX_WIDHT;

            // Alignment
            m_inputFirstName.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Stretch only matters up to the fixed width set above; inside the stack panel the
            // inputs fill the available width up to that limit.
            m_inputLastName.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputGender.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputCorporation.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputEmail.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputCity.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputAdressField01.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputAdressField02.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputZipCode.HorizontalAlignment   = HorizontalAlignment.Stretch;
            m_inputCountries.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputLogin.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputPassword.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_inputConfirmPassword.HorizontalAlignment = HorizontalAlignment.Stretch;


            // Add events
            btnSaveProfile.evCircleButtonClick += BtnSaveProfile_evCircleButtonClick;
            // Handlers are attached once, during construction, so each click reaches its handler
            // once per page instance.
            btnQuitPage.evCircleButtonClick += BtnQuitPage_evCircleButtonClick;
            btnUserConnection.evCircleButtonClick += BtnUserConnection_evCircleButtonClick;

            // Set theme
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

            // Page topbar
            topbar.displayPictogram(SegeoPictogram.Contact, true);
        }

        /// <summary>
        /// The localize components.
        /// </summary>
        public void localizeComponents()
        {
            // Page title
            topbar.setTitle(Properties.Resources.UcUserProfile_lblTitlePage);

            // Buttons title / explanation
            btnUserConnection.setTooltipTitle(Properties.Resources.UcUserProfile_btnUserConnection_title);
            // Each button's tooltip takes both a title and an explanation, all from the localized
            // resources.
            btnUserConnection.setTooltipExplanation(Properties.Resources.UcUserProfile_btnUserConnection_explanation);

            btnSaveProfile.setTooltipTitle(Properties.Resources.UcUserProfile_btnSaveProfile_title);
            btnSaveProfile.setTooltipExplanation(Properties.Resources.UcUserProfile_btnSaveProfile_explanation);

            btnQuitPage.setTooltipTitle(Properties.Resources.UcUserProfile_btnQuitPage_title);
            btnQuitPage.setTooltipExplanation(Properties.Resources.UcUserProfile_btnQuitPage_explanation);

            // Inputs title
            m_inputFirstName.setDisplayLabel(Properties.Resources.UcUserProfile_Input_FirstName);
            // These localized labels replace the English texts given to the input constructors.
            m_inputLastName.setDisplayLabel(Properties.Resources.UcUserProfile_Input_LastName);
            m_inputGender.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Gender);
            m_inputCorporation.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Corporation);
            m_inputEmail.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Email);
            m_inputCity.setDisplayLabel(Properties.Resources.UcUserProfile_Input_City);
            m_inputAdressField01.setDisplayLabel(Properties.Resources.UcUserProfile_Input_AdressField01);
            m_inputAdressField02.setDisplayLabel(Properties.Resources.UcUserProfile_Input_AdressField02);
            m_inputZipCode.setDisplayLabel(Properties.Resources.UcUserProfile_Input_ZipCode);
            m_inputCountries.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Country);
            m_inputLogin.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Login);
            m_inputPassword.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Password);
            m_inputConfirmPassword.setDisplayLabel(Properties.Resources.UcUserProfile_Input_Password_Confirm);

            // Inputs values
            m_inputGender.addValues(EnuGender.Localized);

            // The en-US region only gives the variable a starting value; every pass of the loop
            // below replaces it with the region of the culture being visited.
            RegionInfo c_objRegionInfo = new RegionInfo(new CultureInfo("en-US", false).LCID);
            List<string> l_lstStrCountry = new List<string>();

            // Several specific cultures share a region, for example en-CA and fr-CA both give the
            // display name Canada, so the list built here holds duplicates that are removed below.
            // RegionInfo.DisplayName follows the current UI culture, so the country names shown
            // depend on it.
            foreach (CultureInfo l_objCultureInfo in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                c_objRegionInfo = new RegionInfo(l_objCultureInfo.Name);
                l_lstStrCountry.Add(c_objRegionInfo.DisplayName.ToString());
            }

            // Sorting comes before Distinct, and Distinct keeps the first of each equal name, so
            // the combobox receives one entry per display name in sorted order.
            m_inputCountries.addValues(l_lstStrCountry.OrderBy(names => names).Distinct());

            // Set preafilled values
            m_inputGender.setSelectedIndex(0);
            // These are defaults for a page with no profile loaded yet; setProfile later selects
            // the stored gender and country instead.
            m_inputCountries.setSelectedValue(0);
        }

        /// <summary>
        /// The _update user theme.
        /// </summary>
        /// <param name="theme">The Theme to be applied.</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Update buttons
            this.topbar.updateUserTheme(theme.main);

            // Every control receives only the main part of the user theme; this overload and the
            // UITheme overload below apply the same steps to the same controls.
            this.btnUserConnection.updateUserTheme(theme.main);
            this.btnQuitPage.updateUserTheme(theme.main);
            this.btnSaveProfile.updateUserTheme(theme.main);

            // Update inputs
            m_inputFirstName.updateUserTheme(theme.main);
            m_inputLastName.updateUserTheme(theme.main);
            m_inputGender.updateUserTheme(theme.main);
            m_inputCorporation.updateUserTheme(theme.main);
            m_inputEmail.updateUserTheme(theme.main);
            m_inputCity.updateUserTheme(theme.main);
            m_inputAdressField01.updateUserTheme(theme.main);
            m_inputAdressField02.updateUserTheme(theme.main);
            m_inputZipCode.updateUserTheme(theme.main);
            m_inputCountries.updateUserTheme(theme.main);
            m_inputLogin.updateUserTheme(theme.main);
            m_inputPassword.updateUserTheme(theme.main);
            m_inputConfirmPassword.updateUserTheme(theme.main);

            // Update section
            foreach (UIElement l_uiChildren in stackUserCurrentProfile.Children)
            {
                // The inputs are children of this stack, so they are themed a second time here.
                // The loop is the only place that reaches the section headers, and it does so only
                // when they implement IUserTheme.
                if (l_uiChildren is IUserTheme)
                {
                    (l_uiChildren as IUserTheme).updateUserTheme(theme.main);
                }
            }

            // Update profile Picture selector
            ucProfilePictureSelector.updateUserTheme(theme.main);         
        }

        /// <summary>
        /// The _update user theme.
        /// </summary>
        /// <param name="uitheme">The Theme for UI.</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Update buttons
            this.topbar.updateUserTheme(uitheme);

            // Same sequence as the UserTheme overload, for callers that already hold the UITheme;
            // changes to one overload need the same change in the other.
            this.btnUserConnection.updateUserTheme(uitheme);
            this.btnQuitPage.updateUserTheme(uitheme);
            this.btnSaveProfile.updateUserTheme(uitheme);

            // Update inputs
            m_inputFirstName.updateUserTheme(uitheme);
            m_inputLastName.updateUserTheme(uitheme);
            m_inputGender.updateUserTheme(uitheme);
            m_inputCorporation.updateUserTheme(uitheme);
            m_inputEmail.updateUserTheme(uitheme);
            m_inputCity.updateUserTheme(uitheme);
            m_inputAdressField01.updateUserTheme(uitheme);
            m_inputAdressField02.updateUserTheme(uitheme);
            m_inputZipCode.updateUserTheme(uitheme);
            m_inputCountries.updateUserTheme(uitheme);
            m_inputLogin.updateUserTheme(uitheme);
            m_inputPassword.updateUserTheme(uitheme);
            m_inputConfirmPassword.updateUserTheme(uitheme);

            // Update section
            foreach (UIElement l_uiChildren in stackUserCurrentProfile.Children)
            {
                // As in the other overload, only children implementing IUserTheme are updated;
                // other elements in the stack are skipped.
                if (l_uiChildren is IUserTheme)
                {
                    (l_uiChildren as IUserTheme).updateUserTheme(uitheme);
                }
            }

            // Update profile Picture selector
            ucProfilePictureSelector.updateUserTheme(uitheme);
        }

        /// <summary>
        /// The get profile.
        /// </summary>
        /// <returns>The <see cref="ExtendedUser"/>.</returns>
        public ExtendedUser getProfile()
        {
            // A new ExtendedUser is built on every call from the current control values. Gender
            // and country come from the combobox selections, and the password is the plain value
            // of the first password input.
            ExtendedUser l_objExtenedUser = new ExtendedUser()
            {
                StrFirstName = m_inputFirstName.getValue(),
                StrLastName = m_inputLastName.getValue(),
                StrGender = m_inputGender.getSelectedValue(),
                StrCorporation = m_inputCorporation.getValue(),
                StrEmail = m_inputEmail.getValue(),
                StrCity = m_inputCity.getValue(),
                StrAdress = m_inputAdressField01.getValue(),
                StrZipcode = m_inputZipCode.getValue(),
                StrCountry = m_inputCountries.getSelectedValue(),
                StrLogin = m_inputLogin.getValue(),
                StrUserPassword = m_inputPassword.getValue()
            };

            // The second address line is appended onto the first with a space separator, so
            // "12 Main St" plus "Apt 4" is stored as "12 Main St Apt 4". setProfile puts the whole
            // stored string back into the first field and clears the second, so the two fields are
            // merged into one.
            l_objExtenedUser.StrAdress += string.IsNullOrEmpty(m_inputAdressField02.getValue()) ? string.Empty : " " + m_inputAdressField02.getValue();

            // The confirmation value is read here but does not affect the returned profile;
            // saveCurrentUser compares it with the password.
            string l_strConfirmationPassword = m_inputConfirmPassword.getValue();
            
            // The returned profile carries the merged address and the first password input; no
            // check of the confirmation is made before returning.
            return l_objExtenedUser;
        }

        /// <summary>
        /// The _set profile.
        /// </summary>
        /// <param name="_user">The _user<see cref="ExtendedUser"/>.</param>
        public void setProfile(ExtendedUser _user)
        {
            // Base infos
            m_inputFirstName.setValue(_user.StrFirstName);
            // Values are written straight from the stored user into the inputs; gender and country
            // are selected by their stored text, so they must match an entry added in
            // localizeComponents.
            m_inputLastName.setValue(_user.StrLastName);
            m_inputGender.setSelectedValue(_user.StrGender);
            m_inputCorporation.setValue(_user.StrCorporation);
            m_inputEmail.setValue(_user.StrEmail);

            // Adress
            m_inputCity.setValue(_user.StrCity);
            m_inputAdressField01.setValue(_user.StrAdress);
            // Clearing the second field keeps a merged address from being appended twice. A stored
            // "12 Main St Apt 4" lands in the first field; if the second still held "Apt 4", the
            // next save would store "12 Main St Apt 4 Apt 4".
            m_inputAdressField02.setValue(string.Empty);
            m_inputZipCode.setValue(_user.StrZipcode);
            m_inputCountries.setSelectedValue(_user.StrCountry);

            // User config
            m_inputLogin.setValue(_user.StrLogin);
            // The selector is pointed at the login's picture path before updatePicture is called,
            // so the picture loaded belongs to the user just set.
            ucProfilePictureSelector.updateCurrentUserPath(_user.StrLogin);
            ucProfilePictureSelector.updatePicture();
        }

        /// <summary>
        /// The _save current user.
        /// </summary>
        /// <param name="_strFilePath">The _strFilePath<see cref="string"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool saveCurrentUser(string _strFilePath)
        {
            // Serialization writes whatever getProfile returns. Once the passwords match, the method
            // returns true whether or not the write succeeds; a failure shows up only as an exception
            // thrown by serialize.
            if (m_inputPassword.getValue() != m_inputConfirmPassword.getValue())
            {
                // On a mismatch nothing is written and the in-memory current user is left as it
                // was.
                return false;
            }

            getProfile().serialize(_strFilePath);
            // The signed-in user takes the password the keystore now holds for it
            if (DmConfiguration.getInstance().isValidUser(m_inputLogin.getValue(), m_inputPassword.getValue()))
                DmConfiguration.getInstance().CfgUser.CurrentUser.StrUserPassword = m_inputPassword.getValue();
            return true;
        }

        #region Events

        /// <summary>
        /// The BtnUserConnection_evCircleButtonClick.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        private void BtnUserConnection_evCircleButtonClick(object sender)
        {
            // Trigger login event
            evLoginRequest?.Invoke(this, DmConfiguration.getInstance().CfgUser.CurrentUser.StrLogin);
        }

        /// <summary>
        /// The BtnSaveProfile_evCircleButtonClick.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        private void BtnSaveProfile_evCircleButtonClick(object sender)
        {
            // The directory is created before the write so that serialize has a folder to write
            // into; Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(DmConfiguration.getInstance().CfgUser.getCurrentUserPath()))
            {
                Directory.CreateDirectory(DmConfiguration.getInstance().CfgUser.getCurrentUserPath());
            }

            string l_strDirectoryPath = "";
            // The file always goes into the current user's directory: a directory D yields D
            // followed by a slash and the FILE_USER_PROFILE_CONFIG name.
            l_strDirectoryPath = DmConfiguration.getInstance().CfgUser.getCurrentUserPath() + "/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG;

            // The boolean result is not read here, so when the passwords differ this handler
            // writes nothing and shows nothing.
            saveCurrentUser(l_strDirectoryPath);
        }

        /// <summary>
        /// The BtnQuitPage_evCircleButtonClick.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        private void BtnQuitPage_evCircleButtonClick(object sender)
        {
            // The page itself is passed to the handler, which decides where to navigate.
            this.evBackPage?.Invoke(this);
        }

        #endregion

        /// <summary>
        /// Reloads the form from the configuration singleton; call it after the current user or the
        /// top-bar setting changes, because the constructor does not fill the inputs.
        /// </summary>
        public void updatePageFromConfiguration()
        {
            // Overwrites every profile input except the two password fields.
            this.setProfile(DmConfiguration.getInstance().CfgUser.CurrentUser);
            // The top-bar state is read from the user configuration each time the page is
            // refreshed.
            this.shortTopbarDisplay(DmConfiguration.getInstance().CfgUser.isTopbarMinimized());
        }

        /// <summary>
        /// Switches the top bar between its short and full display and resizes the grid row that
        /// holds it to match.
        /// </summary>
        public void shortTopbarDisplay(bool state)
        {
            // Must run before Height is read below, so the row takes the height the bar has in its
            // new state.
            topbar.shortDisplay(state);
            // GridLength accepts only finite values, so topbar.Height must be an explicit number
            // here; the row is sized in pixels to that exact value.
            var l_height = new GridLength(this.topbar.Height, GridUnitType.Pixel);
            this.colTopBar.Height = l_height;
        }
    }
}
