/*
 * Edits the transition settings of one production step and writes them into the
 * ProductionController step for the current key. The settings are the message text, an image,
 * whether to show the message, a GUI adapter file and a redo-tags-after-rejection flag. Every
 * widget handler updates local state and then calls onNotifyComponentChange. That method drops
 * notifications during construction and while setValues is loading; otherwise it pushes the widget
 * values into the step through updateStepTransition and raises evNotifyComponentChange. Image and
 * adapter files picked from outside the production Files folder are copied into it. getValues and
 * setValues exchange a tuple of a two-item list (TransitionConfiguration, adapter path) and the
 * redo flag.
 */
using SyvoMex.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachineUpdate.Common;
using SyvoMex.Model.Themes;
using LanlaDor.Configuration;
using LanlaDor.Controller.StateMachineUpdate;
using IO = System.IO;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdTransitionAssociated.xaml
    /// </summary>
    public partial class UcSmcProdTransitionAssociated : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        /// <summary>
        /// Redo-tags switch state, copied into StateMachineItem steps by updateStepTransition.
        /// </summary>
        private bool m_bRedoTagsAfterRejection;
        /// <summary>
        /// Stays false until the constructor finishes, so events fired during initialisation and
        /// localisation do not reach the controller.
        /// </summary>
        private bool m_bComponentInitialized = false;
        /// <summary>
        /// Cleared while setValues fills the widgets, so loading values is not reported back as an
        /// edit.
        /// </summary>
        private bool m_bComponentNotifyMode;

        private const string KEY_FILES = "Files";

        /// <summary>
        /// Transition last loaded or edited. updateStepTransition does not read it and builds a
        /// fresh configuration from the widgets instead.
        /// </summary>
        private TransitionConfiguration m_transition = new TransitionConfiguration();

        /// <summary>
        /// Adapter file path after any copy into the production Files folder; written to
        /// StateMachineItem steps.
        /// </summary>
        private string m_strAdaptedFilePath = string.Empty;

        private string m_strKey = string.Empty;

        public UcSmcProdTransitionAssociated()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            m_bComponentInitialized = true;
            m_bComponentNotifyMode = true;
        }

        #region IUserControl implementation
        public void initializeInternalComponents()
        {
            picFileImage.setEnable(false);
            picGuiAdapterFile.setEnable(false);

            // création des evenements
            tbMessageTransition.evTextChanged += TbMessageTransition_evTextChanged;
            picFileImage.evInputChange += PicFileImage_evInputChange;
            swDisplayMeassage.evSwitchChanged += SwDisplayMeassage_evSwitchChanged;
            picGuiAdapterFile.evInputChange += PicGuiAdapterFile_evInputChange;
            swRedoTags.evSwitchChanged += SwRedoTags_evSwitchChanged;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            sectionTransition.SectionTitle = Properties.Resources.UcSmcProdHardwareAssociation_Section_Transition;
            tbMessageTransition.setDisplayLabel(Properties.Resources.UcSmcProdHardwareAssociation_MessageTransition);
            picFileImage.setDisplayLabel(Properties.Resources.UcSmcProdHardwareAssociation_ImageTransition);
            swDisplayMeassage.setDisplayLabel(Properties.Resources.UcSmcProdHardwareAssociation_DisplayMessage);

            sectionGuiAdpater.SectionTitle = Properties.Resources.UcSmcProdHardwareAssociation_Section_GuiAdapter;
            picGuiAdapterFile.setDisplayLabel(Properties.Resources.UcSmcProdHardwareAssociation_picGuiAdapterFile);

            sectionRedoTags.SectionTitle = Properties.Resources.UcSmcProdHardwareAssociation_RedoTags;
            swRedoTags.setDisplayLabel(Properties.Resources.UcSmcProdHardwareAssociation_RedoTags);

        }
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            sectionTransition.updateUserTheme(uitheme);
            tbMessageTransition.updateUserTheme(uitheme);
            picFileImage.updateUserTheme(uitheme);
            swDisplayMeassage.updateUserTheme(uitheme);

            sectionGuiAdpater.updateUserTheme(uitheme);
            picGuiAdapterFile.updateUserTheme(uitheme);

            sectionRedoTags.updateUserTheme(uitheme);
            swRedoTags.updateUserTheme(uitheme);
        }
        #endregion IUserControl implementation

        #region IProdConfiguration implemtation

        public string getSMStepKey()
        {
            return m_strKey;
        }

        public void setSMStepKey(string key)
        {
            m_strKey = key;
            if (stackedComponents.Children.Count > 0)
            {
                foreach (UIElement ui in stackedComponents.Children)
                {
                    if (ui is IProdConfiguration)
                    {
                        (ui as IProdConfiguration).setSMStepKey(key);
                    }
                }
            }

            // Container steps have no redo-tags option, so both the section and its switch are
            // hidden for them.
            if (ProductionController.getInstance().isStepKeyContained(m_strKey)
                && ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
            {
                sectionRedoTags.Visibility = Visibility.Hidden;
                swRedoTags.Visibility = Visibility.Hidden;
            }
        }

        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        /// <summary>
        /// Builds a new TransitionConfiguration from the widgets rather than returning
        /// m_transition. It is packed with the adapter path and the redo switch in the shape
        /// setValues accepts.
        /// </summary>
        public object getValues()
        {
            List<object> o = new List<object>();

            TransitionConfiguration transit = new TransitionConfiguration();

            transit.StrTransitionMessage = tbMessageTransition.getValue();
            transit.StrTransitionImagePath = picFileImage.getValue();
            transit.BDisplayMessage = swDisplayMeassage.getSwitchState();

            o.Add(transit);
            o.Add(picGuiAdapterFile.getValue());

            return new Tuple<List<object>, bool>(o, swRedoTags.getSwitchState());

        }

        public void setValues(object o)
        {
            // Each call restores the mode it found, so the nested call keeps the whole load muted.
            bool bPreviousNotifyMode = m_bComponentNotifyMode;
            m_bComponentNotifyMode = false;

            if (o != null)

            {
                // The full shape is accepted only when the list's first item is a
                // TransitionConfiguration and its second a string; the bool becomes the redo flag.
                if (o is Tuple<List<object>, bool>
                    && (o as Tuple<List<object>, bool>).Item1.Count() > 0
                    && (o as Tuple<List<object>, bool>).Item1[0] != null
                    && (o as Tuple<List<object>, bool>).Item1[0] is TransitionConfiguration
                    && (o as Tuple<List<object>, bool>).Item1[1] != null
                    && (o as Tuple<List<object>, bool>).Item1[1] is string)
                {


                    m_transition = (o as Tuple<List<object>, bool>).Item1[0] as TransitionConfiguration;

                    // This recursive call takes the TransitionConfiguration branch to fill the
                    // message, image and display widgets. Notifications stay off because it
                    // restores the muted mode it found.
                    setValues(m_transition);

                    m_strAdaptedFilePath = (o as Tuple<List<object>, bool>).Item1[1] as string;
                    picGuiAdapterFile.setValue(m_strAdaptedFilePath);

                    m_bRedoTagsAfterRejection = (o as Tuple<List<object>, bool>).Item2;
                    swRedoTags.setSwitchState(m_bRedoTagsAfterRejection);
                }
                else if (o is TransitionConfiguration)
                {
                    m_transition = (o as TransitionConfiguration);
                    tbMessageTransition.setValue(m_transition.StrTransitionMessage);
                    picFileImage.setValue(m_transition.StrTransitionImagePath);
                    swDisplayMeassage.setSwitchState(m_transition.BDisplayMessage);
                }
            }
            
            // Restored even when o matched neither shape.
            m_bComponentNotifyMode = bPreviousNotifyMode;

        }

        #endregion IProdConfiguration implemtation

        /// <summary>
        /// Writes the current widget values into the controller's step for m_strKey; an unknown key
        /// does nothing.
        /// </summary>
        private void updateStepTransition()
        {
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                TransitionConfiguration t = new TransitionConfiguration();

                t.StrTransitionMessage = tbMessageTransition.getValue();
                t.StrTransitionImagePath = picFileImage.getValue();
                t.BDisplayMessage = swDisplayMeassage.getSwitchState();

                ProductionController.getInstance().getStepFromKey(m_strKey).TransitionConfiguration= t;

                // Only StateMachineItem steps carry the adapter file and the redo flag; other step
                // types get just the transition.
                if (ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineItem)
                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineItem).StrGuiAdapterFile=
                        m_strAdaptedFilePath;

                    (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineItem).BRedoTagsAfterRejection =
                        m_bRedoTagsAfterRejection;
                }


            }
        }

        protected void onNotifyComponentChange(Object sender)
        {
            // Attention le controleur et les composants s'appelle sur les eventi de maniere confuse
            // On évite toute notifications lors de l'initialisation d'un component
            if (!m_bComponentInitialized)
            {
                return;
            }

            // on évite toute notification lors du changement de valeurs
            if (!m_bComponentNotifyMode)
            {
                return;
            }

            // The controller is updated before the event, so listeners see the step already
            // changed.
            updateStepTransition();
            evNotifyComponentChange?.Invoke(sender);
        }

        private void PicFileImage_evInputChange(object sender, string value)
        {
            string filePath = picFileImage.getValue();
            string strTargetImage = string.Empty;

            // A path already containing the production Files folder is treated as in place and not
            // copied; strTargetImage then stays empty.
            if (filePath.IndexOf(DmConfiguration.getInstance().getProductionFolder() + KEY_FILES) == -1)
            {
                int index = filePath.LastIndexOfAny("/\\".ToCharArray());
                // Requires a separator followed by at least one character. For example,
                // "C:\img\a.png" gives "a.png" and the target "<production folder>Files/a.png",
                // while a path ending in a separator is skipped.
                if (index != -1
                    && filePath.Length > (index + 1))
                {
                    // on recupere juste le nom du fichier
                    string strFilename = filePath.Substring((index + 1));
                    // fichier cible
                    strTargetImage = DmConfiguration.getInstance().getProductionFolder() + "Files/" + strFilename;

                    // on recopie le fichier si besoin
                    if (!IO.File.Exists(strTargetImage))
                    {
                        // If a file of that name already exists in the target folder, it is kept
                        // and the picked file is not copied over it.
                        IO.File.Copy(filePath, strTargetImage);
                    }

                }
            }

            // on copie le path relatif
            m_transition.StrTransitionImagePath = strTargetImage;
            onNotifyComponentChange(this);
        }

        private void PicGuiAdapterFile_evInputChange(object sender, string value)
        {
            string strAdapterFilePath = picGuiAdapterFile.getValue();

            if (strAdapterFilePath.IndexOf(DmConfiguration.getInstance().getProductionFolder() + KEY_FILES) == -1)
            {
                int index = strAdapterFilePath.LastIndexOfAny("/\\".ToCharArray());
                if (index != -1
                    && strAdapterFilePath.Length > (index + 1))
                {
                    // on recupere juste le nom du fichier
                    string strFilename = strAdapterFilePath.Substring(index + 1);
                    // fichier cible
                    string strTargetFile = DmConfiguration.getInstance().getProductionFolder() + "Files/" + strFilename;

                    // on recopie le fichier qui est utilisé par le GuiAdapter
                    // qui est copié lors du build
                    if (IO.File.Exists((strTargetFile)))
                    {
                        // Unlike the image handler, an existing adapter file with the same name is
                        // deleted first, so the newly picked file replaces it.
                        IO.File.Delete(strTargetFile);
                    }
                    IO.File.Copy(strAdapterFilePath, strTargetFile);
                    // The stored path then points at the copy; paths already under the Files
                    // folder, or without a file name, are kept as given.
                    strAdapterFilePath = strTargetFile;

                }
            }

            // on copie le path relatif
            m_strAdaptedFilePath = strAdapterFilePath;
            onNotifyComponentChange(this);
        }
        private void TbMessageTransition_evTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the local m_transition changes here; the step itself receives values read from
            // the widgets when the notification passes the gates.
            m_transition.StrTransitionMessage = tbMessageTransition.getValue();
            onNotifyComponentChange(this);
        }
        private void SwDisplayMeassage_evSwitchChanged(object sender, bool bCheckValue)
        {
            m_transition.BDisplayMessage = bCheckValue;
            onNotifyComponentChange(this);
        }
        private void SwRedoTags_evSwitchChanged(object sender, bool bCheckValue)
        {
            // Recorded before notifying so updateStepTransition writes the new flag.
            m_bRedoTagsAfterRejection = bCheckValue;
            onNotifyComponentChange(this);
        }
    }
}
