/*
 * Shows the progress and per-tag results of a Wirepas recording step. Each progress report carries
 * a tuple of tag keys, validity flags, sensor data strings and a message.
 * `reportProcessProgression` passes it to `set`, which rebuilds one row per tag through
 * `updateRecord`, and then forwards the percentage and message to `progressState`. `startProcess`
 * resets the progress to the unknown state and `completedProcess` shows the final valid or invalid
 * result. Rows are styled with the theme saved in `m_currentTheme`, so the theme must be applied
 * before rows are built for them to match.
 */
using LanlaDor.Controller.StateMachine;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using LanlaDor.Configuration;
using System;
using System.Collections.Generic;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Logique d'interaction pour UcProdWirepasRecord.xaml
    /// </summary>
    public partial class UcProdWirepasRecord : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// The state object last given through `set` or `update`; `get` returns it unchanged.
        /// </summary>
        private StateMachineStateObject m_currentStateMachineObject;
        private SyvoMex.Model.Themes.UITheme m_currentTheme = new SyvoMex.Model.Themes.UITheme();

        public UcProdWirepasRecord()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setTitle(Properties.Resources.UcProdStateWirepasRecord_Title);
            wTitle.setPictogram(SegeoPictogram.NetworkTower);
            sectionParameters.SectionTitle = Properties.Resources.UcProdStateBleRecords_section_ble_record;
            // Progress starts reset so no stale result is shown before the first process.
            progressState.reset();
        }

        public void localizeComponents()
        {
            sectionValues.SectionTitle = Properties.Resources.UcProdStateBleRecords_records_values;
            // Registers the three result texts the progress display picks from when showing a
            // result.
            progressState.setDisplayresultMessage(Properties.Resources.Generic_result_valid_recods, Properties.Resources.Generic_result_unvalid_records, Properties.Resources.Generic_result_unvalid_name);
        }
        #endregion
        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            // Unlike the user-action view, this control takes the `component` part of the user
            // theme.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionValues.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);

            // save current color theme
            m_currentTheme = new SyvoMex.Model.Themes.UITheme(uitheme);

            progressState.updateUserTheme(uitheme);
        }
        #endregion

        /// <summary>
        /// Resets the progress and result display only; tag rows already shown stay until the next
        /// record update.
        /// </summary>
        public void clear()
        {
            progressState.reset();

            // default state
            setResultUnknownState();
        }


        public void setResultUnknownState()
        {
            progressState.setResultUnknownState();
        }

        public void setResultState(bool bResultValid)
        {
            progressState.setResultState(bResultValid, true);
        }

        public void setProgressionPurcentage(double dCurrentPurcentage)
        {
            progressState.setProgressionPurcentage(dCurrentPurcentage);
        }

        public void setProgressionMessage(string displayMessage)
        {
            progressState.setProgressionMessage(displayMessage);
        }

        /// <summary>
        /// Always clears the rows first, then fills them only when all three lists exist and have
        /// the same length. For example, 3 keys, 3 flags and 2 data strings leave the panel empty
        /// rather than indexing past the shorter list. Row i joins the i-th key, flag and data
        /// string.
        /// </summary>
        private void updateRecord(List<int> lTagKey, List<bool> lIsValid, List<string> lSensorData)
        {
            stackedDynamicConfig.Children.Clear();

            if ((lTagKey != null) &&
                (lIsValid != null) &&
                (lSensorData != null) &&
                (lIsValid.Count == lTagKey.Count) &&
                (lTagKey.Count == lSensorData.Count))
            {
                for (int i = 0; i < lTagKey.Count; i++)
                {
                    addTagInformation(lTagKey[i], lIsValid[i], lSensorData[i]);
                }
            }
        }

        /// <summary>
        /// One row for a tag: a valid or error pictogram, the tag's name and the sensor data it
        /// sent.
        /// </summary>
        private void addTagInformation(int iTagKey, bool bIsValid, string strSensorData)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new System.Windows.Thickness(2) };

            CirclePicto picto = new CirclePicto();
            // A check mark marks a valid record and an X an invalid one.
            picto.setPictogram(bIsValid ? SegeoPictogram.StatusCircleCheckmark : SegeoPictogram.StatusCircleErrorX);
            picto.updateUserTheme(m_currentTheme);
            row.Children.Add(picto);

            // Text reads "name : data". For example, a key whose production name is "T1", with
            // data "23.4", gives "T1 : 23.4".
            TextBlock text = new TextBlock
            {
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new System.Windows.Thickness(5, 0, 0, 0),
                Text = string.Format("{0} : {1}", LanlaDor.Controller.TagProductionController.getInstance().getTagName(iTagKey), strSensorData),
                Foreground = BraviRen.Tools.ColorAdapter.getBrush(m_currentTheme.text_main)
            };
            row.Children.Add(text);

            stackedDynamicConfig.Children.Add(row);
        }

        /// <summary>
        /// Appends a question-mark circle after the current rows. It stays there until the next
        /// record update or `update` clears the panel.
        /// </summary>
        public void addCompletion()
        {
            var circle = new CirclePicto();
            circle.setPictogram(SegeoPictogram.StatusCircleQuestionMark);
            circle.updateUserTheme(m_currentTheme);
            stackedDynamicConfig.Children.Add(circle);
        }

        #region IStateMachineUserControl

        public object get()
        {
            return m_currentStateMachineObject;
        }

        /// <summary>
        /// The two checks are independent. A state object is only stored, a record tuple only
        /// redraws the rows, and any other value is ignored.
        /// </summary>
        public void set(object o)
        {
            if(o is StateMachineStateObject)
            {
                m_currentStateMachineObject = o as StateMachineStateObject;
            }

            if ((o is Tuple<List<int>, List<bool>, List<string>, string>))
            {
                updateRecord((o as Tuple<List<int>, List<bool>, List<string>, string>).Item1, (o as Tuple<List<int>, List<bool>, List<string>, string>).Item2, (o as Tuple<List<int>, List<bool>, List<string>, string>).Item3);
            }
        }

        public void setTitle(string title)
        {
            // nothing to do
        }

        /// <summary>
        /// Clears the rows, stores the state object and passes its payload to `set`. `so` must not
        /// be null because its `OCurrentStateObject` is read. Rows come back only if the payload is
        /// the record tuple.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            stackedDynamicConfig.Children.Clear();
            m_currentStateMachineObject = so;
            set(m_currentStateMachineObject.OCurrentStateObject);
        }


        public void startProcess(object startObject)
        {
            clear();
        }

        public void reportProcessProgression(int purcentage, object progressionObject)
        {
            // Reports with any other payload are ignored completely, including their percentage.
            if (progressionObject is Tuple<List<int>, List<bool>, List<string>, string>)
            {
                set(progressionObject as Tuple<List<int>, List<bool>, List<string>, string>);
                // The integer percentage is widened to a double for the progress display.
                setProgressionPurcentage(purcentage);
                setProgressionMessage((progressionObject as Tuple<List<int>, List<bool>, List<string>, string>).Item4);
            }
        }

        /// <summary>
        /// Only the boolean result is shown; the completion object is not read.
        /// </summary>
        public void completedProcess(bool bResult, object completedObject)
        {
            setResultState(bResult);
        }
        #endregion

        public void templateComponent()
        {
            wTitle.setTitle(string.Format("Template {0}", this.GetType().ToString()));
        }

        #region IGuiAdatpter
        public void setGuiAdapterFile(string filename)
        {
        }
        #endregion
    }
}
