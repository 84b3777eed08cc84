// Stand-in for the host's ACP bar: where a carrier's or offset's power bar stands, its width, limit and readout.
namespace Agilent.SA.Measurements.Acpr {
    public class ResultBarDataHolder {
        public int Index { get; set; }
        public double xPosition { get; set; }
        public double IntegBw { get; set; }
        public double MarginPercent { get; set; }
        public bool LimitEnable { get; set; }
        public double LimitValue { get; set; }
        public bool Visible { get; set; } = true;
        public string ReadoutUnit { get; set; } = "dBm";
        public double ReadoutValue { get; set; }
    }
}
