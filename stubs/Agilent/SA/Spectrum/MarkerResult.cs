// Stand-in for the host's marker result: a marker readout's name, value, unit and its formatted text
// (a text item of the graph, so a marker readout line can show it).
using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum {
    public class MarkerResult : TextDisplay {
        public MarkerResult() : base(string.Empty, "dBm") {
            FormatType = "0.00";
            FormatedString = string.Empty;
        }
    }
}
