using System;

using BraviRen.Components.Basics;

namespace BraviRen.Dialog.Controls
{
    /// <summary>
    /// Input of a tag added by hand: its name and its address, given back as a
    /// Tuple&lt;string, string&gt;, or null (dialog kept open) while the address is empty.
    /// </summary>
    public class AddTagManually : GetEntry
    {
        private readonly LabelizedTextbox m_ltbName = new LabelizedTextbox();
        private readonly LabelizedTextbox m_ltbAddress = new LabelizedTextbox();

        public AddTagManually()
        {
            addEntry(m_ltbName);
            addEntry(m_ltbAddress);

            m_ltbName.setDisplayLabel(translate("Generic_Name"));
            m_ltbAddress.setDisplayLabel(translate("AddTagManually_Address"));
        }

        public override void setValues(object values)
        {
            if (values is Tuple<string, string> tag)
            {
                m_ltbName.setValue(tag.Item1);
                m_ltbAddress.setValue(tag.Item2);
            }
        }

        public override object getValues()
        {
            if (string.IsNullOrEmpty(m_ltbAddress.getValue()))
            {
                return null;
            }
            return new Tuple<string, string>(m_ltbName.getValue(), m_ltbAddress.getValue());
        }
    }
}
