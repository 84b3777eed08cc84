// Stand-in for the host's CCDF graph: three traces (measured, Gaussian, reference) drawn by the
// display base, with the information bandwidth, Gaussian and reference labels written over them.
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CcdfGraph : DisplayBase {
        public const int MarkerCount = 12;

        public CcdfGraph() : base(3) {
            for (int i = 0; i < MarkerCount; i++)
                Markers.Add(new GraphMarker { Label = (i + 1).ToString(), Mode = MarkerMode.Off });
        }

        /// <summary>The information bandwidth label; the view gives it the formatted value.</summary>
        /// <summary>Raised when the selected marker or its x changes on the graph.</summary>
        public event System.EventHandler SelectMarkerNumChanged;
        public event System.EventHandler SelectMarkerXChanged;
        public void RaiseSelectMarkerNumChanged() { SelectMarkerNumChanged?.Invoke(this, System.EventArgs.Empty); }
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, System.EventArgs.Empty); }

        /// <summary>Designer-set dirty flag, kept as set.</summary>
        public bool DirtyFlag { get; set; }

        public TextDisplay InfoBwText { get; } = new TextDisplay("Info BW", "Hz");
        public SimpleTextDisplay GaussianText { get; } = new SimpleTextDisplay("Gaussian") { Visible = false };
        public SimpleTextDisplay ReferenceText { get; } = new SimpleTextDisplay("Reference") { Visible = false };

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            Graphics g = e.Graphics;
            int y = 2;
            using (Brush b = new SolidBrush(Color.White)) {
                if (InfoBwText.Visible && AnnotationOn) {
                    g.DrawString(InfoBwText.Name + " " + (InfoBwText.UseExternalFormat ? InfoBwText.FormatedString : InfoBwText.Text), Font, b, Width / 2, y);
                    y += Font.Height;
                }
                foreach (SimpleTextDisplay t in new[] { GaussianText, ReferenceText })
                    if (t.Visible && AnnotationOn) {
                        g.DrawString(t.Name, Font, b, Width / 2, y);
                        y += Font.Height;
                    }
            }
        }

        // Designer-set marker settings, kept as set.
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }

        // Designer-set counts and selections, kept as set (the draw settings are the display base's).
        public new dynamic MkrsCount { get; set; }
        public new dynamic SelectedMarker { get; set; }
        public new dynamic SelectedTrace { get; set; }
    }
}
