/*
 * Builds a one-key panel that switches "CarrierFreqType" between RelativeToCenter, labelled
 * Offset, and Absolute. Optional arguments supply the help contexts, and the key is added to the
 * panel only after it is fully set up.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements {
	public class McCarrierInfoSoftPanelInfo : SoftPanelInfo {
		private IRotarySoftKeyInfo _carrierFreqKey;

        public McCarrierInfoSoftPanelInfo(IDataDictionary dic) : this(dic, null) { }
		public McCarrierInfoSoftPanelInfo(IDataDictionary dic, object[] args) : base(dic, args) {
			_carrierFreqKey = SoftKeyInfoFactory.CreateInstance(_carrierFreqKey);
				_carrierFreqKey.ButtonStyle = RotaryStyle.Style2;
				_carrierFreqKey.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CarrierFreq;
			_carrierFreqKey.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Offset, McCarrierFreqType.RelativeToCenter);
			_carrierFreqKey.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Absolute, McCarrierFreqType.Absolute);
			_carrierFreqKey.SelectedEnumParameter = dic.SafeGet<IEnumParameter>("CarrierFreqType");

            // Both help contexts are set only when the first two arguments are ints. Example: {5,
            // 6} gives panel 5 and key 6, while {5} or {"5", 6} sets neither.
            if (args != null && args.Length >= 2 && args[0] is int && args[1] is int)
		    {
                HelpContext = Convert.ToInt32( args[0]);
                _carrierFreqKey.HelpContext = Convert.ToInt32(args[1]); 
		    }

			Title = LteAdvResources.CarrierInfo; 

			Add(_carrierFreqKey);
		}
	}

}
