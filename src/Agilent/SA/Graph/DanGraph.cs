/*
 * Draws a time-domain disturbance graph: a log-amplitude, linear-time plot with reference, offset,
 * resolution-bandwidth and stop-time annotations, a vertical indicator line, numbered markers and
 * marker readouts. The constructor reads its parameters from the data dictionary it is given and
 * builds the annotation objects. Owners then push values through the properties, each of which
 * requests an annotation refresh. The draw-engine overrides place and paint the custom text in the
 * background, before-data and after-data passes. The start parameter hides the time-axis labels
 * while it is true, and the screen-annotation methods hide or restore labels together with the
 * graticule margins.
 */
namespace Agilent.SA.Graph 
{
  using System;
  using Xsa.Presentation;
  using Agilent.SA.Graph.DrawEngine;
  using Agilent.SA.Spectrum;
  using Agilent.SA.Types;
  using Agilent.SA.InstInterfaces;
  using Agilent.SA.Gpsa;
  using System.Drawing;
  using System.ComponentModel;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using Agilent.SA.Graph.DrawEngine.Trace;
  using Agilent.SA.Measurements.DisturbanceAnalyzer;
  using Keysight.SA.Data;
  using Agilent.SA.Utils;
  /// <summary>
  /// Summary description for DanGraph.
  /// </summary>
  [DesignerCategory("")]  // the designer won't allow lines to edit
  public class DanGraph : TimeDomainGraph
  {
    /// <summary>
    /// Graticule margins in pixels, applied at start-up and again by TurnOnScreenAnnotation;
    /// TurnOffScreenAnnotation zeroes every margin here except the right one.
    /// </summary>
    public const int X_MARGIN_LEFT = 40;
    public const int X_MARGIN_RIGHT = 276;
    public const int Y_MARGIN_TOP = 55;
    public const int Y_MARGIN_BOTTOM = 50;

    private static readonly System.Drawing.Color[] trace3D =
        {
            System.Drawing.Color.FromArgb(255, 255, 0),  //yellow
            System.Drawing.Color.FromArgb(0, 255, 255),    //cyan
            System.Drawing.Color.FromArgb(255, 0, 255),   // magenta
        };
    private static readonly System.Drawing.Color[] traceFlat =
        {
            System.Drawing.Color.FromArgb(255, 162, 0),   //Orange
            System.Drawing.Color.FromArgb(0, 255, 255),     //cyan
            System.Drawing.Color.FromArgb(255, 0, 255),   //magenta
        };
    private static readonly System.Drawing.Color[] trace3DM =
        {
            System.Drawing.Color.FromArgb(248, 248, 248),
            System.Drawing.Color.FromArgb(229, 229, 229),
            System.Drawing.Color.FromArgb(145, 145, 145),
        };
    private static readonly System.Drawing.Color[] traceFlatM =
        {
            System.Drawing.Color.Black,   //black
            System.Drawing.Color.Black,   //black
            System.Drawing.Color.Black,   //black
        };

    private FreqDisplay m_centFreq;
    private FreqDisplay m_resBW;
    private FreqDisplay m_videoBW;
    private TextDisplay m_stopX;
    private TextDisplay m_refOffset;
    /// <summary>
    /// True shows the bandwidth label as "Res BW", false as "#Res BW".
    /// </summary>
    private bool m_rbwMode = true;
    private string[] m_detectorTypeValue;
    private IAmplitudeUnitParameter m_yUnit;
    private IImpedanceParameter m_imp;
    private IAmplitudeParameterArray m_maxPowerParam;
    private IAmplitudeParameterArray m_currPowerParam;
    private IBooleanParameterArray m_traceStateArray;
    private IBooleanParameter m_isStart;
    private IBooleanParameter m_DisturbanceAnalyzerCont;
    /// <summary>
    /// Per-trace text flags; TurnOffScreenAnnotation clears them by trace index.
    /// </summary>
    private bool[] m_textVisible;
    private IDataDictionary m_data;
    private Agilent.SA.Spectrum.ResultDisplay m_resultDisplay;

