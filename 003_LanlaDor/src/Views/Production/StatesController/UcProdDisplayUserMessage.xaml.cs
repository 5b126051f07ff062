using System;
using System.Windows.Controls;
using SyvoMex.Model.Themes;
using SyvoMex.Interfaces;
using LanlaDor.Controller.StateMachine;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Logique d'interaction pour UcProdDisplayUserMessage.xaml
    /// </summary>
    public partial class UcProdDisplayUserMessage : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UcProdDisplayUserMessage()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        /// <summary>
        /// init
        /// </summary>
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SyvoMex.Icons.SegeoPictogram.GuestUser);
            updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        /// <summary>
        /// Inherited from the IUserControlBase() interface
        /// </summary>
        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.UcProdStateNfcConfiguration_ComponentTitle);
            sectionParameters.SectionTitle = Properties.Resources.UcProdDisplayUserMessage_UcProdDisplayUserMessage;
        }
        /// <summary>
        /// Inherited from the IUserControlBase() interface
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            // Unlike the other production screens, this one takes the main palette of the user
            // theme.
            updateUserTheme(theme.main);
        }
        /// <summary>
        /// Even if a theme is applied, the style must be customize in some components
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Retrieves back the object instance last displayed parameters
        /// </summary>
        /// <returns>null</returns>
        public object get()
        {
            // This control exposes no parameters back, so the result is always null.
            return null;
        }
        /// <summary>
        /// Recieve the object or list of object parameters.
        /// </summary>
        /// <param name="o"></param>
        public void set(object o)
        {
            // The expected parameter is a list of strings: index 0 is the message and index 1 an
            // image file path. Any other type is ignored.
            if (o is List<string> )
            {
                List<string> liStrParam = o as List<string>;
                // A list with no entries leaves both the text and the image unchanged.
                if(liStrParam.Count>=1)
                {
                    string sDisplay = liStrParam[0];
                    tbUserMessage.Text = sDisplay;
                }
                // A missing or absent image path keeps whatever picture was shown before.
                if(liStrParam.Count>=2 && File.Exists( liStrParam[1]))
                {
                    setDisplayImage(liStrParam[1]);
                }
            }
        }

        public void setDisplayImage(string fileImageDisplay)
        {
            if (File.Exists(fileImageDisplay))
            {
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                // OnLoad decodes the whole file during EndInit, so the file is not held open
                // afterwards. IgnoreImageCache forces a reload when a file at the same path has
                // been replaced.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                // Relative paths are resolved against the working directory to a full path.
                bi.UriSource = new Uri(Path.GetFullPath(fileImageDisplay), UriKind.Absolute);
                bi.EndInit();
                imgDisplay.ImageSource = bi;
            }
        }
        /// <summary>
        /// configure the title widget , if the title is empty the constant value is reconfigure the title , 
        /// it the object is informed , the configuration is available in localization file
        /// </summary>
        /// <param name="title"></param>
        public void setTitle(string title)
        {

        }

        /// <summary>
        /// Start the specified process
        /// </summary>
        /// <param name="startObject"></param>
        public void startProcess(object startObject)
        {

        }
        /// <summary>
        /// met à jour les informations.
        /// </summary>
        /// <param name="so"></param>
        public void update(StateMachineStateObject so)
        {
            if (so != null)
            {
                // Only a list of strings is forwarded to set. A null state object or any other
                // payload is ignored.
                if (so.OCurrentStateObject is List<string>)
                {
                    set(so.OCurrentStateObject as List<string>);
                }
            }
        }
        /// <summary>
        /// Report the currently process progression
        /// </summary>
        /// <param name="purcentage"></param>
        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            //cet UC ne sert pas à reporter une progression
        }
        /// <summary>
        /// send the state machine result
        /// </summary>
        /// <param name="bResult"></param>
        public void completedProcess(bool bResult, object completedObject)
        {
        }
        /// <summary>
        /// methode à appeler pour avoir un modèle du state machine
        /// </summary>
        public void templateComponent()
        {
            // The title shows the runtime type name so the template can be identified.
            wTitle.setTitle(string.Format("Template {0}",GetType().ToString()));
        }

        /// <summary>
        /// set ui adapter parameters gui file
        /// </summary>
        /// <param name="filename"></param>
        public void setGuiAdapterFile(string filename)
        {
            //pas nécessaire pour le moment
        }
    }
}
