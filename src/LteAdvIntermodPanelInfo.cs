/*
 * Builds the interference settings panel from five keys, each bound directly to a named parameter
 * in the given dictionary. The keys cover interference power yes/no, frequency offset from the
 * edge, span, offset side, and within/outside region. No state is kept beyond the keys themselves.
 */
using System;
using System.Collections.Generic;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;

namespace Agilent.SA.Measurements {
	public class LteAdvIntermodPanelInfo : SoftPanelInfo {
        public LteAdvIntermodPanelInfo(IDataDictionary dic) : this(dic, null) { }
	    public LteAdvIntermodPanelInfo(IDataDictionary dic, object[] constructorArgs)
	        : base(dic, constructorArgs)
	    {
            // With a null dictionary the constructor stops after base construction, leaving a
            // panel with no title and no keys.
            if (dic == null)
            {
                return;
            }
            Title = "Intermod";
	        HelpContext = 945051;

	        var enableInterf = AddRotaryKey(RotaryStyle.Style3, LteAdvResources.InterferencePwrPresent);
	        enableInterf.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>("InterferencePwrPresent");
            // Yes is listed first and No second for the boolean toggle.
            enableInterf.RotaryTexts = new List<string> { SoftpanelResources.Yes, SoftpanelResources.No };
	        enableInterf.HelpContext = 945052;

	        var freqOffset = AddActiveFunctionKey(ActiveFunctionStyle.DataOnLabel,
	                                                  LteAdvResources.FreqOffsetFromEdge);
	        // Named "Freq Offset From Edge" on the key but bound to InterferenceFreqOffset.
	        freqOffset.SelectedDataParameter = dic.SafeGet<IFrequencyParameter>("InterferenceFreqOffset");
            freqOffset.HelpContext = 945053;

	        var ext = AddActiveFunctionKey(ActiveFunctionStyle.DataLabel, SoftpanelResources.Span);
	        ext.SelectedDataParameter = dic.SafeGet<IFrequencyParameter>("InterferenceSpan");
            ext.HelpContext = 945054;

	        // The offset side key maps the Neg and Pos texts to the Lower and Upper elements, in
	        // that order.
	        var SigSide = AddRotaryKey(RotaryStyle.Style1, SoftpanelResources.OffsetSide);
	        SigSide.SelectedEnumParameter = dic.SafeGet<IEnumParameter>("InterferenceOffsetSide");
	        SigSide.RotaryTexts = new List<string> { SoftpanelResources.Neg, SoftpanelResources.Pos };
	        SigSide.AddElement(LteAdvInterferenceOffsetSide.Lower, LteAdvInterferenceOffsetSide.Upper);
            SigSide.HelpContext = 945055;

            // Unlike the offset side key, this key sets no RotaryTexts; only the Within and
            // Outside elements are added.
            var regionPos = AddRotaryKey(RotaryStyle.Style3, LteAdvResources.NonContiguousInterference);
            regionPos.SelectedEnumParameter = dic.SafeGet<IEnumParameter>("InterferenceRegion");
	        regionPos.AddElement(LteAdvInterferenceRegionType.Within, LteAdvInterferenceRegionType.Outside);
             regionPos.HelpContext = 945096;
	    }
	}
}