    protected IDoubleParameter m_xRefLevel;
    protected ITimeParameter m_xScalePerDiv;
    protected ITimeParameter m_sweepTime;
    protected IIntParameter m_acqPoints;




    private string m_markerXAnnotation;
    private string m_markerYAnnotation;
    private HScrollBar m_hScrollBar;
    private static Font Arial12B = new Font("Arial", 12, FontStyle.Bold);
    
    /// <summary>
    /// Set from the scroll bar's width when it is built, 522 pixels by default.
    /// </summary>
    private int m_hScrollBarWidth;     // Width of the realtime scroll bar

    /// <summary>
    /// Blue vertical line at x = 5.0 by default, drawn only while the measurement is neither
    /// started nor continuous.
    /// </summary>
    private VertDisplayLine m_distIndicatorLine;
    private IBooleanParameter m_screenAnnotationVisible;

    private IBooleanParameter m_dirtyMarker;

    public DanGraph(IDataDictionary data) 
    {

        // Must be stored before InitializeComponent, which reads every parameter from this
        // dictionary.
        m_data = data;

        // Order matters: InitializeDefaultAnnotations creates m_refOffset, which
        // InitializeCustomAnnotations then adds to the annotation list.
        InitializeComponent();
        InitializeDefaultAnnotations();
        InitializeCustomAnnotations();
        InitializeHScrollBar();

        // Markers can be dragged along the time axis only.
        DragMode = MkrDragMode.XOnly;

        // Disturbance alt colors - all red
        System.Drawing.Color[] colorList = new System.Drawing.Color[6];
        for (int i = 0; i < 5; i++)
        {
            colorList[i] = Color.Red;
        }
        CDraw.SetAltColors(colorList);     
    }

    private void InitializeComponent() 
    {
      this.SuspendLayout();
      // 
      // DanGraph
      // 
      this.DataAsStrings = new string[] {
                                          ""};
      this.GridText = new string[] {
                                     ""};
      this.IsChanged = false;
      this.Name = "DanGraph";
      this.Size = new System.Drawing.Size(580, 623);

      this.ResumeLayout(false);

      m_imp = m_data["Impedance"] as IImpedanceParameter;

      m_yUnit = m_data[NameStrings.YAxisUnit] as IAmplitudeUnitParameter;

      m_maxPowerParam = m_data[Names.MaxDetectorPower] as IAmplitudeParameterArray;
      m_currPowerParam = m_data[Names.CurrDetectorPower] as IAmplitudeParameterArray;
      m_traceStateArray = m_data[NameStrings.TraceState] as IBooleanParameterArray;
      
      m_acqPoints = (IIntParameter)m_data[NameStrings.AcqPoints];
      m_sweepTime = (ITimeParameter)m_data[NameStrings.MeasTime];

      m_xRefLevel = m_data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
      m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
      
      m_isStart = m_data.SafeGet<IBooleanParameter>(NameStrings.m_isStart);
      m_DisturbanceAnalyzerCont = m_data[NameStrings.DisturbanceAnalyzerCont] as IBooleanParameter;

      m_screenAnnotationVisible = m_data["ScreenAnnotState"] as IBooleanParameter;
      m_dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
      m_isStart.AfterValueChanged += new EventHandler(IsStart_ValueChanged);
    }

    /// <summary>
    /// Shows the left time label and the stop-time label only while the start parameter is false,
    /// and hides both while it is true.
    /// </summary>
    void IsStart_ValueChanged(object sender, EventArgs e)
    {
      if (m_isStart.Value)
      {
        XLeftText.Visible = false;
        m_stopX.Visible = false;
      }
      else
      {
        XLeftText.Visible = true;
        m_stopX.Visible = true;
      }
    }

        //***********************************************************************
        /// <summary>Initialize default annotations.</summary>
        //***********************************************************************

