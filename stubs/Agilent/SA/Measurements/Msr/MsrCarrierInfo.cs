// Stand-in for the host's MSR carrier record: one carrier of the MSR measurement's configuration, read
// when asked.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Msr {
    public class MsrCarrierInfo : MsrSingleCarrierInfo {
        private readonly ICommonParametersAdapter _carriers;
        private readonly int _carrier;

        internal MsrCarrierInfo(ICommonParametersAdapter carriers, int carrier) {
            _carriers = carriers;
            _carrier = carrier;
        }

        public double ChannelSpacing { get { return _carriers.CarrierBW(_carrier); } }
        public string CarrierBWText { get { return _carriers.CarrierBWText(_carrier); } }
        public string CarrierAbsFreqFormattedValue { get { return _carriers.CarrierAbsFreqFormattedValue(_carrier); } }
        public string ParamSetName { get { return _carriers.CarrierParamSetName(_carrier); } }
        public int SubBlockIndex { get { return _carriers.CarrierSubblockIndex(_carrier); } }
        /// <summary>Whether the carrier is measured ("On" or "Off", as the carrier tables compare it).</summary>
        public override string MeasureCarrierText { get { return _carriers.CarrierState(_carrier) ? "On" : "Off"; } }
        public double CarrierFrequency { get { return _carriers.CarrierFreq(_carrier); } }
        public double SEM_IntegBW { get { return _carriers.CarrierSEMIntegBW(_carrier); } }
        public double ChpIntegBw { get { return _carriers.CarrierChpIntegBw(_carrier); } }
        public string ACPMeasNoiseBWText { get { return _carriers.CarrierChpIntegBwText(_carrier); } }
        public string RRCFilterStateText { get { return _carriers.CarrierRRCFilterStateText(_carrier); } }
        public string ChpIntegBWText { get { return _carriers.CarrierChpIntegBwText(_carrier); } }
        public override bool MeasureOn { get { return _carriers.CarrierState(_carrier); } }

        public override MsrRadioFormat RadioFormat {
            get {
                IEnumParameterArray formats = ((IDataContainer)_carriers).DataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
                return formats == null ? MsrRadioFormat.None : (MsrRadioFormat)formats[_carrier].Value;
            }
        }
    }
}
