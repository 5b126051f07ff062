/*
 * Shows a state-machine step that reads an NFC card id. The state machine drives it in order:
 * update stores the calling state object, startProcess clears the old id and starts the circular
 * progress, reportProcessProgression passes message and percentage to stateProgression, and
 * completedProcess stops the progress, shows the result and, when it gets a string, shows it as
 * the card id. Colours come from the user configuration at construction and from updateUserTheme
 * afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.StateMachine;
using BraviRen.Components.Basics;
using SyvoMex.Model.Themes;
using SyvoMex.Interfaces;
using SyvoMex.Icons;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Interaction logic for UcProdStateNfcReadRaw.xaml
    /// </summary>
    public partial class UcProdStateNfcReadRaw : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// Progress indicator that is started and stopped around each run; its colour is reset to
        /// white at init and at every start.
        /// </summary>
        private CircularProgress m_userCircularProgress = new CircularProgress();
        /// <summary>
        /// State machine object that owns this view; it is set through update, set or
        /// CurrentStateMachineObject and returned by get.
        /// </summary>
        private StateMachineStateObject m_currentStateMachineObject;
        public StateMachineStateObject CurrentStateMachineObject { get => m_currentStateMachineObject; set => m_currentStateMachineObject = value; }

        public UcProdStateNfcReadRaw()
        {
            // Must run first so the XAML elements used below (wTitle, tbCardId, stateProgression
            // and the sections) exist before they are touched.
            InitializeComponent();

            // initialization
            initializeInternalComponents();

            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Tag);
            // The id starts empty and the result unknown, so nothing shows before the first run
            // completes.
            tbCardId.Text = string.Empty;
            m_userCircularProgress.setColor(Brushes.White);
            stateProgression.setResultUnknownState();
            // Applies the theme stored in user configuration at creation; later changes arrive
            // through updateUserTheme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            sectionParameters.SectionTitle = Properties.Resources.UcProdStateNfcReadRaw_section_param_title;
            sectionCardId.SectionTitle     = Properties.Resources.UcProdStateNfcReadRaw_section_param_title;
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the main part of the user theme is used by this view.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // change la couleur en fonction du theme utilisateur
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionCardId.updateUserTheme(uitheme);

            // change uniquement la couleur du premier texte, car specifique
            tbCardId.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // change uniquement la couleur de fond
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
        }

        public void setResultState( bool bResult)
        {
            stateProgression.setResultState( bResult, true );
        }

        public void startCircular()
        {
            m_userCircularProgress.setColor(Brushes.White);
            // Clears the previous id so a new run never shows a stale card id while it is in
            // progress.
            tbCardId.Text = string.Empty;
            m_userCircularProgress.Start();
        }

        public void stopCircular()
        {
            // on arrete le circular
            m_userCircularProgress.Stop();
        }

        public void setCardId( bool bResult, string strCardId)
        {
            stateProgression.setResultState(bResult, true);
            tbCardId.Text=strCardId;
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
            // The int percentage is widened to double, e.g. 42 becomes 42.0.
            setProgressionPurcentage(purcentage);
        }

        public void completedProcess(bool bResult, object completedObject)
        {
            stopCircular();
            // The result is shown even when completedObject is not a string, so a run with no id
            // still shows pass or fail; for a string, setCardId repeats the same result call and
            // writes the id.
            stateProgression.setResultState(bResult, true);

            if (completedObject is string)
            {
                setCardId(bResult, completedObject as string);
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
