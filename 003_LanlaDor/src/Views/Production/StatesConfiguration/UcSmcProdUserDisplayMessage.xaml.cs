/*
 * Edits the settings of a display-user-message production step: a message text and a picture file.
 * Edits from either input are cached in fields. They are then written into the
 * SmiDisplayuserMessage step that ProductionController holds under the key set through
 * setSMStepKey, and announced through evNotifyComponentChange. A picture picked from outside the
 * production Files folder is first copied into that folder, so the step refers to the copy.
 * getValues and setValues exchange both inputs as a two-item string list, message first and
 * picture second, read from and written to the input controls.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Interaction logic for UcSmcProdUserDisplayMessage.xaml
    /// </summary>
    public partial class UcSmcProdUserDisplayMessage : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        //-------------------------------
        //SECTION <EVENTS & DELEGATES>
        //-------------------------------
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        //-------------------------------
        //SECTION </EVENTS & DELEGATES>
        //-------------------------------
        //-------------------------------
        //SECTION <CONST>
        //-------------------------------
        private const string KEY_FILES = "Files";
        //-------------------------------
        //SECTION </CONST>
        //-------------------------------
        //-------------------------------
        //SECTION <ATTRIBUTES>
        //-------------------------------
        private string m_strUserMessage = string.Empty;
        /// <summary>
        /// Holds the picture path given to the step; after a pick from outside the Files folder
        /// this is the copied destination path, not the picked one.
        /// </summary>
        private string m_strUserPicture = string.Empty;
        /// <summary>
        /// Key of the step this control edits in ProductionController; it is empty until
        /// setSMStepKey is called, and while no step matches it, edits only update the fields and
        /// raise the change event.
        /// </summary>
        private string m_strKey = string.Empty;
        /// <summary>
        /// Both flags are read only by onNotifyComponentChange and become true at the end of the
        /// constructor, so calls to it made during construction raise nothing.
        /// </summary>
        private bool m_bComponentInitialized;
        private bool m_bComponentNotifyMode;
        //-------------------------------
        //SECTION </ATTRIBUTES>
        //-------------------------------
        //-------------------------------
        //SECTION <CONSTRUCTOR>
        //-------------------------------
        public UcSmcProdUserDisplayMessage()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }
        //-------------------------------
        //SECTION <CONSTRUCTOR>
        //-------------------------------
        //-------------------------------
        //SECTION <METHODS>
        //-------------------------------
        public void initializeInternalComponents()
        {
            // The picture picker starts disabled, and no code in this class enables it again.
            picFileUserImage.setEnable(false);
            tbUserMessage.evTextChanged += TbUserMessage_evTextChanged;
            picFileUserImage.evInputChange += PicFileUserImage_evInputChange;
            // Applies the current user theme at start-up; later theme changes arrive through
            // updateUserTheme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionuserInformations.setSectionName(LanlaDor.Properties.Resources.UcSmcProdUserDisplayMessage_sectionuserInformations);
            tbUserMessage.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdUserDisplayMessage_tbUserMessage);
            picFileUserImage.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdUserDisplayMessage_picFileUserImage);
        }

        /// <summary>
        /// Only the main UITheme of the user theme reaches the child controls.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            sectionuserInformations.updateUserTheme(uitheme);
            tbUserMessage.updateUserTheme(uitheme);
            picFileUserImage.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Raises evNotifyComponentChange only after construction has finished and while notify
        /// mode is on; neither input handler below goes through this method.
        /// </summary>
        protected void onNotifyComponentChange(object sender)
        {
            if (!m_bComponentInitialized) { return; }
            if (!m_bComponentNotifyMode) { return; }
            evNotifyComponentChange?.Invoke(sender);
        }

        //-------------------------------
        //SECTION </METHODS>
        //-------------------------------
        //-------------------------------
        //SECTION <EVENTS>
        //-------------------------------
        private void TbUserMessage_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // The step is looked up by key again on each edit, so a step registered after
            // setSMStepKey still receives later edits.
            m_strUserMessage = tbUserMessage.getValue();
            //Update SM
            if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                ProductionController.getInstance().getStepFromKey(m_strKey) is SmiDisplayuserMessage)
            {
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiDisplayuserMessage).StrUserMessageToDisplay = m_strUserMessage;
            }
            // Raised directly rather than through onNotifyComponentChange, so the initialized and
            // notify-mode flags are not checked here.
            evNotifyComponentChange?.Invoke(this);
        }

        private void PicFileUserImage_evInputChange(object? sender, string value)
        {
            // The path is read from the picker itself, not from the event's value argument.
            string strFullPath = picFileUserImage.getValue();
            // A path that already contains the production folder followed by "Files" is kept as it
            // is; any other path is copied into that folder.
            if (-1 == strFullPath.IndexOf(DmConfiguration.getInstance().getProductionFolder() + KEY_FILES))
            {
                // Cuts at the last slash or backslash, so both separators work; for example,
                // "C:\img\logo.png" gives the file name "logo.png".
                int idx = strFullPath.LastIndexOfAny("/\\".ToCharArray());
                // With no separator, or a separator as the last character, no file name can be
                // taken, so the path is stored unchanged and nothing is copied.
                if (-1 != idx && strFullPath.Length > idx + 1)
                {
                    string strFileName = strFullPath.Substring(idx + 1);
                    string strDestPath = DmConfiguration.getInstance().getProductionFolder() + KEY_FILES + "/" + strFileName;
                    // Deleting first lets File.Copy, which does not overwrite, replace a file of
                    // the same name; picking another "logo.png" replaces the earlier copy.
                    if (System.IO.File.Exists(strDestPath))
                        System.IO.File.Delete(strDestPath);
                    // Exceptions from the copy, such as a missing source file, are not caught in
                    // this handler.
                    System.IO.File.Copy(strFullPath, strDestPath);
                    strFullPath = strDestPath;
                }
            }
            m_strUserPicture = strFullPath;
            // The step receives the path only if the key maps to a SmiDisplayuserMessage; other
            // step types are left untouched.
            if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                ProductionController.getInstance().getStepFromKey(m_strKey) is SmiDisplayuserMessage)
            {
                (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiDisplayuserMessage).StrUserPictureToDisplay = m_strUserPicture;
            }
            evNotifyComponentChange?.Invoke(this);
        }

        //-------------------------------
        //SECTION </EVENTS>
        //-------------------------------
        //-------------------------------
        //SECTION <INTERFACE IPROD>
        //-------------------------------
        public string getSMStepKey()
        {
            return m_strKey;
        }

        public void setSMStepKey(string strKey)
        {
            m_strKey = strKey;
        }

        public object getValues()
        {
            // The picture entry is the picker's value, which can differ from m_strUserPicture when
            // the file was copied into the Files folder.
            return new List<string>() { tbUserMessage.getValue(), picFileUserImage.getValue() };
        }

        public void setValues(object o)
        {
            // Any other type is ignored; a shorter list sets only the entries present, so a
            // one-item list sets only the message.
            if (o is List<string>)
            {
                List<string> lstValues = (o as List<string>);
                if (lstValues.Count > 0)
                {
                    tbUserMessage.setValue(lstValues[0]);
                }
                if (lstValues.Count > 1)
                {
                    picFileUserImage.setValue(lstValues[1]);
                }
            }
        }
        //-------------------------------
        //SECTION </INTERFACE IPROD>
        //-------------------------------
    }
}
