/*
 * Builds a pick-one panel with Upper, Lower and Both keys tied to the enum parameter
 * "FmtTriggerMask". Each key shows its enum value's display name and carries that value as
 * ButtonData. Choosing a key returns to the previous panel. The three keys share one help context
 * and are grouped in a single one-of-N list so that one of them is selected at a time.
 */
namespace Agilent.SA.Measurements {
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application.ResourceCatalog;

	public class FmtTriggerMaskPanelInfo : SoftPanelInfo {
		private IOneOfNSelectionSoftKeyInfo m_upper;
		private IOneOfNSelectionSoftKeyInfo m_lower;
		private IOneOfNSelectionSoftKeyInfo m_both;

		public FmtTriggerMaskPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic) : base(dic) {
			m_upper = SoftKeyInfoFactory.CreateInstance(m_upper);
			m_upper.ButtonStyle = ImmediateActionStyle.WithText;
			m_upper.LabelText1 = Utils.EnumUtils.GetGuiName(Agilent.SA.Types.FmtTriggerMask.Upper, null);
			m_upper.ButtonData = Agilent.SA.Types.FmtTriggerMask.Upper;
			m_upper.BranchContext = ReturnToPrevious;
			m_upper.HelpContext = 51022;
			Add(m_upper);

			m_lower = SoftKeyInfoFactory.CreateInstance(m_lower);
			m_lower.ButtonStyle = ImmediateActionStyle.WithText;
			m_lower.LabelText1 = Utils.EnumUtils.GetGuiName(Agilent.SA.Types.FmtTriggerMask.Lower, null);
			m_lower.ButtonData = Agilent.SA.Types.FmtTriggerMask.Lower;
			m_lower.BranchContext = ReturnToPrevious;
			m_lower.HelpContext = 51022;
			Add(m_lower);

			// Both is a third choice alongside Upper and Lower and is set up the same way, so all
			// three differ only in their enum value.
			m_both = SoftKeyInfoFactory.CreateInstance(m_both);
			m_both.ButtonStyle = ImmediateActionStyle.WithText;
			m_both.LabelText1 = Utils.EnumUtils.GetGuiName(Agilent.SA.Types.FmtTriggerMask.Both, null);
			m_both.ButtonData = Agilent.SA.Types.FmtTriggerMask.Both;
			m_both.BranchContext = ReturnToPrevious;
			m_both.HelpContext = 51022;
			Add(m_both);

			// The list binds to FmtTriggerMask, and its ButtonData values must be values of that
			// enum for a match to mark a key selected.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.BindParameter = dic.SafeGet<IEnumParameter>("FmtTriggerMask");
			oneOfNInfoList.Add(m_upper);
			oneOfNInfoList.Add(m_lower);
			// The keys are added in the same order they were added to the panel.
			oneOfNInfoList.Add(m_both);

			//Add the list to the collection
			OneOfNInfoListCollection.Add(oneOfNInfoList);

			this.Title = SoftpanelResources.TriggerMaskTitle;
			HelpContext = 51022;
		}
	}
}
