/*
 * Draws a noise-figure graph where the primary trace uses the left scale and a second result type
 * gets its own title, reference, scale-per-division and right-hand axis labels. The constructor
 * reads parameters from the data dictionary, and InitializeComponent creates the labels and wraps
 * trace slots 2 and 3 as reference traces. On each paint, OnDrawAfterBackground calls
 * CalculateYScale, which calls SetScale2 to choose the parameter set for the current second-trace
 * data type. CalculateYScale then fills the right-axis label values, and its result sizes the
 * right margin before the labels and titles are drawn. OnDrawAfterData draws a custom indicator at
 * IndicatorPosition, underlines the selected trace's title and draws the reference-trace labels.
 * The shared state is m_TablePosition, m_SelectedTrace and the values held in m_LabelDisplay,
 * which are set between paints and read while drawing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    using SystemColors = System.Drawing.SystemColors;
    /// <summary>
    /// An empty designer category stops the forms designer from opening this class in design view.
    /// </summary>
    [DesignerCategory("")]
    public class NoiseFigureCombineGraph : SpuriousEmissionGraph
    {
        /// <summary>
        /// Used to measure and draw both result-type titles, so their rectangles fit the text drawn
        /// in them.
        /// </summary>
        private readonly Font m_ResultTypeLabelFont;
        private TextDisplay m_ResultTypeLabel;
        private TextDisplay m_Result2TypeLabel;
        private TextDisplay m_Result2ScaleLabel;
        private TextDisplay m_Result2RefLabel;
        /// <summary>
        /// Holds one label per horizontal grid line, YDivision + 1 entries. CalculateYScale sets
        /// entries 0 to YDivision - 1, and only entries 1 to YDivision - 1 are drawn.
        /// </summary>
        private TextDisplay[] m_LabelDisplay;

        /// <summary>
        /// Wrap trace slots 2 and 3; their labels are drawn only while those slots are on.
        /// </summary>
        private NoiseFigureRefTrace m_RefTrace1;
        private NoiseFigureRefTrace m_RefTrace2;


        private IDataDictionary m_Data;

        /// <summary>
        /// A value of 0 is passed to the marker readout as a log Y type.
        /// </summary>
        private IOnOffParameter m_MarkerCompatible;

        /// <summary>
        /// Selects which reference, scale and position parameters SetScale2 loads.
        /// </summary>
        private IEnumParameter m_Trace2DataType;

        /// <summary>
        /// Replaced each time SetScale2 runs and still null before its first call. CalculateYScale
        /// calls SetScale2 first, so they are set before being read.
        /// </summary>
        private IDoubleParameter m_Y2RefValue;
        private IDoubleParameter m_Y2ScalePerDiv;
        private IEnumParameter m_Ref2Position;

        /// <summary>
        /// One-based indicator position, where 0 or less means no indicator because DrawIndicator
        /// subtracts 1 and returns on a negative index.
        /// </summary>
        private int m_TablePosition;

        // selected trace (1 is the primary trace, whose result type label is underlined)
        private int m_SelectedTrace;

        /// <summary>
        /// Setting this colors the primary title, the X and Y annotations, the graticule annotation
        /// and the Y reference text together, so all left-scale items share one color.
        /// </summary>
        public Color TitleColor
        {
            get { return m_ResultTypeLabel.TextColor; }
            set
            {
                m_ResultTypeLabel.TextColor = value;
                AnnXColor = value;
                AnnYColor = value;
                Graticule.AnnotColor = value;
                YRef.TextColor = value;
            }
        }

        /// <summary>
        /// Colors the three second-scale labels. The right-axis labels and the second title are
        /// drawn with a brush built from m_Result2TypeLabel.TextColor at paint time, so they follow
        /// this color too.
        /// </summary>
        public Color Title2Color
        {
            get { return m_Result2TypeLabel.TextColor; }
            set
            {
                m_Result2TypeLabel.TextColor = value;
                m_Result2ScaleLabel.TextColor = value;
                m_Result2RefLabel.TextColor = value;
            }
            }

        /// <summary>
        /// A value of 1 underlines the primary title, and any other value underlines the second
        /// title.
        /// </summary>
        public int SelectedTraceIndex
        {
            set { m_SelectedTrace = value; }
            get { return m_SelectedTrace; }
        }

        public bool ResultTypeVisible
        {
            set { m_ResultTypeLabel.Visible = value; }
            get { return m_ResultTypeLabel.Visible; }
        }

        public bool Result2TypeVisible
        {
            set { m_Result2TypeLabel.Visible = value; }
            get { return m_Result2TypeLabel.Visible; }
        }

        #region Labels and Reference Traces
        /// <summary>
        /// The constructor adds the label objects it finds to m_annotList. A label assigned through
        /// these setters later is drawn by OnDrawAfterBackground but is not in that list.
        /// </summary>
        public TextDisplay ResultTypeLabel
        {
            set { m_ResultTypeLabel = value; }
            get { return m_ResultTypeLabel; }
        }

        public TextDisplay Result2TypeLabel
        {
            set { m_Result2TypeLabel = value; }
            get { return m_Result2TypeLabel; }
        }

        public TextDisplay Result2ScaleLabel
        {
            set { m_Result2ScaleLabel = value; }
            get { return m_Result2ScaleLabel; }
        }

        public TextDisplay Result2RefLabel
        {
            set { m_Result2RefLabel = value; }
            get { return m_Result2RefLabel; }
        }

        /// <summary>
        /// Expose the traces behind the reference wrappers, which are slots 2 and 3 of Traces.
        /// </summary>
        public BasicTrace ReferenceTrace1
        {
            get { return m_RefTrace1.Trace; }
        }
        public BasicTrace ReferenceTrace2
        {
            get { return m_RefTrace2.Trace; }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="NoiseFigureCombineGraph"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public NoiseFigureCombineGraph(IDataDictionary data)
        {
            m_Data = data;

            // Read once here; UpdateMarkerText reads its Value on each marker update.
            m_MarkerCompatible = m_Data.SafeGet<IOnOffParameter>(NameStrings.MarkerYType);
            m_Trace2DataType = m_Data.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);

            // Starts with the primary title underlined.
            m_SelectedTrace = 1; // default to primary trace
            m_TablePosition = 0;

            // Initialize Component must occur before most of the following line.
            InitializeComponent();

            // Created after InitializeComponent and used for both titles in OnDrawAfterBackground.
            m_ResultTypeLabelFont = new Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((0)));
            Graticule.ShowYScaleType = false;
            // Moves the scale-per-division text up by 5 units.
            Graticule.ScalePDivYPos -= 5;
            Graticule.YScalePerDivFixedAccuracy = (1);
            Graticule.XMarginRight = (38);
            // Leaves space above the grid for the title row drawn at y 25 and the second-scale
            // labels drawn at y 51 and 54.
            Graticule.YMarginTop = (75);
            AnnIsLinesTopAuto = true;
            Graticule.YSideAnnotationFormatType = ("F1");

            //don't show the name "TRACE", just the value.
            MarkerReadOut.FirstLineText.Name = "";

            //initialize the labeldisplays, etc
            m_LabelDisplay = new TextDisplay[Graticule.YDivision + 1];
            // The bound is inclusive, so every entry is filled. For example, 10 divisions give 11
            // labels.
            for (int i = 0; i <= Graticule.YDivision; ++i)
            {
                m_LabelDisplay[i] = new TextDisplay("", "");
                m_LabelDisplay[i].FormatType = ("F1");
            }

            // Slots 0 and 1 hold the two data traces, and both show their labels.
            Traces[0].Label.Visible = true;
            Traces[1].Label.Visible = true;

            // Adds the label objects created in InitializeComponent, along with every axis label,
            // to the inherited annotation list.
            m_annotList.Add(m_ResultTypeLabel);
            m_annotList.Add(m_Result2TypeLabel);
            m_annotList.Add(m_Result2ScaleLabel);
            m_annotList.Add(m_Result2RefLabel);
            foreach (var item in m_LabelDisplay)
            {
                m_annotList.Add(item);
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_ResultTypeLabel = new TextDisplay(string.Empty, string.Empty);
            m_Result2TypeLabel = new TextDisplay("", "");
            m_Result2ScaleLabel = new TextDisplay("", "");
            m_Result2RefLabel = new TextDisplay("", "");
            m_ResultTypeLabel.UseExternalFormat = (true);
            m_Result2TypeLabel.UseExternalFormat = (true);
            m_Result2ScaleLabel.UseExternalFormat = (true);
            m_Result2RefLabel.UseExternalFormat = (true);

            NumOfTraces = 18;
            m_RefTrace1 = new NoiseFigureRefTrace(this, "Reference1", Traces[2]);
            m_RefTrace2 = new NoiseFigureRefTrace(this, "Reference2", Traces[3]);

            SuspendLayout();
            DataAsStrings = new string[] { "" };
            DirtyMarkerFont = new Font("Arial", (30F));
            ForeColor = SystemColors.ActiveCaptionText;
            GridText = new string[] { "" };
            IsChanged = (false);
            Name = ("NoiseFigureCombineGraph");
            TitleFont = new Font("Arial", (14.25F), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((0)));
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Label values must be computed before drawing. CalculateYScale therefore runs first, and
        /// its result sets the right margin before any label rectangle is built from that margin.
        /// </summary>
        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            base.OnDrawAfterBackground(e);

            //draw Y-axis labels
            Brush scalePerDivLabelBrush = PenBrushFontFactory.GetSolidBrush(m_Result2TypeLabel.TextColor);
            // The returned value is the axis end with the larger magnitude, so the width of its
            // integer part sizes the margin. For example, Top with ref 10, scale 2 and 10
            // divisions returns 10, since |10| > |-8|.
            int yScale = (int)CalculateYScale();
            var mSure = e.Graphics.MeasureString(yScale.ToString(), Graticule.SideFont).Width;
            // The margin is the measured text width plus 20 px. It is set on every paint, so the
            // label rectangles below use the new value.
            Graticule.XMarginRight = (int)mSure + 20;
            // Only interior grid lines get labels. Index 0 at Yorig and index YDivision at the
            // bottom edge are skipped.
            for (int ss = 1; ss < Graticule.YDivision; ++ss)
            {
                // Centers the text on grid line ss. The multiplication comes before the integer
                // division, so truncation happens once. For example, Yorig 75, height 500, 10
                // divisions and ss 3 give 75 + 150 minus half the font height.
                int yPos = Graticule.Yorig + Graticule.DrawArea.Height * ss / Graticule.YDivision - Graticule.SideFont.Height / 2;
                // The rectangle starts 6 px left of the margin and is 2 px narrower than it, which
                // keeps the text inside the right margin.
                m_LabelDisplay[ss].DrawArea = new Rectangle(Width - Graticule.XMarginRight - 6
                       , yPos, Graticule.XMarginRight - 2, 585 / Graticule.YDivision);
                m_LabelDisplay[ss].DrawStringLeftBackAccurate(e.Graphics, Graticule.SideFont, scalePerDivLabelBrush, AnnotationOn);

            }

            #region title labels
            // Both titles are measured with the title font so each rectangle matches its text
            // width.
            SizeF textLabelSize = ControlsHelper.MeasureStringSize(e.Graphics, m_ResultTypeLabel.FormatedString, m_ResultTypeLabelFont);
            SizeF text2LabelSize = ControlsHelper.MeasureStringSize(e.Graphics, m_Result2TypeLabel.FormatedString, m_ResultTypeLabelFont);
            m_ResultTypeLabel.DrawArea = new Rectangle(0, 25
                    , (int)textLabelSize.Width, 25);
            // The second title is right-aligned so that it ends at Width - 1, opposite the first
            // title at x 0.
            m_Result2TypeLabel.DrawArea = new Rectangle(Width - 1 - (int)text2LabelSize.Width, 25

                      , (int)text2LabelSize.Width, 25);
            // These sit on the second row under the titles. The reference label stops 150 px short
            // of the right edge.
            m_Result2RefLabel.DrawArea = new Rectangle(0
                      , 51, Width - 150, 25);
            m_Result2ScaleLabel.DrawArea = new Rectangle(0
                      , 54, Width - 1, 25);
            // The first title is drawn in its own color; every other label in this method uses the
            // second-scale brush.
            Brush resultTypeLabelBrush = PenBrushFontFactory.GetSolidBrush(m_ResultTypeLabel.TextColor);
            if (m_ResultTypeLabel != null)
                m_ResultTypeLabel.DrawStringLeftBackAccurate(e.Graphics, m_ResultTypeLabelFont, resultTypeLabelBrush, AnnotationOn);

            if (m_Result2TypeLabel != null)
                m_Result2TypeLabel.DrawStringBackAccurate(e.Graphics, m_ResultTypeLabelFont, scalePerDivLabelBrush, AnnotationOn);

            if (m_Result2ScaleLabel != null)
                m_Result2ScaleLabel.DrawStringBackAccurate(e.Graphics, Graticule.TitleFont, scalePerDivLabelBrush, AnnotationOn);

            if (m_Result2RefLabel != null)
                m_Result2RefLabel.DrawStringBackAccurate(e.Graphics, PenBrushFontFactory.GetFont("Arial", 14F, System.Drawing.FontStyle.Bold), scalePerDivLabelBrush, AnnotationOn);
            #endregion
        }

        /// <summary>
        /// Turning the inherited indicator off before the base draw prevents a second indicator
        /// from appearing next to the custom one drawn from m_TablePosition.
        /// </summary>
        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            //stop us from drawing the indicator as we do in our parent since we want to use a custom indicator
            Indicator.Visible = false;

            base.OnDrawAfterData(e);

            // The indicator is placed against the raw data length of the primary trace.
            DrawIndicator(e.Graphics, Graticule, Traces[0]);

            // Runs after the data draw so the underline is painted over the traces.
            UnderlineSelectedTraceType(e.Graphics);

            if (Traces[2].On)
            {
                m_RefTrace1.DrawLabels(e.Graphics, StartFrequency, StopFrequency);
            }

            if (Traces[3].On)
            {
                m_RefTrace2.DrawLabels(e.Graphics, StartFrequency, StopFrequency);
            }
        }

        /// <summary>
        /// Any SelectedTraceIndex other than 1 picks the second title.
        /// </summary>
        private void UnderlineSelectedTraceType(Graphics graphics)
        {
            TextDisplay labelToUnderline = (m_SelectedTrace == 1) ? m_ResultTypeLabel : m_Result2TypeLabel;
            DrawUnderline(graphics, labelToUnderline);
        }

        /// <summary>
        /// Nothing is drawn while annotations are off, matching the AnnotationOn flag the labels
        /// are drawn with.
        /// </summary>
        private void DrawUnderline(Graphics g, TextDisplay resultTypeLabel)
        {
            if (!AnnotationOn)
                return;

            Pen color = PenBrushFontFactory.GetPen(resultTypeLabel.TextColor);
            // The width is measured with the control Font, not the title font, so the underline
            // length follows that font.
            SizeF labelSize = ControlsHelper.MeasureStringSize(g, resultTypeLabel.FormatedString, Font);

            int leftEndPoint = resultTypeLabel.X;
            float rightEndPoint = resultTypeLabel.X + labelSize.Width;
            // The line runs along the bottom edge of the label's rectangle, from X to X plus the
            // measured width.
            int y = resultTypeLabel.Y + resultTypeLabel.Height;
            g.DrawLine(color, leftEndPoint, y, rightEndPoint, y);
        }

        /// <summary>
        /// Sets the right-axis label values as a side effect and returns the endpoint with the
        /// larger magnitude, which the caller uses only to size the margin.
        /// </summary>
        private double CalculateYScale()
        {
            SetScale2();
            double scalePerDiv = m_Y2ScalePerDiv.Value;
            double refValue = m_Y2RefValue.Value;
            double ref2Value = 0.0;
            NoiseFigureEnums.RefPosition ref2Position = (NoiseFigureEnums.RefPosition)m_Ref2Position.Value;

            switch (ref2Position)
            {
                // Entry 0 is the reference and values step down. For example, ref 10, scale 2 and
                // 10 divisions give 10, 8, down to -8, and the result is 10.
                case NoiseFigureEnums.RefPosition.Top:
                    {
                        int i;
                        for (i = 0; i < Graticule.YDivision; i++)
                        {
                            m_LabelDisplay[i].Value = refValue - scalePerDiv * i;
                        }
                        if (Math.Abs(refValue) > Math.Abs(refValue - scalePerDiv * (Graticule.YDivision - 1)))
                        {
                            ref2Value = refValue;
                        }
                        else
                        {
                            ref2Value = refValue - scalePerDiv * (Graticule.YDivision - 1);
                        }
                        break;
                    }
                // Labels use 10 - i. For example, ref 0 and scale 1 give entry 0 = 10 down to
                // entry 9 = 1. The result compares ref + 9 * scale = 9 against |0| and returns 9.
                case NoiseFigureEnums.RefPosition.Bottom:
                    {
                        int i;
                        for (i = 0; i < Graticule.YDivision; i++)
                        {
                            m_LabelDisplay[i].Value = refValue + scalePerDiv * (10 - i);
                        }
                        if (Math.Abs(refValue + (Graticule.YDivision - 1) * scalePerDiv) > Math.Abs(refValue))
                        {
                            ref2Value = (refValue + (Graticule.YDivision - 1) * scalePerDiv);
                        }
                        else
                        {
                            ref2Value = refValue;
                        }
                        break;
                    }
                // Any position value other than Top or Bottom lands here.
                case NoiseFigureEnums.RefPosition.Center:
                default:
                    {
                        for (int i = 0; i < Graticule.YDivision; i++)
                        {
                            m_LabelDisplay[i].Value = refValue + scalePerDiv * (5 - i);
                        }
                        // The left side divides in integers and the right side in doubles. With
                        // ref 0, scale 1 and 10 divisions, |5| is not greater than |-5|, so a tie
                        // returns the lower value, -5.
                        if (Math.Abs(refValue + (Graticule.YDivision / 2) * scalePerDiv) > Math.Abs(refValue - scalePerDiv * Graticule.YDivision / (double)2))
                        {
                            ref2Value = (refValue + (Graticule.YDivision / 2) * scalePerDiv);
                        }
                        else
                        {
                            ref2Value = (refValue - (Graticule.YDivision / 2) * scalePerDiv);
                        }
                        break;
                    }
            }
            return ref2Value;
        }

        /// <summary>
        /// Only requests a repaint. The second scale is recomputed when OnDrawAfterBackground runs
        /// during that repaint.
        /// </summary>
        public void DrawScale2()
        {
            //Trigger plot refresh
            Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.GraphicsOnly);
        }

        protected override void UpdateMarkerText(Graphics g)
        {
            // A parameter value of 0 selects the log Y type, and any other value does not.
            bool bIsYTypeLog = ((m_MarkerCompatible.Value == 0) ? true : false); // yType On OR Off

            Brush unitBrush = PenBrushFontFactory.GetSolidBrush(m_Result2TypeLabel.TextColor);
            Brush textBrush = PenBrushFontFactory.GetSolidBrush(m_ResultTypeLabel.TextColor);
            // Marker text uses the primary color and units use the second-scale color.
            MarkerReadOut.UpdateMarkerText(g, AnnotationOn, Width, IsCustomerMarker, bIsYTypeLog, textBrush, unitBrush);
        }

        /// <summary>
        /// Each data type has its own reference, scale-per-division and position parameters. All
        /// are stored in IDoubleParameter fields, so each parameter type here is usable through
        /// that interface.
        /// </summary>
        public void SetScale2()
        {
            switch ((NFTraceDataType)m_Trace2DataType.Value)
            {
                // Also covers any value not listed below.
                case NFTraceDataType.noiseFigure:
                default:
                    m_Y2RefValue = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
                    m_Ref2Position= m_Data.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
                    break;
                case NFTraceDataType.noiseFactor:
                    m_Y2RefValue = m_Data.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYScalePerDiv);
                    m_Ref2Position = m_Data.SafeGet<IEnumParameter>(NameStrings.noiseFactorRefPosition);
                    break;
                case NFTraceDataType.gain:
                    m_Y2RefValue = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYScalePerDiv);
                    m_Ref2Position = m_Data.SafeGet<IEnumParameter>(NameStrings.gainRefPosition);
                    break;
                case NFTraceDataType.yFactor:
                    m_Y2RefValue = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYScalePerDiv);
                    m_Ref2Position = m_Data.SafeGet<IEnumParameter>(NameStrings.yFactorRefPosition);
                    break;
                case NFTraceDataType.tEffective:
                    m_Y2RefValue = m_Data.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYScalePerDiv);
                    m_Ref2Position = m_Data.SafeGet<IEnumParameter>(NameStrings.tEffectiveRefPosition);
                    break;
                case NFTraceDataType.pHot:
                    m_Y2RefValue = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYScalePerDiv);
                    m_Ref2Position = m_Data.SafeGet<IEnumParameter>(NameStrings.pHotRefPosition);
                    break;
                case NFTraceDataType.pCold:
                    m_Y2RefValue = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYRefValue);
                    m_Y2ScalePerDiv = m_Data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYScalePerDiv);
                    m_Ref2Position = m_Data.SafeGet<IEnumParameter>(NameStrings.pColdRefPosition);
                    break;
            }
        }

        /// <summary>
        /// Returns without drawing when there is no raw data, the position is 0 or less, or the
        /// trace has fewer than two points, since the x scaling divides by length - 1.
        /// </summary>
        public void DrawIndicator(Graphics g, GraticuleDisplay graticule, BasicTrace trace)
        {
            // indicator index is 0 based on a 1-n data array ie [0] is edge of graticule -1 is no indicator
            int ix = -1;
            int dataLength = 0;
            if (trace.RawData != null)
            {
                ix = m_TablePosition - 1;
                dataLength = trace.RawData.Length;
            }
            if (ix< 0 || dataLength <= 1)
                return;

            int xPos;
            // For index 0 the formula below gives the same Xorig; this branch only writes out the
            // left edge.
            if (ix == 0)
            {
                xPos = graticule.Xorig;
            }
            else
            {
                // For example, position 6 gives ix 5, and with 11 points and a width of 500 it
                // lands at Xorig + 250.
                xPos = (int)(graticule.Xorig + ((double)ix / (double)(dataLength - 1) * graticule.DrawArea.Width));
            }
            int yPos = graticule.DrawArea.Bottom;

            Color indicatorColor = Color.FromArgb(0, 255, 0);
            Brush indicatorBrush = PenBrushFontFactory.GetSolidBrush(indicatorColor);
            Pen indicatorPen = new Pen(indicatorBrush);
            // Draws an upward chevron with its tip on the bottom edge of the grid and 4 px arms.
            Point leftPoint = new Point(xPos - 4, yPos + 4);
            Point tipPoint = new Point(xPos, yPos);
            Point rightPoint = new Point(xPos + 4, yPos + 4);
            g.DrawLine(indicatorPen, leftPoint, tipPoint);
            g.DrawLine(indicatorPen, tipPoint, rightPoint);
            // A second chevron, 1 px narrower and 1 px lower, thickens the mark.
            leftPoint.X = leftPoint.X + 1;
            tipPoint.Y = tipPoint.Y + 1;
            rightPoint.X = rightPoint.X - 1;
            g.DrawLine(indicatorPen, leftPoint, tipPoint);
            g.DrawLine(indicatorPen, tipPoint, rightPoint);
        }

        /// <summary>
        /// Setting this does not repaint; the next paint of OnDrawAfterData uses the new position.
        /// </summary>
        public int IndicatorPosition
        {
            get { return m_TablePosition; }
            set { m_TablePosition = value; }
            }
    }
}
