/*
 * Hosts a single DanAnalysisResult graph that shows a disturbance analysis measurement's click
 * statistics as text fields. The constructor runs in a fixed order: InitializeComponent reads the
 * theme and builds and configures the graph, InitializeDataObject and CreateAdapter fetch named
 * parameters from the data dictionary, and InitializeGraph sizes the graph. UpdateResults is the
 * refresh entry point. It copies click counts, rate, limit, Lq, duration and rule states from the
 * measurement's DanClickAnalysis into the graph's labels, then redraws. Changes to the theme
 * parameter are observed through EventConnectionManager and posted to the control's thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// The result window for DAN measurement
    /// </summary>
    [DesignerCategory("")]
    public class DanAnalysisResultControl : ResultControl
    {
        /// <summary>
        /// Set with an as cast, so it holds null when the measurement passed in is not a
        /// DanMeasurement; InitializeDataObject and UpdateAnalisisResult both read from it.
        /// </summary>
        private DanMeasurement m_meas;
        private IDataDictionary m_data;

        #region Constructors and non-lifetime methods

        /// <summary>
        /// Constructor for DAN result window
        /// </summary>
        public DanAnalysisResultControl(IDataDictionary data, Application.IMeasurement meas)
        {
            // Order matters: InitializeComponent creates m_danAnalysisResult and sets m_theme,
            // CreateAdapter then registers m_theme for events, and InitializeGraph resizes the
            // graph that must already exist.
            m_meas = meas as DanMeasurement;
            m_data = data;
            InitializeComponent();
            InitializeDataObject();
            CreateAdapter();
            InitializeGraph();

            // Assigned last, once the graph has been created and added to Controls.
            DefaultGraph = m_danAnalysisResult;
        }

        #endregion Constructors and non-lifetime methods

        #region Component Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call; child controls
            // such as the graph are left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Component Designer generated code

        #region Parameters

        /// <summary>
        /// Created in InitializeComponent and given the fixed size 857x473 there, in
        /// InitializeGraph and in UpdateGraphDomestic.
        /// </summary>
        private DanAnalysisResult m_danAnalysisResult;

        //analye result parameter
        private Keysight.SA.Data.ITimeParameter m_maxHoldTime;

        private Keysight.SA.Data.IEnumParameter m_maxHoldTimeType;
        private Keysight.SA.Data.ITimeParameter m_xRefLevel;

        //Graph
        private Keysight.SA.Data.ITimeParameter m_xScalePerDiv;

        private Keysight.SA.Data.IDoubleParameter m_danMaxDuration;
        private Keysight.SA.Data.IAmplitudeParameter m_yRefValue;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_yScalePerDiv;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_refLevelOffset;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_mechAtten;
        private Keysight.SA.Data.IImpedanceParameter m_imp;

        //Annotation
        private Keysight.SA.Data.IAmplitudeParameter m_yAnnot;

        private Keysight.SA.Data.IFrequencyParameter m_resBW;
        private Keysight.SA.Data.IBooleanParameter m_resBWMode;
        private Keysight.SA.Data.ITimeParameter m_measTime;
        private Keysight.SA.Data.IIntParameter m_totalSegment;
        private Keysight.SA.Data.IIntParameter m_markerZoomNum;
        private Keysight.SA.Data.IIntParameterArray m_currentSegment;
        private Keysight.SA.Data.IIntParameter m_AcqPoints;
        private Keysight.SA.Data.IAmplitudeUnitParameter m_yUnit;
        private AntennaAmplitudeUnit unit;

        //Display Trace
        private Keysight.SA.Data.IEnumParameterArray m_detectorType;

        private IEnumParameter m_analogDemodType;
        private Keysight.SA.Data.IBooleanParameterArray m_traceStateArray;
        private Keysight.SA.Data.IAmplitudeParameterArray m_maxPower;
        private Keysight.SA.Data.IAmplitudeParameterArray m_currPower;
        private Keysight.SA.Data.IBooleanParameter m_fullScreen;

        //vsa, get update finish signal
        private Keysight.SA.Data.IBooleanParameter m_isPausing;

        //Bargraph
        private Keysight.SA.Data.IBooleanParameterArray m_limitDisplay;

        private Keysight.SA.Data.IAmplitudeParameter m_limitAmplitude;
        private Keysight.SA.Data.ITimeOfDayParameter m_remainingTime;
        private Keysight.SA.Data.ITimeOfDayParameter m_duration;
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarkerFlag;
        private Keysight.SA.Data.IBooleanParameter m_continuousMode;
        private Keysight.SA.Data.IBooleanParameter m_measBarVisible;
        private Keysight.SA.Data.IBooleanParameter m_screenAnnotationVisible;
        private Keysight.SA.Data.IBooleanParameter m_annotation;
        private Keysight.SA.Data.IEnumParameter m_theme;
        /// <summary>
        /// Mapped from m_theme in InitializeComponent; a theme value that matches no case leaves it
        /// at the enum's default value.
        /// </summary>
        private Agilent.SA.Graph.ColorThemes.Type m_colorTheme;
        private Keysight.SA.Data.IDoubleParameterArray m_markerXArray;
        private ArraySegmentEx<float> m_dataTrace_Copy;
        private Keysight.SA.Data.IDoubleParameter m_clickRateLq;
        private Keysight.SA.Data.IEnumParameter m_clickRateLqType;

        #endregion Parameters

        #region Initialize data object and graph
        /// <summary>
        /// Initializes the viewer.
        /// </summary>
        private void InitializeGraph()
        {
            // Reapplies the size already set in InitializeComponent; it is larger than the
            // control's own 570x490 size.
            m_danAnalysisResult.Size = new System.Drawing.Size(857, 473);
        }

        private void InitializeDataObject()
        {
            // Each parameter is fetched by its name and cast with as, so an entry of another
            // interface type leaves the field null.
            m_measTime = m_data[NameStrings.MeasTime] as Keysight.SA.Data.ITimeParameter;
            m_currentSegment = m_data[NameStrings.CurrentSegment] as Keysight.SA.Data.IIntParameterArray;
            m_totalSegment = m_data[NameStrings.TotalSegment] as Keysight.SA.Data.IIntParameter;

            m_maxPower = m_data[Agilent.SA.Names.MaxDetectorPower] as Keysight.SA.Data.IAmplitudeParameterArray;
            m_currPower = m_data[Agilent.SA.Names.CurrDetectorPower] as Keysight.SA.Data.IAmplitudeParameterArray;

            m_detectorType = m_data[NameStrings.TraceDetector] as Keysight.SA.Data.IEnumParameterArray;

            m_imp = m_data["Impedance"] as Keysight.SA.Data.IImpedanceParameter;

            // This entry is fetched through SafeGet rather than the indexer used for the other
            // parameters.
            m_dirtyMarkerFlag = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

            m_markerXArray = m_data["MarkerXValue"] as Keysight.SA.Data.IDoubleParameterArray;

            m_remainingTime = m_data[NameStrings.RemainingTime] as ITimeOfDayParameter;
            m_duration = m_data[NameStrings.Duration] as ITimeOfDayParameter;
            m_clickRateLq = m_data[NameStrings.ClickRateLq] as Keysight.SA.Data.IDoubleParameter;
            m_clickRateLqType = m_data[NameStrings.ClickRateLqType] as Keysight.SA.Data.IEnumParameter;
            // Takes the first float segment held by the measurement.
            m_dataTrace_Copy = m_meas.ArraySegmentExFloat[0];
        }

        #endregion Initialize data object and graph

        #region Create Adapter
        /// <summary>
        /// Fetches the axis, scale, bandwidth, trace, limit and display parameters, builds the Y
        /// annotation parameter and hooks the theme change event.
        /// </summary>
        private void CreateAdapter()
        {
            m_xRefLevel = m_data[NameStrings.XRefLevel] as Keysight.SA.Data.ITimeParameter;
            m_xScalePerDiv = m_data[NameStrings.XScalePerDiv] as Keysight.SA.Data.ITimeParameter;
            m_danMaxDuration = m_data[NameStrings.DanMaxDuration] as Keysight.SA.Data.IDoubleParameter;
            m_yRefValue = m_data["ReferenceLevel"] as Keysight.SA.Data.IAmplitudeParameter;
            m_refLevelOffset = m_data["ReferenceLevelOffset"] as Keysight.SA.Data.IRelativeAmplitudeParameter;
            m_mechAtten = m_data["Mechanical Atten"] as Keysight.SA.Data.IRelativeAmplitudeParameter;
            m_yScalePerDiv = m_data["YScalePerDiv"] as Keysight.SA.Data.IRelativeAmplitudeParameter;
            m_yUnit = m_data[NameStrings.YAxisUnit] as Keysight.SA.Data.IAmplitudeUnitParameter;

            // Built locally rather than taken from the dictionary, it shares the Y-axis unit and
            // impedance parameters; the format shows one decimal, so -45.27 becomes "-45.3 dBm".
            m_yAnnot = new AmplitudeParameter();
            m_yAnnot.AmplitudeUnit = m_yUnit;
            m_yAnnot.Impedance = m_imp;
            m_yAnnot.Key = "YAnnotation";
            m_yAnnot.FormatString = "{0:F1} dBm";
            // The new instance is replaced on the next line, so unit holds the Y-axis unit value
            // read at construction until UpdateAnalisisResult reads m_yUnit again.
            unit = new AntennaAmplitudeUnit();
            // LimitValue is converted with this unit, which is read again from m_yUnit at
            // update time, like its label text.
            unit = m_yUnit.Value;

            m_resBW = m_data["Resolution Band Width"] as Keysight.SA.Data.IFrequencyParameter;
            m_resBWMode = m_data["RbwMode"] as Keysight.SA.Data.IBooleanParameter;
            m_totalSegment = m_data[NameStrings.TotalSegment] as Keysight.SA.Data.IIntParameter;
            m_traceStateArray = m_data[NameStrings.TraceState] as Keysight.SA.Data.IBooleanParameterArray;
            m_AcqPoints = m_data[NameStrings.AcqPoints] as Keysight.SA.Data.IIntParameter;
            m_fullScreen = m_data["FullScreen"] as Keysight.SA.Data.IBooleanParameter;
            m_markerZoomNum = m_data[NameStrings.MarkerZoom] as Keysight.SA.Data.IIntParameter;

            //analye result parameter
            m_maxHoldTime = m_data[Agilent.SA.Names.MaxHoldTime] as Keysight.SA.Data.ITimeParameter;
            // The max hold time and its type are read through Agilent.SA.Names keys, unlike most
            // parameters here, which use NameStrings or literal strings.
            m_maxHoldTimeType = m_data[Agilent.SA.Names.MaxHoldTimeType] as Keysight.SA.Data.IEnumParameter;

            m_analogDemodType = m_data["DemodType"] as IEnumParameter;
            m_isPausing = m_data["m_isPausing"] as Keysight.SA.Data.IBooleanParameter;

            //Bargraph
            m_limitDisplay = m_data[Agilent.SA.Names.BargraphLimitDisplay] as Keysight.SA.Data.IBooleanParameterArray;
            m_limitAmplitude = m_data[NameStrings.Limit] as Keysight.SA.Data.IAmplitudeParameter;
            m_continuousMode = m_data["Continuous Mode"] as Keysight.SA.Data.IBooleanParameter;
            m_measBarVisible = m_data["MeasBarVisible"] as Keysight.SA.Data.IBooleanParameter;
            m_screenAnnotationVisible = m_data["ScreenAnnotState"] as Keysight.SA.Data.IBooleanParameter;
            m_annotation = m_data["SystemAnnotations"] as Keysight.SA.Data.IBooleanParameter;

            //Event Handle
            EventConnectionManager.Add(m_theme, OnThemeValueChanged);
            // m_theme was set in InitializeComponent, which runs before this method, so the
            // handler is attached to a real parameter.
            EventConnectionManager.ConnectEvents();
        }

        #endregion

        #region InitComponent
        /// <summary>
        /// Maps the system theme to a graph color theme: Normal and Prn to Normal, Reverse and
        /// PrnInvert to PrnThermFriendly, NormalThermalFriendly and Businesslike to their own
        /// types. It then sets up 18 traces, an X range of 0 to 16, a Y range of -120 to 0, and
        /// hidden markers and axis annotations. The settings sit between SuspendLayout and
        /// ResumeLayout(false), so layout runs once afterwards and is not forced immediately.
        /// </summary>
        private void InitializeComponent()
        {
            m_theme = m_data["Themes"] as Keysight.SA.Data.IEnumParameter;
            switch ((Themes)m_theme.Value)
            {
                case Themes.Normal:
                case Themes.Prn:
                    m_colorTheme = Agilent.SA.Graph.ColorThemes.Type.Normal;
                    break;
                case Themes.Reverse:
                case Themes.PrnInvert:
                    m_colorTheme = Agilent.SA.Graph.ColorThemes.Type.PrnThermFriendly;
                    break;
                case Themes.NormalThermalFriendly:
                    m_colorTheme = Agilent.SA.Graph.ColorThemes.Type.NormalThermalFriendly;
                    break;
                case Themes.Businesslike:
                    m_colorTheme = Agilent.SA.Graph.ColorThemes.Type.Bizlike;
                    break;
            }

            m_danAnalysisResult = new DanAnalysisResult(m_data, m_colorTheme);
            m_danAnalysisResult.Themes.CurrentValue = m_colorTheme;

            SuspendLayout();

            // m_danAnalysisResult
            this.m_danAnalysisResult.AllowDrop = true;
            this.m_danAnalysisResult.AnnIsLinesTopAuto = true;
            this.m_danAnalysisResult.AnnotationOn = true;
            this.m_danAnalysisResult.AnnXColor = System.Drawing.Color.White;
            this.m_danAnalysisResult.AnnXNumberType = Graph.DrawEngine.NumberType.Double;
            this.m_danAnalysisResult.AnnXTitle = "";
            this.m_danAnalysisResult.AnnXVisible = false;
            this.m_danAnalysisResult.AnnXYIsForeColor = true;
            this.m_danAnalysisResult.AnnYColor = System.Drawing.Color.White;
            this.m_danAnalysisResult.AnnYNumberType = Graph.DrawEngine.NumberType.Double;
            this.m_danAnalysisResult.AnnYTitle = "";
            this.m_danAnalysisResult.AnnYVisible = false;
            this.m_danAnalysisResult.BackColor = System.Drawing.Color.Black;
            this.m_danAnalysisResult.BorderStyle = Graph.DrawEngine.BorderType.none;
            this.m_danAnalysisResult.DataAsStrings = new string[] { "" };
            this.m_danAnalysisResult.DataCount = 18;
            this.m_danAnalysisResult.DataXUnit = "";
            this.m_danAnalysisResult.DataYUnit = "";
            this.m_danAnalysisResult.DebugMask = 0;
            this.m_danAnalysisResult.DebugName = "";
            this.m_danAnalysisResult.DirtyFlag = true;
            this.m_danAnalysisResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_danAnalysisResult.DrawAltColor = System.Drawing.Color.Red;
            this.m_danAnalysisResult.DrawBarType = Graph.DrawEngine.BarDrawType.normal;
            this.m_danAnalysisResult.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_danAnalysisResult.DrawGraphType = Graph.DrawEngine.GraphDrawType.line;
            this.m_danAnalysisResult.DrawLimit = Graph.DrawEngine.DrawLimitType.none;
            this.m_danAnalysisResult.DrawLineWidth = 0F;
            this.m_danAnalysisResult.DrawPointType = Graph.DrawEngine.PointDrawType.square;
            this.m_danAnalysisResult.DrawShapeSize = 180;
            this.m_danAnalysisResult.DrawShapeType = Graph.DrawEngine.ShapeDrawType.square;
            this.m_danAnalysisResult.DrawSymColor = System.Drawing.Color.Lime;
            this.m_danAnalysisResult.DrawSymPilotShape = Graph.DrawEngine.StateType.square;
            this.m_danAnalysisResult.DrawSymPilotSize = 15F;
            this.m_danAnalysisResult.DrawSymStateShape = Graph.DrawEngine.StateType.square;
            this.m_danAnalysisResult.DrawSymStateSize = 15F;
            this.m_danAnalysisResult.DrawSymType = Graph.DrawEngine.SymbolDrawType.marker;
            this.m_danAnalysisResult.GraticuleOn = false;
            this.m_danAnalysisResult.GridBackColor = System.Drawing.Color.Black;
            this.m_danAnalysisResult.GridBorderColor = System.Drawing.Color.Gray;
            this.m_danAnalysisResult.GridBorderLineWidth = (float)2;
            this.m_danAnalysisResult.GridBorderStyle = Graph.DrawEngine.BorderType.none;
            this.m_danAnalysisResult.GridColor = System.Drawing.Color.Gray;
            this.m_danAnalysisResult.GridLineWidth = (float)1;
            this.m_danAnalysisResult.GridText = new string[] { "" };
            this.m_danAnalysisResult.GridVisible = true;
            this.m_danAnalysisResult.GridXLineType = Graph.DrawEngine.GridDrawType.normal;
            this.m_danAnalysisResult.GridXMaxDecades = 10;
            this.m_danAnalysisResult.GridXTicks = (short)(0);
            this.m_danAnalysisResult.GridYLineType = Graph.DrawEngine.GridDrawType.normal;
            this.m_danAnalysisResult.GridYTicks = (short)(0);
            this.m_danAnalysisResult.IsChanged = true;
            this.m_danAnalysisResult.IsCustomerMarker = false;
            this.m_danAnalysisResult.IsKeyTranslateEnable = false;
            this.m_danAnalysisResult.IsRefreshOnChanged = true;

            this.m_danAnalysisResult.Margin = new Padding(0);
            this.m_danAnalysisResult.MkrColor = System.Drawing.Color.Red;
            this.m_danAnalysisResult.MkrIsOnDataPoint = true;
            this.m_danAnalysisResult.MkrsCount = 0;

            this.m_danAnalysisResult.MkrShape = Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_danAnalysisResult.MkrsIsCustom = true;
            this.m_danAnalysisResult.MkrVisible = false;
            this.m_danAnalysisResult.Name = "m_danAnalysisResult";
            this.m_danAnalysisResult.NumHDisplayLines = 2;
            this.m_danAnalysisResult.NumOfTraces = 18;

            this.m_danAnalysisResult.SclXCoordinate = Graph.DrawEngine.XCoordType.off;
            this.m_danAnalysisResult.SclXDataMax = 16D;
            this.m_danAnalysisResult.SclXDataMin = 0D;

            this.m_danAnalysisResult.SclXStyle = Graph.DrawEngine.XAxisType.Linear;
            this.m_danAnalysisResult.SclYCoordinate = Graph.DrawEngine.YCoordType.linear;
            this.m_danAnalysisResult.SclYMax = 0D;
            this.m_danAnalysisResult.SclYMin = (float)(-120);
            this.m_danAnalysisResult.SclYStyle = Graph.DrawEngine.YAxisType.Absolute;
            this.m_danAnalysisResult.SelectedMarker = 1;
            this.m_danAnalysisResult.SelectedTrace = 1;
            this.m_danAnalysisResult.TabIndex = 2;
            this.m_danAnalysisResult.Text = "m_danAnalysisResult";
            this.m_danAnalysisResult.Title = "";
            this.m_danAnalysisResult.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_danAnalysisResult.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_danAnalysisResult.YCenter = null;

            m_danAnalysisResult.Themes.CurrentValue = m_colorTheme;

            this.m_danAnalysisResult.Location = new Point(0, 0);
            this.m_danAnalysisResult.Size = new System.Drawing.Size(857, 473);
            this.Controls.Add(this.m_danAnalysisResult);

            Name = @"DanAnalysisResultControl";
            Size = new Size(570, 490);
            ResumeLayout(false);
        }

        private void UpdateThemeValue()
        {
        }

        #endregion

        #region Output Results

        /// <summary>
        /// The text fields are filled before CallOnDrawAfterBackground and the full Refresh, so the
        /// redraw shows the new strings.
        /// </summary>
        public void UpdateResults()
        {
            UpdateAnalisisResult();

            m_danAnalysisResult.CallOnDrawAfterBackground();
            m_danAnalysisResult.Refresh(Graph.DrawEngine.RefreshType.All);
        }

        private void UpdateAnalisisResult()
        {
            // A TR type shows the rate computed by the analysis; any other type shows the
            // user-entered m_clickRateLq, so a value of 1.234 appears as "1.23".
            if (m_clickRateLqType.Value.Equals(ClickRateLqType.TR))
            {
                m_danAnalysisResult.ClickRateText.Name = "Click Rate";
                // The two branches place the value at different offsets from the graticule origin
                // (160 or 300) and use different label widths (200 or 500) to fit labels of
                // different lengths.
                m_danAnalysisResult.ClickRateValue.X = m_danAnalysisResult.Graticule.Xorig + 160;
                m_danAnalysisResult.ClickRateText.Width = 200;
                m_danAnalysisResult.ClickRateValue.Name = m_meas.DanClickAnalysis.GetAnalysisClickRate().ToString("F2");
            }
            else
            {
                m_danAnalysisResult.ClickRateText.Name = "Click Rate (User Defined) :";
                m_danAnalysisResult.ClickRateValue.X = m_danAnalysisResult.Graticule.Xorig + 300;
                m_danAnalysisResult.ClickRateText.Width = 500;
                m_danAnalysisResult.ClickRateValue.Name = m_clickRateLq.Value.ToString("F2");
            }
            // Each click category count is shown with default integer formatting.
            m_danAnalysisResult.ClickLessThanTenMiliSecondValue.Name = m_meas.DanClickAnalysis.ClickLessThanTenMiliSecond.ToString();
            m_danAnalysisResult.ClickLessThanTenOrEqualMiliSecondValue.Name = m_meas.DanClickAnalysis.ClickLessThanOrEqualToTenMiliSecond.ToString();
            m_danAnalysisResult.ClickInTenToTwentyMiliSecondValue.Name = m_meas.DanClickAnalysis.ClickMoreThanTenToTwentyMiliSecond.ToString();
            m_danAnalysisResult.ClickMoreThanTwentyMiliSecondValue.Name = m_meas.DanClickAnalysis.ClickMoveThanTwentyMiliSecond.ToString();
            m_danAnalysisResult.ClickMoreThanLqValue.Name = m_meas.DanClickAnalysis.AnalysisLqClickCounted.ToString();
            // The percentage uses the default ToString with no fixed number of decimals, unlike
            // the rate and time fields.
            m_danAnalysisResult.ClickMoreThanLqPercentageValue.Name = m_meas.DanClickAnalysis.GetAnalysisClickOverLqPercentage().ToString();
            m_danAnalysisResult.ContDistCountedValue.Name = m_meas.DanClickAnalysis.AnalysisContDistCounted.ToString();
            // Shown with four decimals and a seconds suffix, so 2.5 becomes "2.5000 s".
            m_danAnalysisResult.ContDistTotalTimeValue.Name = m_meas.DanClickAnalysis.AnalysisDistTotalTime.ToString("F4") + " s";
            // GetValue(unit) converts the limit into the current Y-axis unit before formatting;
            // for example a limit of 46.4 in that unit shows as "46" followed by the unit name.
            unit = m_yUnit.Value;
            m_danAnalysisResult.LimitValue.Name = m_limitAmplitude.GetValue(unit).ToString("F0") + " " + m_yUnit.ToString();
            // Lq is formatted as returned, with no unit conversion, but carries the same unit
            // label as the limit; 52.36 shows as "52.4" followed by that label.
            m_danAnalysisResult.LqValue.Name = m_meas.DanClickAnalysis.GetAnalysisLq().ToString("F1") + " " + m_yUnit.ToString();
            // The duration, overload and rule fields take the strings that the analysis methods
            // return, as they are.
            m_danAnalysisResult.DurationValue.Name = m_meas.DanClickAnalysis.GetDurationTime();
            m_danAnalysisResult.OverloadValue.Name = m_meas.DanClickAnalysis.GetOverloadStatus();
            m_danAnalysisResult.SixHundredMiliSecondRuleUsedValue.Name = m_meas.DanClickAnalysis.GetSixHundredMiliSecondRuleUsedStatus();
            m_danAnalysisResult.FreezerRuleUsedValue.Name = m_meas.DanClickAnalysis.GetFreezerRuleUsedStatus();
        }

        #endregion

        #region ReplayDataSource

        /// <summary>
        /// release resources used for replay
        /// </summary>
        public void ReleaseResources()
        {
        }

        /// <summary>
        /// prepare resources used for replay
        /// </summary>
        public void PrepareResources()
        {
        }

        #endregion

        #region Delegate UpdateResult

        private delegate void UpdateScalarArrayListyDel(ArrayList val);
        private delegate void UpdateScalarBooleanDel(bool val);
        private delegate void UpdateScalarDel();
        private delegate void UpdateScalarDouble1Unit1Del(double val1, AntennaAmplitudeUnit val2);
        private delegate void UpdateScalarDouble2Int1Del(double val, double val2);
        private delegate void UpdateScalarDoubleDel(double val);

        #endregion Delegate UpdateResult

        #region Event handler

        /// <summary>
        /// Posts UpdateThemeValue to the control's thread through ControlsHelper.SafeBeginInvoke
        /// rather than running it on the thread that raised the event.
        /// </summary>
        private void OnThemeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                UpdateThemeValue);
        }

        #endregion //Event handler

        /// <summary>
        /// Exposes the same graph instance that the constructor sets as DefaultGraph.
        /// </summary>
        public DanAnalysisResult DanAnlysisResult
        {
            get
            {
                return m_danAnalysisResult;
            }
        }

        public void UpdateGraphDomestic()
        {
            // Restores the fixed graph size used at construction.
            m_danAnalysisResult.Size = new System.Drawing.Size(857, 473);
        }
    }
}
