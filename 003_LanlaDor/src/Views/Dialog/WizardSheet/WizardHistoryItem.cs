/*
 * Holds one entry of wizard history: a counter, the type of the sheet that was processed, and that
 * sheet's result.
 */
using System;

namespace LanlaDor.Views.Dialog.WizardSheet
{
	public class WizardHistoryItem
	{
		private uint m_uiAbscounter;
		private Type m_typeSheetProcessedObject;
		private object? m_objWizardResult;

		#region "Constructors"
		public WizardHistoryItem() { }

		/// <summary>
		/// Copies field by field, so the result object is shared with the source item, not cloned.
		/// </summary>
		public WizardHistoryItem(WizardHistoryItem item)
		{
			m_uiAbscounter = item.UiAbscounter;
			m_typeSheetProcessedObject = item.TypeSheetProcessedObject;
			m_objWizardResult = item.ObjWizardResult;
		}
		#endregion

		#region "Accessors"
		public uint UiAbscounter
		{
			get { return m_uiAbscounter; }
			set { m_uiAbscounter = value; }
		}

		public Type TypeSheetProcessedObject
		{
			get { return m_typeSheetProcessedObject; }
			set { m_typeSheetProcessedObject = value; }
		}

		public object? ObjWizardResult
		{
			get { return m_objWizardResult; }
			set { m_objWizardResult = value; }
		}
		#endregion
	}
}
