// Stand-in for the host's slot domain graph: a result per slot (EVM, code domain error, frequency error) drawn
// as lines and points across the slots, with the first slot's number and the selected result as texts; the X axis
// counts slots (no unit), the Y reference reads the unit of its type.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SlotDomainGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public SlotDomainGraph() : base(3) {
            Name = "SlotDomainGraph";
            XUnit = "";
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            YUnit = EvmTimeDomainGraph.UnitText(YRef.UnitType);
            base.OnPaint(e);
        }

        private double _slotNumber;

        /// <summary>The first slot's number; its text shows it unless a view gives its own text.</summary>
        public double SlotNumber {
            get { return _slotNumber; }
            set { _slotNumber = value; SlotNumberText.Value = value; Invalidate(); }
        }

        public TextDisplay SlotNumberText { get; } = new TextDisplay("Slot", "", 0, 0);

        /// <summary>The selected slot's result.</summary>
        public TextDisplay Results { get; } = new TextDisplay("Result", "", 0, 0);

        /// <summary>The line that marks the measured slot, hidden unless a view shows it.</summary>
        public HorizDisplayLine DrawLine { get; } = new HorizDisplayLine("DrawLine");

        public void Refresh(Agilent.SA.WcdmaPresCommon.RefreshType type) { Invalidate(); }
    }
}
