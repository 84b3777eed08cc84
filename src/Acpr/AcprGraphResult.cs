/*
 * Displays an adjacent channel power measurement as a graph with one trace per trace slot and a
 * set of power bars, inside a WinForms result control. The constructor builds the graph and then
 * calls SubscribeEvents, which links data dictionary parameters to handlers through
 * EventConnectionManager. Each handler posts its work with SafeBeginInvoke and reads the current
 * value back from the dictionary instead of from the event arguments. Activate replays most of
 * these handlers so the graph matches the current settings. UpdateGraphResultControl pushes trace,
 * bar and power results into the graph and uses UpdateResultTrace to scale each trace's X axis.
 * Dispose sets m_isDisposed, and after that Activate, InActivate and most handlers throw.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.ActiveData;
using Agilent.SA.ActiveData.Support;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Support;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.PlatformDatabase.Interfaces;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.MAC;

namespace Agilent.SA.Measurements.Acpr
{
    using IDataObject = Keysight.SA.Data.IDataObject;
    /// <summary>
    /// Result control that owns one AcprGraph. Parameter changes reach it through event handlers,
    /// and measurement results reach it through UpdateGraphResultControl.
    /// </summary>
    [DesignerCategory("")]
    public class AcprGraphResult : ResultControl
	{
        /// <summary>
        /// Disposed together with the control when it is non-null, and cleared on every Dispose
        /// path.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of the first Dispose call. A second Dispose returns at once, and the
        /// guarded handlers and Activate/InActivate throw ObjectDisposedException once it is set.
        /// </summary>
        private bool m_isDisposed = false;

        /// <summary>
        /// Created in InitializeComponent, so it exists before the constructor body runs. Dispose
        /// sets it back to null.
        /// </summary>
        public AcprGraph m_acprGraph = null;
        protected AcprMeasurement m_acprMeasurement = null;
        /// <summary>
        /// The same dictionary that is handed to the base class. SubscribeEvents reads it through
        /// this field, and most handlers read it through the base DataDictionary property.
        /// </summary>
        protected IDataDictionary m_data = null;
        /// <summary>
        /// Indexed by trace number from 0 up to TRACE_NUM - 1. A true entry marks a trace whose
        /// label gets the detector name and whose ViewMode is switched off.
        /// </summary>
        protected IBooleanParameterArray m_traceUpdateArray = null;
        /// <summary>
        /// Indexed like m_traceUpdateArray. Each entry drives the On state of the matching graph
        /// trace, except under methods that show no trace.
        /// </summary>
        protected IBooleanParameterArray m_traceVisibleArray = null;
        /// <summary>
        /// Refetched from the dictionary each time it changes, and its integer value is copied into
        /// the graph's SelectedTrace.
        /// </summary>
        protected IIntParameter m_selectedTrace = null;
        protected IEnumParameter m_detector = null;

        /// <summary>
        /// The order matters here. InitializeComponent creates m_acprGraph before anything touches
        /// it, and m_acprMeasurement is assigned before SubscribeEvents because
        /// CenterFrequencyForGraph and the frequency offset check read its MeasurementMode.
        /// </summary>
        public AcprGraphResult(IDataDictionary data, AcprMeasurement acprMeasurement)
            : base(data)
		{
			InitializeComponent();

            m_data = data;
            // Automatic unit conversion is enabled only when the dictionary holds a "Y Axis Unit"
            // parameter. OnAmplitudeUnitChanged checks the same key before it does anything.
            m_acprGraph.Graticule.AutoYAxisUnitConversion = base.DataDictionary.Contains("Y Axis Unit");

            // The Y reference label then shows the text from YRefValue's FormattedValue, which
            // OnYScaleChanged and OnAmplitudeUnitChanged assign, instead of a string the graph
            // formats itself.
            m_acprGraph.YRef.UseExternalFormat = true;
            // These are starting ranges only. When their parameters exist, OnYScaleChanged and
            // OnFrequencyRangeChanged replace them once Activate replays the handlers.
            m_acprGraph.SetUpYRange(-100, 0);
            m_acprGraph.SetUpXRange(0, 1000);
            DefaultGraph = m_acprGraph;

            m_acprMeasurement = acprMeasurement;

            SubscribeEvents();
            // This call has to come after SubscribeEvents, because it reads m_traceUpdateArray,
            // which SubscribeEvents fills.
            SetDetectorNameToTraceLabel();

            // Set trace line color to be dark
            m_acprGraph.Traces[0].ViewColor = Color.FromArgb(Color.Yellow.R / 2, Color.Yellow.G / 2, Color.Yellow.B / 2);
            // Each colour channel is halved with integer division, so yellow (255,255,0) becomes
            // (127,127,0) and cyan (0,255,255) becomes (0,127,127). Traces 0, 1 and 2 are indexed
            // directly.
            m_acprGraph.Traces[1].ViewColor = Color.FromArgb(Color.Cyan.R / 2, Color.Cyan.G / 2, Color.Cyan.B / 2);
            m_acprGraph.Traces[2].ViewColor = Color.FromArgb(Color.Magenta.R / 2, Color.Magenta.G / 2, Color.Magenta.B / 2);
        }

        /// <summary>
        /// Subscribe to data dictionary events
        /// </summary>
        protected virtual void SubscribeEvents()
        {
            // Set up trace related data and events
            m_traceUpdateArray = m_data.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray;
            // The loop below indexes both arrays for every trace, so both keys have to be present
            // and must hold boolean parameter arrays.
            m_traceVisibleArray = m_data.SafeGet(AcprNameStrings.TraceVisibleArray) as IBooleanParameterArray;
            // Every trace slot gets two subscriptions: one for its update flag and one for its
            // visibility flag.
            for (int i = 0; i < AcprMeasurement.TRACE_NUM; i++)
            {
                // TraceUpdate is for Detector.  Reflect detector on trace title
                this.EventConnectionManager.Add((IParameter)m_traceUpdateArray[i], 
                    new EventHandler(OnTraceUpdateChanged));
                // TraceVisible needs to turn on or off the trace on the screen graph
                this.EventConnectionManager.Add((IParameter)m_traceVisibleArray[i], 
                    new EventHandler(OnTraceVisibleChanged));
                // Labels are always switched on. Only their text changes later, through
                // SetDetectorNameToTraceLabel.
                m_acprGraph.Traces[i].Label.Visible = true;
            }

            m_selectedTrace = m_data.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;
            this.EventConnectionManager.Add((IParameter)m_selectedTrace, new EventHandler(m_selectedTrace_ValueChanged));

            // A change of detector only renames the labels of traces whose update flag is on.
            m_detector = m_data.SafeGet("Detector") as IEnumParameter;
            this.EventConnectionManager.Add((IParameter)m_detector, new EventHandler(m_detector_ValueChanged));

            // Center frequency and span share one handler, because both feed the start and stop
            // computation in SetupAcprGraphFreqAxis.
            EventHandler xAxisChangedHandler = new EventHandler(this.OnFrequencyRangeChanged);
            // In UserInterface mode this resolves to the "Center Frequency UI" key, otherwise to
            // "Center Frequency". A missing parameter simply gets no subscription.
            IFrequencyParameter centerFreq = CenterFrequencyForGraph;
            if (centerFreq != null)
            {
                this.EventConnectionManager.Add((IParameter)centerFreq, xAxisChangedHandler);
            }

            // Handle Frequency Offset for UI mode
            if (m_acprMeasurement.MeasurementMode == MeasMode.UserInterface)
            {
                // The offset is subscribed only in UserInterface mode, and its handler also forces
                // a full redraw. In other modes, SetupAcprGraphFreqAxis still applies the offset
                // whenever the key is present.
                IFrequencyParameter freqOffset = m_data.SafeGet("Frequency Offset") as IFrequencyParameter;
                if (freqOffset != null)
                {
                    this.EventConnectionManager.Add((IParameter)freqOffset, 
                        new EventHandler(OnFrequencyOffsetChanged));
                }
            }

            IFrequencyParameter span = m_data.SafeGet("Span") as IFrequencyParameter;
            if (span != null)
            {
                this.EventConnectionManager.Add((IParameter)span, xAxisChangedHandler);
            }

            // Reference value, scale per division and reference position share one handler,
            // because the Y range depends on all three.
            EventHandler yAxisChangedHandler = new EventHandler(this.OnYScaleChanged);
            IAmplitudeParameter yRefVal = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            if (yRefVal != null)
            {
                this.EventConnectionManager.Add((IParameter)yRefVal, yAxisChangedHandler);
            }

            IRelativeAmplitudeParameter yScalePerDiv = 
                m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            if (yScalePerDiv != null)
            {
                this.EventConnectionManager.Add((IParameter)yScalePerDiv, yAxisChangedHandler);
            }

            IEnumParameter yRefPos = m_data.SafeGet("YRefPosition") as IEnumParameter;
            if (yRefPos != null)
            {
                this.EventConnectionManager.Add((IParameter)yRefPos, yAxisChangedHandler);
            }

            // The reference offset has its own handler, which touches only the offset annotation,
            // so changing the offset does not recompute the Y range.
            IRelativeAmplitudeParameter yRefOffset = m_data["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            if (yRefOffset != null)
            {
                this.EventConnectionManager.Add((IParameter)yRefOffset, new EventHandler(OnYRefOffsetChanged));
            }
            
            // The sweep annotation label depends on the sweep type, the sweep time and the auto
            // flag together, so all three share one handler.
            EventHandler sweepTimeRelatedHandler = new EventHandler(this.OnSweepTimeRelatedChanged);
            IEnumParameter sweepType = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (sweepType != null)
            {
                this.EventConnectionManager.Add((IParameter)sweepType, sweepTimeRelatedHandler);
            }

            ITimeParameter sweepTime = m_data.SafeGet("Sweep Time") as ITimeParameter;
            if (sweepTime != null)
            {
                this.EventConnectionManager.Add((IParameter)sweepTime, sweepTimeRelatedHandler);
            }

            IBooleanParameter sweepTimeAuto = m_data.SafeGet("Sweep Time Auto") as IBooleanParameter;
            if (sweepTimeAuto != null)
            {
                this.EventConnectionManager.Add((IParameter)sweepTimeAuto, sweepTimeRelatedHandler);
            }

            IBooleanParameter barGraph = m_data.SafeGet("AcpBarGraph") as IBooleanParameter;
            if (barGraph != null)
            {
                this.EventConnectionManager.Add((IParameter)barGraph, new EventHandler(this.OnBarGraphSwitch));
            }

            // Value changes and auto flag changes of RBW and VBW go to separate handlers. The
            // value handlers set the numbers, and the auto handlers set the label prefix.
            IFrequencyParameter rbw = m_data.SafeGet("Resolution Band Width") as IFrequencyParameter;
            if (rbw != null)
            {
                this.EventConnectionManager.Add((IParameter)rbw, new EventHandler(this.OnResBwChanged));
            }

            IBooleanParameter rbwAuto = m_data.SafeGet("Resolution Bandwidth Auto") as IBooleanParameter;
            if (rbwAuto != null)
            {
                this.EventConnectionManager.Add((IParameter)rbwAuto, new EventHandler(this.OnResBwModeChanged));
            }

            IFrequencyParameter vbw = m_data.SafeGet("Video Bandwidth") as IFrequencyParameter;
            if (vbw != null)
            {
                this.EventConnectionManager.Add((IParameter)vbw, new EventHandler(this.OnVideoBwChanged));
            }

            IBooleanParameter vbwAuto = m_data.SafeGet("Video Bandwidth Auto") as IBooleanParameter;
            if (vbwAuto != null)
            {
                this.EventConnectionManager.Add((IParameter)vbwAuto, new EventHandler(this.OnVideoBwAutoChanged));
            }

            // Measurement method changed
            IEnumParameter method = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (method != null)
            {
                this.EventConnectionManager.Add((IParameter)method, new EventHandler(this.OnMeasurementMethodChanged));
            }

            // The RBW mode handler has an effect only while the measurement method is FPower.
            IEnumParameter mode = m_data.SafeGet("FpowRbwMode") as IEnumParameter;
            if (mode != null)
            {
                this.EventConnectionManager.Add((IParameter)mode, new EventHandler(this.OnFastPowerRbwModeChanged));
            }

            // A change in either the Y axis unit or the impedance reruns the unit handler, which
            // rereads the unit and reformats the reference value text.
            IAmplitudeUnitParameter ampUnitParameter = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            if (ampUnitParameter != null)
            {
                this.EventConnectionManager.Add((IParameter)ampUnitParameter, new EventHandler(this.OnAmplitudeUnitChanged));
            }

            IImpedanceParameter impedanceParameter = m_data.SafeGet("Impedance") as IImpedanceParameter;
            if (impedanceParameter != null)
            {
                this.EventConnectionManager.Add((IParameter)impedanceParameter, new EventHandler(this.OnAmplitudeUnitChanged));
            }

            // Controls the visibility of the graph's DirtyMarker annotation.
            IBooleanParameter dirtyMarker = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (dirtyMarker != null)
            {
                this.EventConnectionManager.Add((IParameter)dirtyMarker, new EventHandler(OnDirtyMarkerFlagValueChanged));
            }
        }

		#region  IDisposable

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Makes repeated Dispose calls harmless, so the graph and the base class are disposed
            // only once.
            if (m_isDisposed)
            {
                return;
            }

            if( disposing )
            {
                if(components != null)
                    components.Dispose();

                if (m_acprGraph != null)
                {
                    // The graph is disposed and then set to null here, so it is never disposed
                    // twice.
                    m_acprGraph.Dispose();
                    m_acprGraph = null;
                }
            }
            // The container reference is cleared even when disposing is false.
            components = null;
            base.Dispose( disposing );
            // The flag is set only after base.Dispose has run, so the guarded handlers see it only
            // from then on.
            this.m_isDisposed = true;
		}
		#endregion

        #region Designer generated code

        /// <summary>
        /// Designer-style setup of the graph, which is docked to fill the control. The constructor
        /// then overrides the Y range (-120 to 0 here) and the X range set in this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_acprGraph = new Agilent.SA.Graph.AcprGraph();
            this.SuspendLayout();
            // 
            // m_acprGraph
            // 
            this.m_acprGraph.AllowDrop = true;
            this.m_acprGraph.AnnIsLinesTopAuto = true;
            this.m_acprGraph.AnnotationOn = true;
            this.m_acprGraph.AnnXColor = System.Drawing.Color.White;
            this.m_acprGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Int;
            this.m_acprGraph.AnnXTitle = "";
            this.m_acprGraph.AnnXVisible = false;
            this.m_acprGraph.AnnXYIsForeColor = true;
            this.m_acprGraph.AnnYColor = System.Drawing.Color.White;
            this.m_acprGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Int;
            this.m_acprGraph.AnnYTitle = "";
            this.m_acprGraph.AnnYVisible = false;
            this.m_acprGraph.Attenuation = 0;
            this.m_acprGraph.BackColor = System.Drawing.Color.Black;
            this.m_acprGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.Single;
            this.m_acprGraph.DataAsStrings = new string[] {
        ""};
            this.m_acprGraph.DataCount = 6;
            this.m_acprGraph.DataXUnit = "";
            this.m_acprGraph.DataYUnit = "";
            this.m_acprGraph.DebugMask = 0;
            this.m_acprGraph.DebugName = "";
            this.m_acprGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_acprGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_acprGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_acprGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_acprGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)Agilent.SA.Graph.DrawEngine.GraphDrawType.Normal;
            this.m_acprGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)Agilent.SA.Graph.DrawEngine.DrawLimitType.NotActive;
            this.m_acprGraph.DrawLineWidth = 0F;
            this.m_acprGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_acprGraph.DrawShapeSize = 180;
            this.m_acprGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)Agilent.SA.Graph.DrawEngine.ShapeDrawType.NoShape;
            this.m_acprGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_acprGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.NoShape;
            this.m_acprGraph.DrawSymPilotSize = 15F;
            this.m_acprGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.NoShape;
            this.m_acprGraph.DrawSymStateSize = 15F;
            this.m_acprGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.NoSymbol;
            this.m_acprGraph.GraticuleOn = true;
            this.m_acprGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_acprGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_acprGraph.GridBorderLineWidth = 2F;
            this.m_acprGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.Single;
            this.m_acprGraph.GridColor = System.Drawing.Color.Gray;
            this.m_acprGraph.GridLineWidth = 1F;
            this.m_acprGraph.GridText = new string[] {
        ""};
            this.m_acprGraph.GridVisible = true;
            this.m_acprGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
            this.m_acprGraph.GridXMaxDecades = 10;
            this.m_acprGraph.GridXTicks = ((System.Int16)(10));
            this.m_acprGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
            this.m_acprGraph.GridYTicks = ((System.Int16)(10));
            this.m_acprGraph.IsChanged = false;
            this.m_acprGraph.IsCustomerMarker = true;
            this.m_acprGraph.IsRefreshOnChanged = true;
            this.m_acprGraph.Location = new System.Drawing.Point(0, 0);
            this.m_acprGraph.MkrColor = System.Drawing.Color.Red;
            this.m_acprGraph.MkrIsOnDataPoint = true;
            this.m_acprGraph.MkrsCount = 0;
            this.m_acprGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)Agilent.SA.Graph.DrawEngine.MkrShapeType.Left;
            this.m_acprGraph.MkrsIsAnnotVisible = true;
            this.m_acprGraph.MkrsIsCustom = true;
            this.m_acprGraph.MkrsIsKeyEnable = true;
            this.m_acprGraph.MkrsIsMouseEnable = true;
            this.m_acprGraph.MkrsLineWidth = 0F;
            this.m_acprGraph.MkrVisible = false;
            this.m_acprGraph.Name = "m_acprGraph";
            this.m_acprGraph.NumHDisplayLines = 2;
            this.m_acprGraph.NumPoints = 0;
            this.m_acprGraph.Rbw = 0D;
            this.m_acprGraph.SclXCoordinate = (Xsa.Presentation.DrawEngineBase.XCoordType)Agilent.SA.Graph.DrawEngine.XCoordType.Frequency;
            this.m_acprGraph.SclXDataMax = 10000000D;
            this.m_acprGraph.SclXDataMin = 1000000D;
            this.m_acprGraph.SclXStyle = (Xsa.Presentation.DrawEngineBase.XAxisType)Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_acprGraph.SclYCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_acprGraph.SclYMax = 0;
            this.m_acprGraph.SclYMin = -120;
            this.m_acprGraph.SclYStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_acprGraph.SelectedMarker = 1;
            this.m_acprGraph.SelectedTrace = 1;
            this.m_acprGraph.Size = new System.Drawing.Size(528, 408);
            this.m_acprGraph.StartFreq = 0D;
            this.m_acprGraph.StopFreq = 0D;
            this.m_acprGraph.SweepTime = 0D;
            this.m_acprGraph.TabIndex = 0;
            this.m_acprGraph.Title = "";
            this.m_acprGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_acprGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_acprGraph.Vbw = 0D;
            this.m_acprGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
            this.m_acprGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
            // 
            // AcprGraphResult
            // 
            this.Controls.Add(this.m_acprGraph);
            this.Name = "AcprGraphResult";
            this.Size = new System.Drawing.Size(528, 408);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Replays the handlers for frequency, Y scale, offset, bars, bandwidths, sweep, method,
        /// RBW mode and unit, passing null arguments. Each of them only queues work through
        /// SafeBeginInvoke, so the graph is updated after this method returns. The trace, detector,
        /// selected trace and frequency offset handlers are not replayed here.
        /// </summary>
        protected override void Activate()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("AcprGraphResult");
            }

            this.OnFrequencyRangeChanged(this, null);
            this.OnYScaleChanged(this, null);
            this.OnYRefOffsetChanged(this, null);
            this.OnBarGraphSwitch(this, null);
            this.OnResBwChanged(this, null);
            this.OnResBwModeChanged(this, null);
            this.OnVideoBwChanged(this, null);
            this.OnVideoBwAutoChanged(this, null);
            this.OnSweepTimeRelatedChanged(this, null);
            this.OnMeasurementMethodChanged(this, null);
            this.OnFastPowerRbwModeChanged(this, null);
            this.OnAmplitudeUnitChanged(this, null);
        }

        /// <summary>
        /// Only enforces the disposed check. Nothing on the graph changes here.
        /// </summary>
        protected override void InActivate()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("AcprGraphResult");
            }
        }

        /// <summary>
        /// Runs when one trace's update flag changes. The sender's Key gives the trace index, and
        /// the label and ViewMode of that trace follow the flag.
        /// </summary>
        private void OnTraceUpdateChanged(object sender, EventArgs args)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    IBooleanParameter updateParam = sender as IBooleanParameter;
                    // The Key must be the decimal trace index, for example "2" for the third
                    // trace. Int32.Parse throws inside the queued delegate for anything else.
                    int traceNum = Int32.Parse(updateParam.Key);

                    // Turn on trace label to reflect detector name
                    if (updateParam.Value)
                    {
                        // When a trace starts updating, all updating traces get the current
                        // detector annotation label.
                        SetDetectorNameToTraceLabel();
                    }

                    // ViewMode is the inverse of the update flag. With flag false for trace 1,
                    // Traces[1].ViewMode becomes true.
                    m_acprGraph.Traces[traceNum].ViewMode = !updateParam.Value;
                    m_acprGraph.Refresh();
                });
        }

        /// <summary>
        /// Gets one annotation label from AcpTraceUpdateUtil and writes it only onto traces whose
        /// update flag is true. Traces that are not updating keep their previous label name.
        /// </summary>
        private void SetDetectorNameToTraceLabel()
        {
            string detName = AcpTraceUpdateUtil.GetTraceAnnotationLabel(m_data);
            for (int i = 0; i < AcprMeasurement.TRACE_NUM; i++)
            {
                if (m_traceUpdateArray[i].Value)
                {
                    m_acprGraph.Traces[i].Label.Name = detName;
                }
            }
        }

        /// <summary>
        /// Sets the On state of one trace from its visibility flag, whose Key gives the trace index
        /// in the same way as in OnTraceUpdateChanged.
        /// </summary>
        private void OnTraceVisibleChanged(object sender, EventArgs args)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    IBooleanParameter updateParam = sender as IBooleanParameter;
                    int traceNum = Int32.Parse(updateParam.Key);

                    // Pilot power and power average methods show no trace.
                    if (m_acprMeasurement.MeasurementMethod.Value.Equals(AclrEnum.MeasurementMethod.IchPilotPower) ||
                        m_acprMeasurement.MeasurementMethod.Value.Equals(AclrEnum.MeasurementMethod.PowerAverage))
                    {
                        // Under IchPilotPower or PowerAverage the trace stays off even when its
                        // visibility flag is true.
                        m_acprGraph.Traces[traceNum].On = false;
                    }
                    else
                    {
                        m_acprGraph.Traces[traceNum].On = updateParam.Value;
                    }
                    m_acprGraph.Refresh();
                });
        }

        private void m_selectedTrace_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    // The parameter is fetched again from the dictionary instead of taken from the
                    // sender, and the field is updated to match.
                    m_selectedTrace = m_data.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;
                    m_acprGraph.SelectedTrace = m_selectedTrace.Value;
                });
        }

        private void m_detector_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    SetDetectorNameToTraceLabel();
                });
        }

        /// <summary>
        /// Does the same work as OnFrequencyRangeChanged and then forces a full redraw, so a change
        /// of offset alone repaints the annotation.
        /// </summary>
        private void OnFrequencyOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }
                    SetupAcprGraphFreqAxis();
                    m_acprGraph.RefreshDisplay(RefreshType.Full);
                });

            this.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Shared by center frequency and span, and also called from Activate. The axis is
        /// recomputed on the UI thread through SafeBeginInvoke.
        /// </summary>
        private void OnFrequencyRangeChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }
                    SetupAcprGraphFreqAxis();
                });

            this.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Builds the X range from center and span. If either parameter is missing it returns early
        /// and the previous range stays in place.
        /// </summary>
        private void SetupAcprGraphFreqAxis()
        {
            IFrequencyParameter centerFreq = CenterFrequencyForGraph;
            if (centerFreq == null)
            {
                return;
            }

            IFrequencyParameter span = DataDictionary.SafeGet("Span") as IFrequencyParameter;
            if (span == null)
            {
                return;
            }

            // The range is centered on the center frequency with a width of span. For example, a
            // center of 1 GHz with a span of 10 MHz gives a start of 995 MHz and a stop of 1005
            // MHz.
            m_acprGraph.StartStopFreq = new double[2] { centerFreq.Value - span.Value / 2, centerFreq.Value + span.Value / 2 };

            // handle freq offset
            if (DataDictionary.Contains("Frequency Offset"))
            {
                // If the key exists but does not hold a frequency parameter, the method returns
                // here. The start and stop values are already set at that point.
                IFrequencyParameter freqOffset = DataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                if (freqOffset == null)
                {
                    return;
                }

                m_acprGraph.Annotation.XAxis.FreqOffset.Value = freqOffset.Value;
                // The offset annotation is shown only for a non-zero value. For example, 0 Hz
                // hides it and 5 MHz shows it.
                m_acprGraph.UpdateConfig();

                // Hide freq offset when 0
                if (m_acprGraph.Annotation.XAxis.FreqOffset.Value == 0)
                {
                    m_acprGraph.Annotation.XAxis.FreqOffset.Visible = false;
                }
                else
                {
                    m_acprGraph.Annotation.XAxis.FreqOffset.Visible = true;
                }
            }
        }

        /// <summary>
        /// Recomputes the Y range from the reference value, the scale per division and the
        /// reference position. If any one of the three is missing it returns without changing the
        /// graph.
        /// </summary>
        private void OnYScaleChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IAmplitudeParameter yRefValueParam = DataDictionary.SafeGet("YRefValue") as IAmplitudeParameter;
                    if (yRefValueParam == null)
                    {
                        return;
                    }

                    IRelativeAmplitudeParameter yScaleParam = DataDictionary.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
                    if (yScaleParam == null)
                    {
                        return;
                    }

                    IEnumParameter yRefPositionParam = DataDictionary.SafeGet("YRefPosition") as IEnumParameter;
                    if (yRefPositionParam == null)
                    {
                        return;
                    }

                    double yTopValue = -100;
                    double yBottomValue = 0;
                    // The Y range is ten divisions tall, and the reference position sets where the
                    // reference value sits in it. The call takes the lower bound first, so
                    // yTopValue is the lower value. With a reference of 0 dBm and 10 dB per
                    // division, Top gives -100 to 0, Center gives -50 to 50 and Bottom gives 0 to
                    // 100. Any other position falls back to the Top layout.
                    switch ((YRefPosition)(Enum)yRefPositionParam.Value)
                    {
                        case YRefPosition.Top:
                            yBottomValue = yRefValueParam.Value;
                            yTopValue = yRefValueParam.Value - yScaleParam.Value * 10;
                            break;

                        case YRefPosition.Center:
                            yBottomValue = yRefValueParam.Value + yScaleParam.Value * 5;
                            yTopValue = yRefValueParam.Value - yScaleParam.Value * 5;
                            break;

                        case YRefPosition.Bottom:
                            yBottomValue = yRefValueParam.Value + yScaleParam.Value * 10;
                            yTopValue = yRefValueParam.Value;
                            break;

                        default:
                            yBottomValue = yRefValueParam.Value;
                            yTopValue = yRefValueParam.Value - yScaleParam.Value * 10;
                            break;
                    }

                    m_acprGraph.SetUpYRange(yTopValue, yBottomValue);
                    // Because the constructor set UseExternalFormat, the reference label shows the
                    // parameter's own formatted text.
                    m_acprGraph.YRef.FormatedString = yRefValueParam.FormattedValue;
                });

            this.SafeBeginInvoke(invoker);
       }

        // Separate this for frequent call by ref offset changed event handler
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            // The offset value is always copied to the graph, but the annotation is visible only
            // when the value is non-zero. For example, 0 dB hides it and -3 dB shows it.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IRelativeAmplitudeParameter refOffset = DataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
                    if (refOffset != null)
                    {
                        double refOffsetVal = refOffset.Value;
                        m_acprGraph.RefOffset.Value = refOffsetVal;
                        if (refOffsetVal != 0)
                        {
                            m_acprGraph.RefOffset.Visible = true;
                        }
                        else
                        {
                            m_acprGraph.RefOffset.Visible = false;
                        }
                        m_acprGraph.RefreshDisplay(RefreshType.Full);
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        // Bar Graph ON/OFF
        private void OnBarGraphSwitch(object sender, EventArgs e)
        {
            // The visibility of the whole bar set follows the AcpBarGraph flag. If the parameter
            // is missing, the bars are left as they are.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IBooleanParameter barGraphParam = DataDictionary.SafeGet("AcpBarGraph") as IBooleanParameter;
                    if (barGraphParam != null)
                    {
                        m_acprGraph.Bars.Visible = barGraphParam.Value;
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        // Resolution Bandwidth
        private void OnResBwChanged(object sender, EventArgs e)
        {
            // Copies the RBW value into the graph. This handler does not request a full redraw
            // itself.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IFrequencyParameter rbwParam = DataDictionary.SafeGet("Resolution Band Width") as IFrequencyParameter;
                    if (rbwParam != null)
                    {
                        m_acprGraph.Rbw = rbwParam.Value;
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        // Resolution Bandwidth Auto on/off
        private void OnResBwModeChanged(object sender, EventArgs e)
        {
            // The RBW annotation name gets a leading '#' when auto is off. The VBW and sweep
            // labels use the same marking.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IBooleanParameter rbwModeParam = DataDictionary.SafeGet("Resolution Bandwidth Auto") as IBooleanParameter;
                    if (rbwModeParam != null)
                    {
                        if (rbwModeParam.Value == true)
                        {
                            m_acprGraph.Annotation.XAxis.Rbw.Name = SoftpanelResources.ResBw;
                        }
                        else
                        {
                            m_acprGraph.Annotation.XAxis.Rbw.Name = String.Format("#{0}", SoftpanelResources.ResBw);
                        }
                        m_acprGraph.RefreshDisplay(RefreshType.Full);
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        // VBW
        private void OnVideoBwChanged(object sender, EventArgs e)
        {
            // Copies the VBW value into the graph, without a full redraw, in the same way as
            // OnResBwChanged.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IFrequencyParameter vbwParam = DataDictionary.SafeGet("Video Bandwidth") as IFrequencyParameter;
                    if (vbwParam != null)
                    {
                        m_acprGraph.Vbw = vbwParam.Value;
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        // VBW Auto on/off
        private void OnVideoBwAutoChanged(object sender, EventArgs e)
        {
            // The VBW label reads "VBW" when auto is on and "#VBW" when it is off, followed by a
            // full redraw.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IBooleanParameter vbwModeParam = DataDictionary.SafeGet("Video Bandwidth Auto") as IBooleanParameter;
                    if (vbwModeParam != null)
                    {
                        if (vbwModeParam.Value == true)
                        {
                            m_acprGraph.Annotation.XAxis.Vbw.Name = "VBW";
                        }
                        else
                        {
                            m_acprGraph.Annotation.XAxis.Vbw.Name = "#VBW";
                        }
                        m_acprGraph.RefreshDisplay(RefreshType.Full);
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        /// Sweep Time and Auto, and Sweep Type for Sweep Time Auto label
        private void OnSweepTimeRelatedChanged(object sender, EventArgs e)
        {
            // All three sweep parameters must be present, otherwise nothing changes. The label is
            // chosen from the acquisition type and the auto flag, giving four variants; for
            // example, FFT with auto off gives "#Sweep FFT".
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IEnumParameter sweepTypeParam = DataDictionary.SafeGet("MeasSweepTypeUI") as IEnumParameter;
                    if (sweepTypeParam == null)
                    {
                        return;
                    }
                    ITimeParameter sweepTimeParam = DataDictionary.SafeGet("Sweep Time") as ITimeParameter;
                    if (sweepTimeParam == null)
                    {
                        return;
                    }
                    IBooleanParameter sweepTimeAuto = DataDictionary.SafeGet("Sweep Time Auto") as IBooleanParameter;
                    if (sweepTimeAuto == null)
                    {
                        return;
                    }

                    // The graph formats the sweep time value itself, from the SweepTime property
                    // set on the next line.
                    m_acprGraph.Annotation.XAxis.SweepTime.UseExternalFormat = false;
                    m_acprGraph.SweepTime = sweepTimeParam.Value;
                    if ((AcquisitionTech)sweepTypeParam.Value == AcquisitionTech.Fft)
                    {
                        if (sweepTimeAuto.Value)
                        {
                            m_acprGraph.Annotation.XAxis.SweepTime.Name = "Sweep FFT";
                        }
                        else
                        {
                            m_acprGraph.Annotation.XAxis.SweepTime.Name = "#Sweep FFT";
                        }
                    }
                    else
                    {
                        if (sweepTimeAuto.Value)
                        {
                            m_acprGraph.Annotation.XAxis.SweepTime.Name = "Sweep";
                        }else
                        {
                            m_acprGraph.Annotation.XAxis.SweepTime.Name = "#Sweep";
                        }
                    }
                    m_acprGraph.RefreshDisplay(RefreshType.Full);
                });

            this.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Acts only when the method is FPower, and otherwise returns with no redraw. Auto hides
        /// the RBW annotation, while Manual and any other value show it.
        /// </summary>
        private void OnFastPowerRbwModeChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IEnumParameter method = DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                    if (method == null)
                    {
                        return;
                    }

                    if ((AclrEnum.MeasurementMethod)method.Value == AclrEnum.MeasurementMethod.FPower)
                    {

                        IEnumParameter modeParam = DataDictionary.SafeGet("FpowRbwMode") as IEnumParameter;
                        if (modeParam == null)
                        {
                            return;
                        }

                        switch ((FpowRbwMode)modeParam.Value)
                        {
                            case FpowRbwMode.Auto:
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = false;
                                break;
                            case FpowRbwMode.Manual:
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = true;
                                break;
                            default:
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = true;
                                break;
                        }

                        m_acprGraph.RefreshDisplay(RefreshType.Full);
                    }
                });

            this.SafeBeginInvoke(invoker);
        }

        // Change Measurement Method Conventional Sweep/FFT/PowerAverage/IchPilotPower/FastPower
        private void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            // Sets the trace data state and the RBW, VBW and sweep time annotations for each
            // measurement method, then forces a full redraw. An FPower case without an RBW mode
            // parameter returns before the redraw.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IEnumParameter method = DataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                    if (method == null)
                    {
                        return;
                    }

                    AclrEnum.MeasurementMethod acprMethod = (AclrEnum.MeasurementMethod)method.Value;
                    switch (acprMethod)
                    {
                        // Conventional and FFT both show the trace data and all three annotations.
                        case AclrEnum.MeasurementMethod.Conventional:
                        case AclrEnum.MeasurementMethod.Fft:
                            m_acprGraph.SelectedTraceData.On = true;
                            m_acprGraph.Annotation.XAxis.Rbw.Visible = true;
                            m_acprGraph.Annotation.XAxis.Vbw.Visible = true;
                            m_acprGraph.Annotation.XAxis.SweepTime.Visible = true;
                            break;

                        case AclrEnum.MeasurementMethod.PowerAverage:
                            m_acprGraph.SelectedTraceData.On = false;
                            m_acprGraph.Annotation.XAxis.Rbw.Visible = false;
                            m_acprGraph.Annotation.XAxis.Vbw.Visible = false;
                            m_acprGraph.Annotation.XAxis.SweepTime.Visible = true;
                            break;

                        case AclrEnum.MeasurementMethod.IchPilotPower:
                            // refValue is an object, so Equals below matches only values of the
                            // same enum type. In non-UI modes it holds the MeasMode, and in UI
                            // mode it holds the RadioStandard, so each branch tests one value of
                            // each type.
                            object refValue = m_acprMeasurement.MeasurementMode;
                            if (m_acprMeasurement.MeasurementMode == MeasMode.UserInterface)
                            {
                                refValue = (RadioStandard)((IDataObject)DataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.RadioStandard)).Value;
                            }

                            // WCDMA hides the trace data but keeps all three annotations. The CDMA
                            // EV-DO branch hides all of them. Any other value leaves the previous
                            // state and only redraws.
                            if (refValue.Equals(MeasMode.WCdma) || refValue.Equals(RadioStandard.WcdmaHsdpa))
                            {
                                m_acprGraph.SelectedTraceData.On = false;
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = true;
                                m_acprGraph.Annotation.XAxis.Vbw.Visible = true;
                                m_acprGraph.Annotation.XAxis.SweepTime.Visible = true;
                            }
                            else if (refValue.Equals(MeasMode.CdmaEvdo) || refValue.Equals(RadioStandard.CevDo))
                            {
                                m_acprGraph.SelectedTraceData.On = false;
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = false;
                                m_acprGraph.Annotation.XAxis.Vbw.Visible = false;
                                m_acprGraph.Annotation.XAxis.SweepTime.Visible = false;
                            }
                            break;

                        case AclrEnum.MeasurementMethod.FPower:
                            // Under FPower the VBW annotation is always hidden, and RBW is shown
                            // only for Manual mode, which matches OnFastPowerRbwModeChanged for
                            // Auto and Manual.
                            IEnumParameter mode = DataDictionary.SafeGet("FpowRbwMode") as IEnumParameter;
                            if (mode == null)
                            {
                                return;
                            }

                            m_acprGraph.SelectedTraceData.On = true;
                            m_acprGraph.Annotation.XAxis.Vbw.Visible = false;
                            m_acprGraph.Annotation.XAxis.SweepTime.Visible = true;
                            if ((FpowRbwMode)mode.Value == FpowRbwMode.Manual)
                            {
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = true;
                            }
                            else
                            {
                                m_acprGraph.Annotation.XAxis.Rbw.Visible = false;
                            }
                            break;

                        default:
                            // Any method not listed here hides the trace data and shows all three
                            // annotations.
                            m_acprGraph.SelectedTraceData.On = false;
                            m_acprGraph.Annotation.XAxis.Rbw.Visible = true;
                            m_acprGraph.Annotation.XAxis.Vbw.Visible = true;
                            m_acprGraph.Annotation.XAxis.SweepTime.Visible = true;
                            break;
                   }

                    m_acprGraph.RefreshDisplay(RefreshType.Full);
                });

            this.SafeBeginInvoke(invoker);
        }

        // Change Amplitude Unit
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            // Runs only when "Y Axis Unit" exists. It converts the unit parameter into the graph's
            // unit type, then refreshes the reference label, whose formatted text depends on the
            // unit.
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (DataDictionary.Contains("Y Axis Unit"))
                    {
                        IAmplitudeUnitParameter unitParam =
                            DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        m_acprGraph.YUnitConversion.CurrentUnit = 
                            m_acprGraph.YUnitConversion.ConvertToYUnitType(unitParam.Value);

                        IAmplitudeParameter param =
                            DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                        m_acprGraph.YRef.FormatedString = ((IParameter)param).FormattedValue;

                        m_acprGraph.RefreshDisplay(RefreshType.Full);
                    }                    
                });

            this.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// The DirtyMarker annotation follows the flag. Invalidate then schedules a repaint instead
        /// of a full display refresh.
        /// </summary>
        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(
                delegate
                {
                    if (m_isDisposed)
                    {
                        throw new ObjectDisposedException("AcprGraphResult");
                    }

                    IBooleanParameter param = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
                    if (param != null)
                    {
                        m_acprGraph.DirtyMarker.Visible = param.Value;
                        this.m_acprGraph.Invalidate();
                    }
                });
            this.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Runs synchronously, unlike the parameter handlers. It updates the traces through the
        /// utility callback, then the bar count, the individual bars and the power readouts, and
        /// finally refreshes the graph.
        /// </summary>
        public void UpdateGraphResultControl()
        {
            // Update traces
            IXYPairResultTraceHolder[] traceResults = m_acprMeasurement.TraceResults;
            IAcpResultsHolder acpResults = m_acprMeasurement.AcpResults;
            IDataDictionary data = this.DataDictionary;
            // AcpTraceUpdateUtil decides which traces need new data. For each of them it calls
            // UpdateResultTrace with the trace number, the point counts and the result array.
            AcpTraceUpdateUtil.UpdateTraceIfNeeded(data, traceResults, acpResults, 
                                                   new Action<int, int, int, SAListParameterArray<float>>(UpdateResultTrace));

            if (m_acprMeasurement.BarDataResult != null)
            {
                // The bar count is set before the loop below, because the loop indexes Bars by
                // each holder's Index.
                m_acprGraph.Bars.Count = m_acprMeasurement.BarDataResult.NumberOfBars;
            }

            // Update Window
            if (m_acprMeasurement.BarDataResult != null && m_acprMeasurement.BarDataResult.BarDataCollection != null)
            {
                // Each dictionary entry's Value is a ResultBarDataHolder, and its Index selects
                // the graph bar that receives position, bandwidth, limit, visibility and readout.
                foreach (DictionaryEntry result in m_acprMeasurement.BarDataResult.BarDataCollection)
                {
                    ResultBarDataHolder bar = (ResultBarDataHolder)result.Value;

                    m_acprGraph.Bars[bar.Index].X = bar.xPosition;
                    m_acprGraph.Bars[bar.Index].ReferenceBw = bar.IntegBw;
                    m_acprGraph.Bars[bar.Index].ArrowMarginPercent = bar.MarginPercent;
                    m_acprGraph.Bars[bar.Index].LimitEnable = bar.LimitEnable;
                    m_acprGraph.Bars[bar.Index].LimitValue = bar.LimitValue;
                    m_acprGraph.Bars[bar.Index].Visible = bar.Visible;
                    m_acprGraph.Bars[bar.Index].ValueText.Unit = bar.ReadoutUnit;
                    m_acprGraph.Bars[bar.Index].ValueText.Value = bar.ReadoutValue;
                }
            }

            if (m_acprMeasurement.AcpResults.AllPowerResults != null)
            {
                // Bar heights come from the full set of power results after the per-bar settings
                // have been applied.
                m_acprGraph.Bars.UpdateBars(m_acprMeasurement.AcpResults.AllPowerResults);
            }

            if (m_acprGraph != null)
            {
                m_acprGraph.Refresh();
                m_acprGraph.Invalidate();
            }
        }

        // If numberOfPoints is 1, use graph trace Update with x, y value.
        // otherwise, calculate graph trace
        private void UpdateResultTrace(int traceNumber, int numberOfPoints, int validNumberOfPoints, SAListParameterArray<float> resultTraceArray)
        {
            // The X axis of each trace is built from the measured center frequency,
            // MeasCenterFrequency, not from the center setting used for the axis range.
            double freqVal = ActualCenterFreq.Value;

            if (numberOfPoints == 1)
            {
                // A single point is placed at the measured center with an X step of 0.
                m_acprGraph.Traces[traceNumber].Update(freqVal, 
                                                       0, 
                                                       resultTraceArray[traceNumber].Value,
                                                       numberOfPoints,
                                                       validNumberOfPoints);
            }
            else
            {
                // For several points, the trace starts at center minus half of MeasSpan, with step
                // span / (points - 1). For example, 1 GHz, 10 MHz and 1001 points give a start of
                // 995 MHz and a step of 10 kHz, so the last point falls at 1005 MHz.
                double spanFreqVal = this.DataDictionary.SafeGet<IFrequencyParameter>("MeasSpan").Value;

                // caculate x axis variables and update graph data
                m_acprGraph.Traces[traceNumber].Update(freqVal - spanFreqVal / 2.0,
                                                       spanFreqVal / (numberOfPoints - 1),
                                                       resultTraceArray[traceNumber].Value,
                                                       numberOfPoints,
                                                       validNumberOfPoints);
            }
        }

        // Frequency setting
        protected virtual IFrequencyParameter CenterFrequencyForGraph
        {
            // Returns the UI center frequency in UserInterface mode and the plain center frequency
            // otherwise. It can be null, and callers check for that.
            get
            {
                IFrequencyParameter centerFreq;
                if (m_acprMeasurement.MeasurementMode == MeasMode.UserInterface)
                {
                    centerFreq = DataDictionary.SafeGet("Center Frequency UI") as IFrequencyParameter;
                }
                else
                {
                    centerFreq = DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
                }
                return centerFreq;
            }
        }

        protected virtual IFrequencyParameter ActualCenterFreq
        {
            // Returns the measured center frequency. UpdateResultTrace uses its value directly, so
            // the parameter must be present when results arrive.
            get
            {
                // Measured Center Freq
                IFrequencyParameter freqVal = DataDictionary.SafeGet<IFrequencyParameter>("MeasCenterFrequency");
                return freqVal;
            }
        }
    }
}
