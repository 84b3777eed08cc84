/*
 * Builds a pick-one panel with Upper and Lower keys tied to the enum parameter "FmtMaskType". Each
 * key carries its enum value as ButtonData and returns to the previous panel once chosen. The two
 * keys are grouped in a one-of-N list registered with the panel.
 */
namespace Agilent.SA.Measurements {
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application.ResourceCatalog;

	public class FmtMaskTypePanelInfo : SoftPanelInfo {
		private IOneOfNSelectionSoftKeyInfo m_upper;
		private IOneOfNSelectionSoftKeyInfo m_lower;

		public FmtMaskTypePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic) : base(dic) {
			m_upper = SoftKeyInfoFactory.CreateInstance(m_upper);
			m_upper.ButtonStyle = ImmediateActionStyle.WithText;
			// The label is the enum value's display name, so the key's text follows the enum
			// rather than a resource string.
			m_upper.LabelText1 = Utils.EnumUtils.GetGuiName(Agilent.SA.Types.FmtMaskType.Upper, null);
			// The list matches this value against the bound parameter to decide which key is
			// marked selected.
			m_upper.ButtonData = Agilent.SA.Types.FmtMaskType.Upper;
			m_upper.BranchContext = ReturnToPrevious;
			m_upper.HelpContext = 51012;
			Add(m_upper);

			m_lower = SoftKeyInfoFactory.CreateInstance(m_lower);
			m_lower.ButtonStyle = ImmediateActionStyle.WithText;
			m_lower.LabelText1 = Utils.EnumUtils.GetGuiName(Agilent.SA.Types.FmtMaskType.Lower, null);
			m_lower.ButtonData = Agilent.SA.Types.FmtMaskType.Lower;
			m_lower.BranchContext = ReturnToPrevious;
			m_lower.HelpContext = 51012;
			Add(m_lower);

			// The keys are added to the list only after each one is fully set up, and the list is
			// registered once both are in it.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.BindParameter = dic.SafeGet<IEnumParameter>("FmtMaskType");
			oneOfNInfoList.Add(m_upper);
			oneOfNInfoList.Add(m_lower);

			//Add the list to the collection
			OneOfNInfoListCollection.Add(oneOfNInfoList);

			this.Title = SoftpanelResources.MaskTypeTitle;
			HelpContext = 51012;
		}
	}
}
