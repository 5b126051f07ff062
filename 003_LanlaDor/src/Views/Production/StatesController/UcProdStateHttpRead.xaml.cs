/*
 * Shows, for one production step, the name read back from each tag and whether it matches the name
 * in that tag's configuration. The state machine drives it through startProcess,
 * reportProcessProgression and completedProcess, and set() routes objects by runtime type. A
 * Tuple<List<string>, string> lays out one row per MAC, and a Tuple<string, string, string> fills
 * one row with the name read for that MAC. Each name check is and-ed into m_bExpectedNames and
 * stored per tag key in m_dicCorrespondingNames. completedProcess passes the flag to the result
 * display and uses the dictionary to gate which tags get their configured name written into the
 * Quuppa production entries.
 */
using System;
using System.Collections.Generic;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Production.Quuppa;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Properties;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;

namespace LanlaDor.Views.Production.StatesController
{
    #region Class UcProdStateHttpRead
    /// <summary>
    /// partial class UcProdStateHttpRead.
    /// </summary>
    public partial class UcProdStateHttpRead : System.Windows.Controls.UserControl, IUserControlBase, IStateMachineUserControl, IUserTheme
    {
        #region Fields
        /// <summary>
        /// Suffix of every row label. setMacAddress and updateName build the label the same way
        /// ("mac : NAME"), so the later update finds the row created earlier.
        /// </summary>
        private const string STR_KEY_NAME = "NAME";

        /// <summary>
        /// Starts true and is only ever and-ed with later results, so one mismatch keeps it false
        /// until clear() resets it at the start of the next run.
        /// </summary>
        private bool m_bExpectedNames = true;
        /// <summary>
        /// Holds the last name-check result for each tag key, overwritten when the same key is
        /// checked again. completedProcess only touches tags whose key is present here, and clear()
        /// does not empty it.
        /// </summary>
        private Dictionary<int, bool> m_dicCorrespondingNames = new Dictionary<int, bool>();

        private StateMachineStateObject m_currentStateMachineObject;
        /// <summary>
        /// Rows created later by addAdditionnalInformations take this theme, since they did not
        /// exist when updateUserTheme ran. It starts as a default UITheme until
        /// initializeInternalComponents applies the configured one.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();
        #endregion Fields

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UcProdStateHttpRead" /> class.
        /// </summary>
        public UcProdStateHttpRead()
        {
            InitializeComponent();
            // Needs the XAML parts built by InitializeComponent. It applies the configured theme
            // through updateUserTheme(UITheme), which also stores m_currentTheme for rows added
            // later.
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
            this.wTitle.setPictogram(SegeoPictogram.Website);

            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
            this.progressState.reset();
        }

        /// <summary>
        /// Localize all components of the control.
        /// </summary>
        public void localizeComponents()
        {
            this.wTitle.setTitle(LanlaDor.Properties.Resources.UcProdStateBleRecords_HttpRead);
            this.sectionParameters.SectionTitle = LanlaDor.Properties.Resources.UcProdStateBleRecords_section_ble_record;
            this.sectionValues.SectionTitle = LanlaDor.Properties.Resources.UcProdStateBleRecords_records_values;

            // Registers the valid, invalid-records and invalid-name messages with progressState.
            // setResultState later forwards both the step result and the name flag.
            this.progressState.setDisplayresultMessage(LanlaDor.Properties.Resources.Generic_result_valid_recods, LanlaDor.Properties.Resources.Generic_result_unvalid_records, LanlaDor.Properties.Resources.Generic_result_unvalid_name);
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
            this.sectionValues.updateUserTheme(uitheme);
            this.sectionParameters.updateUserTheme(uitheme);

            // Kept as a new UITheme built from the argument, so rows added after this call use the
            // same colours.
            m_currentTheme = new UITheme(uitheme);

            this.progressState.updateUserTheme(uitheme);
        }
        #endregion

        #region Interface IDisplayState

        /// <summary>
        /// Resets the progression and the result state.
        /// </summary>
        public void clear()
        {
            this.progressState.reset();
            // The rows in stackedDynamicConfig and the entries of m_dicCorrespondingNames are not
            // touched here.
            m_bExpectedNames = true;
            setResultUnknownState();
        }

        /// <summary>
        /// Sets the result unknown state.
        /// </summary>
        public void setResultUnknownState()
        {
            this.progressState.setResultUnknownState();
        }

