// Stand-in for the host's spurious emission result: one spur found in a range, its level and its limit there.
namespace Agilent.SA.MAC.SpuriousEmissionEngine {
    public class ResultRecord {
        public int RangeNumber { get; set; }
        public double Frequency { get; set; }
        public double Amplitude { get; set; }
        public double LimitValue { get; set; }
        /// <summary>True when the spur is within its limit.</summary>
        public bool TestResult { get; set; }
    }
}
