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
        /// <summary>Each carrier on or off.</summary>
        IBooleanParameterArray CarrierStateArray { get; }
        int NumParameterSets { get; }
        /// <summary>The LTE bandwidth of a parameter set.</summary>
        IDataObject DemodLteBw(int paramSet);
        /// <summary>The carrier's absolute frequency (reference frequency plus its offset).</summary>
        double CarrierFreq(int carrier);
        /// <summary>The bandwidth the channel power integrates over a carrier, and as text.</summary>
        double CarrierChpIntegBw(int carrier);
        string CarrierChpIntegBwText(int carrier);
        /// <summary>Whether a carrier is measured through its RRC filter ("On" or "Off").</summary>
        string CarrierRRCFilterStateText(int carrier);
        /// <summary>Whether the result shows a power a carrier.</summary>
        bool PowerSummaryVisible { get; }
        /// <summary>The bandwidth a carrier's power is integrated over in the SEM measurement.</summary>
        double CarrierSEMIntegBW(int carrier);
        string CarrierSEMIntegBWText(int carrier);
        /// <summary>The center frequency of the carriers' RF bandwidth, as a parameter of the dictionary.</summary>
        IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary data);
        /// <summary>Whether the carriers' aggregated channel bandwidth can be the power reference.</summary>
        bool AggregatedChanBwSupported { get; }
    }
}
