// Stand-in for the host graph's marker readout: the selected marker's two lines (x, then y or band value).
namespace Agilent.SA.Graph {
    public class MarkerReadOut {
        public MarkerReadOut() {
            FirstLineText = new TextDisplay("", "s") { Visible = true };
            SecondLineText = new TextDisplay("", "dBm") { Visible = true };
            ThirdLineText = new TextDisplay("", "") { Visible = true };
        }

        public bool Visible { get; set; } = true;

        public TextDisplay ThirdLineText { get; private set; }

        public TextDisplay FirstLineText { get; private set; }
        public TextDisplay SecondLineText { get; private set; }
    }
}
