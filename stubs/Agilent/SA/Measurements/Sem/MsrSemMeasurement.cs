// Stand-in for the host's multi-standard radio spectrum emission mask measurement: the multi-carrier SEM under the
// MSR mode's names, each carrier with its radio format and parameter set (chosen in the MSR carrier setup panels),
// the RF bandwidth's centre, and the MSR power reference menu's choices (left and right carriers, the strongest, the
// strongest in each sub-block, a carrier by number, a manual power, the carriers together), which pick the reference
// carriers as the multi-carrier ones do. With non-contiguous carriers and the inner region, the inner offsets are measured.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Msr;
using Keysight.SA.Data;
using PowerRefType = Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType;
using InterferenceRegionType = Agilent.SA.MAC.Sem.InterferenceRegionType;

namespace Agilent.SA.Measurements.Sem {
    public class MsrSemMeasurement : McSemMeasurement {
        public MsrSemMeasurement() {
            MeasurementMode = MeasMode.Msr;
            IDataDictionary d = DataDictionary;
            d["CarrierFreqOffset"] = CarrierFreqOffsetArray;
            d["MeasureCarrier"] = CarrierStateArray;
            MsrCarrierParameters.Fill(d, MaxCarriers);
            IIntParameter select = (IIntParameter)d["SelectCarrier"];
            select.AfterValueChanged += (s, e) => SelectedCarrier.Value = select.Value - 1;
            SelectedCarrier.AfterValueChanged += (s, e) => select.Value = SelectedCarrier.Value + 1;
            GpsaParameters.Freq(d, "MsrRFBWCenterFrequency", McRFBWCenterFreq, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            ((IDataObject)d["Center Frequency"]).AfterValueChanged += (s, e) => ((IFrequencyParameter)d["MsrRFBWCenterFrequency"]).Value = McRFBWCenterFreq;
            ((IEnumParameter)d["PowerReferenceType"]).Value = PowerRefType.SMART_Average;
            ((IParameter)d["CarrierAllocation"]).AfterValueChanged += (s, e) => Compute();
            MsrEntireCarrierInfo.Carriers = this;
            GpsaParameters.RememberPresets(d);
            Compute();
        }

        protected override string TablePrefix {
            get {
                IDataDictionary d = DataDictionary;
                if (d["CarrierAllocation"] == null) return "";
                bool inner = (InterferenceRegionType)((IEnumParameter)d["NonContiguousMeasRegion"]).Value == InterferenceRegionType.Inner;
                return inner && (CarrierAllocationType)((IEnumParameter)d["CarrierAllocation"]).Value == CarrierAllocationType.NonContiguous ? DataNames.Inner : "";
            }
        }

        /// <summary>The left and right choice reports its carriers, the leftmost and the rightmost, as the reference ones.</summary>
        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            if (d["MsrRFBWCenterFrequency"] == null || (PowerRefType)((IEnumParameter)d["PowerReferenceType"]).Value != PowerRefType.SMART_Average) return;
            ((IIntParameter)d["MaxCarrierPowerIndex"]).Value = 0;
            ((IIntParameter)d["MaxCarrierPowerIndexSB2"]).Value = NumOfCarriers.Value - 1;
        }

        protected override PowerRefType ReferenceType(PowerRefType type) {
            switch (type) {
                case PowerRefType.LeftAndRight: return PowerRefType.Lr;
                case PowerRefType.MaxCarrier: return PowerRefType.MaxPower;
                case PowerRefType.MaxCarrierInSB: return PowerRefType.MaxPowerInSubBlock;
                case PowerRefType.Index: return PowerRefType.CarrierIndex;
                case PowerRefType.Manual: return PowerRefType.ManualPower;
                default: return type;
            }
        }
    }
}
