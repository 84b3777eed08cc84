// Stand-in for the host's ACP power bar: where a carrier's or offset's band stands, its width, limit and readout.
namespace Agilent.SA.Graph {
    public class AcprBar {
        public double X { get; set; }
        public double ReferenceBw { get; set; }
        public double ArrowMarginPercent { get; set; }
        public bool ArrowVisible { get; set; } = true;
        public bool LimitEnable { get; set; }
        public double LimitValue { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>The bar's power (dBm), its height.</summary>
        public double Power { get; set; } = double.NaN;
        public TextDisplay ValueText { get; } = new TextDisplay("", "dBm");
    }
}
