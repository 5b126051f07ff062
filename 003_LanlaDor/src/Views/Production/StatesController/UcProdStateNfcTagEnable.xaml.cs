/*
 * Shows a state-machine step that reports whether a tag is enabled. One grid slot,
 * gridStateDisplay, holds either a circle pictogram or the circular progress: startProcess swaps
 * the progress in and starts it, and completedProcess swaps the pictogram back, shows the result
 * and reads the completed configuration object to show "Tag ON" or "Tag OFF". TagWleValues
 * supplies a bool enable flag and may also set the title, while TagWle, TagBleBase300 and TagQp
 * use their EN property and TagElasonBase its enable property, each counting as enabled when the
 * value equals 1.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.StateMachine;
using BraviRen.Components.Basics;
using SyvoMex.Model.Themes;
using SyvoMex.Interfaces;
using SyvoMex.Icons;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;


namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateNfcTagEnable.xaml
    /// </summary>
    public partial class UcProdStateNfcTagEnable : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// Progress shown in gridStateDisplay while a run is active; it shares that grid with
        /// m_statePicto, and the code keeps only one of them as a child at a time.
        /// </summary>
        private CircularProgress m_userCircularProgress = new CircularProgress();
        /// <summary>
        /// Pictogram showing the tag state: a question mark for unknown, a check mark for on, and a
        /// power button for off.
        /// </summary>
        private CirclePicto m_statePicto = new CirclePicto();
        private StateMachineStateObject m_currentStateMachineObject;
        public StateMachineStateObject CurrentStateMachineObject { get => m_currentStateMachineObject; set => m_currentStateMachineObject = value; }

        public UcProdStateNfcTagEnable()
        {
            InitializeComponent();

            // initialization
            initializeInternalComponents();

            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Tag);

            tbStateDisplay.Text = string.Empty;
            // Clearing before adding leaves the grid with exactly one child, the pictogram.
            gridStateDisplay.Children.Clear();
            gridStateDisplay.Children.Add( m_statePicto );

            m_userCircularProgress.setColor(Brushes.White);
            // Starts with an unknown result and the question mark until the first run completes.
            setTagStateUnknown();

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionParameters.SectionTitle  = Properties.Resources.UcProdStateNfcTagEnable_section_param_title;
            sectionTagState.SectionTitle    = Properties.Resources.UcProdStateNfcTagEnable_section_param_title;
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // change la couleur en fonction du theme utilisateur
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionTagState.updateUserTheme(uitheme);
            // The pictogram is themed even while the progress replaces it, so it comes back in the
            // current colours.
            m_statePicto.updateUserTheme(uitheme);

            // change uniquement la couleur du texte principal
            this.tbStateDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // change uniquement la couleur de fond
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
        }

        public void setResultState( bool bResult)
        {
            stateProgression.setResultState( bResult, true );
        }

        public void startCircular()
        {
            // Takes the pictogram out so the progress fills the slot; the pictogram keeps its last
            // image for when stopCircular restores it.
            gridStateDisplay.Children.Clear();
            m_userCircularProgress.setColor(Brushes.White);
            // Clears the previous "Tag ON" or "Tag OFF" text for the new run.
            tbStateDisplay.Text=string.Empty;
            gridStateDisplay.Children.Add(m_userCircularProgress);
            m_userCircularProgress.Start();
        }

        public void stopCircular()
        {
            // on arrete le circular
            gridStateDisplay.Children.Clear();
            gridStateDisplay.Children.Add(m_statePicto);
            m_userCircularProgress.Stop();
        }

        public void setTagState(bool bResult, bool bTagState)
        {
            // bResult is the run outcome and bTagState is the tag's enable flag, and they are
            // independent, so a successful read can still show "Tag OFF".
            stateProgression.setResultState(bResult, true);

            if (bTagState)
            {
                tbStateDisplay.Text="Tag ON";
                m_statePicto.setPictogram(SegeoPictogram.StatusCircleCheckmark);
            }
            else
            {
                tbStateDisplay.Text = "Tag OFF";
                m_statePicto.setPictogram(SegeoPictogram.PowerButton);
            }
        }

        public void setTagStateUnknown()
        {
            // tbStateDisplay is left as it is; it is cleared only at init and at each start.
            stateProgression.setResultUnknownState();
            m_statePicto.setPictogram(SegeoPictogram.StatusCircleQuestionMark);
        }

        public void setProgressionMessage(string progressionMessage)
        {
            stateProgression.setProgressionMessage(progressionMessage);
        }

        public void setProgressionPurcentage(double dPurcent)
        {
            stateProgression.setProgressionPurcentage(dPurcent);
        }

        #region IUserControlBase
        public object get()
        {
            return m_currentStateMachineObject;
        }

        public void set(object o)
        {
            // Any other type, and null, is ignored and the current state object is kept.
            if (o is StateMachineStateObject)
            {
                m_currentStateMachineObject = o as StateMachineStateObject;
            }
        }

        /// <summary>
        /// Fixe le titre du widget
        /// </summary>
        /// <param name="title"></param>
        public void setTitle(string title)
        {
            this.wTitle.setTitle(title);
        }
        #endregion

        #region IStateMachineUserControl
        /// <summary>
        /// sauvegarde le StateMachineObject l'ayant appelé
        /// </summary>
        /// <param name="so">le stateMachineObject appelant </param>
        public void update(StateMachineStateObject so)
        {
            // on sauvegarde le MachineStateObject
            m_currentStateMachineObject = so;
        }

        public void startProcess(object startObject)
        {
            // startObject is not used; every run starts the same way.
            startCircular();
        }

        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            // A progression object that is not a string becomes null through the "as" cast, and
            // that null is passed on as the message.
            setProgressionMessage(progressionObject as string);
            setProgressionPurcentage(purcentage);

        }

        public void completedProcess(bool bResult, object completedObject)
        {
            stopCircular();
            // The result is shown before any type check, so it appears for every completed object;
            // null or an unhandled type leaves the tag text and pictogram as they were.
            stateProgression.setResultState(bResult, true);

            // The checks run in this order and the first matching type wins, so an object that
            // matches more than one type is handled by the earliest branch.
            if (completedObject is TagWleValues)
            {
                TagWleValues tagWleConf = completedObject as TagWleValues;

                // This type carries the enable flag directly as a bool, so no conversion is
                // needed.
                setTagState(bResult, tagWleConf.enable );

                // The title prefers v100_id, falls back to name when v100_id is null, and keeps
                // the current title when both are null.
                if (tagWleConf.v100_id is not null)
                {
                    setTitle(tagWleConf.v100_id);
                }
                else if (tagWleConf.name is not null)
                {
                    setTitle(tagWleConf.name);
                }
            }
            else if (completedObject is TagWle)
            {
                TagWle tagWleConf = completedObject as TagWle;

                // Enabled only when the EN value equals 1; a value of 0, or any other value, shows
                // "Tag OFF".
                bool enable = tagWleConf.properties.EN.value.Equals(1);
                setTagState(bResult, enable);
            }
            else if (completedObject is TagBleBase300)
            {
                TagBleBase300 tagBle300wpms = completedObject as TagBleBase300;

                bool enable = tagBle300wpms.properties.EN.value.Equals(1);
                setTagState(bResult, enable);
            }
            else if (completedObject is TagQp)
            {
                TagQp tagQuuppa = completedObject as TagQp;

                bool enable = tagQuuppa.properties.EN.value.Equals(1);
                setTagState(bResult, enable);
            }
            else if (completedObject is TagElasonBase)
            {
                TagElasonBase tagElason = completedObject as TagElasonBase;

                // Elason tags hold the same flag under enable instead of EN, with the same
                // equals-1 rule.
                bool enable = tagElason.properties.enable.value.Equals(1);
                setTagState(bResult, enable);
            }
        }

        /// <summary>
        /// Fonction a ne pas supprimer!! fonction utilitaire de template
        /// </summary>
        public void templateComponent()
        {
            // The title becomes "Template " followed by the full type name.
            wTitle.setTitle("Template " + GetType().ToString());
        }

        /// <summary>
        /// Left empty: this view reads no GUI adapter file.
        /// </summary>
        public void setGuiAdapterFile(string filename)
        {
        }
        #endregion
    }
}
