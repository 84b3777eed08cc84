// Stand-in for the host's horizontal display line of a graph (a trigger or display level): a value on the Y axis with its label.
namespace Agilent.SA.Graph {
    public class HorizDisplayLine {
        public HorizDisplayLine(string name) {
            Label = new TextDisplay(name, "") { Visible = false };
        }

        public TextDisplay Label { get; private set; }
        public bool Visible { get; set; }
        public double Value { get; set; }
        public System.Drawing.Color LineColor { get; set; } = System.Drawing.Color.White;
    }
}
