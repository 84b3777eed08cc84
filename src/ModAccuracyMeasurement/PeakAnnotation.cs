/*
 * Draws two kinds of overlay on a measurement graph: numbered labels at up to ten peak positions,
 * and a shaded bar that marks a band of the X axis. PeakAnnotation holds the peak points in data
 * units. On each draw it maps them to pixels through the graph's coordinate map, clamps each label
 * to the graticule and paints it. DrawBarGraphEVM turns a center X and a bandwidth into a pixel
 * rectangle and trims it where the band crosses the left graticule edge. It then draws edge lines,
 * an optional double-headed arrow across the band, the fill and two side labels. Callers set the
 * public properties first, and the owning graph calls Draw during its paint passes.
 */
using Agilent.SA.Graph;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    /// <summary>
    /// Holds the peak positions and their reusable text labels, so that repeated paints create no
    /// new labels.
    /// </summary>
    [DesignerCategory("")]
    public class PeakAnnotation
    {
        /// <summary>
        /// Size of both the peak array and the label array. NumPeaks must stay at or below this
        /// value, because Draw indexes the label array directly.
        /// </summary>
        const int TotalPeakNum = 10;

        bool m_peakTableState;
        int m_numPeaks;
        /// <summary>
        /// Peak positions in data (trace) units, not pixels. Draw converts them on every paint, so
        /// zooming needs no update here.
        /// </summary>
        PointD[] m_peaks;

        Font m_peakAnnotFont;
        SimpleTextDisplay[] m_peakText;

        public PeakAnnotation()
            : base()
        {
            m_peakTableState = false;
            m_numPeaks = 0;
            //Initialize peaks array
            m_peaks = new PointD[TotalPeakNum];   //10 is the max number of peaks
            for (int i = 0; i < TotalPeakNum; i++)
            {
                // NaN marks a slot that holds no peak yet. Only the first NumPeaks entries are
                // ever read.
                m_peaks[i] = new PointD(double.NaN, double.NaN);
            }

            m_peakAnnotFont = new Font("Arial", 10f);
            m_peakText = new SimpleTextDisplay[TotalPeakNum];
            for (int i = 0; i < m_peakText.Length; i++)
            {
                // Label text is the 1-based slot index, so Peaks[0] is shown as "1". The zero
                // position and size are overwritten in Draw.
                m_peakText[i] = new SimpleTextDisplay((i + 1).ToString(), 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// rerference display Peak Table State
        /// </summary>
        public bool State
        {
            get { return m_peakTableState; }
            set { m_peakTableState = value; }
        }

        /// <summary>
        /// rerference  total peaks number
        /// </summary>
        public int NumPeaks
        {
            get { return m_numPeaks; }
            // Not clamped. Draw reads Peaks[i] and the label array for every i below this value,
            // so it must not exceed 10 or the length of Peaks.
            set { m_numPeaks = value; }
        }

        /// <summary>
        /// rerference  Peak sequence
        /// </summary>
        public PointD[] Peaks
        {
            get { return m_peaks; }
            // Replacing the array leaves the label array at ten entries, so a longer array still
            // shows at most ten numbered labels.
            set { m_peaks = value; }
        }

        /// <summary>
        /// Display peak annotationssame as Error Summary Table
        /// </summary>
        /// <param name="display"></param>
        public void Draw(IqErrorVsSymbolGraph display, Graphics graph)
        {
            // While State is false, no labels are painted, even if NumPeaks and Peaks are set.
            if (State)
            {
                // Pixel offsets that move each label 6 px left and 16 px up (screen Y grows
                // downward), so the number sits over the peak. For example, a peak mapped to (300,
                // 120) is labeled at (294, 104).
                int XOffset = -6;
                int YOffset = -16;
                for (int i = 0; i < NumPeaks; i++)
                {
                    // In view mode, the X transform uses the trace's view range and scale rather
                    // than the map's own horizontal range.
                    if (display.SelectedTraceData.ViewMode)
                    {
                        m_peakText[i].X = display.Coordinate.XTransform(Peaks[i].X, display.SelectedTraceData.ViewXRange, display.SelectedTraceData.ViewXScale) + XOffset;
                    }
                    else
                    {
                        m_peakText[i].X = display.Coordinate.XTransform(Peaks[i].X) + XOffset;
                    }
                    m_peakText[i].Y = display.Coordinate.YTransform(Peaks[i].Y) + YOffset;
                    // Clamps the label box inside the graticule, so a peak near an edge keeps its
                    // number visible instead of clipping it.
                    m_peakText[i].LimitToRegion(display.Graticule.DrawArea);
                    using (Brush textBrush = new SolidBrush(display.Themes.NormalAnnotColor))
                        m_peakText[i].DrawString(graph, m_peakAnnotFont,
                            textBrush, true);
                }
            }
        }
    }// End of PeakAnnotation Class

    /// <summary>
    /// Bar overlay that the owning display positions through X and DispBW, both in data units. Draw
    /// turns them into pixels.
    /// </summary>
    [DesignerCategory("")]
    public class DrawBarGraphEVM
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used. Draw checks for null before
        /// reading AnnotationOn.
        /// </summary>
        PeakTableDisplay m_displayBase;
        /// <summary>
        /// Height of the arrow as a percentage of the vertical pixel range. Its default of 0 puts
        /// the arrow on RangeBegin.
        /// </summary>
        private int m_arrowMarginPercent;
        private double m_value;
        /// <summary>
        /// Center of the band in X data units. The bar spans X ± DispBW/2.
        /// </summary>
        private double m_x;
        private double m_dispBW;
        private string m_barLeftText;
        private string m_barRightText;
        private TextDisplay m_leftText;
        private TextDisplay m_rightText;
        private Font m_valueFont;
        private bool m_visible = true;
        private bool m_arrowVisible = true;
        private bool m_barVisible = true;

        /// <summary>
        /// Alpha 128 of 255 makes the fill about half transparent, so graticule and trace stay
        /// visible beneath it.
        /// </summary>
        protected readonly Color BAR_PASS_COLOR = Color.FromArgb(128, Color.Blue);

        public DrawBarGraphEVM()
            : this(null)
        {
        }

        public DrawBarGraphEVM(PeakTableDisplay theDisplayBase)
        {
            if (theDisplayBase != null)
            {
                m_displayBase = theDisplayBase;
            }
            m_leftText = new TextDisplay("", "");
            m_leftText.TextAlign = StringAlignment.Center;
            m_leftText.FormatType = "N0";//no decimal.

            m_rightText = new TextDisplay("", "");
            m_rightText.TextAlign = StringAlignment.Center;
            m_rightText.FormatType = "N0";//no decimal.

            m_valueFont = PenBrushFontFactory.GetFont("Arial", 8f, FontStyle.Regular);
        }

        public void Draw(Graphics g, CoordMap map)
        {
            if (m_visible)
            {
                Pen pen = PenBrushFontFactory.GetPen(Color.White);

                //Define the cap style
                LineCap startCap1 = LineCap.ArrowAnchor;
                LineCap endCap1 = LineCap.ArrowAnchor;
                // Full pixel width is twice the center-to-right-edge distance. For example,
                // XTransform(x)=200 and XTransform(x+bw/2)=240 give a width of 80.
                int barWidth = (map.XTransform(m_x + (m_dispBW / 2)) - map.XTransform(m_x)) * 2;
                int barHeight = map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin;
                // Despite its name, this is the bar's left pixel edge. With the numbers above, it
                // is 200 - 40 = 160.
                int barCenterX = map.XTransform(m_x) - barWidth / 2;
                int barBaseLine = map.VertIntRange.RangeBegin;
                // Half the pen width, rounded up. It moves the left edge line outward so the line
                // does not overlap the fill.
                int penWidth = (int)System.Math.Ceiling(pen.Width / 2);

                //Define arrow Start and End
                //Note, the bar has to lie within the graticule.
                //It needs to handle three casesm
                //            xxxx||||xxxx              ||||xxxxxxxx              xxxxxxxx|||||
                //                ^   ^                  ^        ^                       ^   ^
                //Starting Case   |   Nomial cases        Starting Case                  |   |
                if ((m_x - (m_dispBW / 2)) < map.HorzDoubleRange.RangeBegin)
                {
                    // Band starts left of the graticule, so the bar is trimmed to start at the
                    // left boundary. For example, a left edge of 60, a width of 80 and a boundary
                    // of 100 give a width of 40 and a left edge of 100.
                    barWidth = barWidth + (barCenterX - (map.HorzIntRange.RangeBegin));
                    barCenterX = map.HorzIntRange.RangeBegin;
                    startCap1 = LineCap.Flat;
                    // Only the right edge line is drawn, because the left side is the graticule
                    // border. The arrow's start cap is flat to show that the band continues
                    // off-screen.
                    g.DrawLine(pen, barCenterX + barWidth + pen.Width - 1, map.VertIntRange.RangeBegin + 2,
                                      barCenterX + barWidth + pen.Width - 1, map.VertIntRange.RangeEnd - 2);
                }
                    //    Ending Case                             Nomial cases
                    //   xxxxxxx||||||||                              ||||xxxx
                    //          ^        ^                            ^    ^
                    //          |        |      Ending case           |    |            
                    //          |        |                            |    |
                else if ((m_x + (m_dispBW / 2)) > map.HorzDoubleRange.RangeEnd)
                {
                    // Band runs past the right edge. The width is not trimmed; only the arrow's
                    // end cap becomes flat and only the left edge line is drawn.
                    endCap1 = LineCap.Flat;
                    g.DrawLine(pen, barCenterX - penWidth, map.VertIntRange.RangeBegin + 2,
                                    barCenterX - penWidth, map.VertIntRange.RangeEnd - 2);
                }
                    //   xxxx||||xxxx
                    //       ^   ^
                    //       |   |   Normal Case
                    //       |   |
                else
                {
                    // Band fully inside. Both edge lines are drawn, and both are inset 2 px from
                    // the top and bottom of the vertical range.
                    g.DrawLine(pen, barCenterX + barWidth + pen.Width - 1, map.VertIntRange.RangeBegin + 2,
                                 barCenterX + barWidth + pen.Width - 1, map.VertIntRange.RangeEnd - 2);
                    g.DrawLine(pen, barCenterX - penWidth, map.VertIntRange.RangeBegin + 2,
                                barCenterX - penWidth, map.VertIntRange.RangeEnd - 2);
                }

                // Arrow offset from RangeBegin. For example, a range of 200 px with a margin of 10
                // gives 200 * 10 / 100 = 20 px.
                int ptYArrow = (map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin) * ArrowMarginPercent / 100;

                if (m_arrowVisible)
                {
                    // Caps are assigned only on this path, just before the arrow line. The edge
                    // lines above were drawn with the pen's caps as they were on entry.
                    pen.StartCap = startCap1;
                    pen.EndCap = endCap1;
                    g.DrawLine(pen, barCenterX, map.VertIntRange.RangeBegin + ptYArrow, barCenterX + barWidth, map.VertIntRange.RangeBegin + ptYArrow);
                }

                // Fills and labels only when every computed dimension is non-negative. This skips
                // the fill when the bar maps off the left side or is inverted.
                if (m_barVisible && (barCenterX >= 0) && (barBaseLine >= 0) && (barWidth >= 0) && ((barHeight - 2) >= 0))
                {
                    g.FillRectangle(PenBrushFontFactory.GetSolidBrush(BAR_PASS_COLOR), barCenterX, barBaseLine,
                        barWidth, barHeight - 2);

                    // Each label uses a fixed 30×40 box anchored to RangeEnd. The left box ends at
                    // the bar's left edge, and the right box starts at its right edge.
                    m_leftText.Width = 30;
                    m_leftText.Height = 40;
                    m_leftText.X = barCenterX - m_leftText.Width;
                    m_leftText.Y = map.VertIntRange.RangeEnd - m_leftText.Height;
                    m_leftText.Value = m_value;
                    m_leftText.TextAlign = StringAlignment.Center;
                    // With the external format on, the shown text is BarLeftText. Value and the
                    // "N0" format only take effect if this flag is cleared.
                    m_leftText.UseExternalFormat = true;
                    m_leftText.FormatedString = m_barLeftText;
                    // m_displayBase is only set when a display was passed in; a bar built with
                    // the parameterless constructor draws its labels with annotation on.
                    m_leftText.DrawString(g, m_valueFont, PenBrushFontFactory.GetSolidBrush(Color.White), m_displayBase == null || m_displayBase.AnnotationOn);

                    m_rightText.Width = 30;
                    m_rightText.Height = 40;
                    m_rightText.X = barCenterX + barWidth;
                    m_rightText.Y = map.VertIntRange.RangeEnd - m_rightText.Height;
                    m_rightText.Value = m_value;
                    m_rightText.TextAlign = StringAlignment.Center;
                    m_rightText.UseExternalFormat = true;
                    m_rightText.FormatedString = m_barRightText;
                    m_rightText.DrawString(g, m_valueFont, PenBrushFontFactory.GetSolidBrush(Color.White), m_displayBase == null || m_displayBase.AnnotationOn);
                }

            }
        }

        public string BarLeftText
        {
            get
            {
                return m_barLeftText;
            }
            set
            {
                m_barLeftText = value;
            }
        }

        public string BarRightText
        {
            get
            {
                return m_barRightText;
            }
            set
            {
                m_barRightText = value;
            }
        }
        //=============================================================
        public double Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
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

        public bool BarVisible
        {
            get
            {
                return m_barVisible;
            }
            set
            {
                m_barVisible = value;
            }
        }

        public bool ArrowVisible
        {
            get
            {
                return m_arrowVisible;
            }
            set
            {
                m_arrowVisible = value;
            }
        }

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

        public double DispBW
        {
            get
            {
                return m_dispBW;
            }
            set
            {
                m_dispBW = value;
            }
        }

        public TextDisplay LeftText
        {
            get
            {
                return m_leftText;
            }
        }

        public TextDisplay RightText
        {
            get
            {
                return m_rightText;
            }
        }

        public Font ValueFont
        {
            get
            {
                return m_valueFont;
            }
        }

        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }
    }//End of DrawBarGraphEVM
}
