/*
 * Draws noise figure results on the spurious emission graph. The graph has 18 traces, a
 * reference-trace helper built over trace 1, and a result-type title label drawn at the top left.
 * After the data is drawn, the base indicator is hidden and a green caret is drawn under the x
 * axis at IndicatorPosition. Reference-trace labels are added while trace 1 is on. TitleColor sets
 * one colour for the label and for every axis annotation.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.NoiseFigure
{
    [DesignerCategory("")]
    public class NoiseFigureGraph : SpuriousEmissionGraph
    {
        #region Data Members
        TextDisplay m_ResultTypeLabel;
        NoiseFigureRefTrace m_RefTrace;
        System.Drawing.Font m_LabelFont;
        int m_TablePosition;
        #endregion

        #region Properties

        /// <summary>
        /// The setter recolours the label, both axis annotation colours, the graticule annotations
        /// and the Y reference text together; the getter reads only the label.
        /// </summary>
        public System.Drawing.Color TitleColor
        {
            get { return m_ResultTypeLabel.TextColor; }
            set
            {
                m_ResultTypeLabel.TextColor = value;
                AnnXColor = value;
                AnnYColor = value;
                this.Graticule.AnnotColor = value;
                YRef.TextColor = value;
            }
        }

        public bool ResultTypeVisible
        {
            get { return m_ResultTypeLabel.Visible; }
            set { m_ResultTypeLabel.Visible = value; }
        }

        public string ResultTypeLabel
        {
            get { return m_ResultTypeLabel.FormatedString; }
            set { m_ResultTypeLabel.FormatedString = value; }
        }

        /// <summary>
        /// A 1-based point index that DrawIndicator converts to 0-based; 0 or less draws no caret.
        /// </summary>
        public int IndicatorPosition
        {
            get { return m_TablePosition; }
            set { m_TablePosition = value; }
        }

        /// <summary>
        /// Exposes trace 1, which InitializeComponent wraps as the reference trace.
        /// </summary>
        public BasicTrace ReferenceTrace
        {
            get { return m_RefTrace.Trace; }
        }

        #endregion

        #region Public methods
        public NoiseFigureGraph()
        {
            InitializeComponent();

            this.Graticule.ShowYScaleType = false;
            this.Graticule.ScalePDivYPos -= 5;
            // This and the "F1" format below keep Y scale text to one decimal place.
            this.Graticule.YScalePerDivFixedAccuracy = 1; //limit the digits after decimal point to 1.
            this.AnnIsLinesTopAuto = true;
            this.Graticule.YSideAnnotationFormatType = "F1"; //limit the digits after decimal point to 1.
            this.m_TablePosition = 0;
        }
        #endregion
        #region private methods
        /// <summary>
        /// NumOfTraces is set before Traces[1] is read to build the reference trace.
        /// </summary>
        private void InitializeComponent()
        {
            #region Create
            m_ResultTypeLabel = new TextDisplay(string.Empty ,string.Empty);
            m_ResultTypeLabel.Name = "ResultTypeLabel";
            m_ResultTypeLabel.UseExternalFormat = true;

            NumOfTraces = 18; //NF Measurement calculates 18 traces in all
            m_RefTrace = new NoiseFigureRefTrace(this, "Reference", this.Traces[1]);
            #endregion
            #region Set Properties
            this.SuspendLayout();
            #endregion

            #region Add To Graph
            this.m_annotList.Add(this.m_ResultTypeLabel);
            #endregion

            #region Other Settings
            this.DataAsStrings = new string[] {
            ""};
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.GridText = new string[] {
            ""};
            this.IsChanged = false;
            this.Name = "NoiseFigureGraph";
            this.TitleFont = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,  ((System.Byte)(0))); 
            #endregion

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            // Hidden before the base draw, so the only position mark left is the caret that
            // DrawIndicator adds.
            Indicator.Visible = false;

            base.OnDrawAfterData(e);
            DrawIndicator(e.Graphics, this.Graticule, this.Traces);

            if (this.Traces[1].On)
            {
                // The reference labels span the current start to stop frequency.
                m_RefTrace.DrawLabels(e.Graphics, StartFrequency, StopFrequency);
            }


        }

        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            base.OnDrawAfterBackground(e);

            if (m_LabelFont == null)
            {
                // Created on the first paint and reused on later paints.
                m_LabelFont = PenBrushFontFactory.GetFont("Microsoft Sans Serif", 14.25f, FontStyle.Bold);
            }
            SizeF sz = Agilent.SA.Utils.ControlsHelper.MeasureStringSize(e.Graphics, m_ResultTypeLabel.FormatedString, m_LabelFont);

            // The width comes from the measured title text and the height is fixed at 25 pixels,
            // anchored at the graph's top-left corner.
            m_ResultTypeLabel.DrawArea = new System.Drawing.Rectangle(0, 0, (int)sz.Width, 25);


            if (m_ResultTypeLabel != null)
            {
                m_ResultTypeLabel.DrawStringLeftBackAccurate(e.Graphics, m_LabelFont, PenBrushFontFactory.GetSolidBrush(m_ResultTypeLabel.TextColor), AnnotationOn);
            }
        }

        /// <summary>
        /// Function to draw an indicator line when the table position changes.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="graticule"></param>
        /// <param name="traces"></param>
        public void DrawIndicator(Graphics g, GraticuleDisplay graticule, TraceDisplay traces)
        {
            // Stays -1 when trace 0 has no data, so the method returns without drawing.
            int tablePosition = -1;
            int mesTraceLength = 0;
            
            // The NoiseFigureRefTrace returns number of points with respect to the ref trace,
            // so if mesTrace is present, always use it.  Otherwise, if refTrace is present,
            // use it.  If they are not the same, probably the ref trace is stale, so that's OK.
            if (traces[0].RawData != null)
            {
                tablePosition = m_TablePosition - 1; // MATLAB is 1-based
                mesTraceLength = traces[0].RawData.Length;
            }

            if (tablePosition < 0)
            {
                // Not valid if measurement is off or in sweep transition
                return;
            }

            // With one point or fewer there is no span to divide, so it falls back to the length
            // of trace 1 and gives up if that is also too short.
            if (mesTraceLength <= 1)
            {
                if (traces[1].RawData != null)
                {
                    mesTraceLength = traces[1].RawData.Length;
                }
                if (mesTraceLength <= 1)
                {
                    // Not valid if measurement is off or in sweep transition
                    return;
                }
            }

            int percenttoX;
            if (tablePosition == 0)
            {
                percenttoX = graticule.Xorig;
            }
            else
            {
                // Example: position 51 gives index 50; with 101 points, Xorig 40 and width 800
                // this is 40 + 50/100*800 = 440. The last index lands on the right edge.
                percenttoX = (int)(graticule.Xorig + (double)tablePosition / (double)(mesTraceLength - 1) * graticule.DrawArea.Width );
            }
            int YBottom = graticule.DrawArea.Bottom;

            Color limitGreen = Color.FromArgb(0, 255, 0);
            Brush brush = PenBrushFontFactory.GetSolidBrush(limitGreen);
            Pen penGreen = new Pen(brush);

            //down arrow pointing at table position.
            Point PointUpLeft = new Point(percenttoX - 4, YBottom + 4);
            // The caret tip sits on the graticule's bottom edge, with arms 4 pixels below it and 4
            // pixels to each side.
            Point PointCenter = new Point(percenttoX, YBottom + 0);
            Point PointUpRight = new Point(percenttoX + 4, YBottom + 4);

            g.DrawLine(penGreen, PointUpLeft, PointCenter);
            g.DrawLine(penGreen, PointCenter, PointUpRight);

            //This will make it a "bold" marker
            //up
            PointUpLeft.X = PointUpLeft.X + 1;
            // The second pass is shifted one pixel inward and down, which thickens the caret.
            PointCenter.Y = PointCenter.Y + 1;
            PointUpRight.X = PointUpRight.X - 1;


            //down
            g.DrawLine(penGreen, PointUpLeft, PointCenter);
            g.DrawLine(penGreen, PointCenter, PointUpRight);
        }
        #endregion
    } //Graph Panel class
} //NameSpace
