/*
 * Edits the ordered child steps of one state-machine container step, identified by m_strKey, and
 * shows them as a stack of expander items. It keeps two step graphs matched to that order: the
 * StateMachineStep objects held in m_lSteps, and the steps registered in the ProductionController
 * singleton, whose LKeyPrevious and LKeyNext key lists chain each step to its neighbours. A Type
 * chosen in the add dialog is instantiated, given a key under the container, appended and linked
 * by addStep and updateAddPreviousNext; removeStep, moveUpStep and moveDownStep (through Swap) and
 * clearSteps unlink, relink or drop steps. On construction, and whenever setValues receives the
 * container, the list is rebuilt by walking the chain from the container's first step. User
 * actions raise evNotifyComponentChange, and edits made in a child step's own configuration
 * control are written back to the controller through updateStep.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Production.Definition;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcStateMachineContainer.xaml
    /// </summary>
    public partial class UcSmcStateMachineContainer : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IProdConfiguration
    {
        /// <summary>
        /// Raised with this control as sender after a step is added, deleted, moved or after all
        /// steps are cleared, so a parent view can react.
        /// </summary>
        public event NotifyComponentChangedEventHandler? evNotifyComponentChange;

        /// <summary>
        /// Child steps in display and chain order, each paired with its key. Item1 is the step key
        /// and Item2 the step object whose LKeyPrevious and LKeyNext lists are kept consistent with
        /// this order.
        /// </summary>
        private List<Tuple<string, StateMachineStep>> m_lSteps = new List<Tuple<string, StateMachineStep>>();
        /// <summary>
        /// Suffix used to build keys for new child steps. It starts at 0 for each instance, only
        /// increases, and clearSteps does not reset it, so keys created after a clear continue from
        /// the last number.
        /// </summary>
        private uint m_uiAbsCounter;
        /// <summary>
        /// Key of the container step whose children this control edits; it is used as the parent
        /// key and as the prefix of every generated child key.
        /// </summary>
        private string m_strKey = string.Empty;
        /// <summary>
        /// These instances are replaced by initializeInternalComponents, which creates the buttons
        /// actually placed in the section header.
        /// </summary>
        private BraviRen.Components.Basics.CircleButton m_btnAdd = new CircleButton();
        private BraviRen.Components.Basics.CircleButton m_btnClear = new CircleButton();

        /// <summary>
        /// The key must be stored before anything else, because setValues and addStep read
        /// m_strKey. If the controller does not yet hold a step with this key, the control starts
        /// empty.
        /// </summary>
        public UcSmcStateMachineContainer(string key)
        {
            m_strKey = key;
            // InitializeComponent must run first so that the XAML elements sectionContainerStep
            // and stackedSMContainerSteps exist before buttons are added to them and before steps
            // are loaded.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            // When the key is already registered, its step is passed to setValues, which rebuilds
            // the list only if that step is a StateMachineContainer.
            if (ProductionController.getInstance().isStepKeyContained(key))
            {
                setValues(ProductionController.getInstance().getStepFromKey(key));
            }
        }

        #region implements IProdConfiguration
        /// <summary>
        /// Creates the add and clear buttons, wires their click handlers and places them as
        /// features of the section header, then applies the current user theme so the new buttons
        /// match the rest of the view.
        /// </summary>
        public void initializeInternalComponents()
        {
            m_btnAdd = new CircleButton();
            m_btnAdd.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            m_btnAdd.evCircleButtonClick += new BraviRen.Components.Basics.ClickHandler(BtnAdd_evCircleButtonClick);

            m_btnClear = new CircleButton();
            m_btnClear.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            m_btnClear.evCircleButtonClick += new BraviRen.Components.Basics.ClickHandler(BtnClear_evCircleButtonClick);

            sectionContainerStep.addFeatures(m_btnAdd);
            sectionContainerStep.addFeatures(m_btnClear);

            // The theme is read from the global user configuration, so theming works before any
            // external call to updateUserTheme.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        /// <summary>
        /// Must run after initializeInternalComponents, because it writes to the button instances
        /// created there.
        /// </summary>
        public void localizeComponents()
        {
            sectionContainerStep.SectionTitle = LanlaDor.Properties.Resources.UcSmcStateMachineContainer_sectionContainerSteps;
            m_btnAdd.setTooltipTitle(LanlaDor.Properties.Resources.UcSmcStateMachineContainer_Title);
            m_btnAdd.setTooltipTitle(LanlaDor.Properties.Resources.UcSmcStateMachineContainer_Explanation);

            m_btnClear.setTooltipTitle(LanlaDor.Properties.Resources.UcSmcStateMachineContainer_btnClear_Title);
            m_btnClear.setTooltipTitle(LanlaDor.Properties.Resources.UcSmcStateMachineContainer_btnClear_Explanation);
        }

        /// <summary>
        /// Only the main UITheme of the user theme is used; the overload below passes it to the
        /// section and both buttons.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            sectionContainerStep.updateUserTheme(uitheme);
            m_btnAdd.updateUserTheme(uitheme);
            m_btnClear.updateUserTheme(uitheme);
        }
        #endregion

        /// <summary>
        /// Integrates a step into this container in two phases. The first phase treats a step with
        /// an empty or unregistered key as new: it assigns a key, depth, parent, group and parallel
        /// mode, appends it and registers it. The second phase, for a step registered with this
        /// container as parent, makes sure it is listed and builds its expander and configuration
        /// control. A step already registered under another parent passes neither phase and is
        /// ignored.
        /// </summary>
        public void addStep(StateMachineStep step)
        {
            // An unregistered step always gets a fresh generated key here, even if StrKey already
            // held some other value.
            if (string.Empty == step.StrKey || !ProductionController.getInstance().isStepKeyContained(step.StrKey))
            {
                string strKey = string.Empty;

                // Increments the counter until the controller reports the key as unused. For
                // example, with m_strKey "3" and counter 0 the first candidate is "3.1"; if a
                // loaded step already uses it, "3.2" is tried next.
                do
                {
                    m_uiAbsCounter++;
                    strKey = m_strKey + "." + m_uiAbsCounter.ToString();
                } while (!ProductionController.getInstance().checkKeyUnicity(strKey));

                step.StrKey = strKey;
                // A child sits one level deeper than its container step, read from the
                // controller's registered copy of the container.
                step.IDepth = ProductionController.getInstance().getStepFromKey(m_strKey).IDepth + 1;
                step.StrKeyParent = m_strKey;

                // The new step receives the container's group tags.
                step.updateGroup(ProductionController.getInstance().getStepFromKey(m_strKey).LGroupTag);

                // The parallel mode is inherited from the container only when the new step leaves
                // it as Unknown; any explicit value is kept.
                if (step.EParallelStateMachine.Equals(EnuParallelStateMachine.Unknown))
                {
                    step.EParallelStateMachine = ProductionController.getInstance().getStepFromKey(m_strKey).EParallelStateMachine;
                }
                

                    // update internal steps
                    var item = new Tuple<string, StateMachineStep>(step.StrKey, step);
                // Appending places the step last, so updateAddPreviousNext links it after the
                // current last entry, and also registers it with the controller and with the
                // container.
                m_lSteps.Add(item);
                updateAddPreviousNext(item);
            }

            // Reached both for a step created just above and for an existing step being loaded by
            // setValues. Only a step whose registered parent is this container gets a list entry
            // and an expander.
            if (ProductionController.getInstance().isStepKeyContained(step.StrKey) && ProductionController.getInstance().getStepFromKey(step.StrKey).StrKeyParent.Equals(m_strKey))
            {
                var item = new Tuple<string, StateMachineStep>(step.StrKey, step);
                // Tuple equality compares both the key string and the step with their own Equals,
                // so the entry appended in the first phase counts as already present and is not
                // added a second time.
                if (!m_lSteps.Contains(item))
                {
                    m_lSteps.Add(item);
                    updateAddPreviousNext(item);
                }

                // The factory returns the editing control for this kind of step. Only
                // IProdConfiguration controls are hooked, so their value changes reach
                // UcSmcStateMachineContainer_evNotifyComponentChange under the step's key.
                var ucConfigurationController = ProductionConfigurationFactory.get(step);
                if (ucConfigurationController is IProdConfiguration)
                {
                    (ucConfigurationController as IProdConfiguration).evNotifyComponentChange += UcSmcStateMachineContainer_evNotifyComponentChange;
                    (ucConfigurationController as IProdConfiguration).setSMStepKey(step.StrKey);
                }

                // Builds the visible row for the step; the title reads, for example, "<step type>
                // - 3.1", and StrKey lets the deletion and move handlers find the step again.
                var expander = new UcExpanderStateMachineItem();
                expander.StrKey = step.StrKey;
                expander.setTitle(step.ETypeStep.ToString() + " - " + step.StrKey.ToString());
                expander.setSubtitle("");
                expander.UcConfigurationController = ucConfigurationController;

                // The expander reports deletion and up/down moves back to this control, which
                // performs them and then raises evNotifyComponentChange.
                expander.evNotifyDeletion += Expander_evNotifyDeletion;
                expander.evNotifyMove += Expander_evNotifyMove;

                stackedSMContainerSteps.Children.Add(expander);
            }
        }

        /// <summary>
        /// Removes a child step by key in four places: it bridges the chain around it, drops its
        /// list entry, removes its expander, and unregisters it from the container step and from
        /// the controller. An unknown key skips the chain and list work, but the container and
        /// controller calls still run.
        /// </summary>
        public void removeStep(string key)
        {
            foreach (var item in m_lSteps)
            {
                if (key == item.Item1)
                {
                    // prev is -1 for the first entry and next equals Count for the last; the
                    // bounds checks below skip the missing side.
                    int prev = m_lSteps.IndexOf(item) - 1;
                    int next = m_lSteps.IndexOf(item) + 1;

                    // Replaces prev -> key with prev -> next, both in the local step and in the
                    // controller's copy. For example, removing S2 from S1,S2,S3 leaves S1.LKeyNext
                    // pointing to S3.
                    if (0 <= prev)
                    {
                        if (m_lSteps[prev].Item2.LKeyNext.Contains(key))
                        {
                            m_lSteps[prev].Item2.LKeyNext.Remove(key);
                            if (ProductionController.getInstance().isStepKeyContained(m_lSteps[prev].Item1) && ProductionController.getInstance().getStepFromKey(m_lSteps[prev].Item1).LKeyNext.Contains(key))
                            {
                                ProductionController.getInstance().getStepFromKey(m_lSteps[prev].Item1).LKeyNext.Remove(key);
                            }
                        }
                        // The bridge to the successor is only added when a successor exists;
                        // removing the last step leaves the predecessor with no next key.
                        if (next < m_lSteps.Count())
                        {
                            if (!m_lSteps[prev].Item2.LKeyNext.Contains(m_lSteps[next].Item1))
                            {
                                m_lSteps[prev].Item2.LKeyNext.Add(m_lSteps[next].Item1);
                            }
                            if (ProductionController.getInstance().isStepKeyContained(m_lSteps[prev].Item1) && !ProductionController.getInstance().getStepFromKey(m_lSteps[prev].Item1).LKeyNext.Contains(m_lSteps[next].Item1))
                            {
                                ProductionController.getInstance().getStepFromKey(m_lSteps[prev].Item1).LKeyNext.Add(m_lSteps[next].Item1);
                            }
                        }
                    }

                    // Same repair on the successor side: its previous key changes from the removed
                    // step to the predecessor, or is only dropped when the removed step was first.
                    if (next < m_lSteps.Count())
                    {
                        if (m_lSteps[next].Item2.LKeyPrevious.Contains(key))
                        {
                            m_lSteps[next].Item2.LKeyPrevious.Remove(key);
                            if (ProductionController.getInstance().isStepKeyContained(m_lSteps[next].Item1) && ProductionController.getInstance().getStepFromKey(m_lSteps[next].Item1).LKeyPrevious.Contains(key))
                            {
                                ProductionController.getInstance().getStepFromKey(m_lSteps[next].Item1).LKeyPrevious.Remove(key);
                            }
                        }
                        if (0 <= prev)
                        {
                            if (!m_lSteps[next].Item2.LKeyPrevious.Contains(m_lSteps[prev].Item1))
                            {
                                m_lSteps[next].Item2.LKeyPrevious.Add(m_lSteps[prev].Item1);
                            }
                            if (ProductionController.getInstance().isStepKeyContained(m_lSteps[next].Item1) && !ProductionController.getInstance().getStepFromKey(m_lSteps[next].Item1).LKeyPrevious.Contains(m_lSteps[prev].Item1))
                            {
                                ProductionController.getInstance().getStepFromKey(m_lSteps[next].Item1).LKeyPrevious.Add(m_lSteps[prev].Item1);
                            }
                        }
                    }

                    // Removing from m_lSteps inside its own foreach is only valid because the loop
                    // breaks right after it; another iteration would make the enumerator throw.
                    m_lSteps.Remove(item);
                    break;
                }
            }

            // The foreach casts every child to UcExpanderStateMachineItem, which matches what
            // addStep puts into the panel; the break again ends the loop before the modified
            // collection is enumerated.
            foreach (UcExpanderStateMachineItem expander in stackedSMContainerSteps.Children)
            {
                if (expander.StrKey == key)
                {
                    stackedSMContainerSteps.Children.Remove(expander);
                    break;
                }
            }

            // The container step keeps its own record of child keys, so that record is updated as
            // well when the container is registered.
            if (ProductionController.getInstance().isStepKeyContained(m_strKey) && ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
            {
                (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).deleteStateMachineStep(key);
            }

            // Unregisters the step itself last, after its neighbours have been relinked.
            if (ProductionController.getInstance().isStepKeyContained(key))
            {
                ProductionController.getInstance().removeStep(key);
            }
        }

        /// <summary>
        /// Swaps the step with its predecessor. iIndex stays 0 when the key is at the top or is not
        /// found, and in both cases nothing moves.
        /// </summary>
        public void moveUpStep(string key)
        {
            int iIndex = 0;
            foreach (var item in m_lSteps)
            {
                if (key == item.Item1)
                {
                    iIndex = m_lSteps.IndexOf(item);
                    break;
                }
            }

            if (iIndex > 0)
            {
                Swap(m_lSteps, iIndex, iIndex - 1);
            }
        }

        /// <summary>
        /// Swaps the step with its successor; a step already at the bottom stays in place.
        /// </summary>
        public void moveDownStep(string key)
        {
            int iIndex = 0;
            foreach (var item in m_lSteps)
            {
                if (key == item.Item1)
                {
                    iIndex = m_lSteps.IndexOf(item);
                    break;
                }
            }

            if (iIndex < (m_lSteps.Count - 1))
            {
                // The arguments are the same adjacent pair as in moveUpStep, just named from the
                // other side; Swap orders them itself.
                Swap(m_lSteps, iIndex + 1, iIndex);
            }
        }

        /// <summary>
        /// Exchanges two list entries and rewrites the previous/next keys around them. Although
        /// generic, the relinking casts every element to Tuple&lt;string, StateMachineStep&gt;, and
        /// it only touches iMin-1 and iMax+1 as outer neighbours, which fits the adjacent indices
        /// both callers pass. Example: for S1,S2,S3,S4 and moveUpStep("S3"), the list becomes
        /// S1,S3,S2,S4 with iMin=1 and iMax=2, and the blocks below turn the chain
        /// S1-&gt;S2-&gt;S3-&gt;S4 into S1-&gt;S3-&gt;S2-&gt;S4.
        /// </summary>
        public void Swap<T>(IList<T> list, int indexA, int indexB)
        {
            T tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;


            // After the exchange, list[iMin] holds the entry that used to be lower (B) and
            // list[iMax] the one that used to be higher (A); the blocks below are written in terms
            // of these new positions.
            int iMin = indexA > indexB ? indexB : indexA;
            int iMax = indexA > indexB ? indexA : indexB;

            // Outer predecessor P exists: P's next changes from A to B, A loses P as previous, and
            // B gains P as previous. In the example, S1 now points to S3.
            if (0 < iMin)
            {
                if ((list[iMin - 1] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Contains((list[iMax] as Tuple<string, StateMachineStep>).Item1))
                {
                    (list[iMin - 1] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Remove((list[iMax] as Tuple<string, StateMachineStep>).Item1);
                    (list[iMin - 1] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Add((list[iMin] as Tuple<string, StateMachineStep>).Item1);

                    if (ProductionController.getInstance().isStepKeyContained((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1) && ProductionController.getInstance().getStepFromKey((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Contains((list[iMax] as Tuple<string, StateMachineStep>).Item1))
                    {
                        ProductionController.getInstance().getStepFromKey((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Remove((list[iMax] as Tuple<string, StateMachineStep>).Item1);
                        ProductionController.getInstance().getStepFromKey((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Add((list[iMin] as Tuple<string, StateMachineStep>).Item1);
                    }
                }
                // This runs even when P's next did not contain A, so the previous links are
                // corrected on their own.
                if ((list[iMax] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Contains((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1))
                {
                    (list[iMax] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Remove((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1);
                    if (ProductionController.getInstance().isStepKeyContained((list[iMax] as Tuple<string, StateMachineStep>).Item1) && ProductionController.getInstance().getStepFromKey((list[iMax] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Contains((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1))
                    {
                        ProductionController.getInstance().getStepFromKey((list[iMax] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Remove((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1);
                    }

                    if (!(list[iMin] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Contains((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1))
                    {
                        (list[iMin] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Add((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1);
                    }
                    if (ProductionController.getInstance().isStepKeyContained((list[iMin] as Tuple<string, StateMachineStep>).Item1) && !ProductionController.getInstance().getStepFromKey((list[iMin] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Contains((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1))
                    {
                        ProductionController.getInstance().getStepFromKey((list[iMin] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Add((list[iMin - 1] as Tuple<string, StateMachineStep>).Item1);
                    }
                }
            }

            // Outer successor N exists: N's previous changes from B to A, B loses N as next, and A
            // gains N as next. In the example, S4 now follows S2.
            if (list.Count() > iMax + 1)
            {
                if (((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item2.LKeyPrevious.Contains(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1))
                {
                    ((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item2.LKeyPrevious.Remove(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1);
                    ((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item2.LKeyPrevious.Add(((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item1);

                    if (ProductionController.getInstance().isStepKeyContained(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1) && ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1).LKeyPrevious.Contains(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1))
                    {
                        ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1).LKeyPrevious.Remove(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1);
                        ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1).LKeyPrevious.Add(((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item1);
                    }
                }
                if (((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item2.LKeyNext.Contains(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1))
                {
                    ((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item2.LKeyNext.Remove(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1);
                    if (ProductionController.getInstance().isStepKeyContained(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1) && ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1).LKeyNext.Contains(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1))
                    {
                        ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMin])).Item1).LKeyNext.Remove(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1);
                    }

                    if (!((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item2.LKeyNext.Contains(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1))
                    {
                        ((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item2.LKeyNext.Add(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1);
                    }
                    if (ProductionController.getInstance().isStepKeyContained(((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item1) && !ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item1).LKeyNext.Contains(((Tuple<string, StateMachineStep>)(object)(list[iMax + 1])).Item1))
                    {
                        ProductionController.getInstance().getStepFromKey(((Tuple<string, StateMachineStep>)(object)(list[iMax])).Item1).LKeyNext.Add(((Tuple<string, StateMachineStep>)(object)(list[iMax+1])).Item1);
                    }
                }
            }

            // Reverses the link between the two swapped entries: B no longer has A as previous,
            // and A gains B as previous.
            if ((list[iMin] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Contains((list[iMax] as Tuple<string, StateMachineStep>).Item1))
            {
                (list[iMin] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Remove((list[iMax] as Tuple<string, StateMachineStep>).Item1);
                if (ProductionController.getInstance().isStepKeyContained((list[iMin] as Tuple<string, StateMachineStep>).Item1) && ProductionController.getInstance().getStepFromKey((list[iMin] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Contains((list[iMax] as Tuple<string, StateMachineStep>).Item1))
                {
                    ProductionController.getInstance().getStepFromKey((list[iMin] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Remove((list[iMax] as Tuple<string, StateMachineStep>).Item1);
                }

                if (!(list[iMax] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Contains((list[iMin] as Tuple<string, StateMachineStep>).Item1))
                {
                    (list[iMax] as Tuple<string, StateMachineStep>).Item2.LKeyPrevious.Add((list[iMin] as Tuple<string, StateMachineStep>).Item1);
                }
                if (ProductionController.getInstance().isStepKeyContained((list[iMax] as Tuple<string, StateMachineStep>).Item1) && !ProductionController.getInstance().getStepFromKey((list[iMax] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Contains((list[iMin] as Tuple<string, StateMachineStep>).Item1))
                {
                    ProductionController.getInstance().getStepFromKey((list[iMax] as Tuple<string, StateMachineStep>).Item1).LKeyPrevious.Add((list[iMin] as Tuple<string, StateMachineStep>).Item1);
                }
            }

            // Same reversal for the next links: A no longer points to B, and B now points to A.
            // This completes B -> A.
            if ((list[iMax] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Contains((list[iMin] as Tuple<string, StateMachineStep>).Item1))
            {
                (list[iMax] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Remove((list[iMin] as Tuple<string, StateMachineStep>).Item1);
                if (ProductionController.getInstance().isStepKeyContained((list[iMax] as Tuple<string, StateMachineStep>).Item1) && ProductionController.getInstance().getStepFromKey((list[iMax] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Contains((list[iMin] as Tuple<string, StateMachineStep>).Item1))
                {
                    ProductionController.getInstance().getStepFromKey((list[iMax] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Remove((list[iMin] as Tuple<string, StateMachineStep>).Item1);
                }

                if (!(list[iMin] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Contains((list[iMax] as Tuple<string, StateMachineStep>).Item1))
                {
                    (list[iMin] as Tuple<string, StateMachineStep>).Item2.LKeyNext.Add((list[iMax] as Tuple<string, StateMachineStep>).Item1);
                }
                if (ProductionController.getInstance().isStepKeyContained((list[iMin] as Tuple<string, StateMachineStep>).Item1) && !ProductionController.getInstance().getStepFromKey((list[iMin] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Contains((list[iMax] as Tuple<string, StateMachineStep>).Item1))
                {
                    ProductionController.getInstance().getStepFromKey((list[iMin] as Tuple<string, StateMachineStep>).Item1).LKeyNext.Add((list[iMax] as Tuple<string, StateMachineStep>).Item1);
                }
            }

        }

        /// <summary>
        /// Removes every child step from the controller and from the container step's record, then
        /// empties the panel and the list and raises evNotifyComponentChange. The chain links
        /// between the removed steps are not rewritten, because all of them go away together.
        /// </summary>
        public void clearSteps()
        {
            if ((null != m_lSteps) && (0 < m_lSteps.Count()))
            {
                foreach (var item in m_lSteps)
                {
                    // Iterating m_lSteps here is allowed because the loop only changes controller
                    // state; the list itself is cleared after the loop ends.
                    ProductionController.getInstance().removeStep(item.Item1);

                    if (ProductionController.getInstance().isStepKeyContained(m_strKey) && ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
                    {
                        (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).deleteStateMachineStep(item.Item1);
                    }
                }
            }

            // The change event fires even when there were no steps to remove.
            stackedSMContainerSteps.Children.Clear();
            m_lSteps.Clear();

            evNotifyComponentChange?.Invoke(this);
        }

        /// <summary>
        /// Links the entry at its current position to its list neighbours and registers it,
        /// returning false without any effect when the entry is not in m_lSteps. For the usual
        /// append case, with the list [A, B] and a new C at index 2, C gains B as previous and B
        /// gains C as next in both the local step and the controller's copy, while the successor
        /// branch is skipped.
        /// </summary>
        private bool updateAddPreviousNext(Tuple<string, StateMachineStep> step)
        {
            if (m_lSteps.Contains(step))
            {
                int iIndex = m_lSteps.IndexOf(step);

                // A predecessor exists: link both ways, then, if a successor also exists, drop the
                // predecessor's old direct next link to it, since this entry now sits between
                // them.
                if (0 < iIndex)
                {
                    if (!step.Item2.LKeyPrevious.Contains(m_lSteps[iIndex - 1].Item1))
                    {
                        step.Item2.LKeyPrevious.Add(m_lSteps[iIndex - 1].Item1);
                    }
                    if (!m_lSteps[iIndex - 1].Item2.LKeyNext.Contains(step.Item1))
                    {
                        m_lSteps[iIndex - 1].Item2.LKeyNext.Add(step.Item1);
                    }
                    if (ProductionController.getInstance().isStepKeyContained(m_lSteps[iIndex - 1].Item1) && !ProductionController.getInstance().getStepFromKey(m_lSteps[iIndex - 1].Item1).LKeyNext.Contains(step.Item1))
                    {
                        ProductionController.getInstance().getStepFromKey(m_lSteps[iIndex - 1].Item1).LKeyNext.Add(step.Item1);
                    }

                    // Only relevant when the entry is inserted in the middle; an appended entry
                    // has no successor.
                    if (m_lSteps.Count() > (iIndex + 1))
                    {
                        m_lSteps[iIndex - 1].Item2.LKeyNext.Remove(m_lSteps[iIndex + 1].Item1);
                        if (ProductionController.getInstance().isStepKeyContained(m_lSteps[iIndex - 1].Item1))
                        {
                            ProductionController.getInstance().getStepFromKey(m_lSteps[iIndex - 1].Item1).LKeyNext.Remove(m_lSteps[iIndex + 1].Item1);
                        }
                    }
                }

                // Successor side of the same linking; the check is always true once the entry has
                // been found in the list.
                if (0 <= iIndex)
                {
                    if (m_lSteps.Count() > (iIndex + 1))
                    {
                        if (!step.Item2.LKeyNext.Contains(m_lSteps[iIndex + 1].Item1))
                        {
                            step.Item2.LKeyNext.Add(m_lSteps[iIndex + 1].Item1);
                        }
                        if (!m_lSteps[iIndex + 1].Item2.LKeyPrevious.Contains(step.Item1))
                        {
                            m_lSteps[iIndex + 1].Item2.LKeyPrevious.Add(step.Item1);
                        }

                        if (ProductionController.getInstance().isStepKeyContained(m_lSteps[iIndex + 1].Item1) && !ProductionController.getInstance().getStepFromKey(m_lSteps[iIndex + 1].Item1).LKeyNext.Contains(step.Item1))
                        {
                            ProductionController.getInstance().getStepFromKey(m_lSteps[iIndex + 1].Item1).LKeyNext.Add(step.Item1);
                        }

                        if (0 < iIndex)
                        {
                            m_lSteps[iIndex + 1].Item2.LKeyPrevious.Remove(m_lSteps[iIndex - 1].Item1);
                            if (ProductionController.getInstance().isStepKeyContained(m_lSteps[iIndex + 1].Item1))
                            {
                                ProductionController.getInstance().getStepFromKey(m_lSteps[iIndex + 1].Item1).LKeyNext.Remove(m_lSteps[iIndex - 1].Item1);
                            }
                        }
                    }
                }

                // Registers the step with the controller after its links are set, so the
                // registered step already carries its neighbour keys.
                ProductionController.getInstance().addStep(step.Item2);

                // Also records the child key in the container step when the container is
                // registered as a StateMachineContainer.
                if (ProductionController.getInstance().isStepKeyContained(m_strKey) && ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).addStateMachineStep(step.Item1);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Pushes a configuration object into the registered step with the given key. It returns
        /// false and changes nothing when the key is unknown.
        /// </summary>
        public bool updateStep(string key, object sender)
        {
            if (!ProductionController.getInstance().isStepKeyContained(key))
            {
                return false;
            }

            ProductionController.getInstance().getStepFromKey(key).setConfig(sender);
            return true;
        }

        /// <summary>
        /// Handles the delete request from an expander row: removes that row's step, then tells
        /// listeners that the container changed.
        /// </summary>
        private void Expander_evNotifyDeletion(object sender)
        {
            if (sender is UcExpanderStateMachineItem)
            {
                removeStep((sender as UcExpanderStateMachineItem).StrKey);
                evNotifyComponentChange?.Invoke(this);
            }
        }

        /// <summary>
        /// bUpIt selects the direction of the move; listeners are notified after the list and links
        /// have been swapped.
        /// </summary>
        private void Expander_evNotifyMove(object sender, bool bUpIt)
        {
            if (sender is UcExpanderStateMachineItem)
            {
                if (bUpIt)
                {
                    moveUpStep((sender as UcExpanderStateMachineItem).StrKey);
                }
                else
                {
                    moveDownStep((sender as UcExpanderStateMachineItem).StrKey);
                }

                evNotifyComponentChange?.Invoke(this);
            }
        }

        /// <summary>
        /// Receives changes from the child configuration controls hooked in addStep, not from this
        /// control's own event. It reads the control's current values and step key and stores them
        /// with updateStep.
        /// </summary>
        private void UcSmcStateMachineContainer_evNotifyComponentChange(object sender)
        {
            if (sender is IProdConfiguration)
            {
                object setting = (sender as IProdConfiguration).getValues();
                string strKey = (sender as IProdConfiguration).getSMStepKey();
                updateStep(strKey, setting);
            }
        }

        #region Click events override
        /// <summary>
        /// Asks for confirmation with a two-line text dialog before clearing all steps.
        /// </summary>
        private void BtnClear_evCircleButtonClick(object sender)
        {
            var lsText = new List<string>();
            lsText.Add(LanlaDor.Properties.Resources.UcStateMachineConfiguration_Delete_Configuration_Text);
            lsText.Add(LanlaDor.Properties.Resources.Generic_Question_ToContinue);

            var DialogSheet = DialogFactory.getInstance().getDisplayTextLines(lsText, null);
            bool? bAreYouSure = DialogSheet.ShowDialog();
            // ShowDialog returns a nullable bool; GetValueOrDefault treats a null result like
            // false, so only an explicit true clears the steps.
            if (bAreYouSure.GetValueOrDefault())
            {
                clearSteps();
            }
        }

        /// <summary>
        /// Opens the add dialog, which reports the chosen step type through
        /// SMContainerUpdated_NotifyObjectUpdated.
        /// </summary>
        private void BtnAdd_evCircleButtonClick(object sender)
        {
            DialogFactory.getInstance().getAddStateMachineItem(SMContainerUpdated_NotifyObjectUpdated, null).ShowDialog();
        }
        #endregion

        /// <summary>
        /// Creates a step from the Type chosen in the add dialog and adds it through addStep.
        /// Targets that are not a Type are ignored without notification.
        /// </summary>
        private void SMContainerUpdated_NotifyObjectUpdated(object sender, object target)
        {
            if (target is Type)
            {
                // Activator.CreateInstance needs a public parameterless constructor and throws if
                // the type has none.
                var oNewObject = Activator.CreateInstance((target as Type));
                if (oNewObject is StateMachineStep)
                {
                    addStep(oNewObject as StateMachineStep);
                }

                // The change event fires even when the created object is not a StateMachineStep
                // and nothing was added.
                evNotifyComponentChange?.Invoke(this);
            }
        }

        #region implements InterfaceProdConfiguration
        /// <summary>
        /// The key accessors expose and replace m_strKey. Changing it after steps were loaded does
        /// not re-key the existing children.
        /// </summary>
        public string getSMStepKey()
        {
            return m_strKey;
        }
        public void setSMStepKey(string key)
        {
            m_strKey = key;
        }
        /// <summary>
        /// Returns the child keys in their current list order, for example ["3.1", "3.2"]; this is
        /// the value a parent reads through IProdConfiguration.
        /// </summary>
        public object getValues()
        {
            var lsKeys = new List<string>();
            foreach (var item in m_lSteps)
            {
                lsKeys.Add(item.Item1);
            }

            return lsKeys;
        }
        /// <summary>
        /// Rebuilds the list by walking a chain. Given the container, it clears the list and the
        /// panel and starts from the container's first step. Given a registered key, it adds that
        /// step, picks a next key and calls itself again, so the recursion goes one step per call
        /// and is as deep as the chain is long.
        /// </summary>
        public void setValues(object o)
        {
            if (o is StateMachineContainer)
            {
                // Both the list and the panel are cleared so that loading does not duplicate rows;
                // an empty container leaves the control empty.
                m_lSteps.Clear();
                stackedSMContainerSteps.Children.Clear();
                if (0 < (o as StateMachineContainer).getStepList().Count())
                {
                    string strFisrtStep = (o as StateMachineContainer).getFirstStep();
                    setValues(strFisrtStep);
                }
            }
            else if (o is string && ProductionController.getInstance().isStepKeyContained(o as string))
            {
                var item = new Tuple<string, StateMachineStep>(o as string, ProductionController.getInstance().getStepFromKey(o as string));
                // Steps already listed are not added again; this relies on the same tuple equality
                // as in addStep.
                if (!m_lSteps.Contains(item))
                {
                    addStep(ProductionController.getInstance().getStepFromKey(o as string));
                }

                string strFirstKeyNext = string.Empty;
                // Prefers the first next key that is registered and belongs to this container, so
                // links that lead out of the container are skipped.
                foreach (var item2 in ProductionController.getInstance().getStepFromKey(o as string).LKeyNext)
                {
                    if (ProductionController.getInstance().isStepKeyContained(item2) && ProductionController.getInstance().getStepFromKey(item2).StrKeyParent.Equals(m_strKey))
                    {
                        strFirstKeyNext = item2;
                        break;
                    }
                }

                // If no next key belongs to this container, the first next key is still followed
                // when it is registered. addStep will not list a step with another parent, but the
                // walk goes on through that step's own next keys.
                if (strFirstKeyNext.Equals(string.Empty) && 0 < ProductionController.getInstance().getStepFromKey(o as string).LKeyNext.Count() && ProductionController.getInstance().isStepKeyContained(ProductionController.getInstance().getStepFromKey(o as string).LKeyNext[0]))
                {
                    strFirstKeyNext = ProductionController.getInstance().getStepFromKey(o as string).LKeyNext[0];
                }

                // strFirstKeyNext stays empty when neither rule finds a key, and the call below
                // then takes the registered-key branch only if that value is a registered key.
                setValues(strFirstKeyNext);
            }
        }

        #endregion
    }
}