        /// <summary>
        /// Sets the state of the result.
        /// </summary>
        /// <param name="bResultValid">if set to <c>true</c> [b result valid].</param>
        public void setResultState(bool bResultValid)
        {
            // Forwards the step result together with the accumulated name check. A run with valid
            // records but one mismatched name still passes false as the second flag.
            this.progressState.setResultState(bResultValid, m_bExpectedNames);
        }

        /// <summary>
        /// Sets the progression purcentage.
        /// </summary>
        /// <param name="dCurrentPurcentage">The d current purcentage.</param>
        public void setProgressionPurcentage(double dCurrentPurcentage)
        {
            this.progressState.setProgressionPurcentage(dCurrentPurcentage);
        }

        /// <summary>
        /// Sets the progression message.
        /// </summary>
        /// <param name="displayMessage">The display message.</param>
        public void setProgressionMessage(string displayMessage)
        {
            this.progressState.setProgressionMessage(displayMessage);
        }
        #endregion

        #region Display update

        /// <summary>
        /// Rebuilds the list from scratch: one row per MAC with an empty value, marked not valid
        /// until updateName fills it. A duplicate MAC yields the same label, so it only updates the
        /// first row.
        /// </summary>
        private void setMacAddress(List<string> lstrMac)
        {
            this.stackedDynamicConfig.Children.Clear();
            foreach (string strMac in lstrMac)
            {
                addAdditionnalInformations(String.Format("{0} : {1}", strMac, STR_KEY_NAME), String.Empty, false);
            }
        }

        /// <summary>
        /// The MAC is turned into a tag key. The name counts as valid only when that tag's config
        /// is a TagQp and its value is null, and the comparison then ignores case, e.g. read "Tag1"
        /// against configured "tag1" gives true. Any other tag type gives false.
        /// </summary>
        private void updateName(string strMac, string strName)
        {
            bool bNameValid = false;

            int iKey = TagProductionController.getInstance().getKeyFromIdentifier(strMac);
            if (TagProductionController.getInstance().getTagFromKey(iKey).config is TagQp && TagProductionController.getInstance().getTagFromKey(iKey).value == null)
            {
                bNameValid = strName.ToLower().Equals(((TagProductionController.getInstance().getTagFromKey(iKey).config as TagQp)!.properties.Name.value!).ToString().ToLower());
            }

            // And-ed in, so a single false for any MAC makes the whole run report the name flag as
            // false.
            m_bExpectedNames &= bNameValid;

            if (m_dicCorrespondingNames.ContainsKey(iKey))
            {
                m_dicCorrespondingNames[iKey] = bNameValid;
            }
            else
            {
                m_dicCorrespondingNames.Add(iKey, bNameValid);
            }

            

            // Uses the same label that setMacAddress built, so this updates that row's value and
            // validity. A new row is added only if the MAC was not in the list.
            addAdditionnalInformations(String.Format("{0} : {1}", strMac, STR_KEY_NAME), strName, bNameValid);
        }

        /// <summary>
        /// Adds the additionnal informations.
        /// </summary>
        /// <param name="_strDisplayLabel">The _str display label.</param>
        /// <param name="_strInformationValue">The _str information value.</param>
        public void addAdditionnalInformations(string _strDisplayLabel, string _strInformationValue,bool bValid)
        {
            bool bIsLabelAlreadyExist = false;
            foreach (System.Windows.UIElement element in this.stackedDynamicConfig.Children)
            {
                if (element is LabelizedLabel && (element as LabelizedLabel)!.getDisplayLabel().ToUpper().Equals(_strDisplayLabel.ToUpper()))
                {
                    bIsLabelAlreadyExist = true;
                    (element as LabelizedLabel)!.setValue(_strInformationValue);
                    (element as LabelizedLabel)!.setValidationState(bValid);
                }
            }

            if (!bIsLabelAlreadyExist)
            {
                LabelizedLabel oNewLiteralLabel = new LabelizedLabel();
                oNewLiteralLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                oNewLiteralLabel.updateUserTheme(m_currentTheme);
                oNewLiteralLabel.Margin = new System.Windows.Thickness(10, 5, 10, 5);
                oNewLiteralLabel.setDisplayLabel(_strDisplayLabel);
                oNewLiteralLabel.setValue(_strInformationValue);
                oNewLiteralLabel.setColumValidityVisible(true);
                oNewLiteralLabel.setValidationState(bValid);
                this.stackedDynamicConfig.Children.Add(oNewLiteralLabel);
            }
        }

