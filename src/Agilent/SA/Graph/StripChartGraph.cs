/*
 * Draws a strip-chart time-domain graph with a side meter panel that shows current and maximum
 * detector power for three detectors, plus frequency, resolution bandwidth, reference offset and
 * stop-time labels. The constructor reads its parameters from the supplied data dictionary and
 * builds the annotation objects. Property setters that change displayed text call
 * CallOnDrawAfterBackground, which fetches preformatted power strings and the Y unit and then
 * requests a refresh from the after-background stage. OnDrawAfterBackground positions every label
 * relative to the graticule's draw area and paints it, switching between a normal and an expanded
 * meter layout through ExpandMeter. OnDrawAfterData adds the dirty marker and the floating marker
 * text, whose values are marshalled onto the control's thread.
 */
namespace Agilent.SA.Graph
{
    using Agilent.SA.Spectrum;
    using DrawEngine;
    using Xsa.Presentation.BaseColor;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.StripChart;
    using Agilent.SA.Spectrum.Presentation;
    using Agilent.SA.Utils;
    using Color = System.Drawing.Color;

    /// <summary>
    /// Extends TimeDomainGraph with the strip-chart meter panel. Every per-detector array below is
    /// sized for exactly three detectors and indexed 0 to 2.
    /// </summary>
    [DesignerCategory("")]
    public class StripChartGraph : TimeDomainGraph
    {
        /// <summary>
        /// The order of these calls matters. m_data must be assigned before InitializeComponent,
        /// which reads every parameter from it. InitializeDefaultAnnotations must run before
        /// InitializeCustomAnnotations, because the latter reads Graticule.YMarginTop (set to 55)
        /// and adds m_refOffset, which the former creates.
        /// </summary>
        public StripChartGraph(IDataDictionary data)
        {
            m_data = data;
            this.InitializeComponent();
            this.InitializeDefaultAnnotations();
            this.InitializeCustomAnnotations();
            this.InitializeHScrollBar();

            // Markers on this graph cannot be dragged.
            DragMode = MkrDragMode.None;
            Color[] cols = new Color[6];
            for (int i = 0; i < 5; i++)
            {
                cols[i] = Color.Red;
            }
            // Hands the colour array to the draw engine as its alternate colour set.
            CDraw.SetAltColors(cols);
        }

        #region windowsForm

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StripChartGraph
            // 
            this.DataAsStrings = new System.String[] {
				""};
            this.GridText = new System.String[] {
				""};
            this.IsChanged = false;
            this.Name = "StripChartGraph";
            this.Size = new System.Drawing.Size(552, 623);
            this.ResumeLayout(false);
            m_yUnit = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            m_maxPowerParam = m_data[Names.MaxDetectorPower] as IAmplitudeParameterArray;
            m_currPowerParam = m_data[Names.CurrDetectorPower] as IAmplitudeParameterArray;
            m_bargraphStateArray = m_data[Names.BargraphState] as IBooleanParameterArray;
            m_acqPoints = (IIntParameter)m_data[NameStrings.AcqPoints];
            m_sweepTime = (ITimeParameter)m_data[Names.MeasTime];
            m_xRefLevel = m_data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            m_dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
        }
        #endregion annotations
        #endregion

        /// <summary>
        /// InitializeDefaultAnnotations
        /// </summary>
        private void InitializeDefaultAnnotations()
        {
            // Sets fixed pixel margins: 40 left, 288 right, 55 top and 50 bottom. The wide right
            // margin leaves room for the meter panel; CallOnDrawAfterBackground later switches it
            // to 518 when the meter is expanded.
            this.Graticule.TitleFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
            this.Graticule.SideFont = PenBrushFontFactory.GetFont("Arial", 10);
            this.Graticule.XMarginLeft = X_MARGIN_LEFT;
            this.Graticule.XMarginRight = X_MARGIN_RIGHT;
            this.Graticule.YMarginTop = Y_MARGIN_TOP;
            this.Graticule.YMarginBottom = Y_MARGIN_BOTTOM;

            this.Coordinate.YScale = ScaleType.Linear;
            // The Y reference label is named "Ref" and has no unit type here;
            // CallOnDrawAfterBackground appends the YRef.Unit text to the parameter format
            // strings.
            this.YRef.Name = "Ref";

            this.YRef.UnitType = Agilent.SA.Types.YUnitType.None;

            // The reference offset label starts hidden with a value of 0. TurnOnScreenAnnotation
            // shows it only when its value is non-zero. It is placed 80 px right of the left
            // margin (x = 120) and 18 px down.
            m_refOffset = new TextDisplay("Ref Offset", "dB");
            this.m_refOffset.X = X_MARGIN_LEFT + 80;
            this.m_refOffset.Y = 18;
            this.m_refOffset.Value = 0.0;       // Ref Offset default = 0.0 dB.
            this.m_refOffset.FormatType = "F2";
            this.m_refOffset.Visible = false;
            // This graph has no centre-Y label.
            this.YCenter = null;

            // The X axis uses a linear scale, like Y.
            this.Coordinate.XScale = ScaleType.Linear;

            // strard point annot
            this.XLeftText.FormatedString = "{0:F2}s";
            // The left X label shows seconds with two decimals, so 1.5 reads "1.50s". The right X
            // label stays hidden, and m_stopX is drawn at the right end instead.
            this.XLeftText.FormatType = "F2";
            this.XLeftText.Visible = true;

            // stop point annot
            this.XRightText.Visible = false;

            this.Indicator.Visible = false;

            // Provides twelve marker slots. MarkerDisplay addresses them by zero-based index and
            // labels slot i as i + 1.
            this.CMarkers.Count = 12;
            this.CMarkers.IsAnnotVisible = false;
        }

