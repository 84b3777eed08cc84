/*
 * Lists five selection keys, CC0 through CC4, grouped into one OneOfNInfoList bound to
 * "AllocationBreakPoint", so choosing a key writes its ButtonData carrier value. Each key's
 * BranchContext is ReturnToPrevious, so a choice leaves this panel after selecting.
 * LteAdvCarrierAllocPanelInfo branches here and listens to that same parameter to show the break
 * point.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements
{
	public class LteAdvNonContiguousPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_CC0Key;
		private IOneOfNSelectionSoftKeyInfo m_CC1Key;
		private IOneOfNSelectionSoftKeyInfo m_CC2Key;
		private IOneOfNSelectionSoftKeyInfo m_CC3Key;
		private IOneOfNSelectionSoftKeyInfo m_CC4Key;
		private OneOfNInfoList m_selections;
		
		public LteAdvNonContiguousPanelInfo(IDataDictionary dic, object[] args):base(dic, args)
		{
			// The keys must be created before they are passed to the OneOfNInfoList below.
			InitializePanel();
			// Key order in the list follows CC0 to CC4, matching the enum values assigned as
			// ButtonData.
			m_selections = new OneOfNInfoList(m_CC0Key,m_CC1Key, m_CC2Key, m_CC3Key, m_CC4Key );
			OneOfNInfoListCollection.Add(m_selections);
			m_selections.BindParameter = dic.SafeGet<IParameter>("AllocationBreakPoint");
		}

		/// <summary>
		/// Called by the constructor; every key shares help context 945089 with the panel.
		/// </summary>
		public void InitializePanel()
		{
			m_CC0Key = this.AddOneOfnSelectionKey(ImmediateActionStyle.HardAction, LteAdvResources.CC0);
			// Returning after the choice keeps this panel a one-step picker.
			m_CC0Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_CC0Key.ButtonData = LteAdvComponentCarrier.CC0;
            m_CC0Key.HelpContext = 945089;

			m_CC1Key = this.AddOneOfnSelectionKey(ImmediateActionStyle.HardAction, LteAdvResources.CC1);
			m_CC1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_CC1Key.ButtonData = LteAdvComponentCarrier.CC1;
            m_CC1Key.HelpContext = 945089;

			m_CC2Key = this.AddOneOfnSelectionKey(ImmediateActionStyle.HardAction, LteAdvResources.CC2);
			m_CC2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_CC2Key.ButtonData = LteAdvComponentCarrier.CC2;
            m_CC2Key.HelpContext = 945089;

			m_CC3Key = this.AddOneOfnSelectionKey(ImmediateActionStyle.HardAction, LteAdvResources.CC3);
			m_CC3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_CC3Key.ButtonData = LteAdvComponentCarrier.CC3;
            m_CC3Key.HelpContext = 945089;

			m_CC4Key = this.AddOneOfnSelectionKey(ImmediateActionStyle.HardAction, LteAdvResources.CC4);
			m_CC4Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_CC4Key.ButtonData = LteAdvComponentCarrier.CC4;
            m_CC4Key.HelpContext = 945089;

			Name="NonContiguousPanel";
			Title = LteAdvResources.CarrierAllocBreak;
            HelpContext = 945089;
		}
	}
}
