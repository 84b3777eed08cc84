// Stand-in for the host's record of one MSR carrier as the result views read it: its radio format and whether it is measured.
namespace Agilent.SA.Measurements.Msr {
    public abstract class MsrSingleCarrierInfo {
        public abstract MsrRadioFormat RadioFormat { get; }
        public abstract bool MeasureOn { get; }
        /// <summary>"On" or "Off", as the carrier tables compare it.</summary>
        public abstract string MeasureCarrierText { get; }
    }
}
