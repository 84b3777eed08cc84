// Stand-in for the host's MSR carrier record: one carrier of the MSR measurement's configuration, read
// when asked.
using Agilent.SA.Measurements.MonitorSpectrum;

namespace Agilent.SA.Measurements.Msr {
    public class MsrCarrierInfo {
        private readonly McMonitorSpectrum _carriers;
        private readonly int _carrier;

        internal MsrCarrierInfo(McMonitorSpectrum carriers, int carrier) {
            _carriers = carriers;
            _carrier = carrier;
        }

        public double ChannelSpacing { get { return _carriers.CarrierBW(_carrier); } }
        public string CarrierBWText { get { return _carriers.CarrierBWText(_carrier); } }
        public string CarrierAbsFreqFormattedValue { get { return _carriers.CarrierAbsFreqFormattedValue(_carrier); } }
        public string ParamSetName { get { return _carriers.CarrierParamSetName(_carrier); } }
        public int SubBlockIndex { get { return _carriers.CarrierSubblockIndex(_carrier); } }
        /// <summary>Whether the carrier is measured: each configured carrier is.</summary>
        public string MeasureCarrierText { get { return _carriers.CarrierState(_carrier) ? "Yes" : "No"; } }
    }
}
