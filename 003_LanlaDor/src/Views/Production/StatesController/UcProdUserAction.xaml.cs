/*
 * Builds a stack of user-action controls from the action list carried by a state machine state
 * object. `set` accepts a `StateMachineStateObject` whose `OCurrentStateObject` is a
 * `List<UserActionInfos>`, clears the stack and creates one control per entry whose component type
 * name matches one of three actionner types. Each new control gets the entry's configurables and
 * the theme kept in `m_currentTheme`, and the tag-ID display also gets a name from `getTagName`.
 * The theme is applied at construction from the user configuration, and each later
 * `updateUserTheme` stores a copy so that controls built afterwards match it.
 */
using LanlaDor.Configuration;
using BraviRen.Tools;
using LanlaDor.Controller.StateMachine;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows.Controls;
using LanlaDor.Views.Production.StatesController.UserActionner;
using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Logique d'interaction pour UcProdUserAction.xaml
    /// </summary>
    public partial class UcProdUserAction : UserControl, IUserControlBase, IUserTheme, IStateMachineUserControl
    {
        /// <summary>
        /// Copy of the last applied theme, used to style actionners created in `set`. It starts as
        /// a default `UITheme` and is replaced by the constructor's theme call.
        /// </summary>
        private SyvoMex.Model.Themes.UITheme m_currentTheme = new SyvoMex.Model.Themes.UITheme();
        public UcProdUserAction()
        {
            InitializeComponent();
            // Runs before any `set` call can happen, so `m_currentTheme` already holds the
            // configured theme when the first actionners are built.
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            wTitle.setPictogram(SegeoPictogram.GuestUser);

            // initialize User theme
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.UcProdStateNfcConfiguration_ComponentTitle);
            sectionParameters.SectionTitle = Properties.Resources.UcProdDisplayUserMessage_UcProdDisplayUserMessage;
        }
        #endregion

        #region IUserTheme
        public void updateUserTheme(UserTheme theme)
        {
            // Only the `main` part of the user theme styles this control.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(SyvoMex.Model.Themes.UITheme uitheme)
        {
            // Child sections are restyled directly; actionners already in the stack are not
            // touched, only those created later pick up the saved copy.
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);

            // save current color theme
            m_currentTheme = new SyvoMex.Model.Themes.UITheme(uitheme);
        }
        #endregion


        /// <summary>
        /// Looks for a display name in a fixed order: BLE, Quuppa and Wirepas configurations keep
        /// it under `properties.Name.value`, and otherwise the Wirepas values are tried. A null
        /// `TagConfig` fails every `is` test and falls through to `TagValues`. A non-string name
        /// gives null. Any exception is swallowed and yields an empty string, so the display shows
        /// a blank rather than breaking the stack.
        /// </summary>
        private string getTagName(StateMachineStateObject so)
        {
            try
            {
                if(so.TagConfig is TagBleBase300)
                {
                    return ((so.TagConfig as TagBleBase300).properties.Name.value as string);
                }
                else if(so.TagConfig is TagQp)
                {
                    return (so.TagConfig as TagQp).properties.Name.value as string;
                }
                else if(so.TagConfig is TagWle)
                {
                    return (so.TagConfig as TagWle).properties.Name.value as string;
                }
                else if(so.TagValues is TagWleValuesV100)
                {
                    return (so.TagValues as TagWleValues).v100_id;
                }
                else if(so.TagValues is TagWleValues)
                {
                    return (so.TagValues as TagWleValues).name;
                }
                // No known configuration or value type matched.
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        #region IStateMachineUserControl
        public void setTitle(string title)
        {
            // nothing to do
        }

        public object get()
        {
            return null;
        }

        public void set(object o)
        {
            if (o is StateMachineStateObject)
            {
                var sso = o as StateMachineStateObject;

                // Only an action list rebuilds the stack; any other payload leaves the current
                // children as they are.
                if (sso.OCurrentStateObject is  List<UserActionInfos>)
                {
                    // Cleared first so that repeated `set` calls replace the actionners instead of
                    // appending duplicates.
                    stackedUserComponents.Children.Clear();

                    foreach (var userAction in sso.OCurrentStateObject as List<UserActionInfos>)
                    {
                        // The stored type string is compared, case-sensitively, with
                        // `Type.ToString()`, which is the namespace-qualified name such as
                        // "LanlaDor.Views.Production.StatesController.UserActionner.UcUserActionnerImage".
                        // An entry holding a short name or an unknown type creates nothing and is
                        // skipped.
                        if (userAction.StrUserActionComponentType.Equals(typeof(UcUserActionnerImage).ToString()))
                        {
                            var imageUserAction = new UcUserActionnerImage();
                            imageUserAction.updateConfigurables(userAction.Configurables);
                            imageUserAction.updateUserTheme(m_currentTheme);
                            stackedUserComponents.Children.Add(imageUserAction);
                        }
                        else if (userAction.StrUserActionComponentType.Equals(typeof(UcUserActionnerSwitch).ToString()))
                        {
                            var swithUserAction = new UcUserActionnerSwitch();
                            swithUserAction.updateConfigurables(userAction.Configurables);
                            swithUserAction.updateUserTheme(m_currentTheme);
                            stackedUserComponents.Children.Add(swithUserAction);
                        }
                        else if (userAction.StrUserActionComponentType.Equals(typeof(UcUserActionDisplayTagId).ToString()))
                        {
                            var displayTagIdUserAction = new UcUserActionDisplayTagId();
                            displayTagIdUserAction.updateConfigurables(userAction.Configurables);
                            displayTagIdUserAction.updateUserTheme(m_currentTheme);
                            // Only this actionner needs the state object itself, to show the
                            // current tag's name.
                            displayTagIdUserAction.updateTagId(getTagName(sso));
                            stackedUserComponents.Children.Add(displayTagIdUserAction);
                        }
                    }
                }
            }
        }


        public void startProcess(object startObject)
        {
        }

        public void reportProcessProgression(int purcentage, object progressionObject)
        {
        }

        public void completedProcess(bool bResult, object completedObject)
        {
        }

        /// <summary>
        /// A null state object is ignored, so the stack keeps its last content.
        /// </summary>
        public void update(StateMachineStateObject so)
        {
            if (so != null)
            {
                set(so);
            }
        }

        public void addComponent(string associatedLabel, UserControl control)
        {
            // The label travels with the control in its `Tag`, so it can be read back from the
            // child later.
            control.Tag = associatedLabel;
            stackedUserComponents.Children.Add(control);
        }

        public void clearComponents()
        {
            stackedUserComponents.Children.Clear();
        }
        #endregion

        public void templateComponent()
        {
            // Shows the full type name, e.g. "Template
            // LanlaDor.Views.Production.StatesController.UcProdUserAction".
            wTitle.setTitle(string.Format("Template {0}", this.GetType().ToString()));
        }

        #region IGuiAdatpter
        public void setGuiAdapterFile(string filename)
        {
        }
        #endregion
    }


}
