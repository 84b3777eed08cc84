// Stand-in for the host's density display: a swept display whose traces can be drawn white over the density colours.
using System.Drawing;

using Agilent.SA.Graph;

namespace Agilent.SAApps.RSA.MeasureSpectrum {
    [System.ComponentModel.DesignerCategory("")]
    public class HistogramDisplay : GPSADisplay {
        public HistogramDisplay(int numTraces) : base(numTraces) {
            Name = "HistogramDisplay";
        }

        /// <summary>Draws the traces white, so they stand out from the density colours.</summary>
        public bool IsWhiteTrace {
            get { return _isWhiteTrace; }
            set {
                _isWhiteTrace = value;
                if (value)
                    foreach (GraphTrace t in Traces)
                        t.CurrentColor = Color.White;
                RequestRedraw();
            }
        }

        private bool _isWhiteTrace;
    }
}
