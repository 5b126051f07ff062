/*
 * Shows the lock state of an NFC tag during one production step, as a pictogram and a localized
 * text. startProcess puts a running spinner in gridStateDisplay and blanks the text.
 * reportProcessProgression and completedProcess pass any TagNfcLocker.eNfcLockedState through set
 * to updateLockState, which picks the pictogram and text for that state. completedProcess also
 * swaps the spinner for the state pictogram and shows the step result. The spinner and pictogram
 * are single instances reused across runs.
 */
using System;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.StateMachine;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using LanlaDor.Properties;

namespace LanlaDor.Views.Production.StatesController
{
    #region Class UcProdStateLockTag
    /// <summary>
    /// partial class UcProdStateLockTag.
    /// </summary>
    public partial class UcProdStateLockTag : System.Windows.Controls.UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        #region Fields
        private StateMachineStateObject m_currentStateMachineObject;
        // Circular progress indicator displayed when loading
        private CircularProgress m_userCircularProgress = new CircularProgress();
        /// <summary>
        /// The one pictogram kept across runs. updateLockState changes it even while the spinner is
        /// shown, and stopCircular puts it back in the grid, so the last state reported is the one
        /// displayed.
        /// </summary>
        private CirclePicto m_statePicto = new CirclePicto();
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UcProdStateLockTag" /> class.
        /// </summary>
        public UcProdStateLockTag()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }
        #endregion // Constructor/Destructor

        #region Interface IUserControlBase
        /// <summary>
        /// initialize internal user controls.
        /// </summary>
        public void initializeInternalComponents()
        {
            this.wTitle.setUnpinButtonVisible(false);
            this.wTitle.setPictogram(SegeoPictogram.Tag);

            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Localize all components of the control.
        /// </summary>
        public void localizeComponents()
        {
            this.wTitle.setTitle(LanlaDor.Properties.Resources.UcProdStateLockTag_Title);
            this.sectionParameters.SectionTitle = LanlaDor.Properties.Resources.UcProdStateLockTag_section_Parameters;
            this.sectionTagState.SectionTitle = LanlaDor.Properties.Resources.UcProdStateLockTag_section_TagState;
            // This is the starting text until a lock state is reported; startCircular blanks it.
            this.tbStateDisplay.Text = LanlaDor.Properties.Resources.UcProdStateLockTag_Unknown;
        }
        #endregion

        #region Interface IUserTheme
        /// <summary>
        /// Updatesthe user theme.
        /// </summary>
        /// <param name="theme">The theme.</param>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Updatesthe user theme.
        /// </summary>
        /// <param name="uitheme">The uitheme.</param>
        public void updateUserTheme(UITheme uitheme)
        {
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            this.wTitle.updateUserTheme(uitheme);
            this.tbStateDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.sectionParameters.updateUserTheme(uitheme);
            this.sectionTagState.updateUserTheme(uitheme);
        }
        #endregion

        #region Interface IStateMachineUserControl

        /// <summary>
        /// get the current object.
        /// </summary>
        /// <returns></returns>
        public object get()
        {
            return m_currentStateMachineObject;
        }

        /// <summary>
        /// Sets the specified o.
        /// </summary>
        /// <param name="o">The o.</param>
        public void set(Object o)
        {
            if (o is StateMachineStateObject)
            {
                m_currentStateMachineObject = (o as StateMachineStateObject)!;
            }
            // Lock states arrive here from update, reportProcessProgression and completedProcess
            // alike.
            if (o is TagNfcLocker.eNfcLockedState)
            {
                updateLockState(o);
            }
        }

        public void setTitle(string title)
        {
            // unused set title mehod: defined title is defintive.
        }

        /// <summary>
        /// The state object itself is not stored here; only its current object is passed to set.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            set(so.OCurrentStateObject!);
        }

        public void startProcess(object startObject)
        {
            startCircular();
        }

        /// <summary>
        /// Only lock-state objects change the display, but the percentage is forwarded for any
        /// progression object.
        /// </summary>
        public void reportProcessProgression(int purcentage, Object progressionObject)
        {
            if (progressionObject is TagNfcLocker.eNfcLockedState)
            {
                set(progressionObject);
            }
            setProgressionPurcentage(purcentage);
        }

        public void completedProcess(bool bResult, Object completedObject)
        {
            // Stopping first puts m_statePicto back in the grid. The lock state that follows only
            // changes that same instance, so this order does not alter what ends up shown.
            stopCircular();
            // The second flag, which UcProdStateHttpRead fills with its name check, is fixed at
            // true here.
            this.stateProgression.setResultState(bResult, true);
            if (completedObject is TagNfcLocker.eNfcLockedState)
            {
                set(completedObject);
            }
        }

        public void templateComponent()
        {
            this.wTitle.setTitle(string.Format("Template {0}", this.GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {
        }

        /// <summary>
        /// Sets the progression purcentage.
        /// </summary>
        /// <param name="dPurcent">The d purcent.</param>
        public void setProgressionPurcentage(double dPurcent)
        {
            this.stateProgression.setProgressionPurcentage(dPurcent);
        }

        /// <summary>
        /// Sets the progression message.
        /// </summary>
        /// <param name="progressionMessage">The progression message.</param>
        public void setProgressionMessage(string progressionMessage)
        {
            this.stateProgression.setProgressionMessage(progressionMessage);
        }

        /// <summary>
        /// Starts the circular.
        /// </summary>
        public void startCircular()
        {
            // Clearing first removes the pictogram or an earlier spinner before the spinner is
            // added. The text is blanked so no earlier state stays visible during the run.
            this.gridStateDisplay.Children.Clear();
            m_userCircularProgress.setColor(System.Windows.Media.Brushes.White);

            this.tbStateDisplay.Text = String.Empty;

            gridStateDisplay.Children.Add(m_userCircularProgress);
            m_userCircularProgress.Start();
        }

        /// <summary>
        /// Stops the circular.
        /// </summary>
        public void stopCircular()
        {
            // Clears before adding m_statePicto, since the pictogram or the spinner may already be
            // in the grid from an earlier call. The spinner is stopped after it has been removed.
            gridStateDisplay.Children.Clear();
            gridStateDisplay.Children.Add(m_statePicto);
            this.m_userCircularProgress.Stop();
        }

        /// <summary>
        /// Maps each of four states to a pictogram and a resource text; any other value or non-enum
        /// object leaves the display as it was. During a run the text changes at once, while the
        /// pictogram is only seen after stopCircular puts it in the grid.
        /// </summary>
        public void updateLockState(Object state)
        {
            if (state is TagNfcLocker.eNfcLockedState)
            {
                if (state.Equals(TagNfcLocker.eNfcLockedState.unknown))
                {
                    m_statePicto.setPictogram(SegeoPictogram.StatusCircleQuestionMark);
                    this.tbStateDisplay.Text = LanlaDor.Properties.Resources.UcProdStateLockTag_Unknown;
                }
                else if (state.Equals(TagNfcLocker.eNfcLockedState.locked))
                {
                    m_statePicto.setPictogram(SegeoPictogram.Lock);
                    this.tbStateDisplay.Text = LanlaDor.Properties.Resources.UcProdStateLockTag_Tag_Locked;
                }
                else if (state.Equals(TagNfcLocker.eNfcLockedState.unlocked))
                {
                    m_statePicto.setPictogram(SegeoPictogram.Unlock);
                    this.tbStateDisplay.Text = LanlaDor.Properties.Resources.UcProdStateLockTag_Tag_Unlock;
                }
                else if (state.Equals(TagNfcLocker.eNfcLockedState.error))
                {
                    m_statePicto.setPictogram(SegeoPictogram.StatusCircleErrorX);
                    this.tbStateDisplay.Text = LanlaDor.Properties.Resources.UcProdStateLockTag_Error;
                }
            }
        }
        #endregion
    }
    #endregion // Class UcProdStateLockTag
}
