/*
 * Builds the detail panel for the ETC1 preset, which is opened from the ETC1 branch key of the
 * preset panel. It adds an active-function key for the ETC1 maximum carrier count. Through the
 * shared base helper AddBandwidthKey, it also adds two bandwidth keys, bound to the ETC1 channel
 * bandwidth and narrowest channel bandwidth enums.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCommon
{
	internal class ETC1ConfigPresetPanelInfo : ETCConfigPresetPanelInfoBase
	{
		public ETC1ConfigPresetPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{
		}

		public ETC1ConfigPresetPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			base.Title = "ETC1";
			IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo = AddActiveFunctionKey(ActiveFunctionStyle.Overlap, LteAdvResources.MaxComponentCarriers);
			activeFunctionSoftKeyInfo.SelectedDataParameter = dic.SafeGet<IIntParameter>("ETC1MaxCarriers");
			((ISoftKeyInfo)activeFunctionSoftKeyInfo).HelpContext = 53034;
			AddBandwidthKey(dic.SafeGet<IEnumParameter>("ETC1ChannelBw"), 53036, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandWidth2);
			AddBandwidthKey(dic.SafeGet<IEnumParameter>("ETC1ChannelBwNarrow"), 53038, LteAdvResources.NarrowestBW);
		}
	}
}
