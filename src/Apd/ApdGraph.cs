/*
 * Draws an APD chart on top of DisplayBase, with an 8-division Y axis labelled by hand as powers
 * of ten from 10^0 down to 10^-8, a 10-division X axis whose 11 labels come from XGridValues, and
 * RBW, measurement-time and reference-level texts. The owner pushes values in through the
 * properties, and the framework's draw callbacks read them on each paint. OnDrawAfterBackground
 * draws the left legend and exponent labels and sets the bottom text rows. OnDrawAfterData draws
 * the dirty marker, X labels and texts, then limit points and per-trace pass/fail lines. Limit
 * arrays are indexed up to ApdMeasurement.LIMIT_NUM and trace results up to TRACE_NUM.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.GpsaTypes;
    using Agilent.SA.Types;
	using Keysight.SA.Data;
	using ArrayTrace = Agilent.SA.Graph.ArrayTrace;
    using TextDisplay = Agilent.SA.Graph.TextDisplay;
    using Agilent.SA.GpsaEngine;
    using ScaleType = Agilent.SA.Graph.ScaleType;

	/// <summary>
	/// ApdGraph is a derived class from DisplayBase
	/// </summary>
    [DesignerCategory("")]	// Fix for FxCop issue
    public class ApdGraph : DisplayBase
    {
        private Font textMediumFont;
        private FreqDisplay m_rbwText;
        private TimeDisplay m_measTimeText;
        private IDictionary m_data;
        /// <summary>
        /// Used for the coordinate and graticule division counts and for the pixel spacing of the
        /// nine exponent labels, one per grid line from 0 to 8.
        /// </summary>
        private readonly int Y_DIVISION = 8;
        private double m_XStartValue;
        private SimpleTextDisplay m_xAxisAnnot;
        private IAmplitudeParameter m_RefLevel;
        private bool m_PreampOnOff;
        private bool m_rbwMode = true;
       
        /// <summary>
        /// Holds one label per X grid line (10 divisions give 11 lines). It is drawn reversed, so
        /// index 10 is leftmost and index 0 rightmost. Null or empty entries draw as empty text,
        /// but the array itself needs at least 11 entries.
        /// </summary>
        private string[] m_XGridValues;
        private int m_XScalePDiv;

        /// <summary>
        /// Holds, per limit, an index into Traces. That trace's colour tints the limit dot, and its
        /// On state decides whether the pass/fail list is drawn.
        /// </summary>
        private int[] m_limitTrace;
        private bool[] m_limitOn;
        /// <summary>
        /// A value of 2 marks a failed limit and draws a "+" at the matching EOverLimit/POverLimit
        /// point; other values draw no sign.
        /// </summary>
        private int[] m_limitPassFail;
        /// <summary>
        /// Holds one result per trace: 0 draws nothing, 1 draws "Pass", and any other value draws
        /// "Fail".
        /// </summary>
        private int[] m_tracePassFail;
        
        // For limit circle drawing
        private double[] m_ELimit;
        /// <summary>
        /// Pairs by index with m_ELimit; the pair is the X/Y data-space centre of the limit dot,
        /// mapped to pixels through Coordinate.XTransform and YTransform.
        /// </summary>
        private double[] m_PLimit;
        // For limit sign over drawing
        private double[] m_EOverLimit;
        /// <summary>
        /// Pairs by index with m_EOverLimit as the data-space point where the "+" sign for a failed
        /// limit is placed.
        /// </summary>
        private double[] m_POverLimit;

        private SimpleTextDisplay m_yAxisLegend;
        /// <summary>
        /// The "10" base and the exponent text beside it are single display objects that are moved
        /// and redrawn once per grid line on each paint.
        /// </summary>
        private SimpleTextDisplay m_prbltyTen;
        private SimpleTextDisplay m_prbltySuperscript;
        private TextDisplay m_RefLvlLegend;

        /// <summary>
        /// A single "+" display reused for every failing limit; its X and Y are overwritten before
        /// each draw.
        /// </summary>
        SimpleTextDisplay m_overLimitSign;

        /// <summary>
        /// The designer container, created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
		
        /// <summary>
        /// Runs InitializeComponent first, so that Height already has the designer value of 328
        /// when the text displays below are placed. It then configures axes, fonts and colours and
        /// allocates every limit and result array at its fixed size.
        /// </summary>
        public ApdGraph(IDictionary data) {
            m_data = data;
            InitializeComponent();
            this.YCenter = null;
            this.Graticule.ShowScalePDiv = false;
            this.Coordinate.YDivision = this.Y_DIVISION;
            this.Graticule.YDivision = this.Y_DIVISION;
            this.Graticule.AnnotUnit = "%";
			this.Graticule.ShowAnnot = false;
                        // Container Initialization
			m_RefLevel = new AmplitudeParameter();
			
			// Ten X divisions match the 11 slots of m_XGridValues and the 11-label loop in
			// OnDrawAfterData.
			Graticule.XDivision = 10;

            this.Graticule.SideFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Regular);
			// The 90-pixel left margin leaves room for the vertical legend at X 11 and the
			// exponent labels at X 52 and 73. It is also the origin of the X label positions.
			this.Graticule.XMarginLeft = 90;
			
			m_XGridValues = new string[11];

			XRightText.Unit = "Amplitude(dBµV/m)"; 
            this.XRightText.Visible = false;
            this.XLeftText.Visible = false;

            this.ValueFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Regular);
			this.TitleFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Regular);

			this.Coordinate.TopClipPercent = 0.5;
            this.Coordinate.BottomClipPercent = 0.5;

			this.YRef.Visible = false;
			this.Graticule.ShowScalePDiv = false;
			this.Graticule.ShowYScaleType = false;
			this.Graticule.ShowYBottomAnnot = true;
			this.Graticule.ShowYTopAnnot = true;

			this.Graticule.AnnotColor = System.Drawing.Color.White;
			this.Coordinate.YScale = ScaleType.Linear;			
			this.Graticule.XMarginRight = 40;	

            this.Coordinate.IsLinLogAuto = true;

			// Sets the starting X range to -90..10. The Y range of 1E-08..1 spans the same decades
			// as the 10^-8..10^0 labels drawn by hand.
			SetUpXRange(-90, 10);
			SetUpYRange(1E-08, 1);

            // Trace 1 is cyan and trace 2 is magenta; each ViewColor is the same hue at about half
            // intensity.
            this.Traces[1].NormalColor = System.Drawing.Color.FromArgb(0, 255, 255);
            this.Traces[1].ViewColor = System.Drawing.Color.FromArgb(0, 127, 127); 
            this.Traces[2].NormalColor = System.Drawing.Color.FromArgb(255, 0, 255);
            this.Traces[2].ViewColor = System.Drawing.Color.FromArgb(127, 0, 127);

            // The marker is drawn in OnDrawAfterData with a font created the first time it is
            // needed.
            this.DirtyMarker.Visible = true;
            this.DirtyMarker.TextColor = System.Drawing.Color.Yellow;
                        
            this.textMediumFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            this.m_rbwText = new FreqDisplay("Res BW");
            this.m_rbwText.FormatedString = "{0:F12}Hz";

			this.m_measTimeText = new TimeDisplay("Meas Time");
            // The Y position is computed once from the construction-time Height: (328 - 380) / 2 =
            // -26. Only the legend's Height is updated later, in OnDrawAfterBackground.
            m_yAxisLegend = new SimpleTextDisplay("Probability of Time Exceeding Abscissa", 11, (this.Height - 380) / 2, 40, 420);
            m_prbltyTen = new SimpleTextDisplay("10", 52, this.Graticule.YMarginTop, 0, 0);
            m_prbltySuperscript = new SimpleTextDisplay("0", 73, this.Graticule.YMarginTop - 15, 0, 0);
            // Placed at the right edge of the draw area; OnDrawAfterData resets X and Y on every
            // paint, so these start values only hold until then.
            m_RefLvlLegend = new TextDisplay("Ref", "dBµV", Graticule.DrawArea.Right, Height - 275, 0, 0);
            m_RefLvlLegend.UseExternalFormat = true;

			// Container Initialization for Limits
            m_limitTrace = new int[ApdMeasurement.LIMIT_NUM];
            m_limitOn = new bool[ApdMeasurement.LIMIT_NUM];
            m_limitPassFail = new int[ApdMeasurement.LIMIT_NUM];
            // Trace results are sized by TRACE_NUM, while every other array here is sized by
            // LIMIT_NUM.
            m_tracePassFail = new int[ApdMeasurement.TRACE_NUM];
            
            m_ELimit = new double[ApdMeasurement.LIMIT_NUM];
            m_PLimit = new double[ApdMeasurement.LIMIT_NUM];

            m_EOverLimit = new double[ApdMeasurement.LIMIT_NUM];
            m_POverLimit = new double[ApdMeasurement.LIMIT_NUM];
            
            // Starts at 0,0; its real position is set per failing limit while drawing.
            m_overLimitSign = new SimpleTextDisplay("+", 0, 0, 0, 0);
		}
        public double RBW
        {
            get { return this.m_rbwText.Value; }
            set { this.m_rbwText.Value = value; }

        }

        public bool RbwMode
        {
            get { return m_rbwMode; }
            set { 
                m_rbwMode = value;
                // True shows the label "Res BW"; false shows "#Res BW". The value text is
                // unaffected.
                if (m_rbwMode)
                {
                    this.m_rbwText.Name = "Res BW";
                }
                else
                {
                    this.m_rbwText.Name = "#Res BW";
                }
            }

        }
        public double MeasTime
        {
            get { return this.m_measTimeText.Value; }
            set { this.m_measTimeText.Value = value; }

        }
        public string[] XGridValues
        {
            get { return m_XGridValues; }
            set { this.m_XGridValues = value; }

        }

        public double XStartValue
        {
            get { return m_XStartValue; }
            set { m_XStartValue = value; }

        }

        public IAmplitudeParameter RefLevel
        {
            get { return m_RefLevel; }
            set { m_RefLevel = value; }

        }

        public bool PreampOnOff
        {
            get { return m_PreampOnOff; }
            set { m_PreampOnOff = value; }

        }
        public int XScalePDiv
        {
            get { return m_XScalePDiv; }
            set { m_XScalePDiv = value; }

        }
      
        /// <summary>
        /// Each array setter replaces the reference without copying. The draw loops index these
        /// arrays up to LIMIT_NUM or TRACE_NUM, so a replacement must be at least that long.
        /// </summary>
        public bool[] LimitOn
        {
            get { return m_limitOn; }
            set { m_limitOn = value; }
        }

        public int[] LimitTrace
        {
            get { return m_limitTrace; }
            set { m_limitTrace = value; }
        }

        public double[] ELimit
        {
            get { return m_ELimit; }
            set { m_ELimit = value; }
        }

        public double[] PLimit
        {
            get { return m_PLimit; }
            set { m_PLimit = value; }
        }

        public int[] LimitPassFail
        {
            get { return m_limitPassFail; }
            set { m_limitPassFail = value; }
        }

        public int[] TracePassFail
        {
            get { return m_tracePassFail; }
            set { m_tracePassFail = value; }
        }

        public double[] EOverLimit
        {
            get { return m_EOverLimit; }
            set { m_EOverLimit = value; }
        }

        public double[] POverLimit
        {
            get { return m_POverLimit; }
            set { m_POverLimit = value; }
        }
        public TextDisplay RefLvlLegend
        {
            get { return m_RefLvlLegend; }
            set { m_RefLvlLegend = value; }
        }
        /// <summary>
        /// Width - 40 matches the right margin used to right-align the measurement-time text.
        /// </summary>
        protected override void UpdateMarkerText(System.Drawing.Graphics g)
        {
            // This call usually just updates the text in MarkerReadOut.Text.
            // It is used in the callback to do any post-processing on those
            // strings that may be necessary for the user interface.
            this.MarkerReadOut.UpdateMarkerText(g, this.AnnotationOn, this.Width-40, false);            
        }
        protected override void OnDrawAfterBackground(DrawTraceEventArgs e) {

            base.OnDrawAfterBackground(e);
            
            // Nothing is drawn until the control's window handle exists.
            if(Created) {
                Font litleMediumFont = PenBrushFontFactory.GetFont("Arial", 15, FontStyle.Bold);
                Font mediumFont = PenBrushFontFactory.GetFont("Arial", 15, FontStyle.Bold);
                Font smallFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Regular);
                Font verysmallFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Regular);
                                
                // Gives the pixel height of one Y division. For example, a draw area 285 high
                // gives (285 - 5) / 8 = 35.
                int yBar = Convert.ToInt32((this.Graticule.DrawArea.Height-5) / Y_DIVISION);
                //left side display
                this.m_yAxisLegend.Height = Math.Max(this.Height - 100, 420);
				// The legend height is kept at no less than 420 so the vertical text still fits on
				// short controls.
				this.m_yAxisLegend.DrawVerticalString(e.Graphics, litleMediumFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn, false);
                // set prbltyTen axis probability
                for (int i = 0; i < 9; i++)
				{
                    this.m_prbltyTen.X = 52;
                    // The "10" sits 10 pixels above each of the 9 grid lines, starting at
                    // YMarginTop.
                    this.m_prbltyTen.Y = this.Graticule.YMarginTop + yBar * i - 10;
				    this.m_prbltyTen.DrawString(e.Graphics, verysmallFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn);
				}

				// set prbltySuperscript axis probability
                for( int i = 0 ; i < 9 ; i ++ ) 
				{
					// Loop index i yields exponents "0", "-1" … "-8". Each is drawn 5 pixels
					// higher than its base so it reads as a superscript.
					this.m_prbltySuperscript.Name = (-1 * i).ToString();
                    this.m_prbltySuperscript.X = 73;
                    this.m_prbltySuperscript.Y = this.Graticule.YMarginTop + yBar * i - 15;
				    this.m_prbltySuperscript.DrawString(e.Graphics, verysmallFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn);
				}
				// set bottem Freq BW
                this.m_rbwText.X = 85;
                // Both bottom texts sit 24 pixels below the graticule. The time text's X is set in
                // OnDrawAfterData because it depends on the width of the rendered string.
                this.m_rbwText.Y = this.Graticule.Height + this.Graticule.Yorig + 24;
                this.m_measTimeText.Y = this.Graticule.Height + this.Graticule.Yorig + 24;
            }
        }
        protected override void OnDrawAfterData(DrawTraceEventArgs e) {

            base.OnDrawAfterData(e);
            Font mediumFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
            Font mediumLightFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Regular);
            Font verysmallFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Regular);
            #region Draw Dirty Text
            if (this.DirtyMarker.Visible)
            {
                // The dirty-marker font is created once and reused on later paints.
                if (DirtyMarkerFont == null)
                {
                    DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
                }

                // Places the marker at 95% of the control width, 10 pixels below the graticule
                // origin.
                this.DirtyMarker.X = (int)(Width * .95);
                this.DirtyMarker.Y = this.Graticule.Yorig + 10;
                this.DirtyMarker.DrawString(e.Graphics, this.DirtyMarkerFont, true);
            }
            #endregion
			// Dynamically update the 11 file grid text
            int xBar = Convert.ToInt32((this.Graticule.DrawArea.Width - 20) / 10);

            // Label i shows m_XGridValues[10 - i] at XMarginLeft + xBar * i - 10. With a margin of
            // 90 and a draw area 820 wide, xBar is 80, so labels run from X 80 to X 880. A new
            // display object is created for each label on each paint.
            for (int i = 0; i < 11; i++)
            {
                this.m_xAxisAnnot = new SimpleTextDisplay((string.IsNullOrEmpty(m_XGridValues[10 - i])) ? string.Empty : m_XGridValues[10 - i].ToString(), Graticule.XMarginLeft + xBar * i - 10, Graticule.DrawArea.Height + 5 + 53, 0, 0);
				this.m_xAxisAnnot.DrawString(e.Graphics, verysmallFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn);
            }
            #region reference showing
            this.m_RefLvlLegend.X = Graticule.DrawArea.Right;
			this.m_RefLvlLegend.Y = Height - 275;
            this.m_RefLvlLegend.DrawVerticalString(e.Graphics, mediumFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn, true);
			this.m_rbwText.DrawString(e.Graphics, textMediumFont, mediumLightFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn);
            // Right-aligns the time text 40 pixels from the edge, using the measured width of
            // FormatedString in textMediumFont.
            this.m_measTimeText.X = this.Width - 40 - e.Graphics.MeasureString(this.m_measTimeText.FormatedString, textMediumFont).ToSize().Width;
			this.m_measTimeText.DrawString(e.Graphics, textMediumFont, mediumLightFont, PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor), this.AnnotationOn);
			#endregion  endregion
			#region Draw limits
            // Becomes true only when at least one enabled limit belongs to a trace that is On.
            bool lmtOn = false;
            // This red brush is used only for the "+" signs of failed limits.
            SolidBrush brush = new SolidBrush(Color.Red);

            // Get bigger Font with Times New Roman Type
            Font fnt = PenBrushFontFactory.GetFont("Times New Roman", 30, FontStyle.Regular);
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                if (m_limitOn[i])
                {
                    if (this.Traces[m_limitTrace[i]].On)
                    {
                        lmtOn = true;
                    }
                    // sharp change to twice transparency
                    SolidBrush LmtTrBrush = new SolidBrush(RGBHSL.ModifySaturation(this.Traces.Items[m_limitTrace[i]].NormalColor, 0.35));

                    // Draws a 10 × 10 dot centred on the limit point, in the owning trace's
                    // NormalColor passed through RGBHSL.ModifySaturation with 0.35.
                    e.Graphics.FillEllipse(LmtTrBrush, this.Coordinate.XTransform(m_ELimit[i]) - 5, this.Coordinate.YTransform(m_PLimit[i]) - 5, 10, 10);
                    if (m_limitPassFail[i] == 2) //if limit failure, display a " +" mark
                    {
                        // The -10 and -8 offsets centre the "+" glyph on its point.
                        this.m_overLimitSign.Y = this.Coordinate.YTransform(this.m_POverLimit[i]) - 10;
                        this.m_overLimitSign.X = this.Coordinate.XTransform(this.m_EOverLimit[i]) - 8;
                        this.m_overLimitSign.DrawString(e.Graphics, mediumFont, brush, true);
                    }
                }
            }
            // if return false, that means limit is set to ON, but the Active trace is not limited trace
            if (!lmtOn)
            {
                // Enabled limits still have their dots and signs drawn above; only the pass/fail
                // list is skipped.
                return;
            }

            // Lines start just inside the top-left of the graticule and are 19 pixels apart. Only
            // traces with a nonzero result take a line, so results for traces 1 and 3 draw on two
            // consecutive lines with no gap.
            using (Font LargerFont = new Font("Microsoft Sans Serif", (float)(14)))
            {
                float xPos = Graticule.XMarginLeft + 7;
                float yPos = Graticule.YMarginTop + 10;
                // Every TracePassFail entry is checked, so each trace's result is shown.
                for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
                {
                    if (m_tracePassFail[i] != 0)
                    {
                        if (m_tracePassFail[i] == 1) // If the trace passed a limit test
                        {
                            using (Brush greenBrush = new SolidBrush(Themes.PassColor))
                            {
                                e.Graphics.DrawString("Trace "+(i+1).ToString()+" " + "Pass", LargerFont, greenBrush, xPos, yPos);
                            }
                        }
                        else // Trace failed a limit test
                        {
                            // The fail colour is taken from the first entry of CDraw.AltColor.
                            using (Brush redBrush = new SolidBrush((Color)(CDraw.AltColor[0])))
                            {
                                e.Graphics.DrawString("Trace " + (i + 1).ToString() + " " + "Fail", LargerFont, redBrush, xPos, yPos);
                            }
                        }
                        yPos += (float)19;
                    }
                }
            }
			#endregion
        }

        /// <summary>
        /// Disposal
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // The designer container is released only on an explicit dispose; the base class is
            // disposed in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }				
            }   
            base.Dispose( disposing );
        }
        /// <summary>
        /// This method is necessary for the designer.
        /// </summary>
        private void InitializeComponent() {
            this.DataAsStrings = new string[] { "" };
            this.GridText = new string[] { "" };
            this.IsChanged = false;
            this.Name = "ApdGraph";
            this.Size = new System.Drawing.Size(464, 328);
            this.components = new System.ComponentModel.Container();
        }
    }
}
