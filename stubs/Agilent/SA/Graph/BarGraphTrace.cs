// Stand-in for the host's bar graph trace: a graph trace whose values are drawn as bars; setting the values draws them anew.
namespace Agilent.SA.Graph {
    public class BarGraphTrace : GraphTrace {
        public BarGraphTrace() { }

        /// <summary>A bar trace for this graph's markers to read.</summary>
        public BarGraphTrace(Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter graph) { }

        public double[] BarValues {
            get { return Data; }
            set { Data = value; }
        }
    }
}