        private void InitializeDefaultAnnotations()
    {
      // (-1/2) graticule decorations
      Graticule.TitleFont = PenBrushFontFactory.GetFont("Arial", 12, System.Drawing.FontStyle.Bold);
      // Fonts come from a shared factory rather than being created here.
      Graticule.SideFont = PenBrushFontFactory.GetFont("Arial", 10);

      // decendants can change margins to resize drawarea
      this.Graticule.XMarginLeft = X_MARGIN_LEFT;
      this.Graticule.XMarginRight = X_MARGIN_RIGHT;
      this.Graticule.YMarginTop = Y_MARGIN_TOP;
      this.Graticule.YMarginBottom = Y_MARGIN_BOTTOM;

      // Amplitude axis is logarithmic, time axis linear.
      this.Coordinate.YScale = ScaleType.Log;

      // (n/2) default text items - row 0
      YRef.Name = "Ref";
      YRef.UnitType = YUnitType.Amplitude;
      YRef.X = 120;
      // Places the reference label 22 pixels above the plot; with the default 55-pixel top margin
      // that is y = 33.
      YRef.Y = Graticule.YMarginTop - 22;

      // Ref Offset
      m_refOffset = new TextDisplay("Ref Offset", "dB");
      m_refOffset.X = 120;
      m_refOffset.Y = 18  ;
      m_refOffset.Value = 0.0;
      m_refOffset.FormatType = "F2";
      // Starts hidden; TurnOnScreenAnnotation shows it only when its value is non-zero.
      m_refOffset.Visible = false;

      // Y center 
      this.YCenter = null;

      this.Coordinate.XScale = ScaleType.Linear;

      // row 9 left
      this.XLeftText.FormatedString = "{0:F2}s";
      this.XLeftText.FormatType = "F2";
      this.XLeftText.Visible = true;


      // (n/2) default text items - right
      this.XRightText.Visible = false;

      // (n/2) indicators
      this.Indicator.Visible = false;

      // (M) markers

      // graph currently needs to know how many markers previous
      this.CMarkers.Count = 12;
      // Marker annotations are hidden here because marker text is drawn by the readout and the
      // corner annotation strings instead.
      this.CMarkers.IsAnnotVisible = false;

      //Line
      m_distIndicatorLine = new VertDisplayLine();
      m_distIndicatorLine.LineColor = Color.FromArgb(36, 131, 225);
      m_distIndicatorLine.Value = 5.0;
      m_distIndicatorLine.Visible = true;

    }

        //***********************************************************************
        /// <summary>Initialize custom annotations.</summary>
        //***********************************************************************

        private void InitializeCustomAnnotations()
    {
      // The result display converts amplitudes through the graph's own Y-unit converter and
      // formats time with two decimals; its lines become the marker readout.
      m_resultDisplay = new Agilent.SA.Spectrum.ResultDisplay();
      m_resultDisplay.YUnitConvert = this.YUnitConversion;
      m_resultDisplay.XUnit = XUnitType.TimeSH;
      m_resultDisplay.FirstLine.FormatType = "F2";
      m_resultDisplay.FirstLine.FormatedString = "{0:F2}";

      this.MarkerReadOut.FirstLineText = m_resultDisplay.FirstLine;
      this.MarkerReadOut.SecondLineText = m_resultDisplay.Result;

      //row 6 custom
      m_centFreq = new FreqDisplay("Frequency");

      //row 10 custom
      m_resBW = new FreqDisplay("Res BW");

      m_videoBW = new FreqDisplay("VBW");

      this.m_stopX = new TextDisplay("StopX", "s");
      // An empty name leaves only the formatted value, such as "10.00s", on screen.
      m_stopX.Name = "";
      m_stopX.FormatedString = "{0:F2}s";
      m_stopX.FormatType = "F2";
      // Far alignment lets the stop label sit against the right end of the time axis, positioned
      // in OnDrawAfterBackground.
      m_stopX.TextAlign = StringAlignment.Far;

      m_textVisible = new bool[3];
      // Adding the offset label to m_annotList keeps it in the draw engine's z-order along with
      // the other annotations.
      m_annotList.Add(m_refOffset);
    }

