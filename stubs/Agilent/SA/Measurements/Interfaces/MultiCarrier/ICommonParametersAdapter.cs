// Stand-in for the host's multi-carrier parameters adapter: the carrier configuration (count,
// reference frequency, offsets, bandwidths, sub-blocks) that the multi-carrier screens read.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Interfaces.MultiCarrier {
    public interface ICommonParametersAdapter {
        IIntParameter NumOfCarriers { get; }
        IIntParameter SelectedCarrier { get; }
        IFrequencyParameter CarrierRefFreq { get; }
        IFrequencyParameterArray CarrierFreqOffsetArray { get; }
        bool PsdVisible { get; }
        bool IsAllocationContiguous { get; }
        double McRFBW { get; }
        double McRFBWCenterFreq { get; }
        double CarrierBW(int carrier);
        string CarrierBWText(int carrier);
        bool CarrierState(int carrier);
        string CarrierName(int carrier);
        string CarrierAttributeAnnotation(int carrier);
        string CarrierRadioFormat(int carrier);
        string CarrierParamSetName(int carrier);
        string CarrierAbsFreqFormattedValue(int carrier);
        int CarrierSubblockIndex(int carrier);
        double SubblockCenterFreq(int subblock);
        double SubblockBw(int subblock);
        double SubblockGap(int subblock);
        /// <summary>The bandwidth a carrier's power is integrated over in the SEM measurement.</summary>
        double CarrierSEMIntegBW(int carrier);
        string CarrierSEMIntegBWText(int carrier);
        /// <summary>Whether a carrier is measured through its RRC filter ("On" or "Off").</summary>
        string CarrierRRCFilterStateText(int carrier);
        /// <summary>The center frequency of the carriers' RF bandwidth, as a parameter of the dictionary.</summary>
        IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary data);
    }
}
