/*
 * Draws annotation labels for a reference trace on a parent graph so they do not overlap the
 * current trace. The constructor stores the graph, name and trace, then builds five TextDisplay
 * labels once. DrawLabels compares the trace's first and last X with the current start and stop
 * frequencies. If the trace lies wholly to one side it draws an arrow label; otherwise it draws
 * whichever end frequencies fall inside the range plus a name label. The label objects are shared
 * and rewritten on each draw, so DrawArrowLabel can reuse text left by an earlier start-frequency
 * draw. Update forwards new data to the trace.
 */
using Agilent.SA.Utils;
using System.Drawing;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class NoiseFigureRefTrace
    {
        #region Private Properties
        private TextDisplay m_RefTraceStartFreqLabel;
        private TextDisplay m_RefTraceStopFreqLabel;
        private TextDisplay m_RefTraceLeftArrow;
        private TextDisplay m_RefTraceRightArrow;
        private TextDisplay m_RefTraceLabel;
        private BasicTrace m_RefTrace;
        private DisplayBase m_ParentGraph;
        /// <summary>
        /// The name is copied into three labels in InitializeComponent, so a later change here
        /// would not reach them.
        /// </summary>
        private string m_RefTraceName;
        #endregion

        public NoiseFigureRefTrace(DisplayBase parentGraph, string refTraceName, BasicTrace refTrace)
        {
            m_ParentGraph = parentGraph;
            m_RefTraceName = refTraceName;
            m_RefTrace = refTrace;

            InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// Returns the same trace object passed to the constructor.
        /// </summary>
        public BasicTrace Trace
        {
            get
            {
                return m_RefTrace;
            }
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Recreates every label, which discards any start-frequency text kept from earlier draws.
        /// The left arrow prefixes the name and the right arrow suffixes it.
        /// </summary>
        public void InitializeComponent()
        {
            m_RefTraceStartFreqLabel = new TextDisplay(string.Empty, string.Empty);
            m_RefTraceStartFreqLabel.Name = "RefTraceStartFreqLabel";
            m_RefTraceStartFreqLabel.UseExternalFormat = true;

            m_RefTraceStopFreqLabel = new TextDisplay(string.Empty, string.Empty);
            m_RefTraceStopFreqLabel.Name = "RefTraceStopFreqLabel";
            m_RefTraceStopFreqLabel.UseExternalFormat = true;

            m_RefTraceLabel = new TextDisplay(string.Empty, string.Empty);
            m_RefTraceLabel.Name = "RefTraceLabel";
            m_RefTraceLabel.UseExternalFormat = true;
            m_RefTraceLabel.FormatedString = m_RefTraceName;

            m_RefTraceLeftArrow = new TextDisplay(string.Empty, string.Empty);
            m_RefTraceLeftArrow.Name = "RefTraceLabelLeftArrow";
            m_RefTraceLeftArrow.UseExternalFormat = true;
            m_RefTraceLeftArrow.FormatedString = NFUnicode.LeftArrow + m_RefTraceName;

            m_RefTraceRightArrow = new TextDisplay(string.Empty, string.Empty);
            m_RefTraceRightArrow.Name = "RefTraceLabelRightArrow";
            m_RefTraceRightArrow.UseExternalFormat = true;
            m_RefTraceRightArrow.FormatedString = m_RefTraceName + NFUnicode.RightArrow;
        }

        /// <summary>
        /// display lavel for external trace to avoid overlapping with current trace: 
        /// if trace is at the right of current range ==> label "RefA=>" 
        /// if trace is at the left of current range ==> label "<=RefA"
        /// otherwise ==> show start/stop freq plus refTrace name
        /// </summary>
        public void DrawLabels(Graphics g, double curStartFreq, double curStopFreq)
        {
            // Returns before drawing anything when there is no data, which also keeps the indexing
            // at 0 and Length-1 below in range.
            if (m_RefTrace.NumValidPoints < 1 || m_RefTrace.RawData.Length == 0)
            {
                return;
            }

            // Treats the first and last raw points as the trace's low and high X.
            double refDataStartX = m_RefTrace.RawData[0].X;
            double curDataStartFreq = curStartFreq;
            double refDataStopX = m_RefTrace.RawData[m_RefTrace.RawData.Length - 1].X;
            double curDataStopFreq = curStopFreq;

            // For example, with a current range of 1–2 GHz and a reference trace of 3–4 GHz, 3 ≥ 2
            // selects the right arrow. A trace that starts exactly at the current stop also counts
            // as lying to the right.
            if (refDataStartX >= curDataStopFreq)
            {
                DrawArrowLabel(g, false); //refDataStartX is at the right of current range ==> label "RefA=>"
                return;
            }
            else if (refDataStopX <= curDataStartFreq)
            {
                DrawArrowLabel(g, true);//refDataStopX is at the left of current range ==> label "<=RefA"
                return;
            }
            else
            {
                // The tests are strict, so an end exactly on a range edge is not labelled. For
                // example, with current 1–2 GHz and reference 0.5–1.5 GHz, only the 1.5 GHz stop
                // label is drawn.
                bool canDrawStartFreq = refDataStartX > curDataStartFreq
                                        && refDataStartX < curDataStopFreq;
                bool canDrawStopFreq = refDataStopX < curDataStopFreq
                                        && refDataStopX > curDataStartFreq;

                DrawStartStopLabels(g, canDrawStartFreq, canDrawStopFreq);

                // The name label is drawn in every overlap case, even when neither end label is.
                DrawRefLabel(g);
            }

        }

        //don't do mutex operation: show either refStartFreq or refStopFreq
        private void DrawStartStopLabels(Graphics g, bool showStartFreq, bool showStopFreq)
        {
            // When neither end lies inside the current range, no frequency label is drawn.
            if (!showStartFreq && !showStopFreq)
            {
                return;
            }
            else
            {
                if (m_RefTrace.RawData.Length <= 0)
                {
                    return;
                }

                Font refLabelFont = m_RefTrace.LabelFont;
                PointDStr refStartData = m_RefTrace.RawData[0];
                PointDStr refStopData = m_RefTrace.RawData[m_RefTrace.RawData.Length - 1];
                double refStartX = refStartData.X;
                double refStopX = refStopData.X;
                double refStartY = refStartData.Y;
                double refStopY = refStopData.Y;

                if (showStartFreq
                    && m_RefTraceStartFreqLabel != null)
                {
                    // Converts the data point to pixel coordinates on the parent graph.
                    int adjustStartX = m_ParentGraph.Coordinate.XTransform(refStartX);
                    int adjustStartY = m_ParentGraph.Coordinate.YTransform(refStartY);
                    m_RefTraceStartFreqLabel.TextColor = m_RefTrace.CurrentColor;
                    m_RefTraceStartFreqLabel.FormatedString = NumericStringFormatter.ToDigitsString(refStartX, 3, true) +
                                                                NumericStringFormatter.FreqUnitString(refStartX);

                    // The label width is the measured text width truncated to an int plus one
                    // pixel.
                    SizeF eachIntervalLabelSize = ControlsHelper.MeasureStringSize(g, m_RefTraceStartFreqLabel.FormatedString, refLabelFont);

                    // The start label is anchored at the trace's first point.
                    m_RefTraceStartFreqLabel.X = adjustStartX;
                    m_RefTraceStartFreqLabel.Y = adjustStartY;
                    m_RefTraceStartFreqLabel.Width = (int)eachIntervalLabelSize.Width + 1;
                    m_RefTraceStartFreqLabel.DrawStringLeftBackAccurate(g, refLabelFont,
                      PenBrushFontFactory.GetSolidBrush(m_RefTraceStartFreqLabel.TextColor), m_ParentGraph.AnnotationOn);
                }

                if (showStopFreq
                    && m_RefTraceStopFreqLabel != null)
                {
                    int adjustStopX = m_ParentGraph.Coordinate.XTransform(refStopX);
                    int adjustStopY = m_ParentGraph.Coordinate.YTransform(refStopY);
                    m_RefTraceStopFreqLabel.TextColor = m_RefTrace.CurrentColor;
                    m_RefTraceStopFreqLabel.FormatedString = NumericStringFormatter.ToDigitsString(refStopX, 3, true) +
                                                                NumericStringFormatter.FreqUnitString(refStopX);

                    // The stop label's box runs from X 0 to the stop pixel minus the grid line
                    // width; for example, a stop at pixel 400 with a line width of 1 gives a width
                    // of 399.
                    m_RefTraceStopFreqLabel.X = 0;
                    m_RefTraceStopFreqLabel.Y = adjustStopY;
                    m_RefTraceStopFreqLabel.Width = adjustStopX - (int)m_ParentGraph.GridLineWidth;

                    m_RefTraceStopFreqLabel.DrawStringBack(g, refLabelFont,
                      PenBrushFontFactory.GetSolidBrush(m_RefTraceStopFreqLabel.TextColor), m_ParentGraph.AnnotationOn);
                }
            }
        }

        private void DrawArrowLabel(Graphics g, bool isLeft)
        {
            // Passing true selects the "<=" label, and false selects the "=>" label.
            TextDisplay arrowLabel = isLeft ? m_RefTraceLeftArrow : m_RefTraceRightArrow;

            int left;
            m_ParentGraph.Coordinate.DrawArea.GetLeft(out left);

            int top;
            m_ParentGraph.Coordinate.DrawArea.GetTop(out top);

            int width;
            m_ParentGraph.Coordinate.DrawArea.GetWidth(out width);

            // Both arrow labels are placed at the top-left corner of the draw area.
            arrowLabel.Y = top;
            arrowLabel.X = left;

            Font refLabelFont = m_RefTrace.LabelFont;
            //use refterace start freq label for measurement instead of booundary arrow label because arrow font are much larger

            string measureText = m_RefTraceStartFreqLabel.FormatedString;
            // The start label only gets text in DrawStartStopLabels, so when it is still empty the
            // text is built from the first raw point. DrawLabels' guard ensures that point exists.
            if (string.IsNullOrEmpty(measureText))
            {
                double refStartX = m_RefTrace.RawData[0].X;
                measureText = NumericStringFormatter.ToDigitsString(refStartX, 3, true) +
                              NumericStringFormatter.FreqUnitString(refStartX);
            }
            SizeF eachIntervalLabelSize = ControlsHelper.MeasureStringSize(g, measureText, refLabelFont);
            // The left arrow is as wide as the measured frequency text, while the right arrow
            // spans the whole draw area width.
            arrowLabel.Width = isLeft ? (int)eachIntervalLabelSize.Width : width;
          
            if (isLeft)
            {
                arrowLabel.DrawStringLeftBackAccurate(g, refLabelFont,
                      PenBrushFontFactory.GetSolidBrush(arrowLabel.TextColor), m_ParentGraph.AnnotationOn);
            }
            else
            {
                arrowLabel.DrawStringBack(g, refLabelFont,
                      PenBrushFontFactory.GetSolidBrush(arrowLabel.TextColor), m_ParentGraph.AnnotationOn);
            }

        }

        /// <summary>
        /// Places the trace name just above the last data point, colored like the trace.
        /// </summary>
        private void DrawRefLabel(Graphics g)
        {
            Font refLabelFont = m_RefTrace.LabelFont;

            PointDStr refStopData = m_RefTrace.RawData[m_RefTrace.RawData.Length - 1];
            double refStopX = refStopData.X;
            double refStopY = refStopData.Y;

            int adjustStopX = m_ParentGraph.Coordinate.XTransform(refStopX);
            int adjustStopY = m_ParentGraph.Coordinate.YTransform(refStopY);

            SizeF eachIntervalLabelSize = ControlsHelper.MeasureStringSize(g, m_RefTraceLabel.FormatedString, refLabelFont);

            m_RefTraceLabel.X = 0;
            // The text height is subtracted to lift the label above the point; for example, a stop
            // at Y 200 with text 14 high gives Y 187.
            m_RefTraceLabel.Y = adjustStopY - (int)eachIntervalLabelSize.Height + 1;
            // Uses the same horizontal box as the stop-frequency label.
            m_RefTraceLabel.Width = adjustStopX - (int)m_ParentGraph.GridLineWidth;
            m_RefTraceLabel.TextColor = m_RefTrace.CurrentColor;

            m_RefTraceLabel.DrawStringBack(g, refLabelFont,
             PenBrushFontFactory.GetSolidBrush(m_RefTraceLabel.TextColor), m_ParentGraph.AnnotationOn);
        }

        #endregion

        /// <summary>
        /// Only replaces the trace data and does not draw; the next DrawLabels call reads the new
        /// end points.
        /// </summary>
        public void Update(double[] xPos, double[] yPos)
        {
            m_RefTrace.Update(xPos, yPos);
        }
    }
}