        //***********************************************************************
        /// <summary>Call on draw after background.</summary>
        //***********************************************************************

        public void CallOnDrawAfterBackground()
    {
      // Property setters call this so that new values show up the next time annotations are
      // repainted.
      this.Refresh(RefreshType.Annotation);
    }

        //***********************************************************************
        /// <summary>Initialize h scroll bar.</summary>
        //***********************************************************************

        private void InitializeHScrollBar()
    {
      m_hScrollBar = new HScrollBar();
      // Hidden 522-by-10 bar below the plot, range 0 to 100, starting at its maximum so the view
      // begins at the newest end.
      m_hScrollBar.Location = new Point(43, 568);
      m_hScrollBar.Size = new Size(522, 10);
      m_hScrollBar.Maximum = 100;
      m_hScrollBar.Minimum = 0;
      m_hScrollBar.Name = "scrSize";
      m_hScrollBar.TabIndex = 1;
      m_hScrollBar.Value = 100;
      m_hScrollBar.SmallChange = 1;
      m_hScrollBar.LargeChange = 1;
      m_hScrollBar.Value = m_hScrollBar.Maximum;
      m_hScrollBar.Visible = false;
      this.Add(m_hScrollBar);

      // Records the bar's width for callers that lay out around it.
      this.HScrollBarWidth = m_hScrollBar.Width;
    }

        //***********************************************************************
        /// <summary>Enable or disable the scroll bar.</summary>
        ///
        /// <param name="enabled"> true to enable, false to disable.</param>
        //***********************************************************************
        
        public void EnableScrollBar(bool enabled)
    {
      m_hScrollBar.Enabled = enabled;
    }

        //***********************************************************************
        /// <summary>change val value.</summary>
        ///
        /// <param name="val"> The val.</param>
        ///
        /// <returns>.</returns>
        //***********************************************************************

        private double ConvertTimeValue(double val)
    {
      double temp = 0;

      if (val == 0 || val > 1.0)
        temp = val;
      else if (val > 0.001)
        temp = val / 0.001;
      else if (val > 0.000001)
        temp = val / 0.000001;
      else
        temp = val / 0.000000001;

      return temp;
    }

        //***********************************************************************
        /// <summary>Executes the 'before data' action.</summary>
        ///
        /// <param name="e"> Draw trace event information.</param>
        //***********************************************************************

        protected override void OnDrawBeforeData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
    {
      // Both parameters must be false; the line is drawn in the before-data pass, ahead of the
      // base drawing.
      if (m_distIndicatorLine.Visible && !m_isStart.Value && !m_DisturbanceAnalyzerCont.Value)
      {
        m_distIndicatorLine.Draw(this.Coordinate, e.Graphics);
      }
      base.OnDrawBeforeData(e);
    }
        
        //***********************************************************************
        /// <summary>Executes the 'draw after background' action.</summary>
        ///
        /// <param name="e"> Draw trace event information.</param>
        //***********************************************************************

        protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
        {
            // XRightText X is set before base.OnDrawAfterBackground
            XRightText.X = this.Width - this.Graticule.XMarginRight - 200; //$ hard-coded screen width to standardize position of annotation text

            base.OnDrawAfterBackground(e);

            // Custom text is drawn only once the control's window exists.
            if (this.Created)
            {
                System.Drawing.Font Arial18B = PenBrushFontFactory.GetFont("Arial", 18, System.Drawing.FontStyle.Bold);
                System.Drawing.Font Arial14B = PenBrushFontFactory.GetFont("Arial", 14, System.Drawing.FontStyle.Bold);
                System.Drawing.Font Arial12B = PenBrushFontFactory.GetFont("Arial", 12, System.Drawing.FontStyle.Bold);

                // draw annotation
                System.Drawing.Brush brush = PenBrushFontFactory.GetSolidBrush(Themes.NormalAnnotColor);

                // title block -- items to be drawn last
                m_refOffset.DrawString(e.Graphics, Arial12B, brush, this.AnnotationOn);

                // row 10 left
                m_resBW.X = 0;
                // Bandwidth label sits at the far left, 25 pixels below the bottom of the
                // graticule.
                m_resBW.Y = Graticule.Yorig + Graticule.Height + 25;
                m_resBW.DrawString(e.Graphics, Arial12B, brush, this.AnnotationOn);

                // row 10 right
                m_stopX.X = Graticule.DrawArea.Width + X_MARGIN_LEFT;
                m_stopX.Y = Graticule.Yorig + Graticule.Height + 2;
                m_stopX.DrawString(e.Graphics, Arial14B, brush, this.AnnotationOn);
            }
        }

        //***********************************************************************
        /// <summary>Executes the 'draw after data' action.</summary>
        ///
        /// <param name="e"> Draw trace event information.</param>
        //***********************************************************************

        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            // Dirty-marker visibility is read from its parameter on every pass, so a change shows
            // up on the next repaint.
            DirtyMarker.Visible = m_dirtyMarker.Value;
            // (none) let draw engine take care of maintaining z-order placement for custom annotations
            base.OnDrawAfterData(e);

            if (this.DirtyMarker.Visible)
            {
                // The 30-point font is created once and then reused.
                if (this.DirtyMarkerFont == null)
                {
                    this.DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
                }
                this.DirtyMarker.X = Graticule.DrawArea.Width;
                this.DirtyMarker.Y = Graticule.Yorig + 5;
                this.DirtyMarker.DrawString(e.Graphics, this.DirtyMarkerFont, true);
            }

            // Both corner strings are right-aligned to the control's edge by measuring their
            // width, X at y = 8 and Y at y = 24, in lime.
            if (m_markerXAnnotation != null)
            {
                Graphics g = e.Graphics;
                //draw full marker, but print only the mag
                float xWidth = g.MeasureString(m_markerXAnnotation, Arial12B).Width;
                g.DrawString(m_markerXAnnotation, Arial12B, Brushes.Lime, this.Width - xWidth + 0, 8);
                xWidth = g.MeasureString(m_markerYAnnotation, Arial12B).Width;
                g.DrawString(m_markerYAnnotation, Arial12B, Brushes.Lime, this.Width - xWidth + 0, 24);
            }
        }
        //***********************************************************************
        /// <summary>Updates the marker text.</summary>
        ///
        /// <param name="g"> The Graphics to process.</param>
        //***********************************************************************

        protected override void UpdateMarkerText(Graphics g)
        {
         // SelectedMarker is one-based, so marker 1 is at index 0; the delta flag changes how the
         // result display formats the readout.
         if (Markers[SelectedMarker - 1].Mode == MarkerMode.Delta)
            MarkerResults.IsDelta = true;
         else
             MarkerResults.IsDelta = false;

                if (m_resultDisplay != null)
                {
                    // The result display is refreshed before the readout draws its lines.
                    m_resultDisplay.Update(AnnotationOn); 
                } 
                this.MarkerReadOut.UpdateMarkerText(g, this.AnnotationOn, 540, false);
        }

        //***********************************************************************
        /// <summary>Marker display.</summary>
        ///
        /// <param name="i">        Zero-based index of the marker.</param>
        /// <param name="mode">     The mode.</param>
        /// <param name="trace">    The trace.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="selected"> The selected.</param>
        //***********************************************************************

