/*
 * Implements the peak-table result graph: an IQ-error-versus-symbol graph that adds peak overlays
 * to the base paint passes. PeakTableDisplay owns one instance of each overlay. Before data it
 * draws the bar graph, after data the peak-threshold line and the excursion marker, and during the
 * custom-marker pass the numbered peak labels. PeakExcursionDisplay reads its parent's coordinate
 * map, graticule, display line color and annotation flag on every draw, so it always matches the
 * parent's current state. The remaining members meet the result-control contract: caption, size,
 * name and window order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    /// <summary>
    /// Marks the distance between two Y levels with a horizontal line at TopY, a vertical arrow
    /// spanning TopY to BottomwY, and a centered label.
    /// </summary>
    public class PeakExcursionDisplay
    {
        private HorizDisplayLine m_line;
        private Arrow m_arrow;
        private TextDisplay m_label;
        /// <summary>
        /// Defaults to false, so nothing is drawn until a caller turns it on.
        /// </summary>
        private bool m_visible;
        private PeakTableDisplay m_parent;
        private double m_topY;
        private double m_bottomY;
        private Font m_font;

        /// <summary>
        /// Reads parentDisplay.DisplayLine at once, so the parent must already have assigned its
        /// display line when this is built.
        /// </summary>
        public PeakExcursionDisplay(PeakTableDisplay  parentDisplay)
        {
            m_parent = parentDisplay;
            m_line = new HorizDisplayLine();
            m_line.Label.Visible = false;
            m_line.LineColor = parentDisplay.DisplayLine.LineColor;
            m_line.Visible = true;

            m_arrow = new Arrow();
            m_arrow.On =true ;

            m_label = new TextDisplay("", "");
            m_label.UseExternalFormat = true;
            m_label.Visible = true;

            m_font = new Font("Arial", 8);
        }

        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible=value;
            }
        }

        public TextDisplay Label
        {
            get
            {
                return m_label;
            }
        }

        public double TopY
        {
            get
            {
                return m_topY;
            }
            set
            {
                m_topY = value;
            }
        }

        public double BottomwY
        {
            get
            {
                return m_bottomY;
            }
            set
            {
                m_bottomY = value;
            }
        }
        public void Draw(Graphics g)
        {
            if (!m_visible)
            {
                return;
            }
            // The arrow sits 10 px inside the left edge of the graticule. The label starts 1 px to
            // the right of it.
            int  iXPos= m_parent.Graticule.DrawArea.X+10 ;
            int iYPosTop = m_parent.Coordinate.YTransform(m_topY);
            int iYPosBottom = m_parent.Coordinate.YTransform(m_bottomY);

            m_line.Value=m_topY ;
            // The color is copied again on every draw, so changes to the parent's display line
            // color carry over.
            m_line.LineColor = m_parent.DisplayLine.LineColor;
            m_line.Draw(m_parent.Coordinate, g, true, -1);

            m_arrow.SymColor = m_parent.DisplayLine.LineColor;
            m_arrow.DrawSymbol(g, iXPos, iYPosTop, iYPosBottom);

            if (m_parent.AnnotationOn)
            {
                m_label.X = iXPos + 1;
                // Centers the text block vertically between the two arrow ends. For example, ends
                // at 100 and 180 with a 14 px font give Y = 140 - 7 = 133.
                m_label.Y = (iYPosTop + iYPosBottom) / 2 - m_font.Height / 2;

                using (Brush br = new SolidBrush(m_line.LineColor))
                {
                    m_label.DrawString(g, m_font, br, true);
                }
            }

        }

    }//End of PeakExcursionDisplay class

    /// <summary>
    /// Peak-table graph control. It creates its overlays in the constructor and paints them from
    /// the base graph's draw hooks.
    /// </summary>
    [DesignerCategory("")]
    public class PeakTableDisplay : DigitalVideoIqErrorVsSymbolGraph, Agilent.SA.Application.Controls.IResultControl
    {
        private System.ComponentModel.Container components;
        PeakAnnotation m_peakAnnot;
        bool m_refreshAnnotation;
        private HorizDisplayLine m_displayLine;
        private HorizDisplayLine  m_pkThresholdLine;
        private PeakExcursionDisplay m_pkExcDisplay;
        private DrawBarGraphEVM     m_barGraph;

        public event EventHandler WindowOrderChanged;

        public PeakTableDisplay() : base()
        {
            InitializeComponent();
            m_peakAnnot = new PeakAnnotation();
            m_barGraph = new DrawBarGraphEVM(this);
            // Reuses the base graph's first display line and assumes it is a HorizDisplayLine. The
            // cast throws otherwise.
            m_displayLine = (HorizDisplayLine)HDisplayLines[0];
            m_displayLine.Label.UseExternalFormat = true;
            m_displayLine.Label.Visible = true;


            m_pkThresholdLine = new HorizDisplayLine();
            // The threshold line copies the display line's color once here. Later color changes do
            // not reach it, unlike the excursion marker.
            m_pkThresholdLine.LineColor = m_displayLine.LineColor;
            m_pkThresholdLine.Label.UseExternalFormat = true;
            m_pkThresholdLine.Label.Visible = true;
            // Must come after m_displayLine is assigned, because the excursion constructor reads
            // DisplayLine.
            m_pkExcDisplay = new PeakExcursionDisplay(this);

        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GPSADisplay
            // 
            DataAsStrings = new string[] {
            ""};
            GridText = new string[] {
            ""};
            IsChanged = false;
            base.Name = "GPSADisplay";
            VisibleChanged += new EventHandler(OnVisibleChanged);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception during disposal is swallowed, so teardown continues even when the base
            // class fails.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        protected override void OnDrawCustomMarker(DrawTraceEventArgs e)
        {
            // if state drawn peak annotations
            if (m_peakAnnot != null)
            {
                // Peak labels are drawn before the base custom-marker pass, so any base marker
                // paints on top of them.
                m_peakAnnot.Draw(this, e.Graphics);
            }
            base.OnDrawCustomMarker(e);
        }

        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            // Base content first, then the bar, so that the bar stays under the trace, which is
            // drawn later.
            base.OnDrawBeforeData(e);
            if (m_barGraph != null && m_barGraph.Visible)
            {
                m_barGraph.Draw(e.Graphics, this.Coordinate);
            }
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);
            if (null != m_pkThresholdLine)
            {
                // The threshold line's draw call runs on every pass. The excursion marker follows
                // only when that line is visible, and it also checks its own Visible flag.
                m_pkThresholdLine.Draw(Coordinate, e.Graphics, AnnotationOn, -1);
                if (m_pkThresholdLine.Visible && m_pkExcDisplay != null)
                {
                    m_pkExcDisplay.Draw(e.Graphics);
                }
            }

        }

        [Browsable(true)]
        [Category("Custom")]
        [Description("Specifies the caption shown on the control frame.")]
        [DefaultValueAttribute("Window")]
        [Localizable(true)]
        public virtual string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
            }
        }

        private string _caption = string.Empty;

        [Browsable(true)]
        [Category("Custom")]
        [Description("Default Size when the controls are added programmatically.")]
        [Localizable(true)]
        public virtual Size DesiredSize
        {
            get
            {
                return _desiredSize;
            }
            set
            {
                _desiredSize = value;
            }
        }

        Size _desiredSize = new Size(120, 232);

        [Browsable(true)]
        [Category("Custom")]
        [Description("This name is used identify the the result control uniquely")]
        public virtual string ResultName
        {
            get
            {
                // Falls back to the control Name on first read and caches it. A later rename has
                // no effect while the cached value is non-empty.
                if (_name.Length == 0)
                    _name = Name;

                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private string _name = string.Empty;

        [Browsable(true)]
        [Category("Custom")]
        [Description("This value is used by the parent control for next window traversal")]
        [DefaultValue(1)]
        public virtual int NextWindowOrder
        {
            get
            {
                return _nextWindowOrder;
            }
            set
            {
                _nextWindowOrder = value;
                // Raised on every assignment, including one that sets the same value again.
                if (WindowOrderChanged != null)
                {
                    WindowOrderChanged(this, EventArgs.Empty);
                }
            }
        }

        private int _nextWindowOrder = 1;

        public void HideOutline()
        {
        }

        public void ShowOutline()
        {
        }

        /// <summary>
        /// Display Annotation
        /// </summary>
        public virtual bool ScreenAnnotationVisible
        {
            set
            {
            }
        }

        /// <summary>
        /// Trace Annotation
        /// </summary>
        public virtual bool TraceAnnotationVisible
        {
            set
            {
            }
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Set only when the control becomes visible. Hiding it leaves the flag unchanged,
                // and callers clear it through RefreshAnnotation.
                m_refreshAnnotation = true;
            }

        }

        public PeakAnnotation PeakAnnot
        {
            get { return m_peakAnnot; }
        }

        public bool RefreshAnnotation
        {
            get { return m_refreshAnnotation; }
            set { m_refreshAnnotation = value; }
        }
        public HorizDisplayLine DisplayLine
        {
            get { return m_displayLine; }
        }

        public DrawBarGraphEVM DrawBarGraphEVM 
        {
            get { return m_barGraph; }
        }

        public HorizDisplayLine PkThreshLine
        {
            get { return m_pkThresholdLine; }
        }

        public PeakExcursionDisplay PeakExcDisplay
        {
            get { return m_pkExcDisplay; }
        }

    }
}
