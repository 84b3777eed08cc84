// Stand-in for the host's newer VSA measurement base: a VSA measurement whose display connection also takes the trace view (and whether to redraw at once).
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.VSA {
    public class VsaMeasurementBaseEx : VsaMeasurementBase {
        public VsaMeasurementBaseEx() : this("VSA") {
        }

        public VsaMeasurementBaseEx(string name) : base(name) {
        }

        /// <summary>The view whose windows show the traces.</summary>
        public object TraceView { get; private set; }

        public void ConnectDisplay(ResultControl[] results, DrawEngineCtl[] displays, ISynchronizeInvoke traceView, bool updateNow) {
            TraceView = traceView;
            ConnectDisplay(results, displays, traceView);
        }
    }
}
