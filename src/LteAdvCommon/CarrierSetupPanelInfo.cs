/*
 * Builds the component-carrier setup menu: a carrier-count key bound to NumComponentCarriers,
 * branches to carrier configuration, carrier allocation and configuration presets, and a carrier
 * reference frequency key. An optional leading bool argument is passed on to the carrier
 * configuration panel.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;

namespace Agilent.SA.Measurements.LteAdvCommon
{
	public class CarrierSetupPanelInfo : SoftPanelInfo
	{
		public CarrierSetupPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{
		}

		public CarrierSetupPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			base.Title = LteAdvResources.CCSetupTitle;
			base.HelpContext = 53009;
			// With no dictionary the panel keeps only its title and help context and gets no keys.
			if (dic != null)
			{
				IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo = AddActiveFunctionKey(ActiveFunctionStyle.Top, LteAdvResources.NumCC);
				activeFunctionSoftKeyInfo.SelectedDataParameter = dic.SafeGet<IIntParameter>("NumComponentCarriers");
				((ISoftKeyInfo)activeFunctionSoftKeyInfo).HelpContext = 53010;
				// doNumCCEvent stays false unless args[0] is a bool. For example, args {true}
				// gives true, while args {"x"} or null gives false. The value is only forwarded to
				// ConfigCCSetupPanelInfo, not used here.
				bool doNumCCEvent = false;
				if (args != null && args.Length != 0 && args[0] is bool)
				{
					doNumCCEvent = (bool)args[0];
				}
				IBranchSoftKeyInfo branchSoftKeyInfo = AddBranchKey(BranchStyle.Top, LteAdvResources.ConfigCC);
				((IBranchInfo)branchSoftKeyInfo).BranchContext = new SoftPanelActivationInfo(typeof(ConfigCCSetupPanelInfo), new object[1]
				{
					doNumCCEvent
				});
				// The one-of-N branch shows the CarrierAllocation enum choice and opens
				// LteAdvCarrierAllocPanelInfo with an empty argument array.
				IOneOfNBranchSoftKeyInfo oneOfNBranchSoftKeyInfo = AddOneOfNBranchKey(OneOfNBranchStyle.Top, LteAdvResources.CarrierAlloc);
				oneOfNBranchSoftKeyInfo.SelectedEnumParameter = dic.SafeGet<IEnumParameter>("CarrierAllocation");
				((IBranchInfo)oneOfNBranchSoftKeyInfo).BranchContext = new SoftPanelActivationInfo(typeof(LteAdvCarrierAllocPanelInfo), new object[0]);
				((ISoftKeyInfo)oneOfNBranchSoftKeyInfo).HelpContext = 945087;
				IBranchSoftKeyInfo branchSoftKeyInfo2 = AddBranchKey(BranchStyle.Normal, LteAdvResources.CompCarrierConfigPresets);
				((IBranchInfo)branchSoftKeyInfo2).BranchContext = new SoftPanelActivationInfo(typeof(ComponentCarrierConfigPresetPanelInfo));
				((ISoftKeyInfo)branchSoftKeyInfo2).HelpContext = 53028;
				// The label joins two resource strings on separate lines, and Position 5 gives
				// this key an explicit slot rather than one set by add order.
				IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo2 = AddActiveFunctionKey(ActiveFunctionStyle.Top, SoftpanelResources.Carrier + System.Environment.NewLine + SoftpanelResources.RefFreq);
				activeFunctionSoftKeyInfo2.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
				((ISoftKeyInfo)activeFunctionSoftKeyInfo2).Position = 5;
				((ISoftKeyInfo)activeFunctionSoftKeyInfo2).HelpContext = 53008;
			}
		}
	}
}
