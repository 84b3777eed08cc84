// Stand-in for the host's offset row of the ACP result table: the offset, its bandwidth and filter, and the lower and upper powers as shown.
namespace Agilent.SA.Graph {
    public class OffsetPowerValue {
        public string OffsetFreq { get; set; } = "";
        public string IntegBW { get; set; } = "";
        public string Filter { get; set; } = "";
        public string LowerDBc { get; set; } = "";
        public string LowerDBm { get; set; } = "";
        public string UpperDBc { get; set; } = "";
        public string UpperDBm { get; set; } = "";
        public string AbsPowerDBm { get; set; } = "";
        public string RelPowerDBc { get; set; } = "";
    }
}
