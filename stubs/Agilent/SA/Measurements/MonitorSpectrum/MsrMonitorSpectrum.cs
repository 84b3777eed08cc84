// Stand-in for the host's MSR monitor spectrum: the multi-carrier monitor whose carriers each take a
// radio format, under the MSR mode's parameter names (carrier offsets, carrier selected from 1, carrier
// frequency display, allocation); it is the carrier information the MSR screens read.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Msr;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class MsrMonitorSpectrum : McMonitorSpectrum {
        public MsrMonitorSpectrum() {
            IDataDictionary d = DataDictionary;
            Enum(d, "MsrMonitorSpecViewSelection", ViewSelection.GateView);
            Bool(d, "MsrMonitorSpecCarrierAttribute", true);
            Bool(d, "MsrMonitorSpecSubBlockAttribute", false);
            Enum(d, "MsrCarrierFreqType", CarrierFreqType.Offset);
            Enum(d, "CarrierAllocation", CarrierAllocationType.Contiguous);
            d["CarrierFreqOffset"] = CarrierFreqOffsetArray;
            EnumParameterArray formats = new EnumParameterArray("CarrierRadioFormat", MaxCarriers, typeof(MsrRadioFormat), MsrRadioFormat.Wcdma);
            d["CarrierRadioFormat"] = formats;
            IntParameter select = Int(d, "SelectCarrier", 1, 1, MaxCarriers);
            select.AfterValueChanged += (s, e) => SelectedCarrier.Value = select.Value - 1;
            SelectedCarrier.AfterValueChanged += (s, e) => select.Value = SelectedCarrier.Value + 1;
            MsrEntireCarrierInfo.Carriers = this;
            MsrCarrierParameters.Fill(d, MaxCarriers);
            RememberPresets(d);
        }
    }
}
