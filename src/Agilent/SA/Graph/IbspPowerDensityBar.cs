/*
 * Holds one value with a center and a width in data units, colors it pass or fail against an
 * optional limit with a small tolerance, and paints it on a graph through a coordinate map.
 * IbspBarCollection.DrawAllBars draws these only after UpdateBars has supplied a trace. For each
 * index it writes the trace sample into Value and then calls Draw with the bar count and index.
 * The Value, LimitValue and LimitEnable setters and ChangeColorTheme run ValidateValueAndLimit,
 * which copies the pass or fail palette into the current colors under m_lock. Draw reads those
 * colors under the same lock, fills the middle half of the span, draws a double-headed arrow
 * across the full span and lays out the value text.
 */
using System;
using System.Drawing;
using Agilent.SA.UIControls;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// This class defines the bar that indicate the power density.
    /// User can customize the bar appearance and it displays.
    /// </summary>
    public class IbspPowerDensityBar
    {
        #region Member variables
        
        Pen m_linePen;               // The line pen that used to draw bar frames.
        /// <summary>
        /// Draw flattens StartCap when the span passes the left edge of the plot and EndCap when it
        /// passes the right edge. It restores both arrow anchors only when the span fits.
        /// </summary>
        Pen m_arrowPen;              // The pen to draw the arrow.
        Pen m_limitPen;              // The pen to draw the limit line.
        /// <summary>
        /// Arrow offset from VertIntRange.RangeBegin as a whole percent of the vertical pixel
        /// extent.
        /// </summary>
        int m_arrowMarginPercent;    // The postion of the arrow.
        double m_value;// value of this bar;
        double m_x; 
        /// <summary>
        /// Full bar span in data units, centered on m_x.
        /// </summary>
        double m_refBw;              // The reference bw.
        /// <summary>
        /// Double.MaxValue keeps every finite value passing until a real limit is set, because the
        /// tolerance check below subtracts the limit first.
        /// </summary>
        double m_limit = Double.MaxValue;
        bool m_limitEnable;

        // Text display 
        TextDisplay m_valueText;
        Font m_valueFont;
        Color m_valuePassColor; 
        Color m_valueFailColor;
        Color m_barPassColor;
        Color m_barFailColor; 
        Color m_limitPenColor;
        /// <summary>
        /// The colors now in use, chosen by ValidateValueAndLimit and read by Draw.
        /// </summary>
        Color m_barColor;
        Color m_valueColor; 

        bool m_barVisible = true;
        bool m_arrowVisible = true;
        // visible if true.
        bool m_visible = true;
        /// <summary>
        /// Shared by Draw and ValidateValueAndLimit, so a draw sees one consistent set of colors.
        /// </summary>
        object m_lock = new object();
        #endregion
        #region Constructor, destructor, initialization
        public IbspPowerDensityBar()
        {
            /// set the initla value of the varaibles.
            m_valuePassColor = Color.White;
            m_valueFailColor = Color.Red;
            m_barPassColor = Color.FromArgb(128,Color.Blue);
            m_barFailColor = Color.FromArgb(128, Color.Red);
            m_limitPenColor = Color.FromArgb(200, Color.Red);
            m_barColor = m_barPassColor;
            m_valueColor = Color.White;
            m_linePen = new Pen(Color.White);
            m_arrowPen = new Pen(Color.White);
            m_arrowPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            m_arrowPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
            m_limitPen = new Pen(this.m_limitPenColor, 1.0f);
            m_limitPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            m_arrowMarginPercent = 30;
            m_valueText = new TextDisplay("", "dBm");
            m_valueText.TextAlign = StringAlignment.Center;
            m_valueText.FormatType = "N1";
            m_valueFont = new Font("Arial",12.0f,FontStyle.Regular);
        }
        #endregion
        #region Member functions
        /// <summary>
        /// Draw the bar on the graph.
        /// </summary>
        public void Draw(Graphics g, CoordMap map, int count, int index)
        {
            if (m_visible)
            {
                // if to be nan or infinit, doesn't draw.
                if (Double.IsNaN(m_value)
                    || Double.IsInfinity(m_value))
                {
                    // Leaving here keeps m_valueText at its previous layout.
                    return;
                }
                lock(m_lock)
                {                
                Brush barBrush = PenBrushFontFactory.GetSolidBrush(m_barColor);
                Brush valBrush = PenBrushFontFactory.GetSolidBrush(m_valueColor);
                // Twice the pixel distance from the center to the right edge gives the full width.
                // With XTransform(m_x) = 200 and XTransform(m_x + m_refBw/2) = 230, the width is
                // 60.
                int barWidth = (map.XTransform(this.m_x + this.m_refBw * 0.5) - map.XTransform(this.m_x)) * 2;
                int barHeight = map.VertIntRange.RangeEnd - map.YTransform(this.m_value);
                // Left edge: 200 - 60/2 = 170. An odd width of 61 also gives 170 because of
                // integer division.
                int barX = map.XTransform(this.m_x) - barWidth / 2;
                int barY = map.YTransform(this.m_value);
                int widthBias = (int)Math.Ceiling(m_linePen.Width/ 2.0f);
                // left out of range.
                if (this.m_x - this.m_refBw * 0.5 < map.HorzDoubleRange.RangeBegin)
                {
                    // The span starts before the horizontal data range, so the bar is cut at the
                    // left pixel edge. With barX = -20, width 60 and RangeBegin 0, it becomes barX
                    // = 0 and width 40. The arrow's left head is flattened.
                    barWidth = barWidth + barX - map.HorzIntRange.RangeBegin;
                    barX = map.HorzIntRange.RangeBegin;
                    m_arrowPen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                }
                // right out of range.
                else if (this.m_x + this.m_refBw * 0.5 > map.HorzDoubleRange.RangeEnd)
                {
                    // Past the right edge only the arrow's right head changes; the bar keeps its
                    // computed width.
                    m_arrowPen.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                }
                else
                {
                    m_arrowPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    m_arrowPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                }
                if (this.m_barVisible)
                {
                    // Only the middle half of the span is filled. With barX = 170 and width 60,
                    // the rectangle starts at 185 and is 30 wide. Its height is two pixels short
                    // of barHeight.
                    g.FillRectangle(barBrush, barX + barWidth / 4, barY, (int)(barWidth * 0.5), barHeight - 2);
                }
                // Multiplying before dividing keeps integer precision: a 397-pixel extent at 30
                // percent gives 119, not 0.
                int arrowY = (map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin) * this.m_arrowMarginPercent / 100;
                if (this.m_arrowVisible)
                {
                    g.DrawLine(m_arrowPen,
                        barX,
                        map.VertIntRange.RangeBegin + arrowY,
                        barX + barWidth,
                        map.VertIntRange.RangeBegin + arrowY);
                }
                // The text box spans the full bar width, sits 5 pixels below the arrow and is 50
                // pixels tall. It shows only when the bar is wider than 50 pixels. Draw does not
                // paint it.
                this.m_valueText.X = barX;
                m_valueText.Y = map.VertIntRange.RangeBegin + arrowY + 5;
                m_valueText.Width = barWidth;
                m_valueText.Height = 50;
                m_valueText.Visible = barWidth > 50;
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Change the color according to the theme input.
        /// </summary>
        public void ChangeColorTheme(ColorThemes theme)
        {
            switch (theme.CurrentValue)
            {
                case (ColorThemes.Type.Default):
                    this.m_valuePassColor = Color.White;
                    this.m_valueFailColor = Color.Red;
                    this.m_barPassColor = Color.FromArgb(128, Color.Blue);
                    this.m_barFailColor = Color.FromArgb(128, Color.Red);
                    this.m_limitPenColor = Color.FromArgb(200, Color.Red);
                    break;
                case (ColorThemes.Type.Monochrome):// Black & White.
                    this.m_valuePassColor = Color.Black;
                    this.m_valueFailColor = Color.White;
                    this.m_barPassColor = Color.White;
                    this.m_barFailColor = Color.Gray;
                    this.m_limitPenColor = Color.White;
                    break;
                case (ColorThemes.Type.Enhanced)://High contrast.
                    this.m_valuePassColor = Color.White;
                    this.m_valueFailColor = Color.Red;
                    this.m_barPassColor = Color.Gray;
                    this.m_barFailColor = Color.Black;
                    this.m_limitPenColor = Color.Red;
                    break;
                // In Print, pass and fail share the same colors, so a failing value is not set
                // apart.
                case (ColorThemes.Type.Print):
                    this.m_valuePassColor = Color.White;
                    this.m_valueFailColor = Color.White;
                    this.m_barPassColor = Color.Gray;
                    this.m_barFailColor = Color.Gray;
                    this.m_limitPenColor = Color.White;
                    break;
                default:
                    break;
            }
            // Reapplies the palette at once; otherwise the new theme would show only after the
            // next Value, LimitValue or LimitEnable change.
            this.ValidateValueAndLimit();
        }
        /// <summary>
        /// Fail is chosen only when the limit is enabled and the value is more than 0.01 above the
        /// limit. Otherwise the bar passes. A NaN value or limit makes the difference NaN, which
        /// fails the comparison and so gives pass. Every branch sets the limit pen to
        /// m_limitPenColor.
        /// </summary>
        private void ValidateValueAndLimit()
        {
            lock (m_lock)
            {

                if (m_limitEnable)
                {
                    // The tolerance keeps values just over the limit passing. With limit -10, a
                    // value of -9.995 passes and -9.98 fails.
                    if (m_value - m_limit > 1e-2)
                    {
                        m_barColor = m_barFailColor;
                        m_valueColor = m_valueFailColor;
                        this.m_arrowPen.Color = m_valueFailColor;
                        this.m_limitPen.Color = m_limitPenColor;
                    }
                    else
                    {
                        m_barColor = m_barPassColor;
                        m_valueColor = m_valuePassColor;
                        this.m_arrowPen.Color = m_valuePassColor;
                        this.m_limitPen.Color = m_limitPenColor;
                    }
                }
                else
                {
                    m_barColor = m_barPassColor;
                    m_valueColor = m_valuePassColor;
                    this.m_arrowPen.Color = m_valuePassColor;
                    this.m_limitPen.Color = m_limitPenColor;
                }
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Visible if true.
        /// </summary>
        public bool ArrowVisible
        {
            get { return m_arrowVisible; }
            set { m_arrowVisible = value; }
        }

        /// <summary>
        /// Get or set the margin in percent of the arrow.
        /// </summary>
        public int ArrowMarginPercent
        {
            get
            {
                return m_arrowMarginPercent;
            }
            set
            {
                m_arrowMarginPercent = value;
            }
        }
        /// <summary>
        /// The color of the fail bar.
        /// </summary>
        public Color BarFailColor
        {
            get
            {
                return m_barFailColor;
            }
            set
            {
                // This is only stored. The bar color in use follows at the next
                // ValidateValueAndLimit call, and ChangeColorTheme overwrites it for any of its
                // four named themes.
                m_barFailColor = value;
            }
        }
        /// <summary>
        /// The color of the pass bar.
        /// </summary>
        public Color BarPassColor
        {
            get
            {
                return m_barPassColor;
            }
            set
            {
                m_barPassColor = value;
            }
        }
        /// <summary>
        /// The visible of the power density bar.
        /// </summary>
        public bool BarVisible
        {
            get
            {
                return this.m_barVisible;
            }
            set
            {
                this.m_barVisible = value;
            }
        }
        /// <summary>
        /// Get or set the limit value.
        /// </summary>
        public double LimitValue
        {
            get
            {
                return m_limit;
            }
            set
            {
                m_limit = value;
                this.ValidateValueAndLimit();
            }
        }
        /// <summary>
        /// Enable the limit line.
        /// </summary>
        public bool LimitEnable
        {
            get
            {
                return this.m_limitEnable;
            }
            set
            {
                this.m_limitEnable = value;
                this.ValidateValueAndLimit();
            }
        }
        /// <summary>
        /// Get or set the linepen of the bar.
        /// </summary>
        public Pen LinePen
        {
            get
            {
                return m_linePen;
            }
            set
            {
                // Draw reads this pen's Width on every visible draw with a finite value, so a null
                // pen makes that draw throw.
                m_linePen = value;
            }
        }
        /// <summary>
        /// Get or set the reference bw.
        /// </summary>
        public double ReferenceBw
        {
            get
            {
                return m_refBw;
            }
            set
            {
                // Zero gives a zero-pixel bar, so nothing is filled and the value text is hidden.
                m_refBw = value;
            }
        }
        /// <summary>
        /// Get or set the value of this bar.
        /// </summary>
        public double Value
        {
            get
            {
                return this.m_value;
            }
            set
            {
                // IbspBarCollection sets this before each draw, so the colors follow the latest
                // trace sample.
                this.m_value = value;
                this.ValidateValueAndLimit();
            }
        }

        /// <summary>
        /// Get the text which displays the value of this bar.
        /// </summary>
        public TextDisplay ValueText
        {
            get
            {
                return m_valueText;
            }
        }
        /// <summary>
        /// Visible if true.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }
        /// <summary>
        /// The center coordinate value of the bar.
        /// </summary>
        public double X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }
        /// <summary>
        /// The color of the limit line.
        /// </summary>
        public Color LimitPenColor
        {
            get
            {
                return m_limitPenColor;
            }
            set
            {
                // This is only stored. The limit pen picks it up at the next ValidateValueAndLimit
                // call.
                m_limitPenColor = value;
            }
        }
        #endregion

    }
}
