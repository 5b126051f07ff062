/*
 * Builds dialog windows that are ready to show, each wrapping one content control. Every builder
 * creates the control, attaches any caller handler, loads any initial values, and creates the
 * dialog, setting the parent as Owner when one is given. It then adds the control, sets a
 * localized title and a pictogram, and centers the dialog on its owner. All builders but the
 * column selection one size the dialog from one of the paired width and height constants. Most
 * builders first point the shared localization instance at the current thread culture; the rest
 * read their title in whatever locale that instance last received.
 */
namespace BraviRen.Dialog
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using BraviRen.Components.Basics;
    using BraviRen.Components.Hardware.Configuration.NfcComponents;
    using BraviRen.Components.Hardware.Configuration.NfcDisplay;
    using BraviRen.Dialog.Controls;

    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;
    using SyvoMex.Model.Users;

    using JalnotorTagClassLibrary.JalnotorTags;
    using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.DataLogger;
    using static JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration.TagLora;

    /// <summary>
    /// Dialog Factory
    /// </summary>
    public class DialogFactory
    {

        //Dimension constant



        private const int MAX_CALIB_VALUES = 3;


        /// <summary>
        /// Width and height pairs, in WPF device-independent units. This pair is used by the
        /// parameter information, NFC display preference, NFC program loop and error message
        /// dialogs.
        /// </summary>
        private const int I_WIDTH_INFO = 430;
        private const int I_HEIGHT_INFO = 570;

        /// <summary>
        /// Shared by the calibration, LoRa sensor, custom frame display and custom frame add
        /// dialogs.
        /// </summary>
        private const int I_WIDTH_DL = 730;
        private const int I_HEIGHT_DL = 530;

        /// <summary>
        /// Used by both exponent builders; the RH variant adds 60 to this height.
        /// </summary>
        private const int I_WIDTH_DL_POLY = 770;
        private const int I_HEIGHT_DL_POLY = 560;

        /// <summary>
        /// Used only by the new user form.
        /// </summary>
        private const int I_WIDTH_NEW_USER = 500;
        private const int I_HEIGHT_NEW_USER = 500;


        /// <summary>
        /// Used only by the write acceptance dialog.
        /// </summary>
        private const int I_WIDTH_USER_ACCEPT_WRITE = 500;
        private const int I_HEIGHT_USER_ACCEPT_WRITE = 600;


        /// <summary>
        /// Shared by the manual tag entry and custom frame selection dialogs.
        /// </summary>
        private const int I_WIDTH_TAG_DEFINE = 430;
        private const int I_HEIGHT_TAG_DEFINE = 350;


        /// <summary>
        /// Shared by the warning, user message and entry settings dialogs.
        /// </summary>
        private const int I_WIDTH_WARNING = 450;
        private const int I_HEIGHT_WARNING = 450;

        /// <summary>
        /// Return UserControl ColumnSelection
        /// </summary>
        public static DialogOkCancel getListColumnSelection(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                            List<object>                    current,
                                                            List<object>                    available,
                                                            Window                          parent = null)
        {
            // Sets the locale before any key is read, so the title below comes from the current
            // thread culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            
            // The caller's handler is attached before any items are loaded.
            ColumnListSelection list = new ColumnListSelection();
            list.evObjectUpdated += evObjectUpdated;


            //Update
            list.addCurrentItems(current);
            // Available items are added after the current ones.
            list.addAvailableItems(available);
            // Runs only after both lists are filled, so it sees the current and available items
            // together.
            list.cleanDuplicateAvailableList();


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            // The parent goes to the constructor and also becomes Owner here, but only when it is
            // not null.
            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.addUserControl(list);
            // No Width or Height is set here, so this dialog alone keeps whatever size
            // DialogOkCancel gives it.
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_ListSelection_Title"));
            dialog.setPictogram(SegeoPictogram.List);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            return dialog;
        }



        /// <summary>
        /// Return parameter information  dialog
        /// </summary>
        public static DialogOk getParameterInformations(string name,
                                                        string mainDescription,
                                                        string constraints,
                                                        Window parent = null)
        {
            // Sets the locale first, so the title key below resolves for the current thread
            // culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            ParameterInformations infoParam = new ParameterInformations();
            // The name, description and constraint text go straight into the information control.
            infoParam.updateInformations(name, mainDescription, constraints);
            // A uniform Thickness of 30 gives 30 units of space on every side; most content
            // controls built here get the same margin.
            infoParam.Margin = new System.Windows.Thickness(30);


            /* RESULT */
            DialogOk dialog = new DialogOk(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG TITLE */
            dialog.Width = I_WIDTH_INFO;
            // DialogOk hides Cancel and shows OK in its own constructor, so this is an OK-only
            // information box of 430 by 570.
            dialog.Height = I_HEIGHT_INFO;
            dialog.addUserControl(infoParam);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_ParameterInfos_Title"));
            dialog.setPictogram(SegeoPictogram.Info);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// Return Calibration values dialog
        /// </summary>
        /// <returns></returns>
        public static DialogOkCancel getCalibrationValues(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                          NotifyDialogCancelledEvent       evCancelled,
                                                          string target,
                                                          string values,
                                                          Window parent = null)
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // CalibrationValuesTools turns the target and values strings into the item list that
            // the control is loaded with.
            List<CalibrationValues> liste = CalibrationValuesTools.getCalibrationValues(target, values);



            /* CONTROL */
            Dialog.Controls.InputItems item = new Dialog.Controls.InputItems();
            // InputItems is also used by both exponent builders; the caller's handler is attached
            // to it here.
            item.evObjectUpdated            += evObjectUpdated;
            // The display type is the only thing that sets the calibration use apart from the
            // exponent use, and it is set before the values are loaded, as in those builders.
            item.setObjectType(typeof(CalibrationDisplayItem));
            item.Margin = new Thickness(30);
            // The maximum count is passed after the values are loaded.
            item.setValues(liste);
            /* Values Settings */
            item.setMaximumValues(MAX_CALIB_VALUES);


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);

            
            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_DL;
            dialog.Height = I_HEIGHT_DL;
            // The cancel handler goes on the dialog itself, unlike the update handler, which goes
            // on the content control.
            dialog.evDialogCancelled += evCancelled;
            dialog.addUserControl(item);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_Calibration_Title"));
            dialog.setPictogram(SegeoPictogram.Frigid);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }


        /// <summary>
        /// Return Lora Configuration
        /// </summary>
        /// <returns></returns>
        public static DialogOkCancel getLoraSensorsConfiguration(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                                 SensorsProperties sensors,
                                                                 Window parent = null)
        {
            // Sets the locale first so the title below is looked up in the current culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* CONTROL */
            LoraSensorsInputItems item = new LoraSensorsInputItems();
            item.evObjectUpdated += evObjectUpdated;
            item.Margin = new Thickness(30);
            // The sensor properties are loaded as they are; no item count limit is set for this
            // control.
            item.setValues(sensors);



            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_DL;
            // Same size and Frigid pictogram as the calibration dialog, but no cancel handler is
            // attached.
            dialog.Height = I_HEIGHT_DL;
            dialog.addUserControl(item);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_LoraSensorDisplay_Title"));
            dialog.setPictogram(SegeoPictogram.Frigid);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }




        /// <summary>
        /// Return Exponent Values
        /// </summary>
        /// <returns></returns>
        public static DialogOkCancel getExponentValues(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                       NotifyDialogCancelledEvent       evDialogcancel,
                                                       string                           poly,
                                                       string                           coeff,
                                                       Window                           parent = null)
        {
            // Sets the locale first so the polynomial title matches the current culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            

            /* OBJECT */
            List<PolynomialValues> liste = PolynomialValuesTools.getPolynomialValues(poly, coeff);

            Dialog.Controls.InputItems item = new Dialog.Controls.InputItems();
            item.evObjectUpdated            += evObjectUpdated;
            // The same InputItems control as calibration, switched to ExponentDisplayItem rows.
            item.setObjectType(typeof(ExponentDisplayItem));
            item.Margin = new Thickness(30);
            item.setValues(liste);


            /* Values Settings */
            item.setMaximumValues(MAX_CALIB_VALUES);


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_DL_POLY;
            // The polynomial size, 770 by 560, is wider and taller than the calibration dialog.
            dialog.Height = I_HEIGHT_DL_POLY;
            dialog.evDialogCancelled += evDialogcancel;
            dialog.addUserControl(item);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_Polynomial_Title"));
            dialog.setPictogram(SegeoPictogram.Diagnostic);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }




        /// <summary>
        /// RH ExponentValues
        /// </summary>
        /// <param name="evObjectUpdated"></param>
        /// <param name="evDialogcancel"></param>
        /// <param name="poly"></param>
        /// <param name="coeff"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getRHExponentValues(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                         NotifyDialogCancelledEvent       evDialogcancel,
                                                         string                           poly,
                                                         string                           coeff,
                                                         Window                           parent = null)
        {
            // Sets the locale first; the four labels below are also read in that locale.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* OBJECT */
            List<PolynomialValues> liste = PolynomialValuesTools.getPolynomialValues(poly, coeff);

            // Four localized labels in a fixed order: alpha zero, alpha teta, beta zero, beta
            // teta. setCusomizedValues receives them in this order.
            List<string> customs = new List<string>()
            {
                LibLocalization.getInstance().TranslationDictionnary.get("Alpha_Zero_Value"),
                LibLocalization.getInstance().TranslationDictionnary.get("Alpha_Teta_Value"),
                LibLocalization.getInstance().TranslationDictionnary.get("Beta_Zero_Value"),
                LibLocalization.getInstance().TranslationDictionnary.get("Beta_Teta_Value")
            };

        
            Dialog.Controls.InputItems item = new Dialog.Controls.InputItems();
            item.evObjectUpdated            += evObjectUpdated;
            item.setObjectType(typeof(ExponentDisplayItem));
            item.Margin = new Thickness(30);
            item.setValues(liste);
            // Unlike getExponentValues, no setMaximumValues call is made here.
            item.setCusomizedValues(customs);


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_DL_POLY;
            // The extra 60 units give 560 + 60 = 620 in height.
            dialog.Height = I_HEIGHT_DL_POLY + 60;
            dialog.evDialogCancelled += evDialogcancel;
            dialog.addUserControl(item);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_Polynomial_RH_Title"));
            dialog.setPictogram(SegeoPictogram.Diagnostic);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }












        /// <summary>
        /// Return user control new user
        /// </summary>
        /// <param name="evObjectUpdated"></param>
        /// <returns></returns>
        public static DialogOkCancel getNewUser(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                Window                           parent = null)
        {
            // Sets the locale first so the NewUser_Title key resolves for the current culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* OBJECT */
            CreateNewUser create = new CreateNewUser();
            // The caller learns about the entered user only through this handler.
            create.evObjectUpdated += evObjectUpdated;
            create.Margin = new Thickness(30);



            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_NEW_USER;
            dialog.Height = I_HEIGHT_NEW_USER;
            dialog.addUserControl(create);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("NewUser_Title"));
            dialog.setPictogram(SegeoPictogram.AddFriend);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }








        /// <summary>
        /// Return user write acceptance dialog
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getUserWriteAcceptance(Window parent = null)
        {
            // Sets the locale first so the Wrong_Configuration title is read in the current
            // culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* OBJECT */
            UserWriteAcceptance create = new UserWriteAcceptance();
     
            // No handler is attached, so the caller can only act on the dialog result.
            create.Margin = new Thickness(30);



            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_USER_ACCEPT_WRITE;
            dialog.Height = I_HEIGHT_USER_ACCEPT_WRITE;
            // setSimpleOk(true) is the same call that DialogOk makes in its own setup, applied
            // here to an OK and Cancel dialog.
            dialog.setSimpleOk(true);
            dialog.addUserControl(create);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Wrong_Configuration"));
            dialog.setPictogram(SegeoPictogram.Edit);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }





        /// <summary>
        /// Return User customization
        /// </summary>
        /// <param name="options"></param>
        /// <param name="parent"></param>
        /// <param name="theme"></param>
        /// <returns></returns>
        public static DialogOkCancel getNfcUserPreference(NfcRawDisplayOptions options = null, 
                                                          Window parent = null,
                                                          UITheme theme = null)
        {
            NfcDisplayType userFormat = new NfcDisplayType();

            // With no options, the control keeps its own starting values.
            if (options != null)
            {
                userFormat.setValues(options);
            }

            // The content control is themed only when a theme is supplied.
            if (theme != null)
            {
                userFormat.updateUserTheme(theme);
            }

            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);
            // The dialog is themed straight after it is created, before it is sized or given
            // content.
            dialog.updateUserTheme(theme);
            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_INFO;
            dialog.Height = I_HEIGHT_INFO;
            dialog.setSimpleOk(true);
            dialog.addUserControl(userFormat);
            // No locale is set in this builder, so the title uses the locale the shared
            // localization instance last received.
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Nfc_Mapping_Display_Settings"));
            dialog.setPictogram(SegeoPictogram.RedEye);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// Return User programmation loop
        /// </summary>
        /// <param name="config"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getNfcProgrammationLoop(NfcProgramLoopConfiguration config = null, 
                                                             Window parent = null)
        {
            NfcProgramLoop userProgramLoop = new NfcProgramLoop();

            // With no config, the program loop control keeps its own starting values.
            if (config != null)
            {
                userProgramLoop.setValues(config);
            }

            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);

            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_INFO;
            dialog.Height = I_HEIGHT_INFO;
            dialog.setSimpleOk(true);
            dialog.addUserControl(userProgramLoop);
            // As in the NFC preference builder, the title is read in the last locale set.
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Nfc_Mapping_Program_Loop"));
            dialog.setPictogram(SegeoPictogram.ReadingList);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// return error message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOk getErrorMessage(string message, 
                                               Window parent = null)
        {
            ErrorMessage error = new ErrorMessage();
            // The message text is set before the control is added to the dialog.
            error.setErrorMessage(message);

            /* RESULT */
            DialogOk dialog = new DialogOk(parent);

            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_INFO;
            dialog.Height = I_HEIGHT_INFO;
            dialog.setSimpleOk(true);
            dialog.addUserControl(error);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Error_Message_Dialog_Title"));
            dialog.setPictogram(SegeoPictogram.ErrorBadge);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The theme is built from the default main palette, and its text_main is then replaced
            // by a second UserTheme's level_error.
            UITheme theme = new UITheme(new UserTheme().main);
            theme.text_main = new UserTheme().main.level_error;
            // Applied last, after the content is added, so anything the dialog paints with
            // text_main takes the error color.
            dialog.updateUserTheme(theme);

            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// Return add tag informations
        /// </summary>
        /// <returns></returns>
        public static DialogOkCancel getAddTagInformations(Tuple<string, string> config =null, Window parent = null)
        {
            AddTagManually tags = new AddTagManually();

            // When a pair is given, both strings prefill the manual tag entry control; otherwise
            // it starts empty.
            if (config != null)
            {
                tags.setValues(config);
            }
            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);

            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_TAG_DEFINE;
            dialog.Height = I_HEIGHT_TAG_DEFINE;
            dialog.setSimpleOk(true);
            dialog.addUserControl(tags);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Add_Tag_Manually"));
            dialog.setPictogram(SegeoPictogram.Tag);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// Warning user message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getWarningUserMessage(string message, 
                                                           Window parent = null)
        {
            // The message is set before the control is placed in the dialog.
            UserWarningMessage user = new UserWarningMessage();
            user.setUserMessage(message);

            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);

            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_WARNING;
            dialog.Height = I_HEIGHT_WARNING;
            // Although built on DialogOkCancel, it gets the same setSimpleOk(true) call that
            // DialogOk uses.
            dialog.setSimpleOk(true);
            dialog.addUserControl(user);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Warning_user_message"));
            dialog.setPictogram(SegeoPictogram.Info2);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }

        /// <summary>
        /// Return user message dialog
        /// </summary>
        /// <param name="message"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getUserMessage(string message, 
                                                    Window parent = null,
                                                    UITheme theme =null)
        {
            UserMessage user = new UserMessage();
            user.setUserMessage(message);
            // With a theme, the message control is recolored before it is added.
            if (theme != null)
                user.updateUserTheme(theme);

            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);

            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_WARNING;
            dialog.Height = I_HEIGHT_WARNING;
            dialog.setSimpleOk(true);
            dialog.addUserControl(user);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("User_message"));
            dialog.setPictogram(SegeoPictogram.Info2);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The dialog is themed last, after its title, pictogram and startup location are set;
            // without a theme it keeps its own colors.
            if(theme!=null)
            dialog.updateUserTheme(theme);


            /* DIALOG */
            return dialog;
        }


        /// <summary>
        /// Return update entry settings
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="eventUpdated"></param>
        /// <param name="theme"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getUIWrapperEntrySettings(EntrySettings settings,
                                                               NotifyObjectUpdatedEventHandler eventUpdated,
                                                               UITheme theme = null,
                                                               Window parent = null
                                                               )
        {
            // The parent window goes into the settings control as well as to the dialog.
            UpdateEntrySettings update = new UpdateEntrySettings(parent);
            // The settings are loaded before the handler is attached, so any evObjectUpdated
            // raised during loading does not reach eventUpdated.
            update.update(settings);
            update.evObjectUpdated += eventUpdated;

            if (theme != null)
            {
                update.updateUserTheme(theme);
            }


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);

            if (parent != null)
            {
                dialog.Owner = parent;
            }

            if (theme != null)
            {
                // Unlike getUserMessage, the dialog is themed before the content is added.
                dialog.updateUserTheme(theme);
            }

            /* DIALOG */
            dialog.Width = I_WIDTH_WARNING;
            dialog.Height = I_HEIGHT_WARNING;
            dialog.addUserControl(update);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Update_Entrysettings"));
            dialog.setPictogram(SegeoPictogram.Settings);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }




        /// <summary>
        /// Select file from file system
        /// </summary>
        /// <param name="evObjectUpdated"></param>
        /// <param name="theme"></param>
        /// <param name="parent"></param>
        /// <param name="userType"></param>
        /// <returns></returns>
        public static DialogOkCancel getFrameCustomSelect(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                          UITheme                         theme = null,
                                                          Window                          parent = null,
                                                          EnuUserType                     userType = EnuUserType.Superuser)
        {
            // userType defaults to Superuser when the caller gives none.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* OBJECT */
            FrameCustomFileSystemSelect content = new FrameCustomFileSystemSelect();
            // The handler is attached before the theme and user type are applied to the content
            // control.
            content.evObjectUpdated += evObjectUpdated;
            content.Margin = new Thickness(30);
            // The theme is passed on here as given, even when it was left at its null default.
            content.updateUserTheme(theme);
            // The user type, which defaults to Superuser, is the last setting applied to the
            // content.
            content.updateUserType(userType);


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_TAG_DEFINE;
            dialog.Height = I_HEIGHT_TAG_DEFINE;
            dialog.addUserControl(content);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_FrameCustomFileSystemSelect_Title"));
            dialog.setPictogram(SegeoPictogram.Download);
            // The dialog is themed after its title and pictogram, just before its startup location
            // is set.
            dialog.updateUserTheme(theme);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// Display CustomFileSystemDisplay
        /// </summary>
        /// <param name="evObjectUpdated"></param>
        /// <param name="theme"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getFrameCustomDisplay(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                          UITheme theme = null,
                                                          Window parent = null)
        {
            // Sets the locale first so the display title resolves for the current culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* OBJECT */
            FrameCustomFileSystemDisplay content = new FrameCustomFileSystemDisplay();
            content.evObjectUpdated += evObjectUpdated;
            content.Margin = new Thickness(30);
            // As in the selection builder, the theme is passed as given, without a null check.
            content.updateUserTheme(theme);


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_DL;
            // Uses the medium 730 by 530 size, larger than the 430 by 350 used by the selection
            // dialog.
            dialog.Height = I_HEIGHT_DL;
            dialog.addUserControl(content);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_FrameCustomFileSystemDisplay_Title"));
            dialog.setPictogram(SegeoPictogram.Download);
            dialog.updateUserTheme(theme);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }



        /// <summary>
        /// Display FrameCustomFileSystemAdd
        /// </summary>
        /// <param name="evObjectUpdated"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DialogOkCancel getFrameCustomAdd(NotifyObjectUpdatedEventHandler evObjectUpdated,
                                                          Window parent = null)
        {
            // Sets the locale first so the add title resolves for the current culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);


            /* OBJECT */
            FrameCustomFileSystemAdd content = new FrameCustomFileSystemAdd();
            content.evObjectUpdated += evObjectUpdated;
            // This builder takes no theme, so neither the content nor the dialog is recolored.
            content.Margin = new Thickness(30);


            /* RESULT */
            DialogOkCancel dialog = new DialogOkCancel(parent);


            if (parent != null)
            {
                dialog.Owner = parent;
            }


            /* DIALOG */
            dialog.Width = I_WIDTH_DL;
            dialog.Height = I_HEIGHT_DL;
            dialog.addUserControl(content);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("Dialog_FrameCustomFileSystemAdd_Title"));
            dialog.setPictogram(SegeoPictogram.Download);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;



            /* DIALOG */
            return dialog;
        }

    }
}
