// Stand-in for the host's metrics (text result) base: a WinForms control that holds the theme and its colours, tells listeners when it changes, and paints its background.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class MetricsDisplayBase : UserControl {
        public delegate void ThemeChangedHandler(object sender, EventArgs e);

        public event ThemeChangedHandler OnThemeChanged;

        /// <summary>The theme the metrics draw with.</summary>
        public Agilent.SA.Types.Themes Theme {
            get { return _theme; }
            set { if (_theme == value) return; _theme = value; DoThemeChange(); }
        }

        private Agilent.SA.Types.Themes _theme = Agilent.SA.Types.Themes.Default;

        /// <summary>Applies a new theme: tells the listeners and redraws.</summary>
        protected virtual void DoThemeChange() {
            OnThemeChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        public Color[] MetricsTraceColors {
            get { return ThemeColorUtility.Instance.GetColorMetrics(Theme).TraceColors; }
        }

        private Color? _metricsBackColor;

        public Color MetricsBackColor {
            get { return _metricsBackColor ?? ThemeColorUtility.Instance.GetColorMetrics(Theme).BackColor; }
            set { _metricsBackColor = value; }
        }

        /// <summary>The colours the result texts are drawn in, as the designer sets them.</summary>
        public Color MetricsTextColor { get; set; } = Color.White;
        public Color MetricsWhiteColor { get; set; } = Color.White;
        public Color MetricsYellowColor { get; set; } = Color.Yellow;
        public Color MetricsRedColor { get; set; } = Color.Red;
        public Color MetricsAquaColor { get; set; } = Color.Aqua;
        public Font DirtyMarkerFont { get { return m_dirtyMarkerFont; } set { m_dirtyMarkerFont = value; } }
        protected Font m_dirtyMarkerFont;

        /// <summary>Raised once, when the control is first shown.</summary>
        public event EventHandler Load;

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            Load?.Invoke(this, EventArgs.Empty);
        }

        public Color MetricsSelectColor {
            get { return ThemeColorUtility.Instance.GetColorMetrics(Theme).SelectColor; }
        }

        public MetricsDisplayBase() {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            AnnotationOn = true;
        }

        /// <summary>Whether the result texts are drawn.</summary>
        public bool AnnotationOn { get; set; }

        public Brush RedBrush {
            get { return PenBrushFontFactory.GetSolidBrush(Color.Red); }
        }

        public Brush WhiteBrush {
            get { return PenBrushFontFactory.GetSolidBrush(Color.White); }
        }

        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.Clear(BackColor);
            base.OnPaint(e);
        }

        /// <summary>The mark shown while the results are out of date.</summary>
        public SimpleTextDisplay DirtyMarker { get { return m_dirtyMarker; } }
        protected SimpleTextDisplay m_dirtyMarker = new SimpleTextDisplay("*") { Visible = false };
    }
}
