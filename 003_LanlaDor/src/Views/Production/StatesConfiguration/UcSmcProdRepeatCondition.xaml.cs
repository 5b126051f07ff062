/*
 * Edits the repeat condition of a production state-machine step. A combo box picks None, Timeout
 * or Batch, one text box holds the repeat value and another the number of tag transformations.
 * Each edit updates the local fields and, when m_strKey resolves to a StateMachineContainer in
 * ProductionController, writes straight into that step before raising evNotifyComponentChange.
 * setValues loads a container or a tuple into the fields and controls, and getValues returns the
 * fields as a tuple of the same shape, so the two round-trip. The key must be set, by the
 * constructor or setSMStepKey, before edits can reach a step.
 */
using System;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Production.StatesConfiguration
{
    /// <summary>
    /// Logique d'interaction pour UcSmcProdRepeatCondition.xaml
    /// </summary>
    public partial class UcSmcProdRepeatCondition : UserControl, IUserControlBase, IUserTheme, IProdConfiguration
    {
        public event NotifyComponentChangedEventHandler evNotifyComponentChange;

        /// <summary>
        /// Combo box item strings; the selection handler maps them back to enum values by comparing
        /// against these exact strings.
        /// </summary>
        private const string KEY_REPEAT_CONDITION_NONE = "None";
        private const string KEY_REPEAT_CONDITION_TIMEOUT = "Timeout";
        private const string KEY_REPEAT_CONDITION_BATCH = "Batch";
        private const string KEY_REPEAT_CONDITION_UNKNOWN = "Unknown";

        /// <summary>
        /// Current repeat condition; it decides which step property the repeat value is written to.
        /// </summary>
        private EnuContainerRepeatCondition m_eRepeatCondition = EnuContainerRepeatCondition.None;
        /// <summary>
        /// Repeat value, used as the timeout under Timeout and as the batch size under Batch.
        /// </summary>
        private ulong m_iRepeatValue = 0;
        private int m_iNumTagsTransformation = 0;
        private string m_strKey = string.Empty;

        /// <summary>
        /// The key is stored first because every handler wired in initializeInternalComponents
        /// looks the step up by it.
        /// </summary>
        public UcSmcProdRepeatCondition(string key)
        {
            m_strKey = key;
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region Public Method

        #region IUserControlBaseMethods
        public void initializeInternalComponents()
        {
            // One entry per enum value, in the order Enum.GetValues yields them; values other than
            // the four handled here are left out of the list.
            List<string> lstRepeatConditions = new List<string>();
            foreach (EnuContainerRepeatCondition o in System.Enum.GetValues(typeof(LanlaDor.Controller.StateMachineUpdate.EnuContainerRepeatCondition)))
            {

                if (o.Equals(EnuContainerRepeatCondition.None))
                {
                    lstRepeatConditions.Add(KEY_REPEAT_CONDITION_NONE);
                }
                else if (o.Equals(EnuContainerRepeatCondition.Timeout))
                {
                    lstRepeatConditions.Add(KEY_REPEAT_CONDITION_TIMEOUT);
                }
                else if (o.Equals(EnuContainerRepeatCondition.Batch))
                {
                    lstRepeatConditions.Add(KEY_REPEAT_CONDITION_BATCH);
                }
                else if (o.Equals(EnuContainerRepeatCondition.Unknown))
                {
                    lstRepeatConditions.Add(KEY_REPEAT_CONDITION_UNKNOWN);
                }
            }
            this.cbbRepeatCondition.addValues(lstRepeatConditions);
            // Unknown starts selected so no real condition appears chosen before setValues loads
            // one; updateCbbRepeatCondition removes it afterwards.
            this.cbbRepeatCondition.setSelectedValue(KEY_REPEAT_CONDITION_UNKNOWN);
            this.cbbRepeatCondition.evSelectionChanged += new ComboboxIndexChangedEventHandler(CbbRepeatCondition_evSelectionChanged);

            this.tbRepeatValue.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(TbRepeatValue_evTextChanged);
            // Shows the field defaults, 0 and 0, until setValues overwrites them.
            this.tbRepeatValue.setValue(m_iRepeatValue.ToString());

            this.tbNumTagsTransformation.evTextChanged += new System.Windows.Controls.TextChangedEventHandler(TbNumTagsTransformation_evTextChanged);
            this.tbNumTagsTransformation.setValue(m_iNumTagsTransformation.ToString());

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }
        public void localizeComponents()
        {
            this.sectionRepeatCondition.setSectionName(LanlaDor.Properties.Resources.UcSmcProdRepeatCondition_sectionRepeatCondition);
            this.tbRepeatValue.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdRepeatCondition_tbRepeatValue);
            this.tbNumTagsTransformation.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdRepeatCondition_tbNumTagsTransformation);
            this.cbbRepeatCondition.setDisplayLabel(LanlaDor.Properties.Resources.UcSmcProdRepeatCondition_cbbRepeatCondition);
        }
        #endregion

        #region IUserThemeMethods
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }
        public void updateUserTheme(UITheme uitheme)
        {
            this.sectionRepeatCondition.updateUserTheme(uitheme);
            this.cbbRepeatCondition.updateUserTheme(uitheme);
            this.tbRepeatValue.updateUserTheme(uitheme);
            this.tbNumTagsTransformation.updateUserTheme(uitheme);
        }
        #endregion
        #endregion


        #region Private Method
        #region Componenet Methods
        /// <summary>
        /// Maps the chosen string to the enum and stores it on the step; choosing Unknown leaves
        /// m_eRepeatCondition as it was. The repeat value is not rewritten here, so after a switch
        /// from Timeout to Batch the step keeps its old IBatchSize until the repeat value text
        /// changes again.
        /// </summary>
        private void CbbRepeatCondition_evSelectionChanged(object sender, object item)
        {
            if (item is string)
            {

                // Without a container step under the key the local condition is not updated
                // either, yet listeners are still notified below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                    ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
                {
                    if (KEY_REPEAT_CONDITION_NONE == item as string)
                    {
                        m_eRepeatCondition = EnuContainerRepeatCondition.None;
                    }
                    else if (KEY_REPEAT_CONDITION_TIMEOUT == item as string)
                    {
                        m_eRepeatCondition = EnuContainerRepeatCondition.Timeout;
                    }
                    else if (KEY_REPEAT_CONDITION_BATCH == item as string)
                    {
                        m_eRepeatCondition = EnuContainerRepeatCondition.Batch;
                    }

                    if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                        ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
                    {
                        (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).ERepeatCondition = m_eRepeatCondition;
                    }
                }
                // Raised for any string item, whether or not a step was found.
                evNotifyComponentChange?.Invoke(this);
            }
        }
        /// <summary>
        /// Parses the text as an unsigned integer; on empty, negative or non-numeric text
        /// ulong.Parse throws, the catch swallows it, m_iRepeatValue keeps its previous value and
        /// no notification is raised.
        /// </summary>
        private void TbRepeatValue_evTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                m_iRepeatValue = ulong.Parse(this.tbRepeatValue.getValue());
                if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                    ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer)
                {
                    // Only one of batch size and timeout is non-zero on the step: under Batch the
                    // text "25" gives IBatchSize 25 and ITimeout 0, under Timeout it gives
                    // ITimeout 25 and IBatchSize 0. Under None or Unknown only the local field
                    // changes.
                    if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                    {
                        (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).IBatchSize = (int)m_iRepeatValue;
                        (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).ITimeout = 0;
                    }
                    else if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Timeout))
                    {
                        (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).IBatchSize = 0;
                        (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).ITimeout = m_iRepeatValue;
                    }
                }
                evNotifyComponentChange?.Invoke(this);
            }
            catch
            { };
        }
        /// <summary>
        /// Same parse-and-swallow rule as the repeat value, but with int.Parse, so a negative count
        /// such as "-2" is accepted here.
        /// </summary>
        private void TbNumTagsTransformation_evTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                m_iNumTagsTransformation = int.Parse(this.tbNumTagsTransformation.getValue());
                // The count reaches the step only while the condition is Timeout; under other
                // conditions it is kept locally and returned by getValues.
                if (ProductionController.getInstance().isStepKeyContained(m_strKey) &&
                        ProductionController.getInstance().getStepFromKey(m_strKey) is StateMachineContainer &&
                       m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Timeout))

                {
                    (ProductionController.getInstance().getStepFromKey(m_strKey) as StateMachineContainer).INumTagTransfo = m_iNumTagsTransformation;
                }
                evNotifyComponentChange?.Invoke(this);
            }
            catch
            { };
        }
        #endregion
        /// <summary>
        /// Maps the current condition back to a combo item, showing Unknown as None, then drops
        /// Unknown from the list so it cannot be picked again.
        /// </summary>
        private void updateCbbRepeatCondition()
        {
            if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.None) ||
                m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Unknown))
            {
                this.cbbRepeatCondition.setSelectedValue(KEY_REPEAT_CONDITION_NONE);
            }
            else if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Timeout))
            {
                this.cbbRepeatCondition.setSelectedValue(KEY_REPEAT_CONDITION_TIMEOUT);
            }
            else if (m_eRepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
            {
                this.cbbRepeatCondition.setSelectedValue(KEY_REPEAT_CONDITION_BATCH);
            }

            if (this.cbbRepeatCondition.ComboboxValues.Items.Contains(KEY_REPEAT_CONDITION_UNKNOWN))
            {
                this.cbbRepeatCondition.ComboboxValues.Items.Remove(KEY_REPEAT_CONDITION_UNKNOWN);
            }
        }
        #endregion


        #region IProdConfigurationMethods
        public string getSMStepKey()
        {
            return m_strKey;
        }
        public void setSMStepKey(string strKey)
        {
            m_strKey = strKey;
        }
        /// <summary>
        /// Item order matches what setValues accepts: condition, repeat value, tag transformation
        /// count.
        /// </summary>
        public object getValues()
        {
            Tuple<EnuContainerRepeatCondition, ulong, int> oReturn = new Tuple<EnuContainerRepeatCondition, ulong, int>(m_eRepeatCondition, m_iRepeatValue, m_iNumTagsTransformation);
            return oReturn;
        }
        /// <summary>
        /// Accepts either a StateMachineContainer or the tuple produced by getValues; any other
        /// object is ignored.
        /// </summary>
        public void setValues(object o)
        {
            if (o is StateMachineContainer)
            {
                // None and Unknown carry no repeat value, so it stays 0; Timeout takes ITimeout
                // and Batch takes IBatchSize, e.g. Batch with IBatchSize 10 yields a repeat value
                // of 10.
                ulong iRepeatValue = 0;
                if ((o as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Timeout))
                {
                    iRepeatValue = (o as StateMachineContainer).ITimeout;
                }
                else if ((o as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                {
                    iRepeatValue = (ulong)(o as StateMachineContainer).IBatchSize;
                }
                // The container is reduced to the tuple form so both inputs share one loading
                // path.
                setValues(new Tuple<EnuContainerRepeatCondition, ulong, int>(
                                (o as StateMachineContainer).ERepeatCondition,
                                iRepeatValue,
                                (o as StateMachineContainer).INumTagTransfo));
            }
            else if(o is Tuple<EnuContainerRepeatCondition, ulong, int>)
            {
                m_eRepeatCondition = (o as Tuple<EnuContainerRepeatCondition, ulong, int>).Item1;
                
                // The condition is stored before the combo is updated because
                // updateCbbRepeatCondition reads m_eRepeatCondition.
                updateCbbRepeatCondition();
                if ((o as Tuple<EnuContainerRepeatCondition, ulong, int>).Item2 < 0)
                {
                    m_iRepeatValue = 0;
                }
                else
                {
                    m_iRepeatValue = (o as Tuple<EnuContainerRepeatCondition, ulong, int>).Item2;
                }
                this.tbRepeatValue.setValue(m_iRepeatValue.ToString());
                // A negative count is clamped, so an Item3 of -3 is stored and shown as 0.
                if ((o as Tuple<EnuContainerRepeatCondition, ulong, int>).Item3 < 0)
                {
                    m_iNumTagsTransformation = 0;
                }
                else
                {
                    m_iNumTagsTransformation = (o as Tuple<EnuContainerRepeatCondition, ulong, int>).Item3;
                }
                this.tbNumTagsTransformation.setValue(m_iNumTagsTransformation.ToString());
            }
            return;
        }
        #endregion

    }
}
