// Stand-in for the host's offset row of the DTMB ACP table: the relative and absolute power as shown, and the filter.
namespace Agilent.SA.Graph {
    public class DTMBOffsetPowerValue {
        public string RelPowerDBc { get; set; } = "";
        public string AbsPowerDBm { get; set; } = "";
        public string Filter { get; set; } = "";
    }
}
