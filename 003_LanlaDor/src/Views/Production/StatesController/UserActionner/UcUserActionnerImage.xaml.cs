/*
 * Shows a user message and an image, and reports the image's file path as its result. set loads a
 * picture from an existing file and remembers the path it displayed; if the path is outside the
 * production Files folder, it first copies the file into that folder. get returns the remembered
 * path. getConfigurables saves the message text and the path under fixed keys, and
 * updateConfigurables restores them, sending the path back through set.
 */
#region using

using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Configurable;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

#endregion

namespace LanlaDor.Views.Production.StatesController.UserActionner
{
    /// <summary>
    /// Logica di interazione per UcUserActionnerImage.xaml
    /// </summary>
    public partial class UcUserActionnerImage : UserControl, IUserAction, IUserTheme
    {
        /// <summary>
        /// Path of the image currently shown; stays empty until set loads an existing file.
        /// </summary>
        string m_strImagePath = string.Empty;

        public UcUserActionnerImage()
        {
            InitializeComponent();
        }
        
        #region IUserAction

        const string KEY_STATE_USERMESSAGE = "UserMessage";
        const string KEY_STATE_IMAGE = "Image";
        const string KEY_FILES = "Files";

        public object get()
        {
            return m_strImagePath;
        }

        public List<ConfigurableObject> getConfigurables()
        {
            List<ConfigurableObject> loConfiguration = new List<ConfigurableObject>();
            
            GuiLabel lUsrMsg = new GuiLabel();
            lUsrMsg.ContextKey = KEY_STATE_USERMESSAGE;
            lUsrMsg.Object = tbUserMessage.Text;
            
            ImagePath img = new ImagePath();
            img.ContextKey = KEY_STATE_IMAGE;
            img.Object = m_strImagePath;

            loConfiguration.Add(lUsrMsg);
            loConfiguration.Add(img);

            return loConfiguration;

        }

        /// <summary>
        /// Entries with other keys are ignored, and a non-string message object sets the text to
        /// null. The image path goes through set, so a restore can copy files and reload the image.
        /// </summary>
        public void updateConfigurables(List<ConfigurableObject> configurables)
        {
            foreach (ConfigurableObject cfgobj in configurables)
            {
                if (cfgobj.ContextKey.Equals(KEY_STATE_USERMESSAGE))
                {
                    tbUserMessage.Text = cfgobj.Object as string;
                }
                if (cfgobj.ContextKey.Equals(KEY_STATE_IMAGE))
                {
                    set(cfgobj.Object as string);
                }
            }
        }

        public Type getResultType()
        {
            return typeof(string);
        }

        public void set(object o)
        {
            if (o is string)
            {
                string path = o as string;
                if (System.IO.File.Exists(path))
                {
                    string strFinalPath = path;
                    // A path counts as already in place when it contains the production folder
                    // plus Files anywhere in it. With a production folder of P/, P/Files/a.png is
                    // shown as is, while D:/pics/a.png becomes P/Files/a.png.
                    if (-1 == path.IndexOf(DmConfiguration.getInstance().getProductionFolder() + KEY_FILES))
                    {
                        //Copy to the prod working directory.
                        int iLastPartPath = path.LastIndexOfAny("/\\".ToCharArray());
                        // The copy is skipped when the path has no separator or ends with one, and
                        // the original path is then displayed unchanged. For D:/pics/a.png the
                        // last separator is at index 7, which gives the name a.png.
                        if (-1 != iLastPartPath && strFinalPath.Length > iLastPartPath + 1)
                        {
                            string strName = path.Substring(iLastPartPath + 1);
                            strFinalPath = DmConfiguration.getInstance().getProductionFolder() + KEY_FILES + "/" + strName;
                            // A file of the same name already in Files is reused rather than
                            // overwritten, so that existing copy is what gets displayed.
                            if (!File.Exists(strFinalPath))
                            {
                                //We copy it in the wrk Directory.
                                System.IO.File.Copy(path, strFinalPath);
                            }
                        }
                    }
                    


                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // OnLoad reads the whole image during EndInit, so the file is not held open
                    // afterwards.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                    // Relative paths are resolved against the working directory to a full path.
                    bitmap.UriSource = new Uri(Path.GetFullPath(strFinalPath), UriKind.Absolute);
                    bitmap.EndInit();

                    imgDisplay.ImageSource = bitmap;
                    // Recorded only after the image loads. A non-string, a missing file or a
                    // throwing load leaves the previous image and path in place.
                    m_strImagePath = strFinalPath;
                }
            }

        }
        #endregion

        #region IUSerTheme


        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // Only the message text follows the theme colour.
            tbUserMessage.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion
    }
}
