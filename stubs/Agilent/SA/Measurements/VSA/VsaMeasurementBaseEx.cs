// Stand-in for the host's newer VSA measurement base: a VSA measurement whose display connection also takes the trace view (and whether to redraw at once), with the summary (SAM) view choice its View/Display panel binds.
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.VSA {
    public class VsaMeasurementBaseEx : VsaMeasurementBase {
        public VsaMeasurementBaseEx() : this("VSA") {
        }

        public VsaMeasurementBaseEx(string name) : base(name) {
            // The summary (SAM) view choice and its list settings, which the View/Display panel binds.
            GpsaParameters.Enum(DataDictionary, SAMParameterNameString.ViewSelect, SAMDisplayStateFactory.ViewSelect.ResultMetrics);
            GpsaParameters.Bool(DataDictionary, SAMParameterNameString.ShowAllSummaryItems, false);
            GpsaParameters.Int(DataDictionary, SAMParameterNameString.SelectedRowNum, 0, 0, 1000);
            RememberPresets();
        }

        /// <summary>The view whose windows show the traces.</summary>
        public object TraceView { get; private set; }

        public void ConnectDisplay(ResultControl[] results, DrawEngineCtl[] displays, ISynchronizeInvoke traceView, bool updateNow) {
            TraceView = traceView;
            ConnectDisplay(results, displays, traceView);
        }
    }
}
