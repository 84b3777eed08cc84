// Stand-in for the host's LTE-Advanced (FDD) power vs time measurement: the LTE one with its component
// carriers, the 70 us RMS trace, the off power rule and the automatic timing adjustment.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.LtePvT {
    public class LteAdvPvTMeasurement : LtePvTMeasurement {
        public LteAdvPvTMeasurement() : this("LteAdvPvT", LteDuplexDivisionMode.Fdd) {
        }

        protected LteAdvPvTMeasurement(string measurementName, LteDuplexDivisionMode duplex) : base(measurementName, duplex) {
            IDataDictionary d = DataDictionary;
            ((IDataObject)d["DemodLTELinkType"]).Value = LteLinkType.LteAdv;
            Enum(d, "Current Component Carrier", LteAdvComponentCarrier.CC0);
            Int(d, "NumComponentCarriers", 1, 1, 5);
            Int(d, "Multi-Carrier Active CC Number", 1, 1, 5);
            d["MeasureCarrier"] = new BooleanParameterArray("MeasureCarrier", 5, true);
            d["ModeDemodLTEBW"] = new EnumParameterArray("ModeDemodLTEBW", 5, typeof(LteBWType), System.Enum.GetValues(typeof(LteBWType)).GetValue(0));
            Freq(d, "CarrierRefFreq", 1e9, 0, 26.5e9);
            Bool(d, "PVT_70usRMSTraceState", false);
            Enum(d, "PvT_Fast70usRMSPowerState", Fast70usRMSPower.Speed);
            Bool(d, "PvT_AutoTimingAdjust", true);
            RememberPresets();
        }
    }
}
