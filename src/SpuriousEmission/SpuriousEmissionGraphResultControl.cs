/*
 * Draws spurious emission measurement results on a graph, either one range at a time or as a
 * single merged trace across all ranges. The constructor builds the graph, colours its three
 * traces, copies the current Y scale, unit, frequency offset, reference offset and dirty-marker
 * values from the data dictionary, and then registers change handlers with the view container's
 * event connection manager. Each handler passes its update to SafeBeginInvoke, and the update
 * rereads the dictionary and adjusts the graph. DrawResults reads the view selection to choose the
 * drawing path. Trace 0 holds the result, trace 1 holds the second detector and trace 2 holds the
 * limit line. Once disposed, DrawResults and the update methods throw ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MAC.SpuriousEmission;
using Agilent.SA.Types;
using Agilent.SA.Graph;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// Graph view of the spurious emission measurement results
    /// </summary>
    [DesignerCategory("")]
    public  class SpuriousEmissionGraphResultControl : Application.Controls.ResultControl
    {
        /// <summary>
        /// Designer component container. Dispose disposes it only when called with disposing true.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the very end of Dispose. Repeated Dispose calls return early, and later draws or
        /// updates throw.
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// True when the dictionary holds a "Frequency Offset" frequency parameter. DrawRegionTrace
        /// uses it to label the axis with the UI range frequency arrays instead of the raw ones.
        /// </summary>
        private bool m_supportFrequencyOffset;
        /// <summary>
        /// Created in InitializeComponent and set to null by Dispose. Every drawing and update
        /// method works through this instance.
        /// </summary>
        public SpuriousEmissionGraph m_spuriousEmissionGraph;

        /// <summary>
        /// Supplies the EventConnectionManager that SubscribeEvents registers all parameter
        /// handlers with.
        /// </summary>
        private readonly SpuriousEmissionViewContainer _viewContainer;

        //--------------------------------------Public Methods------------------------------------------

        //The constructor for each view must take the data dictionary and the view container as parameters
        public SpuriousEmissionGraphResultControl(IDataDictionary dic, SpuriousEmissionViewContainer viewContainer) : base(dic)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must be assigned before SubscribeEvents runs, because that method registers through
            // this container.
            _viewContainer = viewContainer;

            // The result control draws the result in the entire visible region of the control
            m_spuriousEmissionGraph.SetUpYRange(-100, 0);
            // These starting ranges are only defaults. InitializeGraph replaces the Y range right
            // after, when both YRefValue and YScalePerDiv exist.
            m_spuriousEmissionGraph.SetUpXRange(0, 1000);
            m_spuriousEmissionGraph.Graticule.AutoYAxisUnitConversion = true;
            m_spuriousEmissionGraph.YRef.UseExternalFormat = true;
            // With external formatting, the reference and marker text is taken from the strings
            // the code supplies, such as the YRefValue formatted value in UpdateYScale.
            m_spuriousEmissionGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            DefaultGraph = m_spuriousEmissionGraph;
            // The order matters. Traces are coloured first, then the current dictionary values are
            // applied directly, and only then are change handlers registered for later updates.
            InitializeTrace();
            InitializeGraph();
            SubscribeEvents();

            // Evaluated after subscription. The result only selects which frequency arrays
            // DrawRegionTrace uses for the axis labels.
            IFrequencyParameter frequencyOffset = DataDictionary["Frequency Offset"] as IFrequencyParameter;
            m_supportFrequencyOffset = (frequencyOffset != null);
        }

        /// <summary>
        /// Gives each trace a bright normal colour and a view colour at about half the intensity of
        /// each channel: trace 0 yellow (255,255,0 and 127,127,0), trace 1 cyan, and trace 2 green.
        /// </summary>
        private void InitializeTrace()
        {
            // the color of trace1
            m_spuriousEmissionGraph.Traces[0].ViewColor = Color.FromArgb(127, 127, 0);
            m_spuriousEmissionGraph.Traces[0].NormalColor = Color.FromArgb(255, 255, 0);

            m_spuriousEmissionGraph.Traces[1].ViewColor = Color.FromArgb(0, 127, 127);
            m_spuriousEmissionGraph.Traces[1].NormalColor = Color.FromArgb(0, 255, 255);

            m_spuriousEmissionGraph.Traces[2].ViewColor = Color.FromArgb(0, 127, 0);
            m_spuriousEmissionGraph.Traces[2].NormalColor = Color.FromArgb(0, 255, 0);
        }

        /// <summary>
        /// Applies the current dictionary state once, so the graph is correct before any change
        /// event fires. Each update method skips or returns when its parameters are absent.
        /// </summary>
        private void InitializeGraph()
        {
            UpdateDirtyMarker();
            UpdateYScale();
            UpdateYAxisUnit();
            UpdateFrequencyOffset();
            UpdateYRefOffset();
        }
        
        /// <summary>
        /// Registers a parameter only when it is present and of the expected type. YRefValue and
        /// YScalePerDiv share the Y-scale handler. Y Axis Unit and Impedance share the unit
        /// handler, so an impedance change also refreshes the unit and the reference label.
        /// </summary>
        private void SubscribeEvents()
        {
            EventHandler yScaleChangeHandler = OnYScaleChanged;
            EventHandler yAxisUnitChangeHandler = OnYAxisUnitChanged;
            IAmplitudeParameter frefValue = DataDictionary.SafeGet("YRefValue") as IAmplitudeParameter;
            if (frefValue != null)
                _viewContainer.EventConnectionManager.Add(frefValue, yScaleChangeHandler);

            IRelativeAmplitudeParameter scalePerDiv = DataDictionary.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            if (scalePerDiv != null)
                _viewContainer.EventConnectionManager.Add(scalePerDiv, yScaleChangeHandler);

            IFrequencyParameter frequencyOffset = DataDictionary["Frequency Offset"] as IFrequencyParameter;
            if (frequencyOffset != null)
                _viewContainer.EventConnectionManager.Add(frequencyOffset, OnFrequencyOffsetChanged);

            IAmplitudeUnitParameter yUnitIndexParameter = DataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;
            if (yUnitIndexParameter != null)
                _viewContainer.EventConnectionManager.Add(yUnitIndexParameter, yAxisUnitChangeHandler);
            
            // renew the YAxis unit when impedance is changed, 
            IImpedanceParameter impedance = DataDictionary["Impedance"] as IImpedanceParameter;
            if (impedance != null)
                _viewContainer.EventConnectionManager.Add(impedance, yAxisUnitChangeHandler);

            IBooleanParameter dirtyMarker = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
            if (dirtyMarker != null)
                _viewContainer.EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlagChanged);

            IRelativeAmplitudeParameter yRefOffset = DataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            if (yRefOffset != null)
                _viewContainer.EventConnectionManager.Add(yRefOffset, OnYRefOffsetChanged);
        }
        
        /// <summary>
        /// Safe to call more than once, because the flag check returns early. Child objects are
        /// disposed only when disposing is true, but the fields are set to null in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_spuriousEmissionGraph != null)
                {
                    m_spuriousEmissionGraph.Dispose();
                }
            }
            components = null;
            m_spuriousEmissionGraph = null;

            base.Dispose(disposing);

            // Set after base.Dispose, so the guards in the other methods only start to apply once
            // teardown has finished.
            m_isDisposed = true;
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_spuriousEmissionGraph = new SpuriousEmissionGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(860, 360);
            // 
            // m_spuriousEmissionGraph
            // 
            this.m_spuriousEmissionGraph.AllowDrop = true;
            this.m_spuriousEmissionGraph.AnnIsLinesTopAuto = true;
            this.m_spuriousEmissionGraph.AnnotationOn = true;
            this.m_spuriousEmissionGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_spuriousEmissionGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.dbltFixed));
            this.m_spuriousEmissionGraph.AnnXTitle = "";
            this.m_spuriousEmissionGraph.AnnXVisible = false;
            this.m_spuriousEmissionGraph.AnnXYIsForeColor = true;
            this.m_spuriousEmissionGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_spuriousEmissionGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.dbltFixed));
            this.m_spuriousEmissionGraph.AnnYTitle = "";
            this.m_spuriousEmissionGraph.AnnYVisible = false;
            this.m_spuriousEmissionGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_spuriousEmissionGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BlackBorder));
            this.m_spuriousEmissionGraph.DataAsStrings = new string[] {
        ""};
            this.m_spuriousEmissionGraph.DataCount = 6;
            this.m_spuriousEmissionGraph.DataXUnit = "";
            this.m_spuriousEmissionGraph.DataYUnit = "";
            this.m_spuriousEmissionGraph.DebugMask = 0;
            this.m_spuriousEmissionGraph.DebugName = "";
            this.m_spuriousEmissionGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spuriousEmissionGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_spuriousEmissionGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BarNone));
            this.m_spuriousEmissionGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_spuriousEmissionGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphMKs));
            this.m_spuriousEmissionGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawLimitNone));
            this.m_spuriousEmissionGraph.DrawLineWidth = 0F;
            this.m_spuriousEmissionGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.PointNone));
            this.m_spuriousEmissionGraph.DrawShapeSize = 180;
            this.m_spuriousEmissionGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeNone));
            this.m_spuriousEmissionGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_spuriousEmissionGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.StateSquare));
            this.m_spuriousEmissionGraph.DrawSymPilotSize = 15F;
            this.m_spuriousEmissionGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.StateSquare));
            this.m_spuriousEmissionGraph.DrawSymStateSize = 15F;
            this.m_spuriousEmissionGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolNone));
            this.m_spuriousEmissionGraph.GraticuleOn = true;
            this.m_spuriousEmissionGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_spuriousEmissionGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_spuriousEmissionGraph.GridBorderLineWidth = 2F;
            this.m_spuriousEmissionGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BlackBorder));
            this.m_spuriousEmissionGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_spuriousEmissionGraph.GridLineWidth = 1F;
            this.m_spuriousEmissionGraph.GridText = new string[] {
        ""};
            this.m_spuriousEmissionGraph.GridVisible = true;
            this.m_spuriousEmissionGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Grid));
            this.m_spuriousEmissionGraph.GridXMaxDecades = 10;
            this.m_spuriousEmissionGraph.GridXTicks = ((short)(10));
            this.m_spuriousEmissionGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Grid));
            this.m_spuriousEmissionGraph.GridYTicks = ((short)(10));
            this.m_spuriousEmissionGraph.IsChanged = false;
            this.m_spuriousEmissionGraph.IsCustomerMarker = false;
            this.m_spuriousEmissionGraph.IsKeyTranslateEnable = false;
            this.m_spuriousEmissionGraph.IsRefreshOnChanged = true;
            this.m_spuriousEmissionGraph.Location = new System.Drawing.Point(0, 0);
            this.m_spuriousEmissionGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_spuriousEmissionGraph.MkrIsOnDataPoint = true;
            this.m_spuriousEmissionGraph.MkrsCount = 0;
            this.m_spuriousEmissionGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeTriangleHead));
            this.m_spuriousEmissionGraph.MkrsIsAnnotVisible = true;
            this.m_spuriousEmissionGraph.MkrsIsCustom = true;
            this.m_spuriousEmissionGraph.MkrsIsKeyEnable = true;
            this.m_spuriousEmissionGraph.MkrsIsMouseEnable = true;
            this.m_spuriousEmissionGraph.MkrsLineWidth = 0F;
            this.m_spuriousEmissionGraph.MkrVisible = false;
            this.m_spuriousEmissionGraph.Name = "m_spuriousEmissionGraph";
            this.m_spuriousEmissionGraph.NumHDisplayLines = 2;
            this.m_spuriousEmissionGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_spuriousEmissionGraph.SclXDataMax = 10000000;
            this.m_spuriousEmissionGraph.SclXDataMin = 1000000;
            this.m_spuriousEmissionGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.XAxisLinear));
            this.m_spuriousEmissionGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Logarithmic));
            this.m_spuriousEmissionGraph.SclYMax = 0;
            this.m_spuriousEmissionGraph.SclYMin = -120;
            this.m_spuriousEmissionGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.YAxisLog));
            this.m_spuriousEmissionGraph.SelectedMarker = 1;
            this.m_spuriousEmissionGraph.SelectedTrace = 1;
            this.m_spuriousEmissionGraph.Size = new System.Drawing.Size(860, 360);
            this.m_spuriousEmissionGraph.StartFrequency = 0;
            this.m_spuriousEmissionGraph.StopFrequency = 0;
            this.m_spuriousEmissionGraph.TabIndex = 1;
            this.m_spuriousEmissionGraph.Title = "";
            this.m_spuriousEmissionGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spuriousEmissionGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            // 
            // SpuriousEmissionGraphResultControl
            // 
            this.Controls.Add(this.m_spuriousEmissionGraph);
            this.Name = "SpuriousEmissionGraphResultControl";
            this.Size = new System.Drawing.Size(860, 360);
            this.Controls.SetChildIndex(this.m_spuriousEmissionGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
            
        }

        #endregion

        /// <summary>
        /// Passes the release request to the graph's trace collection. No disposal check is made
        /// here.
        /// </summary>
        public void ReleaseResources()
        {
            m_spuriousEmissionGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// rangeNumber is 1-based and is used only for the Normal and Selected views. The Merged
        /// view ignores it.
        /// </summary>
        public void DrawResults(int rangeNumber)
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionGraphResultControl");
            }

            IEnumParameter displayTypeControl = DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ViewSelection);
            // The enum parameter value is cast through int to the ViewSelection enum. Any value
            // not handled below throws NotImplementedException.
            ViewSelection viewSelection = (ViewSelection)(int)displayTypeControl.Value;

            switch (viewSelection)
            {
                case ViewSelection.Normal:
                case ViewSelection.Selected:
                    DrawRegionTrace(rangeNumber);
                    break;
                case ViewSelection.Merged:
                    DrawMergedTarce();
                    break;
                default:
                    throw new NotImplementedException("Unsupported View Name:" + displayTypeControl.Value);
            }
            
            //The Result Control refreshes the control when DrawResults is called, 
            //no other refresh is required for the view.
            m_spuriousEmissionGraph.Invalidate();
        }

        /// <summary>
        /// Draws the merged trace and the merged limit line across the full span from the minimum
        /// start frequency to the maximum stop frequency. Only traces 0 and 2 are updated here.
        /// </summary>
        void DrawMergedTarce()
        {
            IFrequencyParameter minStartFrequency = DataDictionary.SafeGet<IFrequencyParameter>(SpuriousEmissionNameStrings.MinStartFrequency);
            IFrequencyParameter maxStopFrequency = DataDictionary.SafeGet<IFrequencyParameter>(SpuriousEmissionNameStrings.MaxStopFrequency);
            SAListParameter<float> mergedTrace = DataDictionary.SafeGet<SAListParameter<float>>(SpuriousEmissionNameStrings.MergedTrace);

            double xStart = minStartFrequency.Value;
            // The points are spread evenly over the span. For example, 1 GHz to 2 GHz with 1001
            // points gives (2e9 − 1e9) / 1000 = 1 MHz per point.
            double xDelta = (maxStopFrequency.Value - minStartFrequency.Value) / (mergedTrace.Value.Length - 1);

            // Both count arguments are the full array length, so every merged point is treated as
            // valid.
            m_spuriousEmissionGraph.Traces[0].Update(xStart, xDelta, mergedTrace.Value, mergedTrace.Value.Length, mergedTrace.Value.Length);
            m_spuriousEmissionGraph.Traces[0].On = true;

            SAListParameter<float> mergedLimitLine = DataDictionary.SafeGet<SAListParameter<float>>(SpuriousEmissionNameStrings.MergedLimitLine);
            // The limit line reuses xStart and xDelta computed from the merged trace length.
            m_spuriousEmissionGraph.Traces[2].Update(xStart, xDelta, mergedLimitLine.Value, mergedLimitLine.Value.Length, mergedLimitLine.Value.Length);
            m_spuriousEmissionGraph.Traces[2].On = true;

            double freqOffset = 0;
            if (DataDictionary.Contains("Frequency Offset"))
            {
                freqOffset = DataDictionary.SafeGet<IDoubleParameter>("Frequency Offset").Value;
            }
            // The frequency offset shifts only the displayed start and stop labels. The trace x
            // data above stays unshifted.
            m_spuriousEmissionGraph.StartStopFreq = new[] { minStartFrequency.Value + freqOffset, maxStopFrequency.Value + freqOffset };
            m_spuriousEmissionGraph.Refresh();
        }

        /// <summary>
        /// Draws one range using zero-based index rangeNumber − 1 into every per-range array.
        /// </summary>
        void DrawRegionTrace(int rangeNumber)
        {
            int rangeNumberIndex = rangeNumber - 1;

            IIntParameterArray rangePointsArray = DataDictionary.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray);
            int rangePointsOfCurRange = rangePointsArray[rangeNumberIndex].Value;

            IIntParameterArray rangeNumberOfValidPointsArray = DataDictionary.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangeNumberOfValidPointsArray);
            int rangeNumberOfValidPoints = rangeNumberOfValidPointsArray[rangeNumberIndex].Value;

            // If the valid-point count is larger than the range's point count (for example 1002
            // against 1001), the method returns without updating anything, including the traces
            // and the axis labels.
            if (rangePointsOfCurRange < rangeNumberOfValidPoints)
            {
                return;
            }

            double xStart, xDelta;
            IFrequencyParameterArray rangeStartFrequencyArray = DataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFrequencyArray = DataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            // When start equals stop, the range is zero span and the x axis runs in time from 0 to
            // the sweep time. For example, 10 ms over 1001 points gives 10 µs per point.
            if (rangeStartFrequencyArray[rangeNumberIndex].Value == rangeStopFrequencyArray[rangeNumberIndex].Value)
            {
                ITimeParameterArray rangeSweepTimeArray = DataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray);
                xStart = 0;
                xDelta = rangeSweepTimeArray[rangeNumberIndex].Value / (rangePointsOfCurRange - 1);
            }
            else
            {
                xStart = rangeStartFrequencyArray[rangeNumberIndex].Value;
                // Frequency span example: 30 MHz to 1 GHz with 1001 points gives (1e9 − 30e6) /
                // 1000 = 970 kHz per point.
                xDelta = (rangeStopFrequencyArray[rangeNumberIndex].Value - rangeStartFrequencyArray[rangeNumberIndex].Value) / (rangePointsOfCurRange - 1);
            }

            SAListParameterArray<float> resultTrace1 = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);

            // Trace 0 is updated only when its length matches the range point count. Otherwise it
            // keeps its earlier data and On state.
            if (resultTrace1[rangeNumberIndex].Value.Length == rangePointsOfCurRange)
            {
                m_spuriousEmissionGraph.Traces[0].Update(xStart, xDelta, resultTrace1[rangeNumberIndex].Value, rangePointsOfCurRange, rangeNumberOfValidPoints);
                m_spuriousEmissionGraph.Traces[0].On = true;
            }

            // for SEMask range ,detector2 for zero span measurement ,it will update the SAListArray per measurement (IqAcquisition),so the SAListArray array doesn't change when user change range number for graph result.
            IEnumParameterArray rangeDetector2Array = DataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeDetector2Array);
            // The second trace is shown only when the range's second detector is not None and its
            // data length matches. In every other case it is switched off.
            bool doTrace2 = ((DetectorSelection)(int)rangeDetector2Array[rangeNumberIndex].Value)!=DetectorSelection.None;
            if (doTrace2)
            {
                SAListParameterArray<float> resultTrace2 = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace2Array);

                if (resultTrace2[rangeNumberIndex].Value.Length == rangePointsOfCurRange)
                {
                    m_spuriousEmissionGraph.Traces[1].Update(xStart, xDelta, resultTrace2[rangeNumberIndex].Value, rangePointsOfCurRange, rangeNumberOfValidPoints);
                    m_spuriousEmissionGraph.Traces[1].On = true;
                }
                else
                {
                    m_spuriousEmissionGraph.Traces[1].On = false;
                }

            }
            else
            {
                m_spuriousEmissionGraph.Traces[1].On = false;
            }

            SAListParameterArray<float> limitLineArray = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.LimitLineArray);
            // Same length check as trace 0. A mismatched limit line leaves trace 2 as it was.
            if (limitLineArray[rangeNumberIndex].Value.Length == rangePointsOfCurRange)
            {
                m_spuriousEmissionGraph.Traces[2].Update(xStart, xDelta, limitLineArray[rangeNumberIndex].Value, rangePointsOfCurRange, rangeNumberOfValidPoints);
                m_spuriousEmissionGraph.Traces[2].On = true;
            }

            IFrequencyParameterArray displayStartFrequencyArray;
            IFrequencyParameterArray displayStopFrequencyArray;
            // The axis labels come from the UI arrays when an offset is supported. The trace x
            // data above always comes from the raw range arrays.
            if(this.m_supportFrequencyOffset)
            {
                displayStartFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray) as IFrequencyParameterArray;
                displayStopFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray) as IFrequencyParameterArray;
            }
            else
            {
                displayStartFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
                displayStopFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;
            }
            if (displayStartFrequencyArray != null && displayStopFrequencyArray != null)
            {
                m_spuriousEmissionGraph.StartStopFreq=new[]{displayStartFrequencyArray[rangeNumberIndex].Value, displayStopFrequencyArray[rangeNumberIndex].Value};

                // For a zero-span range, the sweep time is written to the x-axis annotation, which
                // then shows time instead of a frequency span.
                if (displayStartFrequencyArray[rangeNumberIndex].Value == displayStopFrequencyArray[rangeNumberIndex].Value)
                {
                    ITimeParameterArray timeParameter = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeSweepTimeArray) as ITimeParameterArray;
                    if (timeParameter != null)
                    {
                        m_spuriousEmissionGraph.Annotation.XAxis.SweepTime.Value = timeParameter[rangeNumberIndex].Value;
                    }
                }
            }

            IEnumParameterArray sweepTypeActual = DataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.SweepTypeActualArray);
            // The FFT annotation is shown only when the range's actual sweep type equals
            // AcquisitionTech.Fft.
            m_spuriousEmissionGraph.ShowFftAnnotation = sweepTypeActual[rangeNumberIndex].Value.Equals(AcquisitionTech.Fft);

            m_spuriousEmissionGraph.Refresh();
        }

        //------------------------------------Private Methods----------------------------------------------------

        private void OnDirtyMarkerFlagChanged(object sender, EventArgs e)
        {
            // The event may be raised on another thread, so the update goes through
            // SafeBeginInvoke rather than touching the graph here.
            this.SafeBeginInvoke(new MethodInvoker(delegate() { this.UpdateDirtyMarker(); }));
        }

        //Control should be used in UI thread
        private void UpdateDirtyMarker()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionGraphResultControl");
            }
            IBooleanParameter dirtyMarker = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
            if (dirtyMarker != null)
            {
                // The dirty-marker indicator visibility follows the boolean directly. Nothing
                // changes if the parameter is absent.
                m_spuriousEmissionGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_spuriousEmissionGraph.Invalidate();
            }
        }

        //Control should be used in UI thread
        private void OnYScaleChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate() { this.UpdateYScale(); }));
        }

        //Control should be used in UI thread
        private void UpdateYScale()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionGraphResultControl");
            }

            IAmplitudeParameter yRefValue = DataDictionary.SafeGet("YRefValue") as IAmplitudeParameter;
            IRelativeAmplitudeParameter scalePerDiv = DataDictionary.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            // If either parameter is missing, the current Y range is kept unchanged.
            if (yRefValue == null || scalePerDiv == null)
            {
                return;
            }
            double yMax = yRefValue.Value;
            // The range spans ten divisions down from the reference. For example, a reference of 0
            // with 10 per division gives −100 to 0.
            double yMin = yRefValue.Value - scalePerDiv.Value*10;
            m_spuriousEmissionGraph.SetUpYRange(yMin, yMax);
            // The reference label uses the parameter's own formatted text, because the constructor
            // enabled external format on YRef.
            m_spuriousEmissionGraph.YRef.FormatedString = yRefValue.FormattedValue;
        }

        //Control should be used in UI thread
        private void OnYAxisUnitChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate() { this.UpdateYAxisUnit(); }));
        }

        //Control should be used in UI thread
        private void UpdateYAxisUnit()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionGraphResultControl");
            }
            // Runs both for unit changes and for impedance changes. Without the Y Axis Unit
            // parameter, nothing is changed.
            if (DataDictionary.Contains("Y Axis Unit"))
            {
                IAmplitudeUnitParameter yAxisUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                m_spuriousEmissionGraph.YUnitConversion.CurrentUnit = m_spuriousEmissionGraph.YUnitConversion.ConvertToYUnitType(yAxisUnit.Value);
                IAmplitudeParameter yRefValue = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                // The reference text is reread because its formatted value depends on the newly
                // selected unit.
                m_spuriousEmissionGraph.YRef.FormatedString = yRefValue.FormattedValue;
                m_spuriousEmissionGraph.RefreshDisplay();
            }
        }

        //Control should be used in UI thread
        private void OnFrequencyOffsetChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate() { this.UpdateFrequencyOffset(); }));
        }

        //Control should be used in UI thread
        private void UpdateFrequencyOffset()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionGraphResultControl");
            }

            if (DataDictionary["Frequency Offset"] is IFrequencyParameter frequencyOffset)
            {
                m_spuriousEmissionGraph.Annotation.XAxis.FreqOffset.Value = frequencyOffset.Value;
                // UpdateConfig runs after the offset value is set and before the visibility
                // decision reads that value back.
                m_spuriousEmissionGraph.UpdateConfig();

                // An offset whose magnitude is below Double.Epsilon counts as zero, and its
                // annotation is hidden.
                if (Math.Abs(m_spuriousEmissionGraph.Annotation.XAxis.FreqOffset.Value) < Double.Epsilon)
                {
                    m_spuriousEmissionGraph.Annotation.XAxis.FreqOffset.Visible = false;
                }
                else
                {
                    m_spuriousEmissionGraph.Annotation.XAxis.FreqOffset.Visible = true;
                }

                m_spuriousEmissionGraph.RefreshDisplay();
            }
        }

        //Control should be used in UI thread
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate () { this.UpdateYRefOffset(); }));
        }

        //Control should be used in UI thread
        private void UpdateYRefOffset()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("SpuriousEmissionGraphResultControl");
            }

            if (DataDictionary["ReferenceLevelOffset"] is IRelativeAmplitudeParameter refLevelOffset)
            {
                var refOffset = refLevelOffset.Value;
                m_spuriousEmissionGraph.RefOffset.Value = refOffset;

                // The offset is compared with exactly zero, so any non-zero reference offset shows
                // the annotation.
                if (refOffset != 0)
                {
                    m_spuriousEmissionGraph.RefOffset.Visible = true;
                }
                else
                {
                    m_spuriousEmissionGraph.RefOffset.Visible = false;
                }

                m_spuriousEmissionGraph.RefreshDisplay();
            }
        }
    }
}
