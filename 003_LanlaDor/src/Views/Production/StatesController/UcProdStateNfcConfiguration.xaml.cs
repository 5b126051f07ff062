/*
 * Shows and edits a tag's configuration inside one production state-machine step. The state
 * machine pushes a tag in through set, update or completedProcess; each stores the configuration
 * and values objects and calls updateGuiWithTag, which rebuilds the list of dynamic editors from
 * GuiNfcTagBleFactory. Editing starts locked: the unlock button opens a reason dialog, and its
 * callback enables the editors, while a second click locks them again. getTagValues reads the
 * editors back and merges them with the stored configuration into a new (configuration, values)
 * tuple. The save button, get and isDataSaved all build on that tuple, and isDataSaved compares
 * its JSON with the pair held by ProductionController.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Production.Quuppa;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.GuiFactory;
using LanlaDor.Views.GuiFactory.Adapter;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using System.IO;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Logique d'interaction pour UcProdStateNfcConfiguration.xaml
    /// </summary>
    #region documentation
    /// <summary>
    ///     Control for customer and nfc configuration plus dynamic construction
    /// 
    ///     property:
    ///           private object m_tagConfiguration:
    ///           private object m_tagValues:
    ///           private JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno m_currentTechno:
    /// 
    ///     methods:
    /// 
    ///         updateUserTheme(SyvoMex.Model.Themes.UserTheme theme):
    ///         updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme):    call back used when the usr theme has changed
    ///         M_btnSaveCurrent_evCircleButtonClick(object sender):                sender used for the button callback
    ///         getTagValues():                                                     getter of the actual values 
    ///         updateGuiWithTag(object tag, object values):                        updating the gui with the tag
    ///                                                                                 - ble V200/V300
    ///                                                                                 - wirepas V100/V110
    ///                                                                                 - Quuppa V100
    ///         updateGuiWithString(string message):                                updating the gui with a message
    ///         enableComponents(bool enable):                                      enable or disable the gui 
    ///         DisableUnlock():                                                    disable the unlock button to allow state machine to unlock the production
    ///                                                                             when starting production
    /// 
    /// </summary>
    #endregion
    public partial class UcProdStateNfcConfiguration : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {

        /// <summary>
        /// Holds the last object built by get or passed to update; get replaces it with a fresh
        /// instance on every call.
        /// </summary>
        private StateMachineStateObject m_currentStateMachineObject;

        /// <summary>
        /// Typed as object because the concrete tag class depends on technology and version, so
        /// getTagValues and completedProcess branch on the runtime type; either field may be null,
        /// and getTagValues then falls back to returning the pair unchanged.
        /// </summary>
        private object m_tagConfiguration;
        private object m_tagValues;
        /// <summary>
        /// updateGuiWithTag detects the technology only while this is still UNKNOW, so once set
        /// assigns it, the value persists across later update or completedProcess calls until set
        /// assigns it again.
        /// </summary>
        private JalnotorTagTechno m_currentTechno = JalnotorTagTechno.UNKNOW;
        /// <summary>
        /// Starts locked, so the editors stay disabled until the unlock dialog's callback clears
        /// this flag; every rebuild of the editors reapplies !m_bLockedState.
        /// </summary>
        private bool m_bLockedState = true;
        
        /// <summary>
        /// Filled by setGuiAdapterFile from a JSON file; m_mergedAdapter receives the result of
        /// merging that adapter through GuiFactoryAdapter.
        /// </summary>
        private GuiAdapter m_adapter;
        private List<GuiAdapterItem> m_mergedAdapter;

        private CircleButton m_btnUnlock = new CircleButton();
        private CircleButton m_btnSaveCurrent = new CircleButton();

        /// <summary>
        /// Maps an editor key to its control; keys are compared with resource strings such as
        /// UcTagBleConfigureNfc_ltbName. The map is replaced on each updateGuiWithTag and read by
        /// getTagValues, enableComponents and extractUserControl.
        /// </summary>
        Dictionary<string , UserControl> m_displayConfig = new Dictionary<string, UserControl>();

        /// <summary>
        /// Takes the tag's version only when the factory produced a firmware-version editor;
        /// otherwise it keeps its previous value.
        /// </summary>
        private string m_strCurrentVesion = string.Empty;

        /// <summary>
        /// default constructor 
        /// </summary>
        public UcProdStateNfcConfiguration()
        {
            // InitializeComponent must run first so the named XAML elements exist before the
            // internal setup touches them; localization comes last because it sets tooltips on the
            // buttons created by the field initializers.
            InitializeComponent();
            initializeInternalComponents();

            localizeComponents();
        }

        /// <summary>
        /// Intialize internal Components
        /// </summary>
        public void initializeInternalComponents()
        {
            stateProgression.setResultUnknownState();
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.Tag);

            // The pictogram shows the action the next click performs: Unlock while locked, Lock
            // while unlocked.
            m_btnUnlock.setPictogram(SegeoPictogram.Unlock);
            m_btnUnlock.evCircleButtonClick += BtnUnlock_evCircleButtonClick;
            m_bLockedState = true;
            // At this point the editor dictionary is empty, so this call changes nothing; editors
            // created later get their enabled state in updateGuiWithTag.
            enableComponents(!m_bLockedState);

            m_btnSaveCurrent.setPictogram(SegeoPictogram.Save);
            m_btnSaveCurrent.evCircleButtonClick += M_btnSaveCurrent_evCircleButtonClick;

            // The unlock button is added to the parameters section before the save button.
            sectionParameters.addFeatures(m_btnUnlock);
            sectionParameters.addFeatures(m_btnSaveCurrent);

            // Applies the stored theme once at construction; later theme changes arrive through
            // the IUserTheme callbacks.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

        }

        /// <summary>
        /// localization : change all string with the appropriate uic
        /// </summary>
        public void localizeComponents()
        {
            // The progression section reuses the section-title resource of the raw-read state.
            sectionProgression.SectionTitle = LanlaDor.Properties.Resources.UcProdStateNfcReadRaw_section_param_title;
            sectionParameters.SectionTitle = LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_section_param_title;

            m_btnUnlock.setTooltipTitle(LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_btnUnlock);
            m_btnUnlock.setTooltipExplanation(LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_btnUnlock_explain);

            m_btnSaveCurrent.setTooltipTitle(LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_m_btnSaveCurrent);
            m_btnSaveCurrent.setTooltipExplanation(LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_m_btnSaveCurrent_explain);

        }


        /// <summary>
        /// call back user theme has changed
        /// </summary>
        /// <param name="theme"></param>     
        /// 
        public void updateUserTheme(UserTheme theme)
        {
            // Reads the component theme from the configuration singleton rather than from the
            // argument, and forwards it to the UITheme overload, which repaints each part.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        /// <summary>
        /// call back user theme has changed
        /// </summary>
        /// <param name="UITheme"></param>
        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            // The background, the title bar, both sections and the two buttons each repaint
            // themselves with the given theme.
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            this.wTitle.updateUserTheme(uitheme);
            this.sectionProgression.updateUserTheme(uitheme);
            this.sectionParameters.updateUserTheme(uitheme);

            this.m_btnUnlock.updateUserTheme(uitheme);
            this.m_btnSaveCurrent.updateUserTheme(uitheme);
        }

        /// <summary>
        /// CALL BACK or state machine 
        /// </summary>
        /// <param name="sender"></param>
        private void M_btnSaveCurrent_evCircleButtonClick(object sender)
        {
            // Save flow: reads the editors into a merged tuple, stores it as the controller's
            // reference configuration, then asks the controller to check it. isDataSaved compares
            // against this stored tuple, so saving is what lets it return true.
            Tuple<Object, Object> retTag = getTagValues();
            ProductionController.getInstance().setTagConfiguration(retTag);
           
            ProductionController.getInstance().checkTagConfiguration();
            
        }


        /// <summary>
        /// get TAG values from actual dispaly
        /// </summary>
        /// <returns></returns>
        public Tuple<object, object> getTagValues()
        {
            // This path applies only when the values are TagWleValues and the configuration is
            // TagWleConfig. If the factory returns anything other than TagWleValues, execution
            // reaches the final return of the unchanged pair.
            if ((m_tagValues is TagWleValues) && (m_tagConfiguration is TagWleConfig))
            {
                // Reads the edited values back from the editors for the given technology, using
                // the current key-to-control map.
                object ojb = GuiNfcTagBleFactory.getTagValues(JalnotorTagTechno.Wirepas, m_displayConfig);
                if (ojb is TagWleValues)
                {
                    return TagFactory.getInstance().getTagProperties((m_tagConfiguration as TagWleConfig).toJson(),
                                                                     (ojb as TagWleValues).toJson());
                }
            }
            else
            {
                // Every other configuration type yields one merged JSON string, which TagFactory
                // parses again with null values text. The string stays null when no type matches
                // or the factory result has the wrong type.
                string strMerged = null;

                if(m_tagConfiguration is TagQp)
                {
                    // TagQpTools.merge gets the editor result first and the stored configuration
                    // in all four remaining positions; the merged object is serialized to JSON.
                    strMerged = TagQpTools.merge(GuiNfcTagBleFactory.getTagQpValues(m_displayConfig,(m_tagConfiguration as TagQp)) as TagQp, (m_tagConfiguration as TagQp),(m_tagConfiguration as TagQp) , (m_tagConfiguration as TagQp), (m_tagConfiguration as TagQp)).toJson();
                }
                else if((m_tagConfiguration is TagBleBase300))
                {
                    // The factory builds a TagBleBase300 from the editors; title, info and
                    // production are then copied from the stored configuration before merging, so
                    // those parts come from the loaded tag and not from the editors.
                    object objOut = GuiNfcTagBleFactory.getTagValues(m_displayConfig, m_tagConfiguration as TagBleBase300);
                    if (objOut is TagBleBase300)
                    {
                        (objOut as TagBleBase300).title = (m_tagConfiguration as TagBleBase300).title;
                        (objOut as TagBleBase300).info = (m_tagConfiguration as TagBleBase300).info;
                        (objOut as TagBleBase300).production = (m_tagConfiguration as TagBleBase300).production;

                        // merge manual
                        strMerged = TagBleTools.merge(objOut as TagBleBase300, m_tagConfiguration as TagBleBase300, m_tagConfiguration as TagBleBase300,
                                                                               m_tagConfiguration as TagBleBase300,
                                                                               m_tagConfiguration as TagBleBase300).toJson();
                    }
                }
                else if (m_tagConfiguration is TagWle)
                {
                    // Same merge shape as the TagQp case: the editor result first, then the stored
                    // configuration in all four remaining positions.
                    strMerged = TagWleTools.merge(GuiNfcTagBleFactory.getTagWleValues( m_displayConfig) as TagWle, m_tagConfiguration as TagWle,
                                                                                       m_tagConfiguration as TagWle,
                                                                                       m_tagConfiguration as TagWle,
                                                                                       m_tagConfiguration as TagWle).toJson();
                }
                else if (m_tagConfiguration is TagElasonBase)
                {
                    // No merge step for this type: the factory result is serialized to JSON
                    // directly.
                    object objOut = GuiNfcTagBleFactory.getTagElasonBaseValues( m_displayConfig, m_tagConfiguration as TagElasonBase);
                    if (objOut is TagElasonBase)
                    {
                        strMerged = (objOut as TagElasonBase).toJson();
                    }
                }

                if (strMerged != null)
                {
                    // Returns whatever pair TagFactory builds from the merged JSON, with null as
                    // the values text.
                    return TagFactory.getInstance().getTagProperties(strMerged,null);
                }
            }

            // Fallback that returns the pair as loaded, without editor changes, for example when
            // the configuration is null or matches no branch above.
            return new Tuple<object, object>(m_tagConfiguration, m_tagValues);
        }

        /// <summary>
        /// update the gui from the actual
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="values"></param>
        private void updateGuiWithTag(object tag,object values)
        {
            // A null tag leaves the current editors or message untouched.
            if (tag != null)
            {
                // Both the visual children and the key map are cleared before rebuilding, so no
                // stale editors remain.
                this.stackedDynamicConfig.Children.Clear();
                m_displayConfig.Clear();

                if (m_currentTechno.Equals(JalnotorTagTechno.UNKNOW))
                {
                    m_currentTechno = TagFactory.getInstance().getTagTechno(tag);
                }

                // The version is read for every tag but is only kept when a firmware-version
                // editor exists.
                string strVersion = TagFactory.getInstance().getTagVersion(tag);

                // Replaces the dictionary instance with the one the factory returns, built from
                // the tag and its values.
                m_displayConfig = GuiNfcTagBleFactory.getComponents(tag, values);
                
                foreach (KeyValuePair<string, UserControl> component in m_displayConfig)
                {
                    // Keys are resource strings, so the firmware-version editor is recognised by
                    // comparing the key with that resource.
                    if(component.Key.Equals(LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbFirmwareVersion))
                    {
                        m_strCurrentVesion = strVersion;
                    }
                    // Editors are stacked in the order the dictionary enumerates them.
                    this.stackedDynamicConfig.Children.Add(component.Value);
                }
                                
                // New editors take the current lock state; for example, after unlocking, a tag
                // re-read by the state machine appears already editable.
                this.enableComponents(!m_bLockedState);
            }
        }


        /// <summary>
        /// dynamically update with mode according to the adapter
        /// </summary>
        /// <param name="components"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public Dictionary<string, UserControl> updateWithAdapter(Dictionary<string, UserControl> components , List<GuiAdapterItem> items)
        {
            // Keeps only components whose adapter item is visible and whose name is present, added
            // in adapter-list order. For example, items [A visible, B hidden, C visible] with
            // components {A, B} give {A}. A repeated visible name would make Dictionary.Add throw,
            // and a null item list returns the input unchanged.
            if (items != null)
            {
                Dictionary<string, UserControl> displayConfig = new Dictionary<string, UserControl>();

                foreach (GuiAdapterItem ait in items)
                {
                    if (components.ContainsKey(ait.Name) && ait.Visibility)
                    {
                        displayConfig.Add(ait.Name, components[ait.Name]);
                    }
                }

                return displayConfig;
            }

            return components;
        }

        /// <summary>
        /// updating the gui with a message
        /// </summary>
        /// <param name="message"></param>
        private void updateGuiWithString(string message)
        {
            // Replaces the editors with one centered white label; emptying m_displayConfig means
            // enableComponents then finds no editors to toggle.
            this.stackedDynamicConfig.Children.Clear();
            m_displayConfig.Clear();

            Label lblMessage = new Label();
            lblMessage.Foreground = Brushes.White;
            lblMessage.Content = message;
            lblMessage.FontSize = 20;
            lblMessage.HorizontalAlignment = HorizontalAlignment.Center;

            this.stackedDynamicConfig.Children.Add(lblMessage);
        }

        /// <summary>
        /// enable or disable the gui
        /// </summary>
        /// <param name="enable"></param>
        public void enableComponents(bool enable)
        {
            // Only the dynamic editors are toggled; the unlock and save buttons keep their own
            // state.
            foreach (KeyValuePair<string, UserControl> component in m_displayConfig)
            {
                component.Value.IsEnabled = enable;
            }
        }

        /// <summary>
        /// Rebuilds the tuple from the editors through getTagValues and compares both items as JSON
        /// text with the controller's saved pair; on any difference it shows a modal error and
        /// returns false.
        /// </summary>
        public bool isDataSaved()
        {
            Tuple<object, object> tuplePrevious = ProductionController.getInstance().getTagConfiguration();
            Tuple<object, object> tupleNow = this.getTagValues();

            if ((TagFactory.getInstance().getJson(tuplePrevious.Item1).Equals(TagFactory.getInstance().getJson(tupleNow.Item1))) &&
                (TagFactory.getInstance().getJson(tuplePrevious.Item2).Equals(TagFactory.getInstance().getJson(tupleNow.Item2))))
            {
                return true;
            }
            else
            {
                // The modal dialog blocks until it is dismissed, and only then is false returned.
                Error.BaseError errorData = new Error.BaseError();
                errorData.StrErrorMessage = LanlaDor.Properties.Resources.UcProdStateNfcConfiguration_DataNotSaved;

                WizardFactory.getInstance().getErrorDisplay(errorData).ShowDialog();
            }
           

            return false;
        }
        /// <summary>
        /// disable the unlock button to allow state machine to unlock the production
        /// </summary>
        public void DisableUnlock()
        {
            // Only the button is disabled; m_bLockedState and the editors' enabled state are left
            // as they are.
            m_btnUnlock.IsEnabled = false;
        }

        /// <summary>
        /// CALL BACK OF THE BUTTON LOCK AND UNLOCK 
        /// </summary>
        /// <param name="sender"></param>
        private void BtnUnlock_evCircleButtonClick(object sender)
        {
            // Locked: opens a modal reason dialog, and unlocking happens only if the dialog
            // invokes the callback. Unlocked: locks again immediately without a dialog.
            if (m_bLockedState)
            {
                DialogFactory.getInstance().getProductionUnlockReason(UnlockConfiguration_NotifyObjectUpdated).ShowDialog();
            }
            else
            {
                m_btnUnlock.setPictogram(SegeoPictogram.Unlock);
                m_bLockedState = true;

                // Disables the current editors right away to match the locked state.
                this.enableComponents(!m_bLockedState);
            }
        }

        /// <summary>
        /// call back when dialog produciton unlock return true ;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="target"></param>
        private void UnlockConfiguration_NotifyObjectUpdated(object sender, object target)
        {
            // Runs from the reason dialog; sender and target are not read.
            m_btnUnlock.setPictogram(SegeoPictogram.Lock);
            m_bLockedState = false;

            this.enableComponents(!m_bLockedState);

        }

        /// <summary>
        /// state machine interface
        /// </summary>
        /// <returns></returns>
        public object get()
        {
            // Builds a new state object from the editors' current contents on every call, so the
            // state machine receives edits even if save was never clicked.
            Tuple<Object, Object> retTag = getTagValues();

            m_currentStateMachineObject = new StateMachineStateObject();
            m_currentStateMachineObject.TagConfig = retTag.Item1;
            m_currentStateMachineObject.TagValues = retTag.Item2;

            return m_currentStateMachineObject;
        }

        /// <summary>
        /// state machine interface
        /// </summary>
        /// <param name="data"></param>
        public void set(object o)
        {
            // A list is treated as file paths: index 0 holds the configuration JSON and index 1
            // the values JSON. A list with fewer than two entries is ignored, and a missing file
            // becomes an empty string passed to TagFactory.
            if (o is List<string>)
            {
                List<string> lstStrings = o as List<string>;
                if (lstStrings.Count >= 2)
                {
                    Tuple<object, object> objTuple = null;

                    if (lstStrings.Count > 1)
                    {
                        string tagConfig = File.Exists(lstStrings[0]) ? File.ReadAllText(lstStrings[0]) : string.Empty;
                        string tagValue = File.Exists(lstStrings[1]) ? File.ReadAllText(lstStrings[1]) : string.Empty;

                        // The technology is detected again from the loaded configuration and
                        // overrides any earlier value.
                        objTuple = TagFactory.getInstance().getTagProperties(tagConfig, tagValue);
                        m_currentTechno = TagFactory.getInstance().getTagTechno(objTuple.Item1);
                    }
                    else if (lstStrings.Count > 0)
                    {
                        string tagConfig = File.Exists(lstStrings[0]) ? File.ReadAllText(lstStrings[0]) : string.Empty;
                        objTuple = new Tuple<object, object>(TagFactory.getInstance().getTagProperties(tagConfig, string.Empty), null);
                        m_currentTechno = TagFactory.getInstance().getTagTechno(objTuple.Item1);
                    }
                    else
                    {
                        m_currentTechno = JalnotorTagTechno.UNKNOW;
                    }

                    // Stores the parsed pair and rebuilds the editors, which then take the current
                    // lock state.
                    if (objTuple != null)
                    {
                        m_tagConfiguration = objTuple.Item1;
                        m_tagValues = objTuple.Item2;
                        updateGuiWithTag(m_tagConfiguration, m_tagValues);
                    }
                        
                }
            }

            if (o is string)
            {
                // A single string is treated as the configuration JSON itself, not as a path, with
                // empty values text.
                Tuple<object, object> objTuple = TagFactory.getInstance().getTagProperties(o as string, string.Empty);
                m_tagConfiguration = objTuple.Item1;
                m_tagValues = objTuple.Item2;
                
                // The technology is detected again here, so a string input always resets it from
                // the new configuration.
                m_currentTechno = TagFactory.getInstance().getTagTechno(m_tagConfiguration);
                updateGuiWithTag(m_tagConfiguration, m_tagValues);
            }            
        }
        /// <summary>
        /// update the coment title bar
        /// </summary>
        /// <param name="title"></param>
        public void setTitle(string title)
        {
            wTitle.setTitle(title);
        }

        /// <summary>
        /// state machine interface : full update of inner states infos
        /// 
        /// </summary>
        /// <param name="so"></param>
        public void update(StateMachineStateObject so)
        {
            // Replaces the stored pair wholesale from the state object; m_currentTechno is kept,
            // so detection in updateGuiWithTag only runs if it is still UNKNOW.
            m_currentStateMachineObject = so;
            m_tagConfiguration = m_currentStateMachineObject.TagConfig;
            m_tagValues = m_currentStateMachineObject.TagValues;

            updateGuiWithTag(m_tagConfiguration, m_tagValues);
        }

        /// <summary> 
        /// state machine interface : state machine interface on status update
        /// 
        /// ovveride for treatment
        ///    
        /// </summary>
        /// <param name="purcentage"></param>
        /// <param name="progressionObject"></param>
        public void reportProcessProgression(int purcentage, Object progressionObject)
        {
            // A progression object that is not a string reaches the header as a null message.
            setProgressionMessage(progressionObject as string);
            setProgressionPurcentage(purcentage);
        }


        /// <summary>
        /// state machine interface : state machine interface on start
        /// 
        /// ovveride for treatment
        ///    
        /// </summary>
        /// <param name="startObject"></param>
        public void startProcess(Object startObject)
        {

        }


        /// <summary>
        /// retrieve a usercontrol from ITS ID
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        private UserControl extractUserControl(string label)
        {
            if (m_displayConfig.ContainsKey(label))
            {
                return m_displayConfig[label];
            }

            return null;
        }


        /// <summary>
        /// state machine interface : state machine interface on complet
        /// 
        /// ovveride for treatment
        /// </summary>
        /// <param name="bResult"></param>
        /// <param name="completedObject"></param>
        public void completedProcess(bool bResult, Object completedObject)
        {
            // The result state is shown before the payload is handled, whatever its type.
            stateProgression.setResultState(bResult, true);

            // A string payload replaces the editors with a message, a TagProduction payload loads
            // its config and value pair, and any other type only changes the result state.
            if (completedObject is string)
            {
                updateGuiWithString(completedObject as string);
            }
            else if (completedObject is TagProduction)
            {
                m_tagConfiguration = (completedObject as TagProduction).config;
                m_tagValues = (completedObject as TagProduction).value;

                updateGuiWithTag(m_tagConfiguration, m_tagValues);


                // For TagWleValues, the name and then v100_id are written into their editors, and
                // each also sets the title; when both editors exist, the title ends as v100_id. An
                // exception jumps to the catch and leaves the remaining updates undone.
                if (m_tagValues is TagWleValues)
                {
                    // VERSION 110/100 : CHANGING THE NAME AND MODIFYINg THE SHOW
                    try
                    {
                        // extractUserControl returns null for an absent key, so a missing editor
                        // is skipped rather than dereferenced.
                        UserControl ucBleName = extractUserControl(LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbName);
                        if ((ucBleName != null) && (ucBleName is LabelizedTextbox))
                        {
                            (ucBleName as LabelizedTextbox).setValue((m_tagValues as TagWleValues).name);
                            setTitle((m_tagValues as TagWleValues).name);
                        }

                        UserControl ucBleTitle = extractUserControl(LanlaDor.Properties.Resources.UcTagBleConfigureNfc_ltbV100WleId);
                        if ((ucBleTitle != null) && (ucBleTitle is LabelizedTextbox))
                        {
                            (ucBleTitle as LabelizedTextbox).setValue((m_tagValues as TagWleValues).v100_id);
                            setTitle((m_tagValues as TagWleValues).v100_id);
                        }
                    }
                    catch
                    {

                    }

                }
                else if (m_tagConfiguration is TagQp)
                {
                    try
                    {
                        // Looks up the tag's MAC, as lowercase text, in the production file
                        // entries. If it is absent, an unexpected-tag error is shown; if it is
                        // present and already in production, an already-done error is shown. A
                        // null MAC throws here, and the catch skips both checks.
                        if (ProductionFileProcessQuuppa.getInstance().tagEntryDic.ContainsKey((m_tagConfiguration as TagQp).properties.MacAddr.value.ToString().ToLower()) == false)
                        {
                            Error.BaseError errorData = new Error.BaseError();
                            errorData.StrErrorMessage = LanlaDor.Properties.Resources.UcTagBleConfigureNfc_UnexpectedTag;

                            WizardFactory.getInstance().getErrorDisplay(errorData).ShowDialog();
                        }
                        else if(ProductionFileProcessQuuppa.getInstance().tagEntryDic[(m_tagConfiguration as TagQp).properties.MacAddr.value.ToString().ToLower()].isInProduction == true)
                        {
                            Error.BaseError errorData = new Error.BaseError();
                            errorData.StrErrorMessage = LanlaDor.Properties.Resources.UcTagBleConfigureNfc_AlreadyDoneTag;

                            WizardFactory.getInstance().getErrorDisplay(errorData).ShowDialog();
                        }
                    }
                    catch
                    {

                    }
                    // This runs even after a warning, and outside the try, so any tag in the list
                    // is marked as in production once it has been read here; a tag without a MAC
                    // address is not marked.
                    if ((m_tagConfiguration as TagQp).properties?.MacAddr?.value != null && ProductionFileProcessQuuppa.getInstance().tagEntryDic.ContainsKey((m_tagConfiguration as TagQp).properties.MacAddr.value.ToString().ToLower()) == true)
                    {
                        // Uses the same lowercase MAC key as the lookups above.
                        ProductionFileProcessQuuppa.getInstance().tagEntryDic[(m_tagConfiguration as TagQp).properties.MacAddr.value.ToString().ToLower()].isInProduction = true;
                    }
                    
                }
            }
        }


        /// <summary>
        /// custom template
        /// </summary>
        public void templateComponent()
        {
            // Sets the title to "Template " followed by the full name of the runtime type.
            wTitle.setTitle("Template " + this.GetType().ToString());
        }


        /// <summary>
        /// Loads a GUI adapter from a JSON file and merges it through GuiFactoryAdapter. A missing
        /// file resets m_adapter to null but leaves any earlier m_mergedAdapter in place.
        /// </summary>
        public void setGuiAdapterFile(string filename)
        {
            if (File.Exists(filename))
            {
                String strContent = File.ReadAllText(filename);

                m_adapter = new GuiAdapter();
                m_adapter.fromJson(strContent);

                m_mergedAdapter = GuiFactoryAdapter.getInstance().mergeFromAdapter(m_adapter);
            }
            else
            {
                m_adapter = null;
            }
        }

        /// <summary>
        /// update the sectionProgression display header
        /// </summary>
        /// <param name="progressionMessage"></param>
        public void setProgressionMessage(string progressionMessage)
        {
            // Passes the message straight to the progression display in the section header.
            this.stateProgression.setProgressionMessage(progressionMessage);
        }

        /// <summary>
        /// update the progression purcentage to the outer element
        /// </summary>
        /// <param name="dPurcent"></param>
        public void setProgressionPurcentage(double dPurcent)
        {
            // An int percentage from reportProcessProgression is widened to double on the way in.
            this.stateProgression.setProgressionPurcentage(dPurcent);
        }
    }
}