        /// <summary>
        /// Appends a question-mark pictogram after the rows. It is not a LabelizedLabel, so label
        /// lookups skip it, and only setMacAddress or update remove it.
        /// </summary>
        public void addCompletion()
        {
            CirclePicto circlePicto = new CirclePicto();
            circlePicto.setPictogram(SegeoPictogram.StatusCircleQuestionMark);
            this.stackedDynamicConfig.Children.Add(circlePicto);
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
            // These are independent ifs, but each object type matches at most one of them. The
            // triple is read as (MAC, name, message), and the list tuple as (MACs, message); the
            // messages are read by reportProcessProgression.
            if (o is StateMachineStateObject)
            {
                m_currentStateMachineObject = (o as StateMachineStateObject)!;
            }
            if (o is Tuple<List<string>, string>)
            {
                setMacAddress((o as Tuple<List<string>, string>)!.Item1);
            }
            if (o is Tuple<string, string, string>)
            {
                updateName((o as Tuple<string, string, string>)!.Item1, (o as Tuple<string, string, string>)!.Item2);
            }
        }

        public void setTitle(string title)
        {

        }

        /// <summary>
        /// Clears the rows before replaying the state's current object through set. A MAC list
        /// rebuilds them, while a name tuple adds a single row and is and-ed into the name flag
        /// again.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            this.stackedDynamicConfig.Children.Clear();
            m_currentStateMachineObject = so;
            set(m_currentStateMachineObject.OCurrentStateObject!);
        }

        /// <summary>
        /// Resets only progress, result and the name flag. The rows stay until the first MAC list
        /// arrives.
        /// </summary>
        public void startProcess(object startObject)
        {
            this.clear();
        }

        /// <summary>
        /// Other object types are ignored, including their percentage. The message is Item2 of the
        /// MAC-list tuple or Item3 of the name tuple.
        /// </summary>
        public void reportProcessProgression(int purcentage, Object progressionObject)
        {
            if (progressionObject is Tuple<List<string>, string>)
            {
                this.set((Tuple<List<string>, string>)progressionObject);

                this.setProgressionPurcentage(purcentage);
                this.setProgressionMessage((progressionObject as Tuple<List<string>, string>)!.Item2);
            }
            if (progressionObject is Tuple<string, string, string>)
            {
                this.set((Tuple<string, string, string>)progressionObject);

                this.setProgressionPurcentage(purcentage);
                this.setProgressionMessage((progressionObject as Tuple<string, string, string>)!.Item3);
            }
        }

        /// <summary>
        /// For each (tag key, flag) pair, the configured name is copied into the Quuppa production
        /// entry only under several conditions. The key must have been name-checked here, and the
        /// lower-cased MAC must have an entry marked in production. The tag's result must be
        /// ProcessedValid, its config a TagQp, and the pair's flag true. Any failed condition
        /// leaves that entry unchanged.
        /// </summary>
        public void completedProcess(bool bResult, Object completedObject)
        {
            this.setResultState(bResult);
            if (completedObject is List<Tuple<int,bool>>)
            {
                foreach (Tuple<int, bool> oTuple in (completedObject as List<Tuple<int, bool>>)!)
                {
                    if (m_dicCorrespondingNames.ContainsKey(oTuple.Item1))
                    {
                        string strMac = TagProductionController.getInstance().getIdentifierFromKey(oTuple.Item1);
                        if (ProductionFileProcessQuuppa.getInstance().tagEntryDic.ContainsKey(strMac.ToLower()) && ProductionFileProcessQuuppa.getInstance().tagEntryDic[strMac.ToLower()].isInProduction)
                        {
                            if (TagProductionController.getInstance().getTagFromKey(oTuple.Item1).prodResult.ResultState.Equals(Controller.StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedValid))
                            {
                                if(TagProductionController.getInstance().getTagFromKey(oTuple.Item1).config is TagQp && oTuple.Item2)
                                {
                                    ProductionFileProcessQuuppa.getInstance().tagEntryDic[strMac.ToLower()].tagEntry.name = ((TagProductionController.getInstance().getTagFromKey(oTuple.Item1).config as TagQp)!.properties.Name.value!).ToString();
                                }
                            }
                        }
                    }
                }
                
                
            }
        }

        /// <summary>
        /// Replaces the localized title with "Template" followed by the runtime type name.
        /// </summary>
        public void templateComponent()
        {
            this.wTitle.setTitle(string.Format("Template {0}", this.GetType().ToString()));
        }

        public void setGuiAdapterFile(string filename)
        {
        }




        #endregion
    }
    #endregion // Class UcProdStateHttpRead
}
