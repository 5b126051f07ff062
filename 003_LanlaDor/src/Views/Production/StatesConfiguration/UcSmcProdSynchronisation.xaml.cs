/*
 * Edits the synchronisation settings of one production step, chosen by the key passed to
 * setSMStepKey: the previous steps it waits for and, for SmiSynchronisation steps, a transfer
 * count. The add and delete buttons change the local key list, write directly into the
 * ProductionController's step objects and then notify. Each write keeps this step's LKeyPrevious
 * and the previous steps' LKeyNext entries matched. setValues loads the list and count from a
 * tuple tagged "previous", and getValues returns the same shapes, so the two round-trip. The
 * handlers skip their controller writes while the key is unknown to the controller, because each
 * write is guarded by isStepKeyContained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Error;
using LanlaDor.Views.Dialog.WizardSheet;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdSynchronisation.xaml
    /// </summary>
    public partial class UcSmcProdSynchronisation : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        private CircleButton btnAddPrevious = new CircleButton();
        private CircleButton btnDeletePrevious = new CircleButton();

        /// <summary>
        /// Tag that setValues requires as Item1 of the incoming tuple and that getValues puts in
        /// Item1 of its result.
        /// </summary>
        private const string KEY_PREVIOUS = "previous";
        
        /// <summary>
        /// Keys of the previous steps shown in lblPreviousSteps. After an add, the controller
        /// step's LKeyPrevious is set to this same list instance, so changes through either
        /// reference are seen by both until setValues replaces this field.
        /// </summary>
        private List<string> m_lPrevious = new List<string>();

        /// <summary>
        /// Transfer count parsed from lbtNbTransfo. getValues reports it only for
        /// SmiSynchronisation steps.
        /// </summary>
        private int m_iTransfo;

        private string m_strKey = string.Empty;

        public UcSmcProdSynchronisation()
        {
            InitializeComponent();
            // Runs before localizeComponents because the tooltips set there must land on the
            // button instances created here and added to sectionSynchro, not on the ones from the
            // field initialisers.
            initializeInternalComponents();
            localizeComponents();
        }
        #region IUserControl implementation

        public void initializeInternalComponents()
        {
            //Suppression step
            btnDeletePrevious = new CircleButton();
            btnDeletePrevious.setPictogram(SyvoMex.Icons.SegeoPictogram.Delete);
            btnDeletePrevious.evCircleButtonClick += BtnDeletePrevious_evCircleButtonClick;
            sectionSynchro.addFeatures(btnDeletePrevious);

            //Ajout step
            btnAddPrevious = new CircleButton();
            btnAddPrevious.setPictogram(SyvoMex.Icons.SegeoPictogram.Add);
            btnAddPrevious.evCircleButtonClick += BtnAddPrevious_evCircleButtonClick;
            sectionSynchro.addFeatures(btnAddPrevious);

            //combobox
            cbbTargetPrevious.addValues(ProductionController.getInstance().getStepsKey());
            // The list is rebuilt from the controller each time the context menu opens, so the
            // choices follow the current step keys rather than those read at construction.
            cbbTargetPrevious.ContextMenuOpening += CbbTargetPrevious_ContextMenuOpening;
            // Preselects the first key so the add handler has a selected value to compare against
            // this step's key.
            cbbTargetPrevious.setSelectedIndex(0);

            lbtNbTransfo.evTextChanged += LbtNbTransfo_evTextChanged;

            updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        

        public void localizeComponents()
        {
            sectionSynchro.setSectionName(Properties.Resources.UcSmcProdSynchronisation_sectionSynchro);

            btnAddPrevious.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnAddState);
            btnAddPrevious.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnAddState_explain);
            btnDeletePrevious.setTooltipTitle(Properties.Resources.UcStateMachineConfiguration_btnDeleteState);
            btnDeletePrevious.setTooltipExplanation(Properties.Resources.UcStateMachineConfiguration_btnDeleteState_explain);

            lblPreviousSteps.setDisplayLabel(Properties.Resources.UcSmcProdSynchronisation_lblPreviousSteps);

            sectionTransfo.setSectionName(Properties.Resources.UcSmcProdSynchronisation_sectionTransfo);
            lbtNbTransfo.setDisplayLabel(Properties.Resources.UcSmcProdSynchronisation_lbtNbTransfo);

            cbbTargetPrevious.setDisplayLabel(Properties.Resources.UcStateMachineConfiguration_cbbTargetNext);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            sectionSynchro.updateUserTheme(uitheme);

            btnAddPrevious.updateUserTheme(uitheme);
            btnDeletePrevious.updateUserTheme(uitheme);
            lblPreviousSteps.updateUserTheme(uitheme);

            sectionTransfo.updateUserTheme(uitheme);
            lbtNbTransfo.updateUserTheme(uitheme);

            cbbTargetPrevious.updateUserTheme(uitheme);
        }
        #endregion IUserControl implementation
        #region Events

        

        /// <summary>
        /// Appends the selected key as a previous step of this step. It passes three guards first:
        /// the type check below, a check that the key is not this step's own, and a check that the
        /// key is neither a duplicate nor a primary step. On success it updates the label, both
        /// controller links and listeners.
        /// </summary>
        private void BtnAddPrevious_evCircleButtonClick(object sender)
        {
            // on verifie que l'etape ne soit pas deja une étape de synchro
            // et qu'on ait pas déjà de valeurs associées à celle ci
            if (ProductionController.getInstance().isStepKeyContained(m_strKey)
                && !(ProductionController.getInstance().getStepFromKey(m_strKey) is SmiSynchronisation)
                && ProductionController.getInstance().getStepFromKey(m_strKey).LKeyPrevious != null
                && ProductionController.getInstance().getStepFromKey(m_strKey).LKeyPrevious.Count() > 0
                && !ProductionController.getInstance().getStepFromKey(m_strKey).LKeyPrevious[0].Equals(string.Empty))
            {
                // Reached when the step exists, is not an SmiSynchronisation and already has a
                // non-empty first previous key. So a plain step keeps at most one previous step:
                // with LKeyPrevious ["A"] it cannot also get "B", while a synchronisation step can
                // collect several.
                BaseError error = new BaseError();
                error.StrErrorMessage = Properties.Resources.UcSmcProdSynchronisation_NotSynchronisation;
                WizardFactory.getInstance().getErrorDisplay(error, null).ShowDialog();
                return;
            }
            // on evite aussi d'associer à la même étape
            if (!cbbTargetPrevious.getSelectedValue().Equals(m_strKey))
            {
                string strValue = cbbTargetPrevious.getSelectedValue();

                // si une valeur existe deja on evite de la réajouter et on eveite d'ajouter une étape de continuité
                // on n'accepte pas non plus d'associer une étape primaire
                if (!m_lPrevious.Contains(strValue) 
                    && !ProductionController.getInstance().getPrimarySteps().Contains(strValue)
                        )
                {
                    // A separator is added only when the list already holds a real entry. For
                    // example, with m_lPrevious ["A"] and label "A", adding "B" gives "A;B", while
                    // a first add just writes "B".
                    if (m_lPrevious != null && m_lPrevious.Count > 0 &&
                        !m_lPrevious[0].Equals(string.Empty))
                    {
                        lblPreviousSteps.setValue(lblPreviousSteps.getValue() + ";");
                    }

                    lblPreviousSteps.setValue(lblPreviousSteps.getValue() + strValue);
                    m_lPrevious.Add(strValue);

                    // on met a jour les calus du controleur
                    // c'est nécessaire afin d'éviter les comparaisons
                    // etrangeres avec la liste m_lPrevious si le source change
                    // c'est moche mais il n'y a pas d'autre moyen
                    if (ProductionController.getInstance().isStepKeyContained(m_strKey))
                    {
                        // The controller step receives this very list object, so its LKeyPrevious
                        // and m_lPrevious stay identical after the add.
                        ProductionController.getInstance().getStepFromKey(m_strKey).LKeyPrevious =
                            m_lPrevious;
                    }

                    if (ProductionController.getInstance().isStepKeyContained(strValue))
                    {
                        // Reverse link: the chosen previous step records this step in its
                        // LKeyNext, which the delete handler removes again.
                        ProductionController.getInstance().getStepFromKey(strValue).LKeyNext.Add(m_strKey);
                    }
                    // Raised only when an entry was actually added; rejected or duplicate
                    // selections return without notifying.
                    evNotifyComponentChange?.Invoke(this);
                }
            }
        }

        

        /// <summary>
        /// Clears every previous step at once; there is no per-item removal. This step's key is
        /// also removed from the targets' LKeyNext entries.
        /// </summary>
        private void BtnDeletePrevious_evCircleButtonClick(object sender)
        {
            lblPreviousSteps.setValue(string.Empty);
            // Back links are removed before the list is cleared because the loop needs the keys;
            // keys the controller no longer knows are skipped.
            foreach (string strPrevious in m_lPrevious)
            {
                if (ProductionController.getInstance().isStepKeyContained(strPrevious))
                {
                    ProductionController.getInstance().getStepFromKey(strPrevious).LKeyNext.Remove(m_strKey);
                }
            }
            m_lPrevious.Clear();
            if (ProductionController.getInstance().isStepKeyContained(m_strKey))
            {
                // When the step holds the same list instance as m_lPrevious, that list is already
                // empty here; otherwise this empties the step's own list.
                ProductionController.getInstance().getStepFromKey(m_strKey).LKeyPrevious.Clear();
            }

            evNotifyComponentChange?.Invoke(this);
        }

        /// <summary>
        /// update the list of combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbbTargetPrevious_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

            // A context menu raised from a dropdown item leaves the list as it is; any other
            // origin rebuilds it.
            if (e.OriginalSource.GetType() == typeof(ComboBoxItem)
                )
            {
                return;
            }

            cbbTargetPrevious.clearValues();
            cbbTargetPrevious.addValues(ProductionController.getInstance().getStepsKey());
        }

        private void LbtNbTransfo_evTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // int.Parse throws on empty or non-numeric text, for example while the field is
                // being cleared. The empty catch then drops the edit: no notification is raised,
                // and m_iTransfo and the step keep their values.
                m_iTransfo = ((int.Parse(lbtNbTransfo.getValue())));
                if (ProductionController.getInstance().isStepKeyContained(m_strKey)
                    )
                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as SmiSynchronisation)
                        .INumTagTransfo =
                        m_iTransfo;
                }
                evNotifyComponentChange?.Invoke(this);
            }
            catch
            {
            }
        }
        #endregion Events

        #region IProdConfiguration implemtation

        public string getSMStepKey()
        {
            return m_strKey;
        }

        /// <summary>
        /// Stores the key and passes it to every child of stackedButtons that is itself an
        /// IProdConfiguration, so nested editors address the same step.
        /// </summary>
        public void setSMStepKey(string key)
        {
            m_strKey = key;
            if (stackedButtons.Children.Count > 0)
            {
                foreach (UIElement ui in stackedButtons.Children)
                {
                    if (ui is IProdConfiguration)
                    {
                        (ui as IProdConfiguration).setSMStepKey(key);
                    }
                }
            }
        }

        public event NotifyComponentChangedEventHandler evNotifyComponentChange;
        public object getValues()
        {

            // Picks the tuple shape by step type: a synchronisation step gets a three-item tuple
            // with the transfer count, and any other step gets a two-item tuple with only the key
            // list.
            if (ProductionController.getInstance().getStepFromKey(m_strKey) is SmiSynchronisation)
            {
                return new Tuple<string, List<string>, int>(KEY_PREVIOUS, m_lPrevious, m_iTransfo);
            }
            else
            {
                return new Tuple<string, List<string>>(KEY_PREVIOUS, m_lPrevious);
            }
            
        }

        public void setValues(object o)
        {
            // Input that is null, of another shape or without the "previous" tag is ignored, and
            // the current list and label stay unchanged.
            if (o != null)

            {
                // Three-item tuple: restores the list and the count, rebuilding the label by
                // joining the keys with ", ".
                if (o is Tuple<string, List<string>, int>)
                {

                    if ((o as Tuple<string, List<string>, int>).Item1.Equals(KEY_PREVIOUS))
                    {

                        // recupere les nouveaux états de référence
                        m_lPrevious = (o as Tuple<string, List<string>, int>).Item2;

                        // prepare l'affichage

                        lblPreviousSteps.setValue(String.Join(", ", m_lPrevious.ToArray()));

                        m_iTransfo = (o as Tuple<string, List<string>, int>).Item3;
                        lbtNbTransfo.setValue(m_iTransfo.ToString());

                        return;
                    }
            
                }
                else if (o is Tuple<string, List<string>>)
                {
                    // Two-item tuple, the shape getValues returns for non-synchronisation steps.
                    // The list is restored, and the count field is hidden unless the step is an
                    // SmiSynchronisation.
                    if ((o as Tuple<string, List<string>>).Item1.Equals(KEY_PREVIOUS))
                    {
                        // met a jour l'affichage
                        m_lPrevious = (o as Tuple<string, List<string>>).Item2;
                        lblPreviousSteps.setValue(String.Join(", ", m_lPrevious.ToArray()));

                        // visible que pour les SmiSync
                        if (!(ProductionController.getInstance().getStepFromKey(m_strKey) is SmiSynchronisation))
                        {
                            lbtNbTransfo.Visibility = Visibility.Hidden;
                        }

                        return;
                    }
                }
            }

            
        }

        
        #endregion IProdConfiguration implemtation
    }
}
