// Stand-in for the host's swept SA display: a DisplayBase that draws the selected traces and the markers the engine hands it.
using System;
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;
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
            GPSA.GpsaEngine gpsa = engine as GPSA.GpsaEngine;
            Readout = gpsa != null ? gpsa.MarkerReadout() : null;
            RefreshMarkers = false;
            RequestRedraw();
        }

        /// <summary>The selected marker's readout the engine gave, drawn at the top right of the grid; null draws none.</summary>
        public string Readout { get; private set; }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (!AnnotationOn || Readout == null) return;
            Rectangle r = Graticule.DrawArea;
            using (Brush b = new SolidBrush(Color.White))
                e.Graphics.DrawString(Readout, Font, b, Math.Max(0, r.Right - e.Graphics.MeasureString(Readout, Font).Width), Math.Max(0, r.Top - Font.Height - 2));
        }

        /// <summary>The x axis annotation items the result shows.</summary>
        public GraphAnnotation Annotation { get; } = new GraphAnnotation();

        /// <summary>The bar graph element (shown in the bar graph views).</summary>
        public SimpleTextDisplay BarGraph { get; } = new SimpleTextDisplay("") { Visible = false };

        /// <summary>Set when the shown data is out of date.</summary>
        public bool DirtyFlag { get; set; }

        /// <summary>Set to draw the data again on the next paint.</summary>
        public bool RefreshData {
            get { return _refreshData; }
            set {
                _refreshData = value;
                if (value)
                    RequestRedraw();
            }
        }

        private bool _refreshData;

        /// <summary>The colours of the colour bar at the left of the graticule (fewest to most); null shows none.</summary>
        public Color[] LeftColorBarColors { get; private set; }

        public void UpdateLeftColorBarColors(Color[] colors) {
            LeftColorBarColors = colors;
            RequestRedraw();
        }

        /// <summary>Raised before the traces are drawn, with DrawTraceEventArgs.</summary>
        public event Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter.DrawBeforeDataEventHandler DrawBeforeData;

        protected override void OnDrawBeforeData(DrawTraceEventArgs e) {
            base.OnDrawBeforeData(e);
            Color[] colors = LeftColorBarColors;
            if (colors != null && colors.Length > 0) {
                Rectangle r = Graticule.DrawArea;
                for (int i = 0; i < colors.Length; i++) {
                    int y0 = r.Bottom - r.Height * (i + 1) / colors.Length, y1 = r.Bottom - r.Height * i / colors.Length;
                    using (Brush b = new SolidBrush(colors[i]))
                        e.Graphics.FillRectangle(b, r.Left - 8, y0, 6, Math.Max(1, y1 - y0));
                }
            }
            DrawBeforeData?.Invoke(this, e);
            _refreshData = false;
        }

        protected override bool IsTraceShown(int index) {
            return base.IsTraceShown(index) && (_traceList == null || _traceList.Contains(index + 1));
        }
    }
}