        public void MarkerDisplay(int i, Agilent.SA.Types.MarkerMode mode, int trace, int reference, int selected)
        {
            // Off hides the marker and leaves its other settings as they are.
            if (mode == Agilent.SA.Types.MarkerMode.Off)
            {
                this.CMarkers[i].Visible = false;
                return;
            }

            this.CMarkers[i].Trace = trace;
            this.CMarkers[i].Visible = true;
            // The selected marker is drawn lime and the rest white.
            this.CMarkers[i].Color = (i == selected) ? System.Drawing.Color.Lime : System.Drawing.Color.White;

            if (mode == Agilent.SA.Types.MarkerMode.PeakSearch)
            {
                // Peak-search markers use the peak shape and are not snapped to a data point.
                this.CMarkers[i].Shape = MkrShapeType.Peak;
                this.CMarkers[i].IsOnDataPoint = false;
                this.CMarkers[i].Text = (i + 1).ToString();
                return;
            }

            if (mode == Agilent.SA.Types.MarkerMode.Normal)
            {
                this.CMarkers[i].IsOnDataPoint = true;
                this.CMarkers[i].Shape = (i == selected) ? MkrShapeType.TriangleInverted : MkrShapeType.Triangle;
                this.CMarkers[i].Text = (i + 1).ToString();
                return;
            }

            // Any mode other than Off, PeakSearch or Normal is drawn as a delta marker; for i = 2
            // and reference = 1 the label is "3Δ1".
            this.CMarkers[i].IsOnDataPoint = true;
            this.CMarkers[i].Shape = (i == selected) ? MkrShapeType.TriangleInverted : MkrShapeType.Triangle;
            this.CMarkers[i].Text = (i + 1).ToString() + "Δ" + reference.ToString();
        }
        #region colors

        // set color theme using provided IGC method
         public void ThemeChanged(Types.Themes themes)
         {
             switch (themes)
             {
                 case Types.Themes.Cyberpunk:
                 case Types.Themes.Northstar:
                     this.Themes.CurrentValue = ColorThemes.Type.Black;
                     break;
                 case Types.Themes.Midnight:
                     this.Themes.CurrentValue = ColorThemes.Type.White;
                     break;
                 case Types.Themes.Evening:
                 case Types.Themes.Morning:
                     this.Themes.CurrentValue = ColorThemes.Type.Blue;
                     break;
                 case Types.Themes.Classic:
                     this.Themes.CurrentValue = ColorThemes.Type.Freescale;
                     break;
             }
         }

        //*************
        // Spectrogram Changes

        public HScrollBar RTDHScrollBar
        {
            get { return m_hScrollBar; }
        }
        /// <summary>
        /// Stores the frequency value and requests an annotation refresh.
        /// </summary>
        public double CentFreqText
        {
            get { return m_centFreq.Value; }
            set 
            {
                m_centFreq.Value = value;
                this.CallOnDrawAfterBackground();
            }
        }
        public double ResBWText
        {
            get { return m_resBW.Value; }
            set
            {
                m_resBW.Value = value;
                this.CallOnDrawAfterBackground();
            }
        }

        //**** RBW settings ********
        public bool RbwMode
        {
            get { return m_rbwMode; }
            // Only the label name changes here, and no refresh is requested; the new name appears
            // on the next annotation repaint.
            set 
            {
                m_rbwMode = value;
                m_resBW.Name = m_rbwMode ? "Res BW" : "#Res BW";
            }
        }
        /// <summary>
        /// Replaces the bandwidth label name outright, overriding the name RbwMode chose, and
        /// requests a refresh.
        /// </summary>
        public string ResBWNameText
        {
            set
            {
                m_resBW.Name = value;
                this.CallOnDrawAfterBackground();
            }
        }
        public string[] DetectorTypeText
        {
            get { return m_detectorTypeValue; }
            set
            {
                // Stores the array reference that was passed in.
                m_detectorTypeValue = value;
                this.CallOnDrawAfterBackground();
            }
        }
        public bool[] TextVisible
        {
            get { return m_textVisible; }
            set { m_textVisible = value; }
        }
        public double StopX
        {
            get { return m_stopX.Value; }
            // Copies unit, value and display value from the right-hand time text rather than from
            // the assigned value.
            set 
            {
                m_stopX.Unit = XRightText.Unit;
                m_stopX.Value = XRightText.Value;
                m_stopX.DisplayValue = XRightText.DisplayValue;
                this.CallOnDrawAfterBackground();
            }
        }