        private void InitializeCustomAnnotations()
        {
            #region Spectrum.ResultDisplay

            // The result display shares the graph's Y unit converter. Its first line and its
            // result feed the two lines of the marker readout.
            this.m_resultDisplay = new ResultDisplay();
            this.m_resultDisplay.YUnitConvert = this.YUnitConversion;
            this.m_resultDisplay.XUnit = XUnitType.Unit;
            this.m_resultDisplay.FirstLine.FormatType = "F2";
            this.m_resultDisplay.FirstLine.FormatedString = "{0:F2}";
            this.MarkerReadOut.FirstLineText = this.m_resultDisplay.FirstLine;
            this.MarkerReadOut.SecondLineText = this.m_resultDisplay.Result;

            #endregion

            m_centFreq = new FreqDisplay("Frequency");
            m_resBW = new FreqDisplay("Res BW");

            // The stop label is right-aligned (StringAlignment.Far), so its X coordinate marks
            // where the text ends. Values show in seconds with two decimals.
            m_stopX = new TextDisplay("StopX", "s");
            m_stopX.Name = "";
            m_stopX.FormatedString = "{0:F2}s";
            m_stopX.FormatType = "F2";
            m_stopX.TextAlign = StringAlignment.Far;

            // The "Max" header is 80 by 25 px. With YMarginTop at 55 its initial y is 27; both
            // coordinates are overwritten at draw time.
            m_max = new SimpleTextDisplay("Max", 510, Graticule.YMarginTop - 28, 80, 25);

            // These are the max power labels, one per detector. CallOnDrawAfterBackground turns on
            // UseExternalFormat and replaces each FormatedString with a string built by
            // EmiGraphUtils, so the format set here only applies before the first such call.
            m_maxPower = new TextDisplay[3];
            m_maxPower[0] = new TextDisplay("MaxPower1", "");
            m_maxPower[0].Name = "";
            m_maxPower[0].FormatedString = "{0:F2}";
            m_maxPower[0].FormatType = "F2";
            m_maxPower[1] = new TextDisplay("MaxPower2", "");
            m_maxPower[1].Name = "";
            m_maxPower[1].FormatedString = "{0:F2}";
            m_maxPower[1].FormatType = "F2";
            m_maxPower[2] = new TextDisplay("MaxPower3", "");
            m_maxPower[2].Name = "";
            m_maxPower[2].FormatedString = "{0:F2}";
            m_maxPower[2].FormatType = "F2";

            // These are the current power labels, one per detector. They are set up the same way
            // as the max labels and are likewise replaced by external strings.
            m_currPower = new TextDisplay[3];
            m_currPower[0] = new TextDisplay("CurrPower1", "");
            m_currPower[0].Name = "";
            m_currPower[0].FormatedString = "{0:F2}";
            m_currPower[0].FormatType = "F2";
            m_currPower[1] = new TextDisplay("CurrPower2", "");
            m_currPower[1].Name = "";
            m_currPower[1].FormatedString = "{0:F2}";
            m_currPower[1].FormatType = "F2";
            m_currPower[2] = new TextDisplay("CurrPower3", "");
            m_currPower[2].Name = "";
            m_currPower[2].FormatedString = "{0:F2}";
            m_currPower[2].FormatType = "F2";

            // The unit label starts at y = 55 + 566 = 621. OnDrawAfterBackground recomputes both
            // of its coordinates for each layout.
            m_currPowerUnit = new SimpleTextDisplay("CurrentPowerUnit", 670, Graticule.YMarginTop + 566, 140, Y_MARGIN_BOTTOM);

            // These are the starting per-detector brushes. Each after-background draw replaces
            // them from the colour table for the current theme, so these colours stay in use only
            // while the theme matches none of the four handled cases.
            m_powerBrush = new Brush[3];
            m_powerBrush[0] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Yellow));
            m_powerBrush[1] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Turquoise));
            m_powerBrush[2] = PenBrushFontFactory.GetSolidBrush(Color.FromArgb(255, Color.Magenta));

            // Holds three visibility flags, cleared by TurnOffScreenAnnotation and exposed through
            // TextVisible.
            m_textVisible = new bool[3];

            m_detectorType = new SimpleTextDisplay[3];
            m_detectorTypeValue = new string[3];
            // The detector type labels start at y = 55 - 50 = 5. Their text comes from
            // m_detectorTypeValue in CallOnDrawAfterBackground.
            m_detectorType[0] = new SimpleTextDisplay("Detector1", 585, Graticule.YMarginTop - Y_MARGIN_BOTTOM, 90, Y_MARGIN_BOTTOM);
            m_detectorType[1] = new SimpleTextDisplay("Detector2", 665, Graticule.YMarginTop - Y_MARGIN_BOTTOM, 90, Y_MARGIN_BOTTOM);
            m_detectorType[2] = new SimpleTextDisplay("Detector3", 755, Graticule.YMarginTop - Y_MARGIN_BOTTOM, 90, Y_MARGIN_BOTTOM);

            // This 400 px wide frequency line is drawn only in the expanded meter layout.
            m_centFreqExpanded = new SimpleTextDisplay("Freq", 585, Graticule.YMarginTop - Y_MARGIN_BOTTOM, 400, Y_MARGIN_BOTTOM);

            // Registers the reference offset with the base graph's annotation list.
            this.m_annotList.Add(m_refOffset);
        }

        #region Draw

        /// <summary>
        /// Rebuilds the meter text and then redraws. m_yUnit and the parameter arrays must be
        /// non-null. The loop reads indexes 0 to 2 of both parameter arrays, of the strings
        /// returned by EmiGraphUtils and of m_detectorTypeValue, so each needs at least three
        /// entries.
        /// </summary>
        public void CallOnDrawAfterBackground()
        {
            string[] currPower;
            string[] maxPower;
            string yUnit;

            EmiGraphUtils.GetCurrAndMaxPwrWithUnit(m_yUnit.Value, m_bargraphStateArray, m_currPowerParam, m_maxPowerParam,
                out currPower, out maxPower, out yUnit);

            // Expanding the meter widens the right margin from 288 to 518 px. This shrinks the
            // graticule so the side panel has room for its larger fonts.
            this.Graticule.XMarginRight = this.ExpandMeter ? 518 : X_MARGIN_RIGHT;

            for (int i = 0; i < 3; i++)
            {
                // Convert the Max Power Array to appropriate yunit over mgmt of yunit
                m_maxPowerParam[i].AmplitudeUnit = m_yUnit;
                // Each parameter's own format becomes "{0:A4}" followed by the Y reference unit
                // text.
                m_maxPowerParam[i].FormatString = "{0:A4}" + this.YRef.Unit;
                // Add Y - Axis Unit Units to Labels.
                m_maxPower[i].UseExternalFormat = true;
                // The label prints the preformatted string exactly as EmiGraphUtils returned it.
                m_maxPower[i].FormatedString = maxPower[i];

                // Convert the Curr Power Array to appropriate yunit over mgmt of yunit
                m_currPowerParam[i].AmplitudeUnit = m_yUnit;
                m_currPowerParam[i].FormatString = "{0:A4}" + this.YRef.Unit;
                // Add Y - Axis Unit Units to Labels.
                m_currPower[i].UseExternalFormat = true;
                m_currPower[i].FormatedString = currPower[i];

                // Takes the detector name from the cached array. Until DetectorTypeText is set,
                // the entries of that array are null.
                m_detectorType[i].Name = m_detectorTypeValue[i];
            }

            m_currPowerUnit.Name = yUnit;
            // Refreshing from the after-background stage runs OnDrawAfterBackground, which re-lays
            // out and repaints all of these labels.
            this.Refresh(DrawEngine.RefreshType.AfterBackground);
        }

        private void InitializeHScrollBar()
        {
            // Creates a hidden scroll bar ranging from 0 to 100 with steps of 1. It starts at 100,
            // the right end. RTDHScrollBar exposes it, and HScrollBarWidth records its 522 px
            // width.
            this.m_hScrollBar = new System.Windows.Forms.HScrollBar();
            // 
            // hScrollBar
            // 
            this.m_hScrollBar.Location = new System.Drawing.Point(43, 568);
            this.m_hScrollBar.Size = new System.Drawing.Size(522, 10);
            this.m_hScrollBar.Maximum = 100;
            this.m_hScrollBar.Minimum = 0;
            this.m_hScrollBar.Name = "scrSize";
            this.m_hScrollBar.TabIndex = 1;
            this.m_hScrollBar.Value = 100;
            this.m_hScrollBar.SmallChange = 1;
            this.m_hScrollBar.LargeChange = 1;
            m_hScrollBar.Value = m_hScrollBar.Maximum;
            this.m_hScrollBar.Visible = false;
            this.Add(m_hScrollBar);
            this.HScrollBarWidth = m_hScrollBar.Width;
        }

        public void EnableScrollBar(bool enabled)
        {
            m_hScrollBar.Enabled = enabled;
        }

        protected override void OnDrawBeforeData(DrawEngine.DrawTraceEventArgs e)
        {
            base.OnDrawBeforeData(e);
        }

        /// <summary>
        /// Lays out and paints the side panel after the background. Every panel X position is an
        /// offset from Graticule.DrawArea.Width, so the panel follows the right edge of the
        /// graticule when the margins change.
        /// </summary>
        protected override void OnDrawAfterBackground(DrawEngine.DrawTraceEventArgs e)
        {
            this.m_stopX.X = Width - Graticule.XMarginRight - 200;

            base.OnDrawAfterBackground(e);
            // Labels are drawn only once the control has been created.
            if (this.Created)
            {
                Font fontLargeBold = PenBrushFontFactory.GetFont("Arial", 24, FontStyle.Bold);
                Font fontMedBold = PenBrushFontFactory.GetFont("Arial", 18, FontStyle.Bold);
                Font annotFont = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
                Font annotFont12 = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);

                for (int i = 0; i < 3; i++)
                {
                    // Picks the brushes from the current theme. Black uses traceFlat (orange,
                    // turquoise, magenta), Flat uses traceFlatM (all black), Mono3D uses trace3D
                    // and Mono uses trace3DM (greys). Any other theme keeps the previous brushes.
                    switch (this.Themes.CurrentValue)
                    {
                        case ColorThemes.Type.Black:
                            this.m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(traceFlat[i]);
                            break;
                        case ColorThemes.Type.Flat:
                            this.m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(traceFlatM[i]);
                            break;
                        case ColorThemes.Type.Mono3D:
                            this.m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(trace3D[i]);
                            break;
                        case ColorThemes.Type.Mono:
                            this.m_powerBrush[i] = PenBrushFontFactory.GetSolidBrush(trace3DM[i]);
                            break;
                    }
                }

                Brush annotBrush = PenBrushFontFactory.GetSolidBrush(this.Themes.NormalAnnotColor);

                // The reference offset is drawn before the layout branch below sets its position,
                // so a position change there takes effect on the next paint.
                this.m_refOffset.DrawString(e.Graphics, annotFont12, annotBrush, this.AnnotationOn);

                this.m_resBW.X = 0;
                // The Res BW label sits 25 px (4 * 6 + 1) below the bottom of the graticule at the
                // left edge.
                this.m_resBW.Y = Graticule.Yorig + Graticule.Height + 4 * 6 + 1;  // 6 is the font Y size 
                this.m_resBW.DrawString(e.Graphics, annotFont12, annotBrush, this.AnnotationOn);
                //
                this.m_stopX.X = this.Graticule.DrawArea.Width + X_MARGIN_LEFT;
                this.m_stopX.Y = Graticule.Yorig + Graticule.Height + 2;    // 2 + graticule bottom match y-axis label
                this.m_stopX.DrawString(e.Graphics, annotFont, annotBrush, this.AnnotationOn);
                //
                this.m_max.X = this.Graticule.DrawArea.Width + 20;
                this.m_max.Y = Graticule.Yorig - 24;
                this.m_maxPower[0].X = this.Graticule.DrawArea.Width + 70;
                this.m_maxPower[1].X = this.Graticule.DrawArea.Width + 155;
                this.m_maxPower[2].X = this.Graticule.DrawArea.Width + 240;
                // The max values sit 8 px above the graticule top when expanded and 28 px above it
                // otherwise.
                this.m_maxPower[0].Y = this.m_maxPower[1].Y = this.m_maxPower[2].Y = this.ExpandMeter ? Graticule.Yorig - 8 : Graticule.Yorig - 28;
                this.m_currPower[0].X = this.Graticule.DrawArea.Width + 73;
                this.m_currPower[1].X = this.Graticule.DrawArea.Width + 158;
                this.m_currPower[2].X = this.Graticule.DrawArea.Width + 244;
                // The current values line up with the Y-axis labels, 2 px below the graticule
                // bottom.
                this.m_currPower[0].Y = this.m_currPower[1].Y = this.m_currPower[2].Y = Graticule.Yorig + Graticule.Height + 2;          // 2 + graticule bottom match y-axis label
                //
                this.m_detectorType[0].X = this.Graticule.DrawArea.Width + 70;
                this.m_detectorType[1].X = this.Graticule.DrawArea.Width + 153;
                this.m_detectorType[2].X = this.Graticule.DrawArea.Width + 240;
                this.m_detectorType[0].Y = this.m_detectorType[1].Y = this.m_detectorType[2].Y = Graticule.Yorig - Y_MARGIN_BOTTOM;
                //
                if (this.ExpandMeter == false)
                {
                    this.m_refOffset.X = X_MARGIN_LEFT + 80;
                    this.m_refOffset.Y = 18;
                    this.YRef.X = X_MARGIN_LEFT + 80;
                    this.YRef.Y = this.Graticule.YMarginTop - 28 + 6;         // 6 matches annot ref font size

                    this.m_max.DrawString(e.Graphics, annotFont12, annotBrush, this.AnnotationOn);
                    //
                    for (int i = 0; i < 3; i++)
                    {
                        // A detector whose bargraph state is false has all three of its labels
                        // skipped.
                        if (this.m_bargraphStateArray[i].Value == true)
                        {
                            m_maxPower[i].DrawString(e.Graphics, fontMedBold, m_powerBrush[i], this.AnnotationOn);
                            m_currPower[i].DrawString(e.Graphics, annotFont12, m_powerBrush[i], this.AnnotationOn);
                            m_detectorType[i].DrawString(e.Graphics, annotFont12, m_powerBrush[i], this.AnnotationOn);
                        }
                    }
                    // Places the unit at the draw area width plus 155, 25 px below the graticule
                    // bottom.
                    this.m_currPowerUnit.X = this.Graticule.DrawArea.Width + 155;
                    this.m_currPowerUnit.Y = Graticule.Yorig + Graticule.Height + 4 * 6 + 1;  // 6 is the font Y size 
                    this.m_currPowerUnit.DrawString(e.Graphics, annotFont12, annotBrush, this.AnnotationOn);
                }
                else
                {
                    // The expanded layout moves the reference labels 50 px left of the graticule
                    // origin and shows the large frequency line instead of the per-detector
                    // labels.
                    this.m_refOffset.X = Graticule.Xorig - Y_MARGIN_BOTTOM;
                    this.m_refOffset.Y = Graticule.Yorig - 208 + 80;
                    this.YRef.X = Graticule.Xorig - Y_MARGIN_BOTTOM;
                    this.YRef.Y = Graticule.Yorig - X_MARGIN_LEFT;
                    //
                    this.m_centFreqExpanded.X = this.Graticule.DrawArea.Width + 120;
                    this.m_centFreqExpanded.Y = Graticule.Yorig - Y_MARGIN_BOTTOM;
                    this.m_centFreqExpanded.DrawString(e.Graphics, fontLargeBold, annotBrush, this.AnnotationOn);
                    //
                    float xx = e.Graphics.MeasureString(m_currPowerUnit.Name, fontLargeBold).Width;
                    this.m_currPowerUnit.X = (this.Width - (int)this.Graticule.DrawArea.Width - (int)xx) / 2 + this.Graticule.DrawArea.Width;
                    this.m_currPowerUnit.Y = Graticule.Yorig + Graticule.Height + 10;
                    this.m_currPowerUnit.DrawString(e.Graphics, fontLargeBold, annotBrush, this.AnnotationOn);
                }
            }
        }

        protected override void OnDrawAfterData(DrawEngine.DrawTraceEventArgs e)
        {
            // Visibility is read from the parameter before the base draw, so the base trace and
            // marker drawing sees the current state.
            this.DirtyMarker.Visible = (bool)this.m_dirtyMarker.Value;
            base.OnDrawAfterData(e);          // Trace & Marker

            if (this.DirtyMarker.Visible)
            {
                // The dirty marker font is created once and then reused.
                if (this.DirtyMarkerFont == null)
                {
                    this.DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
                }
                // The dirty marker goes at the right edge of the draw area, 5 px below the
                // graticule top.
                this.DirtyMarker.X = this.Graticule.DrawArea.Width;
                this.DirtyMarker.Y = Graticule.Yorig + 5;
                this.DirtyMarker.DrawString(e.Graphics, this.DirtyMarkerFont, true);
            }

            // floraing marker's annotation, outside markerdisplay
            if (m_markerXAnnotation != null)
            {
                // Right-aligns the floating marker text to the control width, with the X line at y
                // 8 and the Y line at y 24, in lime. Nothing is drawn while the X annotation is
                // null.
                Graphics g = e.Graphics;
                float cx = g.MeasureString(m_markerXAnnotation, Arial12B).Width;
                g.DrawString(m_markerXAnnotation, Arial12B, Brushes.Lime, Width - cx, 8);
                cx = g.MeasureString(m_markerYAnnotation, Arial12B).Width;
                g.DrawString(m_markerYAnnotation, Arial12B, Brushes.Lime, Width - cx, 24);
            }
        }

        protected override void UpdateMarkerText(System.Drawing.Graphics g)
        {
            // IsDelta follows the mode of the selected marker. SelectedMarker is treated as
            // 1-based here, hence the minus 1.
            if (this.Markers[this.SelectedMarker - 1].Mode == MarkerMode.Delta)
            {
                MarkerResults.IsDelta = true;
            }
            else
            {
                MarkerResults.IsDelta = false;
            }

            if (this.m_resultDisplay != null)
                m_resultDisplay.Update(this.AnnotationOn);

            // Draws the readout starting 20 px right of the draw area.
            MarkerReadOut.UpdateMarkerText(g, this.AnnotationOn, Graticule.DrawArea.Width + 20, false);
        }

        /// <summary>
        /// Updates marker slot i from its mode. Off hides the slot and returns without touching its
        /// other settings. The marker matching selected is lime and the others white.
        /// </summary>
        public void MarkerDisplay(int i, Agilent.SA.Types.MarkerMode mode, int trace, int reference, int selected)
        {
            if (mode == Agilent.SA.Types.MarkerMode.Off)
            {
                this.CMarkers[i].Visible = false;
                return;
            }
            this.CMarkers[i].Trace = trace;
            this.CMarkers[i].Visible = true;

            this.CMarkers[i].Color = (i == selected) ? Color.Lime : Color.White;
            // Flat markers are not snapped to data points and use the NoneFlat shape.
            if (mode == Agilent.SA.Types.MarkerMode.Flat)
            {
                this.CMarkers[i].Shape = DrawEngine.MkrShapeType.NoneFlat;
                this.CMarkers[i].IsOnDataPoint = false;

                this.CMarkers[i].Text = (i + 1).ToString();
            }
            else if (mode == Agilent.SA.Types.MarkerMode.Discrete)
            {
                // Discrete markers snap to data points and are filled when selected, hollow
                // otherwise.
                this.CMarkers[i].IsOnDataPoint = true;
                this.CMarkers[i].Shape = (i == selected) ? DrawEngine.MkrShapeType.Filled : DrawEngine.MkrShapeType.Hollow;
                this.CMarkers[i].Text = (i + 1).ToString();
            }
            else
            {
                // Any other mode is labelled with its reference. For example, i = 2 with reference
                // 1 gives "3Δ1".
                this.CMarkers[i].IsOnDataPoint = true;
                this.CMarkers[i].Shape = (i == selected) ? DrawEngine.MkrShapeType.Filled : DrawEngine.MkrShapeType.Hollow;
                this.CMarkers[i].Text = (i + 1).ToString() + "Δ" + reference.ToString();
            }

        }

        public void ThemeChanged(Agilent.SA.Types.Themes themes)
        {
            // Maps the application theme onto the four graph themes. LightAndDark shares Black,
            // and Default shares Mono3D. An unlisted value leaves the theme unchanged. The brushes
            // follow the new theme on the next after-background draw.
            switch (themes)
            {
                case Agilent.SA.Types.Themes.Black:
                case Agilent.SA.Types.Themes.LightAndDark:
                    this.Themes.CurrentValue = ColorThemes.Type.Black;
                    break;
                case Agilent.SA.Types.Themes.Flat:
                    this.Themes.CurrentValue = ColorThemes.Type.Flat;
                    break;
                case Agilent.SA.Types.Themes.Mono3D:
                case Agilent.SA.Types.Themes.Default:
                    this.Themes.CurrentValue = ColorThemes.Type.Mono3D;
                    break;
                case Agilent.SA.Types.Themes.Mono:
                    this.Themes.CurrentValue = ColorThemes.Type.Mono;
                    break;
            }


        }

        #endregion draw

        #region member variables
        protected IIntParameter m_acqPoints;
        //////////////////////////////////////////////////////////////////////////
        private static readonly Color[] trace3D = 
            {
				Color.FromArgb(255, 255,   0), // 0: yellow 
				Color.FromArgb(  0, 255, 255), // 1: turquoise
				Color.FromArgb(255,   0, 255), // 2: magenta
			};
        /// <summary>
        /// These per-detector colour tables are indexed 0 to 2 and chosen by theme in
        /// OnDrawAfterBackground. Despite its name, traceFlat serves the Black theme.
        /// </summary>
        private static readonly Color[] traceFlat = 
		{
			Color.FromArgb(255, 162,   0), // 0: yello 
			Color.FromArgb(  0, 255, 255), // 1: turquoise
			Color.FromArgb(255,   0, 255), // 2: magenta
		};
        private static readonly Color[] trace3DM = 
			{
				Color.FromArgb(248, 248, 248), // 0: white             
				Color.FromArgb(229, 229, 229), // 1: gray
				Color.FromArgb( 145, 145, 145), // 2: dark gray
			};
        private static readonly Color[] traceFlatM = 
			{
				Color.Black,
				Color.Black,
				Color.Black,
			};
        /// <summary>
        /// This single bold font is shared by all instances and used for the floating marker text.
        /// </summary>
        private static Font Arial12B = new Font("Arial", 12f, FontStyle.Bold);
        ////////////////////////////////////////////////////////////////////////////
        //flag for fft mode check;
        private bool m_rbwMode = true;
        //
        IAmplitudeUnitParameter m_yUnit;
        IAmplitudeParameterArray m_maxPowerParam;
        IAmplitudeParameterArray m_currPowerParam;
        IBooleanParameterArray m_bargraphStateArray;
        /// <summary>
        /// Each brush index matches a detector index in the power and detector label arrays.
        /// </summary>
        Brush[] m_powerBrush;
        SimpleTextDisplay m_max;
        TextDisplay m_stopX;
        TextDisplay m_refOffset;
        bool[] m_textVisible;
        TextDisplay[] m_maxPower;
        TextDisplay[] m_currPower;
        FreqDisplay m_centFreq;
        FreqDisplay m_resBW;
        SimpleTextDisplay m_currPowerUnit;
        SimpleTextDisplay[] m_detectorType;
        string[] m_detectorTypeValue;   // cached value for detector type to ensure that it is displayed

        /// <summary>
        /// This data dictionary is the source of every parameter read in InitializeComponent.
        /// </summary>
        private IDataDictionary m_data;

        private ResultDisplay m_resultDisplay;
        protected IDoubleParameter m_xRefLevel;
        protected ITimeParameter m_xScalePerDiv;
        protected ITimeParameter m_sweepTime;

        // floating marker's annotation, outside markerdisplay, using to align with other spectrum analyzer
        // when it is null ; do not display
        private string m_markerXAnnotation;
        private string m_markerYAnnotation;

        // Scrollbar for RTD
        private HScrollBar m_hScrollBar;
        /// <summary>
        /// Holds the scroll bar width recorded at creation time.
        /// </summary>
        private int m_hScrollBarWidth;

        #region DirtyMarker
        /// <summary>
        /// OnDrawAfterData reads this parameter on each draw to decide whether to show the dirty
        /// marker.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;
        #endregion
        #endregion member variables

        /// <summary>
        /// Pixel margins. X_MARGIN_LEFT also serves as an offset when positioning the reference
        /// labels.
        /// </summary>
        public const int X_MARGIN_LEFT = 40;
        public const int X_MARGIN_RIGHT = 288;
        public const int Y_MARGIN_TOP = 55;                 // 4+25+20+6
        public const int Y_MARGIN_BOTTOM = 50;
        private bool m_expandMeter = false;
        private SimpleTextDisplay m_centFreqExpanded;

        #region properties

        #region Marker Results

        /// <summary>
        /// Exposes the scroll bar created in InitializeHScrollBar.
        /// </summary>
        public HScrollBar RTDHScrollBar
        {
            get
            {
                return m_hScrollBar;
            }
        }

        /// <summary>
        /// Setting the centre frequency stores it and re-lays out the meter.
        /// </summary>
        public double CentFreqText
        {
            get { return m_centFreq.Value; }
            set
            {
                m_centFreq.Value = value;
                CallOnDrawAfterBackground();
            }
        }

        /// <summary>
        /// The setter prefixes "Freq ", so setting "1 GHz" stores and returns "Freq 1 GHz".
        /// </summary>
        public string CentFreqExtendedText
        {
            get { return m_centFreqExpanded.Name; }
            set
            {
                m_centFreqExpanded.Name = "Freq " + value;
                CallOnDrawAfterBackground();
            }
        }

        public double ResBWText
        {
            get { return m_resBW.Value; }
            set
            {
                m_resBW.Value = value;
                CallOnDrawAfterBackground();
            }
        }

        /// <summary>
        /// Setting this only changes the label; a false value marks it as "#Res BW". No redraw is
        /// requested here.
        /// </summary>
        public bool RbwMode
        {
            get { return m_rbwMode; }
            set
            {
                m_rbwMode = value;
                if (m_rbwMode)
                {
                    m_resBW.Name = "Res BW";
                }
                else
                {
                    m_resBW.Name = "#Res BW";
                }
            }
        }

        /// <summary>
        /// This write-only setter overrides the label chosen by RbwMode and redraws.
        /// </summary>
        public string ResBWNameText
        {
            set
            {
                m_resBW.Name = value;
                CallOnDrawAfterBackground();
            }
        }

        /// <summary>
        /// The setter keeps the caller's array reference itself rather than a copy. The array must
        /// hold at least three entries, because CallOnDrawAfterBackground reads indexes 0 to 2.
        /// </summary>
        public string[] DetectorTypeText
        {
            get { return m_detectorTypeValue; }
            set
            {
                m_detectorTypeValue = value;
                CallOnDrawAfterBackground();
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
            set
            {
                m_stopX.Unit = this.XRightText.Unit;
                m_stopX.Value = this.XRightText.Value;
                m_stopX.DisplayValue = this.XRightText.DisplayValue;
                CallOnDrawAfterBackground();
            }
        }
        /// <summary>
        /// Gives access to the result display that feeds the marker readout lines.
        /// </summary>
        public ResultDisplay MarkerResults
        {
            get { return m_resultDisplay; }
        }

        /// <summary>
        /// The setter queues the assignment and an Invalidate onto the control's thread through
        /// ControlsHelper.SafeBeginInvoke. If that throws InvalidOperationException while the graph
        /// is being set up, the value is dropped. A null value hides both floating lines.
        /// </summary>
        public string MarkerXAnnotation
        {
            get { return m_markerXAnnotation; }
            set
            {
                try
                {
                    ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
                    {
                        m_markerXAnnotation = value;
                        this.Invalidate();
                    });
                }
                catch (InvalidOperationException)
                {
                    //swallow InvalidOperationException: this exception is thrown when the graph is still setting up
                }
            }
        }

        /// <summary>
        /// The Y line is queued the same way but appears only while the X annotation is non-null.
        /// </summary>
        public string MarkerYAnnotation
        {
            get { return m_markerYAnnotation; }
            set
            {
                try
                {
                    ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
                    {
                        m_markerYAnnotation = value;
                        this.Invalidate();
                    });
                }
                catch (InvalidOperationException)
                {
                    //swallow InvalidOperationException: this exception is thrown when the graph is still setting up
                }
            }
        }
        #endregion
        /// <summary>
        /// Used by RTD Adapter to set the Graph YUnitConversion and not initialize
        /// it to the default of dBm.
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsYLinUnit()
        {
            // Asks the result display's unit converter whether the graph's current Y unit is
            // linear.
            return m_resultDisplay.YUnitConvert.IsLinUnit(this.YUnitConversion.CurrentUnit);
        }

        public int HScrollBarWidth
        {
            get { return m_hScrollBarWidth; }
            set { m_hScrollBarWidth = value; }
        }

        public TextDisplay RefOffset
        {
            get { return m_refOffset; }
            set { m_refOffset = value; }
        }

        /// <summary>
        /// Used to expand the  meter to use available black bars inside shadow of app
        /// </summary>
        public bool ExpandMeter
        {
            // Changing the expanded state re-lays out the meter immediately, which includes
            // switching the right margin.
            get { return m_expandMeter; }
            set
            {
                m_expandMeter = value;
                CallOnDrawAfterBackground();
            }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Restores the left, top and bottom margins but leaves the right margin alone, since
        /// CallOnDrawAfterBackground controls it. The right X label stays hidden because m_stopX
        /// replaces it.
        /// </summary>
        public void TurnOnScreenAnnotation()
        {
            this.YRef.Visible = true;
            this.XLeftText.Visible = true;
            this.m_stopX.Visible = true;
            this.m_resBW.Visible = true;
            this.Graticule.ShowAnnot = true;
            this.Graticule.XMarginLeft = X_MARGIN_LEFT;
            this.Graticule.YMarginTop = Y_MARGIN_TOP;
            this.Graticule.YMarginBottom = Y_MARGIN_BOTTOM;
            this.m_centFreqExpanded.Visible = true;
            if (m_refOffset.Value != 0)
            {
                this.m_refOffset.Visible = true;
            }
        }

        /// <summary>
        /// Zeroes the left, top and bottom margins so the graticule takes that space, hides every
        /// text label and clears the three text visibility flags.
        /// </summary>
        public void TurnOffScreenAnnotation()
        {
            this.YRef.Visible = false;
            this.XLeftText.Visible = false;
            this.XRightText.Visible = false;
            this.m_stopX.Visible = false;
            this.m_resBW.Visible = false;
            this.Graticule.ShowAnnot = false;
            this.Graticule.XMarginLeft = 0;
            this.Graticule.YMarginTop = 0;
            this.Graticule.YMarginBottom = 0;
            this.m_refOffset.Visible = false;
            this.m_centFreqExpanded.Visible = false;

            for (int i = 0; i < 3; i++)
            {
                m_textVisible[i] = false;
            }
        }
        #endregion methods
    }
}
