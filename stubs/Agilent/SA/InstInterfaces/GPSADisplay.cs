// Stand-in for the host framework's Agilent.SA.InstInterfaces.GPSADisplay (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class GPSADisplay {
        // Data the engine's SweptMeasResultData hands over for drawing (engine group; views draws it).
        public double ReferenceLevel { get; private set; }
        public double ScalePerDiv { get; private set; } = 10;
        public string YUnit { get; private set; } = "dBm";
        public readonly System.Collections.Generic.Dictionary<int, double[]> TraceData = new System.Collections.Generic.Dictionary<int, double[]>();
        public readonly System.Collections.Generic.Dictionary<int, double[]> TraceXRange = new System.Collections.Generic.Dictionary<int, double[]>();

        public void SetYAxis(double refLevel, double perDiv, string unit) {
            ReferenceLevel = refLevel;
            ScalePerDiv = perDiv;
            YUnit = unit;
        }

        public void SetTraceData(int trace, double startX, double stopX, double[] y, bool visible, bool freqDomain) {
            if (visible) {
                TraceData[trace] = y;
                TraceXRange[trace] = new[] { startX, stopX };
            } else {
                TraceData.Remove(trace);
                TraceXRange.Remove(trace);
            }
        }
    }
}
