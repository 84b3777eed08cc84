using System;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal abstract partial class EditMappingBase
	{
		/// <summary>
		/// Adds a key that opens a menu of the enum parameter's choices, in the enum's declared
		/// order and only for members in the parameter's member table. Each row takes its menu
		/// label, supplemental text, key readback and help context from the arrays by position;
		/// without a label the member's resource string (when useResource), display name or name is used.
		/// </summary>
		protected IOneOfNMenuSoftKeyInfo AddOneOfNMenuSoftKey(string multilineLabel, IEnumParameter enumParameter, int helpContext,
			string[] branchLabels = null, string[] branchSupplementals = null, string[] readbackKeyLabels = null,
			int[] branchHelpContexts = null, bool useResource = true)
		{
			IOneOfNMenuSoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.Param = enumParameter;
			info.HelpContext = helpContext;
			SetKeyLabel(info, multilineLabel);
			info.MenuTitle = multilineLabel.Replace("\\n", " ");

			EnumMemberInfoHashtable memberInfoTable = enumParameter.Members;
			Array values = Enum.GetValues(enumParameter.Value.GetType());
			System.Collections.Generic.List<object> rows = new System.Collections.Generic.List<object>();
			foreach (object val in values)
			{
				if (!memberInfoTable.Contains(val))
					continue;
				int row = rows.Count;
				string label = At(branchLabels, row) ?? GetEnumLabel(memberInfoTable, (Enum)val, useResource);
				int help = branchHelpContexts != null && row < branchHelpContexts.Length ? branchHelpContexts[row] : -1;
				info.Add(val, label, null, At(branchSupplementals, row), help);
				rows.Add(val);
			}

			if (readbackKeyLabels != null)
			{
				// The key reads back the label that belongs to the chosen row.
				EventHandler showReadback = delegate
				{
					int row = rows.IndexOf(enumParameter.Value);
					info.SetMultilineReadback(SplitMultilineLabel(At(readbackKeyLabels, row) ?? string.Empty));
				};
				enumParameter.AfterValueChanged += showReadback;
				showReadback(enumParameter, EventArgs.Empty);
			}
			Add(info);
			return info;
		}

		private static string At(string[] items, int row)
		{
			return items != null && row >= 0 && row < items.Length ? items[row] : null;
		}
	}
}
