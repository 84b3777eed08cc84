// Stand-in for the host's power versus time display: a swept display with time on the x axis.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvtDisplay : GPSADisplay {
        public PvtDisplay(int numTraces) : base(numTraces) {
            Name = "PvtDisplay";
        }

        /// <summary>Sets the display up for time on the x axis.</summary>
        public void Initialize() {
            XUnit = "s";
            Title = "Power vs Time";
        }
    }
}
