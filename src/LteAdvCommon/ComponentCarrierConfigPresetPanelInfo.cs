/*
 * Builds the soft-key panel for choosing a component-carrier configuration preset. It has three
 * one-of-N branch keys, one per preset, and each key both selects its enum value and opens that
 * preset's own detail panel. Two overlapping active-function keys follow, for the maximum
 * base-station RF bandwidth and the channel-spacing delta. The three preset keys are grouped into
 * one list bound to the preset enum parameter, so the chosen key's ButtonData is what that
 * parameter holds. All three parameters are fetched from the data dictionary by name before any
 * key is built, because the keys and the list are bound to them.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCommon
{
	public class ComponentCarrierConfigPresetPanelInfo : SoftPanelInfo
	{
		private IEnumParameter _carrierConfigPreset;

		private IFrequencyParameter _maxBsRfBw;

		private IFrequencyParameter _chanSpacingDelta;

		/// <summary>
		/// Delegates to the full constructor with null constructor arguments.
		/// </summary>
		public ComponentCarrierConfigPresetPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{
		}

		public ComponentCarrierConfigPresetPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			base.Title = "CC Config Presets";
			base.HelpContext = -1;
			_carrierConfigPreset = dic.SafeGet<IEnumParameter>("ComponentCarrierConfigPreset");
			_maxBsRfBw = dic.SafeGet<IFrequencyParameter>("MaxBsRfBw");
			_chanSpacingDelta = dic.SafeGet<IFrequencyParameter>("ChanSpacingDelta");
			// Each preset key has two roles. Its BranchContext opens the matching ETC panel type,
			// and its ButtonData is the preset value tied to the bound parameter. All three keys
			// share one help context.
			IOneOfNSelectionBranchSoftKeyInfo oneOfNSelectionBranchSoftKeyInfo = AddOneOfNSelBranchKey(BranchStyle.Standard, LteAdvResources.ETC1);
			((IBranchInfo)oneOfNSelectionBranchSoftKeyInfo).BranchContext = new SoftPanelActivationInfo(typeof(ETC1ConfigPresetPanelInfo));
			((IOneOfNSelectionInfo)oneOfNSelectionBranchSoftKeyInfo).ButtonData = ComponentCarrierConfigPreset.ETC1;
			((ISoftKeyInfo)oneOfNSelectionBranchSoftKeyInfo).HelpContext = 53028;
			IOneOfNSelectionBranchSoftKeyInfo oneOfNSelectionBranchSoftKeyInfo2 = AddOneOfNSelBranchKey(BranchStyle.Standard, LteAdvResources.ETC2);
			((IBranchInfo)oneOfNSelectionBranchSoftKeyInfo2).BranchContext = new SoftPanelActivationInfo(typeof(ETC2ConfigPresetPanelInfo));
			((IOneOfNSelectionInfo)oneOfNSelectionBranchSoftKeyInfo2).ButtonData = ComponentCarrierConfigPreset.ETC2;
			((ISoftKeyInfo)oneOfNSelectionBranchSoftKeyInfo2).HelpContext = 53028;
			IOneOfNSelectionBranchSoftKeyInfo oneOfNSelectionBranchSoftKeyInfo3 = AddOneOfNSelBranchKey(BranchStyle.Standard, LteAdvResources.ETC3);
			((IBranchInfo)oneOfNSelectionBranchSoftKeyInfo3).BranchContext = new SoftPanelActivationInfo(typeof(ETC3ConfigPresetPanelInfo));
			((IOneOfNSelectionInfo)oneOfNSelectionBranchSoftKeyInfo3).ButtonData = ComponentCarrierConfigPreset.ETC3;
			((ISoftKeyInfo)oneOfNSelectionBranchSoftKeyInfo3).HelpContext = 53028;
			// Both remaining keys are active-function keys editing the frequency parameters
			// fetched above, each with its own help context.
			IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo = AddActiveFunctionKey(ActiveFunctionStyle.Overlap, LteAdvResources.MaxRFBW);
			activeFunctionSoftKeyInfo.SelectedDataParameter = _maxBsRfBw;
			((ISoftKeyInfo)activeFunctionSoftKeyInfo).HelpContext = 53030;
			IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo2 = AddActiveFunctionKey(ActiveFunctionStyle.Overlap, LteAdvResources.ChanSpacingDelta);
			activeFunctionSoftKeyInfo2.SelectedDataParameter = _chanSpacingDelta;
			((ISoftKeyInfo)activeFunctionSoftKeyInfo2).HelpContext = 53032;
			// Putting the three keys in one list ties them to a single choice. BindParameter links
			// that choice to the preset parameter rather than to any one key.
			OneOfNInfoList item = new OneOfNInfoList(new IOneOfNSelectionInfo[3] { oneOfNSelectionBranchSoftKeyInfo, oneOfNSelectionBranchSoftKeyInfo2, oneOfNSelectionBranchSoftKeyInfo3 })
			{
				BindParameter = _carrierConfigPreset
			};
			base.OneOfNInfoListCollection.Add(item);
		}
	}
}
