using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Model.Production;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Edits an incremental entry: its display name and, for each of its variables, the start
    /// value (hexadecimal when shown in hexadecimal), the increment, the length and the prefix.
    /// The entry is changed only when the values are accepted (getValues), then handed back.
    /// </summary>
    public partial class UcIncrementalEntry : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        private TagIncrementalEntryBase m_entry = null;
        /// <summary>
        /// One tuple per variable, in the order of the entry's variable list; getValues pairs these
        /// with its parsed values by index.
        /// </summary>
        private readonly List<(IncrementalVariableSpecific variable, LabelizedTextbox start, LabelizedTextbox increment, LabelizedTextbox length, LabelizedTextbox prefix, LabelizedSwitch hexa)> m_lInputs = new();

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public UcIncrementalEntry()
        {
            InitializeComponent();

            initializeInternalComponents();

            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            tbErrorDisplay.Text = string.Empty;
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            ltbDisplayName.setDisplayLabel(Properties.Resources.UcIncrementalEntry_ltbDisplayName);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            ltbDisplayName.updateUserTheme(uitheme);
            // Only the variable inputs that exist at this call are themed.
            foreach (var input in m_lInputs)
            {
                input.start.updateUserTheme(uitheme);
                input.increment.updateUserTheme(uitheme);
                input.length.updateUserTheme(uitheme);
                input.prefix.updateUserTheme(uitheme);
                input.hexa.updateUserTheme(uitheme);
            }
            tbErrorDisplay.Foreground = ColorAdapter.getBrush(uitheme.level_error);
        }

        public void setValues(object values)
        {
            // Anything that is not a TagIncrementalEntryBase, null included, leaves an empty
            // panel, and getValues then returns null.
            m_entry = values as TagIncrementalEntryBase;
            // Both are cleared so the inputs of a previous entry never stay next to the new ones.
            m_lInputs.Clear();
            stackedVariables.Children.Clear();
            if (m_entry == null)
                return;

            ltbDisplayName.setValue(m_entry.StrUserDisplayName);
            foreach (IncrementalVariableSpecific variable in m_entry.LVariableSpecific)
            {
                TextBlock tbTitle = new TextBlock { Text = TranslateIncrementVariable.getKey(variable.EIncrementalVar) };
                LabelizedTextbox ltbStart = new LabelizedTextbox(Properties.Resources.UcIncrementalEntry_ltbStartId);
                // In hexadecimal the start is shown without a prefix, for example 255 as "FF".
                // HexNumber parsing in getValues reads the same form back.
                ltbStart.setValue(variable.BDisplayHexa ? variable.UiStartId.ToString("X", CultureInfo.InvariantCulture) : variable.UiStartId.ToString(CultureInfo.InvariantCulture));
                LabelizedTextbox ltbIncrement = new LabelizedTextbox(Properties.Resources.UcIncrementalEntry_ltbIncrementValue);
                ltbIncrement.setValue(variable.UiIncrement.ToString(CultureInfo.InvariantCulture));
                LabelizedTextbox ltbLength = new LabelizedTextbox(Properties.Resources.UcIncrementalEntry_ltbMaxLength);
                ltbLength.setValue(variable.ILength.ToString(CultureInfo.InvariantCulture));
                LabelizedTextbox ltbPrefix = new LabelizedTextbox(Properties.Resources.UcIncrementalEntry_ltbPrefix);
                ltbPrefix.setValue(variable.StrPrefix);
                LabelizedSwitch lswHexa = new LabelizedSwitch();
                lswHexa.setDisplayLabel(Properties.Resources.UcIncrementalEntry_lswDisplayhexa);
                lswHexa.setSwitchState(variable.BDisplayHexa);

                stackedVariables.Children.Add(tbTitle);
                stackedVariables.Children.Add(ltbStart);
                stackedVariables.Children.Add(ltbIncrement);
                stackedVariables.Children.Add(ltbLength);
                stackedVariables.Children.Add(ltbPrefix);
                stackedVariables.Children.Add(lswHexa);
                // The tuple holds the same controls that were just stacked, so what is validated
                // is what the user sees.
                m_lInputs.Add((variable, ltbStart, ltbIncrement, ltbLength, ltbPrefix, lswHexa));
            }
        }

        /// <summary>
        /// Checks every value first and writes them into the entry only when all are valid;
        /// null (the dialog stays open) otherwise.
        /// </summary>
        public object getValues()
        {
            if (m_entry == null)
                return null;

            tbErrorDisplay.Text = string.Empty;
            // An empty display name stops validation before any variable is checked.
            if (string.IsNullOrEmpty(ltbDisplayName.getValue()))
            {
                tbErrorDisplay.Text = Properties.Resources.UcIncrementalEntry_getValues_emptyString;
                return null;
            }

            // Values are collected first so that no variable is written unless every variable is
            // valid. A half-applied entry cannot happen.
            var parsed = new List<(ulong start, ulong increment, int length)>();
            foreach (var input in m_lInputs)
            {
                // The switch state at acceptance decides how the start text is read. With the
                // switch on, "10" is read as 16.
                bool bHexa = input.hexa.getSwitchState();
                // A negative start or one above ulong.MaxValue fails to parse. Hexadecimal text
                // accepts no sign.
                bool bStartOk = ulong.TryParse(input.start.getValue(), bHexa ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong uiStart);
                bool bIncrementOk = ulong.TryParse(input.increment.getValue(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong uiIncrement);
                bool bLengthOk = int.TryParse(input.length.getValue(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int iLength);
                // All three fields of this variable are marked before returning. Checking stops at
                // the first variable in error.
                input.start.setValidationState(bStartOk);
                input.increment.setValidationState(bIncrementOk);
                input.length.setValidationState(bLengthOk);
                if (!bStartOk)
                {
                    tbErrorDisplay.Text = bHexa ? Properties.Resources.UcIncrementalEntry_getValues_integerOrHexaValue : Properties.Resources.UcIncrementalEntry_getValues_integerValue;
                    return null;
                }
                if (!bIncrementOk || !bLengthOk)
                {
                    tbErrorDisplay.Text = Properties.Resources.UcIncrementalEntry_getValues_integerValue;
                    return null;
                }
                parsed.Add((uiStart, uiIncrement, iLength));
            }

            // Writing begins only after every variable has passed.
            m_entry.StrUserDisplayName = ltbDisplayName.getValue();
            for (int i = 0; i < m_lInputs.Count; i++)
            {
                IncrementalVariableSpecific variable = m_lInputs[i].variable;
                // The hexadecimal flag is saved with the start so the next setValues shows the
                // start in the same base.
                variable.BDisplayHexa = m_lInputs[i].hexa.getSwitchState();
                variable.UiStartId = parsed[i].start;
                variable.UiIncrement = parsed[i].increment;
                variable.ILength = parsed[i].length;
                variable.StrPrefix = m_lInputs[i].prefix.getValue();
            }
            // The same instance is returned, changed in place.
            return m_entry;
        }

        public void onNotifyUpdate(object target)
        {
            evObjectUpdated?.Invoke(this, target);
        }
    }
}
