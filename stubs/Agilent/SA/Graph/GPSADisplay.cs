// Stand-in for the host's swept SA display: a DisplayBase that draws the selected traces and the markers the engine hands it.
using System.Collections.Generic;
using Agilent.SA.Measurements;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class GPSADisplay : DisplayBase, ISynchronizedSADisplay {
        private List<int> _traceList;

        public GPSADisplay(int numTraces) : base(numTraces) {
            Name = "GPSADisplay";
        }

        /// <summary>1-based numbers of the traces drawn; null draws every trace.</summary>
        public List<int> TraceList {
            get { return _traceList; }
            set {
                _traceList = value;
                RequestRedraw();
            }
        }

        /// <summary>Set when the markers need redrawing; cleared when the engine's markers are read.</summary>
        public bool RefreshMarkers { get; set; }

        /// <summary>Takes the markers from the engine, which hands them through IMarkerSource.</summary>
        public void UpdateMarkers(object engine) {
            IMarkerSource source = engine as IMarkerSource;
            if (source != null) {
                Markers.Clear();
                Markers.AddRange(source.GetMarkers());
            }
            RefreshMarkers = false;
            RequestRedraw();
        }

        protected override bool IsTraceShown(int index) {
            return base.IsTraceShown(index) && (_traceList == null || _traceList.Contains(index + 1));
        }
    }
}