        public Agilent.SA.Spectrum.ResultDisplay MarkerResults
        {
            get { return m_resultDisplay; }
        }

    /// <summary>
    ///  Used to draw the marker X text in the upper right corner.
    /// </summary>
    public string MarkerXAnnotation
    {
      get { return m_markerXAnnotation; }
      set
      {
          // The setter only queues the assignment on the control's thread through SafeBeginInvoke,
          // so the getter may return the previous string until that delegate runs. If posting
          // fails with InvalidOperationException, the string is dropped.
          try
          {
              ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
              {
                  m_markerXAnnotation = value;
                  this.Invalidate();
              });
          }
          catch (System.InvalidOperationException) { }
      }
    }

    /// <summary>
    ///  Used to draw the marker Y text in the upper right corner.
    /// </summary>
    public string MarkerYAnnotation
    {
      get { return m_markerYAnnotation; }
      set
      {
          try
          {
              // Same deferred assignment and repaint as MarkerXAnnotation, for the Y line drawn 16
              // pixels lower.
              ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
              {
                  m_markerYAnnotation = value;
                  this.Invalidate();
              });
          }
          catch (System.InvalidOperationException) { }
      }
    }

    //*********

    public bool IsYLinUnit()
    {
            // Asks the result display's converter whether the graph's current Y unit is linear.
            return m_resultDisplay.YUnitConvert.IsLinUnit(this.YUnitConversion.CurrentUnit);
    }

    public int HScrollBarWidth
    {
        get { return m_hScrollBarWidth; }
        set { m_hScrollBarWidth = value; }
    }

    public TextDisplay RefOffset
    {
        get { return this.m_refOffset; }
        set { this.m_refOffset = value; }
    }

    //****
    public bool DistIndicatorLineVisible
    {
        set { m_distIndicatorLine.Visible = value; }
    }

    public double DistIndicatorLineValue
    {
        set { m_distIndicatorLine.Value = value; }
    }

    //***********************************************************************
    /// <summary>Turn on screen annotation.</summary>
    //***********************************************************************

    public void TurnOnScreenAnnotation()
    {
        // Restores the left, top and bottom margins; the right margin is never changed by either
        // method.
        this.YRef.Visible = true;
        this.XLeftText.Visible = true;
        m_stopX.Visible = true;
        m_resBW.Visible = true;
        this.Graticule.ShowAnnot = true;
        Graticule.XMarginLeft = X_MARGIN_LEFT;
        Graticule.YMarginTop = Y_MARGIN_TOP;
        Graticule.YMarginBottom = Y_MARGIN_BOTTOM;
        // A zero reference offset stays hidden.
        if (m_refOffset.Value != 0.0)
        {
            m_refOffset.Visible = true;
        }

    }

    //***********************************************************************
    /// <summary>Turn off screen annotation.</summary>
    //***********************************************************************

    public void TurnOffScreenAnnotation()
    {
        // Collapsing the margins to zero lets the plot fill the space the annotations used.
        this.YRef.Visible = false;
        this.XLeftText.Visible = false;
        this.XRightText.Visible = false;
        m_stopX.Visible = false;
        m_resBW.Visible = false;
        this.Graticule.ShowAnnot = false;
        Graticule.XMarginLeft = 0;
        Graticule.YMarginTop = 0;
        Graticule.YMarginBottom = 0;
        m_refOffset.Visible = false;

        // Clears one text flag per measurement trace.
        for (int i = 0; i < DanMeasurement.TRACE_NUM; i++)
        {
            m_textVisible[i] = false;
        }
    }

    #endregion
    }
}
