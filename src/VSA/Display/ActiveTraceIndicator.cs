/*
 * Shows a "TRACE" label next to a strip of trace numbers, and boxes the number of the active
 * trace. The constructor builds the child controls through InitializeComponent and then fills in
 * default trace colors. ApplyTheme later replaces those colors, the box color and the panel
 * styling from a metrics theme. PaintPanel is hooked to the sub-panel's Paint event, and every
 * repaint redraws the numbers and the box from the current field values. Because of this, both
 * ActiveTrace and ApplyTheme end by calling Refresh, so a change shows at once.
 */
namespace Agilent.SA.Measurements.VSA.Display
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using Agilent.SA.Graph;
    using Agilent.SA.Types;

    /// <summary>
    /// Summary description for ActiveTraceIndicator.
    /// </summary>
    public class ActiveTraceIndicator : System.Windows.Forms.UserControl
    {
        #region Constants

        // Font name used on sub-panel
        private const string _panelFontName = "Tahoma";

        // Font size used on sub-panel
        private const float _panelFontPoints = 10f;

        #endregion

        #region Data members

        /// <summary>
        /// One-based number of the boxed trace. PaintPanel boxes index _activeTrace - 1, so a value
        /// outside 1 to _numTraces leaves every number unboxed.
        /// </summary>
        private int _activeTrace = 1;
        private int _numTraces = 6;
        /// <summary>
        /// Text color for each trace number, indexed from 0. The constructor sets the defaults and
        /// ApplyTheme overwrites them.
        /// </summary>
        private Color[] _traceColors;
        /// <summary>
        /// Color of the pen that PaintPanel uses to draw the box around the active trace.
        /// </summary>
        private Color _boxColor;
        private ActiveTraceSubPanel _panel;
        private System.Windows.Forms.Label _traceLabel;

        #region Designer required members

        private System.ComponentModel.IContainer components;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current trace number.
        /// </summary>
        public int ActiveTrace
        {
            get
            {
                return _activeTrace;
            }
            set
            {
                _activeTrace = value;
                // Refresh repaints this control and its child controls, so the panel moves the box
                // straight away.
                Refresh();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveTraceIndicator"/> class.
        /// </summary>
        public ActiveTraceIndicator()
        {
            // This call is required by the Windows.Forms Designer
            InitializeComponent();

            // The array is sized from _numTraces at construction time. Each guard writes a default
            // color only into a slot that exists; with the initial count of 6, all six are set.
            _traceColors = new Color[_numTraces];
            if (_numTraces > 0)
            {
                _traceColors[0] = Color.FromArgb(255, 255, 0);
            }
            if (_numTraces > 1)
            {
                _traceColors[1] = Color.FromArgb(0, 255, 255);
            }
            if (_numTraces > 2)
            {
                _traceColors[2] = Color.FromArgb(255, 0, 255);
            }
            if (_numTraces > 3)
            {
                _traceColors[3] = Color.FromArgb(0, 255, 127);
            }
            if (_numTraces > 4)
            {
                _traceColors[4] = Color.FromArgb(255, 0, 95);
            }
            if (_numTraces > 5)
            {
                _traceColors[5] = Color.FromArgb(95, 0, 255);
            }
            _boxColor = Color.Green;

            // With UserPaint, AllPaintingInWmPaint and DoubleBuffer, the control paints itself in
            // one pass to an off-screen buffer, so repeated Refresh calls do not flicker.
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }

        #endregion

        #region methods

        /// <summary>
        /// Applies the metric's theme.
        /// </summary>
        /// <param name="metrics">The metrics.</param>
        public void ApplyTheme(MetricsDisplayBase metrics)
        {
            // Colors wrap when the theme has fewer than there are traces. For example, with 4
            // theme colors, trace 5 (i = 4) takes color 4 % 4 = 0 and trace 6 takes color 1.
            for (int i = 0; i < _traceColors.Length; i++)
            {
                if (i < metrics.MetricsTraceColors.Length)
                    _traceColors[i] = metrics.MetricsTraceColors[i];
                else
                    _traceColors[i] = metrics.MetricsTraceColors[i % metrics.MetricsTraceColors.Length];
            }
            _panel.BackColor = metrics.MetricsBackColor;
            _boxColor = metrics.MetricsSelectColor;
            
            // Display, UserPreferred and Light give a borderless panel on a white label. cDefault,
            // Medium and Dark give a 3D border with the default control color. Any other theme
            // leaves both settings as they were.
            switch (metrics.Theme)
            {
                case Themes.Display:
                case Themes.UserPreferred:
                    _panel.BorderStyle = BorderStyle.None;
                    _traceLabel.BackColor = System.Drawing.Color.White;
                    break;
                case Themes.Light:
                    _panel.BorderStyle = BorderStyle.None;
                    _traceLabel.BackColor = System.Drawing.Color.White;
                    break;
                case Themes.cDefault:
                case Themes.Medium:
                    _panel.BorderStyle = BorderStyle.Fixed3D;
                    _traceLabel.BackColor = Control.DefaultBackColor;
                    break;
                case Themes.Dark:
                    _panel.BorderStyle = BorderStyle.Fixed3D;
                    _traceLabel.BackColor = Control.DefaultBackColor;
                    break;
            }

            // The whole control takes the label's background, so the area around the label matches
            // the chosen theme.
            this.BackColor = _traceLabel.BackColor;
            Refresh();
        }

        #endregion

        /// <summary>
        /// Number of trace numbers that PaintPanel draws, starting at 1.
        /// </summary>
        public int NumTraces
        {
            set
            {
                _numTraces = value;
            }
            get
            {
                return _numTraces;
            }
        }

        void PaintPanel(object sender, PaintEventArgs e)
        {
            if (e == null)
                return;
            Graphics graphics = e.Graphics;
            if (graphics == null)
                return;

            Font font = null;
            Pen pen = null;
            try
            {
                font = new Font(_panelFontName, _panelFontPoints);
                pen = new Pen(_boxColor, 2.0f);

                // The panel is split into slots 1/6.5 of its width, so six numbers leave half a
                // slot spare. At the designer width of 80, len is about 12.31 and trace 3 (i = 2)
                // is drawn at x ≈ 26.5.
                float len = _panel.Width / 6.5f;

                for (int i = 0; i < _numTraces; ++i)
                {
                    // A brush is made and disposed for each trace. The font and pen are shared
                    // across the loop and released in the finally block even if drawing throws.
                    using (Brush brush = new SolidBrush(_traceColors[i]))
                    {
                        string num = string.Format("{0}", i + 1);
                        graphics.DrawString(num, font, brush, len * (i + .15f), 0);
                    }

                    if (i == (_activeTrace - 1))
                    {
                        // The box starts slightly left of its number and is len - 1.85 wide. For i
                        // = 2 at width 80, that is x ≈ 25.5 and width ≈ 10.5, 14 pixels high.
                        graphics.DrawRectangle(pen, len * (i + .075f), 1, len - 2 + .15f, 14);
                    }
                }
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
                if (font != null)
                {
                    font.Dispose();
                }
            }
        }

        /// <summary>
        /// Get rid of any controls that have been allocated.
        /// </summary>
        /// <param name="disposing"><value>true</value> if disposing, otherwise <value>false</value>.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose. The base call runs in
            // both cases and handles the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._traceLabel = new System.Windows.Forms.Label();
            this._panel = new ActiveTraceSubPanel();
            this.SuspendLayout();
            this._traceLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this._traceLabel.AutoSize = true;
            this._traceLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._traceLabel.Location = new System.Drawing.Point(3, 3);
            this._traceLabel.Name = "_traceLabel";
            this._traceLabel.Size = new System.Drawing.Size(41, 14);
            this._traceLabel.TabIndex = 4;
            this._traceLabel.Text = "TRACE";
            this._panel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this._panel.BackColor = System.Drawing.SystemColors.WindowFrame;
            this._panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._panel.Location = new System.Drawing.Point(45, 0);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(80, 20);
            this._panel.TabIndex = 3;
            this._panel.Paint += new System.Windows.Forms.PaintEventHandler(PaintPanel);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._traceLabel);
            this.Name = "ActiveTraceIndicator";
            this.Size = new System.Drawing.Size(125, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
