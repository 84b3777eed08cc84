/*
 * Offers two choices for carrier allocation, contiguous and non-contiguous, grouped in a
 * OneOfNInfoList bound to "CarrierAllocation". The non-contiguous key branches to
 * LteAdvNonContiguousPanelInfo, and its supplemental text shows the current "AllocationBreakPoint"
 * value. ConnectEvents subscribes UpdatePanel to that parameter and refreshes the text at once.
 * DisconnectEvents removes the same handler, so the two stay paired.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MeasCore;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;
using Agilent.SAPhysics;

using System;
using System.Security;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
	public class LteAdvCarrierAllocPanelInfo: SoftPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo m_contiguousKey;
		protected IOneOfNSelectionBranchSoftKeyInfo m_nonContiguousKey;

		public LteAdvCarrierAllocPanelInfo(IDataDictionary dic,  object[] args) : base(dic, args)
		{
			// The keys must exist before the list is built, or the list would be given null
			// fields.
			InitializePanel();
			// The two keys are grouped and bound to CarrierAllocation, each carrying its
			// ButtonData enum value.
			OneOfNInfoList oneOfnList = new OneOfNInfoList(this.m_contiguousKey, this.m_nonContiguousKey);
			oneOfnList.BindParameter = dic.SafeGet<IParameter>("CarrierAllocation");
			OneOfNInfoListCollection.Add(oneOfnList);
		}

		private void InitializePanel()
		{
			m_contiguousKey = this.AddOneOfnSelectionKey(ImmediateActionStyle.HardAction, LteAdvResources.Contiguous);
			m_contiguousKey.ButtonData = LteAdvCarrierAllocType.Contiguous;
            m_contiguousKey.HelpContext = 945088;
			
			// Besides its own value, this key opens the break point panel through its
			// BranchContext.
			m_nonContiguousKey = this.AddOneOfNSelBranchKey(BranchStyle.ImmediateAction, LteAdvResources.NonContiguous, null, null);
			m_nonContiguousKey.BranchContext = new SoftPanelActivationInfo(typeof(LteAdvNonContiguousPanelInfo));
			m_nonContiguousKey.ButtonData = LteAdvCarrierAllocType.NonContiguous;
            m_nonContiguousKey.HelpContext = 945088;
			
			Name="CarrierAllocPanelInfo";
			Title = LteAdvResources.CarrierAllocTitle;
		    HelpContext = 945087;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			IEnumParameter ccBreak = _dataDictionary.SafeGet("AllocationBreakPoint") as IEnumParameter;
			if (ccBreak != null)
				ccBreak.AfterValueChanged += UpdatePanel;
			// Called directly so the text is correct when the panel connects, without waiting for
			// a change.
			UpdatePanel(this, null);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// remove the handler for the value changed event
			IEnumParameter ccBreak = _dataDictionary.SafeGet("AllocationBreakPoint") as IEnumParameter;
			if (ccBreak != null)
				ccBreak.AfterValueChanged -= UpdatePanel;
		}

		private void UpdatePanel(object sender, EventArgs e)
		{
		    // The update is posted through SafeBeginInvoke on ParentControl, so the label changes
		    // on that control's thread and not inside the event call.
		    ControlsHelper.SafeBeginInvoke((Control) ParentControl, new MethodInvoker(() =>
		    {
		        IEnumParameter ccBreak = _dataDictionary.SafeGet("AllocationBreakPoint") as IEnumParameter;
		        // Example: break point CC2 gives CarrierAllocBreak, a space, then the CC2
		        // resource. A null parameter leaves the text unchanged.
		        String cc = LteAdvResources.CarrierAllocBreak + " ";
		        if (ccBreak != null)
		        {
		            switch ((LteAdvComponentCarrier)ccBreak.Value)
		            {
		                case LteAdvComponentCarrier.CC0:
		                // Any value outside CC0 to CC4 is shown as CC0.
		                default:
		                    cc += LteAdvResources.CC0;
		                    break;
		                case LteAdvComponentCarrier.CC1:
		                    cc += LteAdvResources.CC1;
		                    break;
		                case LteAdvComponentCarrier.CC2:
		                    cc += LteAdvResources.CC2;
		                    break;
		                case LteAdvComponentCarrier.CC3:
		                    cc += LteAdvResources.CC3;
		                    break;
		                case LteAdvComponentCarrier.CC4:
		                    cc += LteAdvResources.CC4;
		                    break;
		            }
		            m_nonContiguousKey.SupplementalText = cc;
		        }
		    }));
		}
	}
}
