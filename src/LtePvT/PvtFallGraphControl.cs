/*
 * A WinForms result control that draws the falling-edge power-versus-time graph of an LTE PvT
 * measurement on a single PvTFallGraphTDLTE graph. The constructor takes the measurement's data
 * dictionary and marker handler, configures the graph, binds the extra 70 us RMS parameters for an
 * LteAdvPvTMeasurement, and subscribes handlers to parameter changes. Each handler queues its work
 * on the UI thread through ControlsHelper.SafeBeginInvoke and reads fresh values from the
 * dictionary at that time. UpdateResults pushes trace data and ramp lines, and UpdateMarkers
 * pushes marker state and readout text. Activate replays the axis, IF bandwidth and dirty-marker
 * handlers so the graph matches the current settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.EventLogHelpers;
using Agilent.SA.Graph;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.Utils;
using Agilent.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LtePvT
{
    [DesignerCategory("")]
    public class PvTFallGraphControl : ResultControl
    {
        #region Member Variables
        private Container components = null;
        private bool m_isDisposed = false;
		/// <summary>
		/// Dictionary of the measurement's parameters; every lookup in this control goes through
		/// it, and Dispose sets it to null.
		/// </summary>
		private IDataDictionary m_data;
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// The one graph this control hosts; InitializeComponent creates it and Dispose disposes it
        /// and sets it to null.
        /// </summary>
        private PvTFallGraphTDLTE m_PvTFallGraphTDDLTE;
        /// <summary>
        /// Re-read from the dictionary on every UpdateRampLine call, so they always hold the
        /// current ramp-down parameter objects.
        /// </summary>
        ITimeParameter m_RampDownStartTime;
        ITimeParameter m_RampDownStopTime;
        IBooleanParameter m_RampLineState;

        LtePvTMeasurement _parentMeas;
        /// <summary>
        /// The next three fields are bound only for an LteAdvPvTMeasurement and stay null for the
        /// base measurement.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> _entireRf70usRMStrace;
        private IBooleanParameter _power70usRMSTraceState;
		private Keysight.SA.Data.IEnumParameter _linkType;

		#endregion

		#region ====== Constructor / Destructor ======

		/// <summary>
		/// The measurement must implement IDataContainer and be an LtePvTMeasurement; otherwise a
		/// cast yields null and the next member access throws. InitializeComponent must run first
		/// because InitializeGraph uses the graph it creates. m_RampLineState must be set before
		/// BindEvents subscribes to it.
		/// </summary>
		public PvTFallGraphControl(IMeasurement theMeas)
		{
			InitializeComponent();

			IDataContainer dataContainer = theMeas as IDataContainer;
			m_data = dataContainer.DataDictionary;

            _parentMeas = theMeas as LtePvTMeasurement;
            m_markerDataHandler = _parentMeas.MarkerDataHandler;
            m_RampLineState = (m_data["PVT_RampLineState"] as IBooleanParameter);

            // Setup the Graph
			InitializeGraph();

			BindData();
			BindEvents();
		}

		/// <summary>
		/// For the LTE-Advanced measurement, the graph gets a second trace that holds the 70 us RMS
		/// data, and a draw order that lists trace 1 before trace 0.
		/// </summary>
		private void InitializeGraph()
		{
            // For now keep the Yofst number hidden.
            m_PvTFallGraphTDDLTE.YCenter.Visible = false;

            DefaultGraph = m_PvTFallGraphTDDLTE;

            if (_parentMeas is LteAdvPvTMeasurement)
            {
                m_PvTFallGraphTDDLTE.NumOfTraces = 2;
                m_PvTFallGraphTDDLTE.CDraw.Order = new int[] { 1, 0 };
            }
        }

        /// <summary>
        /// Uses SafeGet, so a missing parameter leaves its field null instead of throwing.
        /// </summary>
        private void BindData()
        {
            if (_parentMeas is LteAdvPvTMeasurement)
            {
                //Init the result trace
                _linkType = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodLTELinkType");
                _entireRf70usRMStrace = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("PVT_EntireRf70usRMSTrace");
                _power70usRMSTraceState = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PVT_70usRMSTraceState");
            }
        }

		/// <summary>
		/// Each optional parameter is subscribed only if SafeGet finds it. The three Y parameters
		/// share one handler, and so do the three X parameters, because each handler rebuilds the
		/// whole range from all three values.
		/// </summary>
		private void BindEvents()
		{
			// Dirty Marker event
			var dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
			if (dirtyMarker != null)
				EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlag_ValueChanged);

			// Y Axis events, here share one event handle. 
			EventHandler yEvtHandler = new EventHandler(OnYAxisValueChanged);

			var yRefLevel = m_data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("PVT_YRefLevel_Fall");
			if (yRefLevel != null)
				EventConnectionManager.Add(yRefLevel, yEvtHandler);

			var yScalePerDiv = m_data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
			if (yScalePerDiv != null)
				EventConnectionManager.Add(yScalePerDiv, yEvtHandler);

			var yRefPosition = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("PVT_YRefPosition_Fall");
			if (yRefPosition != null)
				EventConnectionManager.Add(yRefPosition, yEvtHandler);

			// X Axis events, here share one event handle. 
			EventHandler xEvtHandler = new EventHandler(OnXAxisValueChanged);

			var xRefLevel = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
			if (xRefLevel != null)
				EventConnectionManager.Add(xRefLevel, xEvtHandler);

			var xScalePerDiv = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
			if (xScalePerDiv != null)
				EventConnectionManager.Add(xScalePerDiv, xEvtHandler);

			var xRefPosition = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("PVT_XRefPosition_Fall");
			if (xRefPosition != null)
				EventConnectionManager.Add(xRefPosition, xEvtHandler);
			var ifBw = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("PVT_InfoBw");
			if (ifBw != null)
			{
				EventConnectionManager.Add(ifBw, OnIfBwChanged);
			}

            EventConnectionManager.Add(m_RampLineState, OnRampLineStateValueChanged);

            // _power70usRMSTraceState is bound only for the LTE-Advanced measurement, so it is
            // subscribed only in that case.
            if (_parentMeas is LteAdvPvTMeasurement)
            {
                EventConnectionManager.Add(_power70usRMSTraceState, On70usRMSTraceState_ValueChanged);
            }
		}

		/// <summary>
		/// The m_isDisposed guard makes a second call return at once. The graph is disposed only on
		/// the explicit path (disposing true), while the references are cleared on both paths.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_isDisposed)
				return;

			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				m_PvTFallGraphTDDLTE.Dispose();
			}
			m_PvTFallGraphTDDLTE = null;
			m_data = null;

			base.Dispose(disposing);

			m_isDisposed = true;
		}

		/// <summary>
		/// Release all the resources related to this control.
		/// </summary>
		public void ReleaseResource()
		{
			// After disposal the graph field is null, so this returns quietly instead of touching
			// it.
			if (m_isDisposed)
				return;

			m_PvTFallGraphTDDLTE.Traces.ReleaseResources();
		}

		#endregion

		#region ====== Initialize Component ======

		/// <summary>
		/// Designer-style layout for the graph, which fills the control. The Y scale of -120 to 0
		/// is only a starting value; OnYAxisValueChanged replaces it once the Y parameters are
		/// read.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_PvTFallGraphTDDLTE = new PvTFallGraphTDLTE();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(536, 336);
            // 
            // m_PvTFallGraphTDDLTE
            // 
            this.m_PvTFallGraphTDDLTE.AllowDrop = true;
            this.m_PvTFallGraphTDDLTE.AnnIsLinesTopAuto = true;
            this.m_PvTFallGraphTDDLTE.AnnotationOn = true;
            this.m_PvTFallGraphTDDLTE.AnnXColor = System.Drawing.Color.White;
            this.m_PvTFallGraphTDDLTE.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Time));
            this.m_PvTFallGraphTDDLTE.AnnXTitle = "";
            this.m_PvTFallGraphTDDLTE.AnnXVisible = false;
            this.m_PvTFallGraphTDDLTE.AnnXYIsForeColor = true;
            this.m_PvTFallGraphTDDLTE.AnnYColor = System.Drawing.Color.White;
            this.m_PvTFallGraphTDDLTE.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Time));
            this.m_PvTFallGraphTDDLTE.AnnYTitle = "";
            this.m_PvTFallGraphTDDLTE.AnnYVisible = false;
            this.m_PvTFallGraphTDDLTE.BackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraphTDDLTE.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_PvTFallGraphTDDLTE.DataAsStrings = new string[] {
        ""};
            this.m_PvTFallGraphTDDLTE.DataCount = 6;
            this.m_PvTFallGraphTDDLTE.DataXUnit = "";
            this.m_PvTFallGraphTDDLTE.DataYUnit = "";
            this.m_PvTFallGraphTDDLTE.DebugMask = 0;
            this.m_PvTFallGraphTDDLTE.DebugName = "";
            this.m_PvTFallGraphTDDLTE.DirtyMarkerFont = null;
            this.m_PvTFallGraphTDDLTE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTFallGraphTDDLTE.DrawAltColor = System.Drawing.Color.Red;
            this.m_PvTFallGraphTDDLTE.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.AllBarPositive));
            this.m_PvTFallGraphTDDLTE.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PvTFallGraphTDDLTE.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Thin_line));
            this.m_PvTFallGraphTDDLTE.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None));
            this.m_PvTFallGraphTDDLTE.DrawLineWidth = 0F;
            this.m_PvTFallGraphTDDLTE.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.None));
            this.m_PvTFallGraphTDDLTE.DrawShapeSize = 180;
            this.m_PvTFallGraphTDDLTE.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square));
            this.m_PvTFallGraphTDDLTE.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PvTFallGraphTDDLTE.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_PvTFallGraphTDDLTE.DrawSymPilotSize = 15F;
            this.m_PvTFallGraphTDDLTE.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_PvTFallGraphTDDLTE.DrawSymStateSize = 15F;
            this.m_PvTFallGraphTDDLTE.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Pilot));
            this.m_PvTFallGraphTDDLTE.GraticuleOn = true;
            this.m_PvTFallGraphTDDLTE.GridBackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraphTDDLTE.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraphTDDLTE.GridBorderLineWidth = 2F;
            this.m_PvTFallGraphTDDLTE.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_PvTFallGraphTDDLTE.GridColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraphTDDLTE.GridLineWidth = 1F;
            this.m_PvTFallGraphTDDLTE.GridText = new string[] {
        ""};
            this.m_PvTFallGraphTDDLTE.GridVisible = true;
            this.m_PvTFallGraphTDDLTE.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.None));
            this.m_PvTFallGraphTDDLTE.GridXMaxDecades = 10;
            this.m_PvTFallGraphTDDLTE.GridXTicks = ((short)(10));
            this.m_PvTFallGraphTDDLTE.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.None));
            this.m_PvTFallGraphTDDLTE.GridYTicks = ((short)(10));
            this.m_PvTFallGraphTDDLTE.IFBW = 0D;
            this.m_PvTFallGraphTDDLTE.IsChanged = false;
            this.m_PvTFallGraphTDDLTE.IsCustomerMarker = false;
            this.m_PvTFallGraphTDDLTE.IsKeyTranslateEnable = false;
            this.m_PvTFallGraphTDDLTE.IsRefreshOnChanged = true;
            this.m_PvTFallGraphTDDLTE.Location = new System.Drawing.Point(0, 0);
            this.m_PvTFallGraphTDDLTE.MkrColor = System.Drawing.Color.Red;
            this.m_PvTFallGraphTDDLTE.MkrIsOnDataPoint = true;
            this.m_PvTFallGraphTDDLTE.MkrsCount = 0;
            this.m_PvTFallGraphTDDLTE.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle));
            this.m_PvTFallGraphTDDLTE.MkrsIsAnnotVisible = true;
            this.m_PvTFallGraphTDDLTE.MkrsIsCustom = true;
            this.m_PvTFallGraphTDDLTE.MkrsIsKeyEnable = true;
            this.m_PvTFallGraphTDDLTE.MkrsIsMouseEnable = true;
            this.m_PvTFallGraphTDDLTE.MkrsLineWidth = 0F;
            this.m_PvTFallGraphTDDLTE.MkrVisible = false;
            this.m_PvTFallGraphTDDLTE.Name = "m_PvTFallGraph";
            this.m_PvTFallGraphTDDLTE.NumHDisplayLines = 2;
            this.m_PvTFallGraphTDDLTE.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_PvTFallGraphTDDLTE.SclXDataMax = 10000000D;
            this.m_PvTFallGraphTDDLTE.SclXDataMin = 1000000D;
            this.m_PvTFallGraphTDDLTE.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Border));
            this.m_PvTFallGraphTDDLTE.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_PvTFallGraphTDDLTE.SclYMax = 0D;
            this.m_PvTFallGraphTDDLTE.SclYMin = -120D;
            this.m_PvTFallGraphTDDLTE.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Border));
            this.m_PvTFallGraphTDDLTE.SelectedMarker = 1;
            this.m_PvTFallGraphTDDLTE.SelectedTrace = 1;
            this.m_PvTFallGraphTDDLTE.Size = new System.Drawing.Size(536, 336);
            this.m_PvTFallGraphTDDLTE.TabIndex = 1;
            this.m_PvTFallGraphTDDLTE.Title = "";
            this.m_PvTFallGraphTDDLTE.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTFallGraphTDDLTE.ValueFont = new System.Drawing.Font("Arial", 14F);
            // 
            // PvTFallGraphControl
            // 
            this.Controls.Add(this.m_PvTFallGraphTDDLTE);
            this.Name = "PvTFallGraphControl";
            this.Size = new System.Drawing.Size(536, 336);
            this.Controls.SetChildIndex(this.m_PvTFallGraphTDDLTE, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}

		#endregion

		#region ====== Update Methods ======

		/// <summary>
		/// Throws ObjectDisposedException after disposal. Order: main trace, optional 70 us trace,
		/// ramp lines, then a full refresh. UpdateRampLine also refreshes, so the graph is redrawn
		/// twice.
		/// </summary>
		public void UpdateResults()
		{
			if (m_isDisposed)
				throw new ObjectDisposedException("PvTFallGraphControl");

            DrawResultTrace();

            if (_parentMeas is LteAdvPvTMeasurement)
            {
                Update70usRMSTrace();
            }


            UpdateRampLine(m_RampLineState.Value);
            m_PvTFallGraphTDDLTE.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RefreshAll);
		}

        /// <summary>
        /// Needs at least two points. The trace is drawn only when its state parameter is on and
        /// the link type is Uplink; in every other case trace 1 is hidden, not cleared.
        /// </summary>
        private void Update70usRMSTrace()
        {
            if (_entireRf70usRMStrace == null)
                return;

            int length = _entireRf70usRMStrace.Value.Length;
            if (length < 2)
                return;

            ITimeParameter actualSampleInterval = m_data["PVT_ActualSampleInterval"] as ITimeParameter;

            // Update the 70us RMS trace if State is on.
            if (_power70usRMSTraceState.Value && (LteLinkType)_linkType.Value == LteLinkType.Uplink)
            {
                // Uses the same -0.0001 start argument as trace 0 in DrawResultTrace, but takes
                // its step from PVT_ActualSampleInterval rather than PVT_SampleInterval.
                m_PvTFallGraphTDDLTE.Traces[1].Update(-.0001, actualSampleInterval.Value, _entireRf70usRMStrace.Value, length, length);
                m_PvTFallGraphTDDLTE.Traces[1].On = true;
            }
            else
            {
                m_PvTFallGraphTDDLTE.Traces[1].On = false;
            }
        }

        /// <summary>
        /// Returns without changing either line if PVT_ActualSampleInterval is missing. When the
        /// lines are enabled, each one is shown independently, and a value of -999 hides that line
        /// alone.
        /// </summary>
        private void UpdateRampLine(bool RampLineState)
        {
            m_RampDownStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStart");
            m_RampDownStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStop");
            var actualSampleInterval = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (actualSampleInterval == null)
                return;

            double timeValueRampDownStart = (double)m_RampDownStartTime.Value;
            double timeValueRampDownStop = (double)m_RampDownStopTime.Value;

            if (RampLineState)
            {
                if (m_RampDownStartTime.Value != -999)
                {
                    m_PvTFallGraphTDDLTE.RampDownStartLine.Visible = true;
                    m_PvTFallGraphTDDLTE.RampDownStartLine.Value = timeValueRampDownStart;
                }
                else
                    m_PvTFallGraphTDDLTE.RampDownStartLine.Visible = false;


                if (m_RampDownStopTime.Value != -999)
                {
                    m_PvTFallGraphTDDLTE.RampDownStopLine.Visible = true;
                    m_PvTFallGraphTDDLTE.RampDownStopLine.Value = timeValueRampDownStop;
                }
                else
                    m_PvTFallGraphTDDLTE.RampDownStopLine.Visible = false;
            }
            else
            {
                m_PvTFallGraphTDDLTE.RampDownStartLine.Visible = false;
                m_PvTFallGraphTDDLTE.RampDownStopLine.Visible = false;
            }
            m_PvTFallGraphTDDLTE.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RefreshAll);
        }

		// Draw the result trace

		private void DrawResultTrace()
		{
			// return if some important result data are not existing any longer.
			// update trace 1
			var interval = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
			// Without a sample interval nothing is drawn. A trace with fewer than two points is
			// also skipped, so the previous trace 0 stays on screen.
			if (interval == null)
				return;

			var trace1 = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
			if (trace1 != null && trace1.Value.Length > 1)
			{
				m_PvTFallGraphTDDLTE.Traces[0].Update(-0.0001, interval.Value, trace1.Value, trace1.Value.Length, trace1.Value.Length);
			}
		}

		/// <summary>
		/// Marker indices 0 to 11 are handled here. A marker that is off, or of Function type, is
		/// set to MarkerOff. Any other type leaves the mode as it was but still gets its position
		/// and trace.
		/// </summary>
		public void UpdateMarkers()
		{
			for (int i = 0; i < 12; i++)
			{

				if (m_markerDataHandler.GetMarkerState(i) == false)
				{
					m_PvTFallGraphTDDLTE.Markers[i].Mode = MarkerMode.MarkerOff;
				}
				else
				{
					switch (m_markerDataHandler.GetMarkerType(i))
					{
						case MarkerDepInfos.MarkerType.Normal:
							m_PvTFallGraphTDDLTE.Markers[i].Mode = MarkerMode.Normal;
							break;
						case MarkerDepInfos.MarkerType.Delta:
							m_PvTFallGraphTDDLTE.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
							m_PvTFallGraphTDDLTE.Markers[i].Mode = MarkerMode.Delta;
							break;
						case MarkerDepInfos.MarkerType.Function:
							m_PvTFallGraphTDDLTE.Markers[i].Mode = MarkerMode.MarkerOff;
							break;
						default: break;
					}
					m_PvTFallGraphTDDLTE.Markers[i].X = m_markerDataHandler.GetMarkerAbsXPosition(i);
					m_PvTFallGraphTDDLTE.Markers[i].Y = m_markerDataHandler.GetMarkerAbsYPosition(i);
					int traceNumber = m_markerDataHandler.GetMarkerTrace(i);
					// Put the marker on the trace visible on the screen, if the marker trace is not visible.
					if (traceNumber == 5)     // if the trace 5 is selected, put the marker on trace 1
					{
						traceNumber = 1;
					}
					m_PvTFallGraphTDDLTE.Markers[i].TraceData = m_PvTFallGraphTDDLTE.Traces[traceNumber];
				}
			}

			// updating the selected marker on display and updates the annotation.
			m_PvTFallGraphTDDLTE.SelectedMarker = m_markerDataHandler.GetSelectedMarker();
			// GetSelectedMarker is one-based while the per-marker getters take zero-based indices,
			// so marker 1 reads index 0.
			if (m_markerDataHandler.IsAnyMarkerOn)
			{

				int index = m_markerDataHandler.GetSelectedMarker() - 1;
				MarkerTraceType selectedMarkertraceType = (MarkerTraceType)m_markerDataHandler.GetMarkerTrace(index);
				string yAxis_unit = "";

				// Normal markers read out in dBm and delta markers in dB. On the power spectral
				// density trace, both types use dBm/MHz instead. Function markers get no unit.
				switch (m_markerDataHandler.GetMarkerType(index))
				{
					case MarkerDepInfos.MarkerType.Normal:
						if (selectedMarkertraceType == MarkerTraceType.TraceEvmPowerSpectralDensity)
							yAxis_unit = "dBm/MHz";
						else
							yAxis_unit = "dBm";
						break;
					case MarkerDepInfos.MarkerType.Delta:
						if (selectedMarkertraceType == MarkerTraceType.TraceEvmPowerSpectralDensity)
							yAxis_unit = "dBm/MHz";
						else
							yAxis_unit = "dB";
						break;
					case MarkerDepInfos.MarkerType.Function:
						yAxis_unit = "";
						break;
					default: break;
				}

				// The X readout shows the raw value. The Y readout switches to an external format
				// so that the parameter's formatted text plus the chosen unit is shown as is.
				var customTitleX = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerXValue");
				if (customTitleX != null)
					m_PvTFallGraphTDDLTE.MarkerReadOut.FirstLineText.Value = customTitleX[index].Value;
				var customTitleY = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerYValue");
				if (customTitleY != null)
				{
					m_PvTFallGraphTDDLTE.MarkerReadOut.SecondLineText.UseExternalFormat = true;
					m_PvTFallGraphTDDLTE.MarkerReadOut.SecondLineText.FormatedString = customTitleY[index].FormattedValue + yAxis_unit;
				}
			}

			m_PvTFallGraphTDDLTE.Invalidate(false);
		}

		#endregion

		#region ====== Event Notifiers ======
		/// <summary>
		/// Calls the handlers directly with null arguments so the graph takes on the current
		/// dictionary values when the control is activated. Ramp lines and the 70 us trace are left
		/// to UpdateResults.
		/// </summary>
		protected override void Activate()
		{
			OnDirtyMarkerFlag_ValueChanged(this, null);
			OnYAxisValueChanged(this, null);
			OnXAxisValueChanged(this, null);
			OnIfBwChanged(this, null);
		}

		private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				var dirty = m_data["DirtyMarker"] as IBooleanParameter;
				if (dirty != null)
				{
					m_PvTFallGraphTDDLTE.DirtyMarker.Visible = dirty.Value;
					m_PvTFallGraphTDDLTE.Invalidate(false);
				}
			});
		}

		/// <summary>
		/// Spans ten divisions around the reference level. Example: a reference of 0 dBm at 10
		/// dB/div gives -100 to 0 for Top, -50 to 50 for Center, and 0 to 100 for Bottom. An
		/// unknown position value leaves the graph unchanged.
		/// </summary>
		private void OnYAxisValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				var refLevel = m_data["PVT_YRefLevel_Fall"] as IAmplitudeParameter;
				if (refLevel == null) return;

				var scalePerDiv = m_data["PVT_YScalePerDiv_Fall"] as IRelativeAmplitudeParameter;
				if (scalePerDiv == null) return;

				var position = m_data["PVT_YRefPosition_Fall"] as IEnumParameter;
				if (position == null) return;

				double scaleMin = 0;
				double scaleMax = 0;
				switch ((YRefPosition)position.Value)
				{
					case YRefPosition.Top:
						scaleMax = refLevel.Value;
						scaleMin = refLevel.Value - (scalePerDiv.Value * 10);
						break;
					case YRefPosition.Center:
						scaleMax = refLevel.Value + (scalePerDiv.Value * 5);
						scaleMin = refLevel.Value - (scalePerDiv.Value * 5);
						break;
					case YRefPosition.Bottom:
						scaleMax = refLevel.Value + (scalePerDiv.Value * 10);
						scaleMin = refLevel.Value;
						break;
					default:
						return;
				}

				m_PvTFallGraphTDDLTE.SetUpYRange(scaleMin, scaleMax);

				// The reference marker value is set after the range so it is placed on the new
				// scale, and UpdateGridAndRefreshAll redraws the grid for that scale.
				m_PvTFallGraphTDDLTE.YRef.Value = refLevel.Value;
				m_PvTFallGraphTDDLTE.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.UpdateGridAndRefreshAll);
			});
		}

		/// <summary>
		/// Mirror of the Y handler in time. Example: a reference of 0 s at 100 us/div gives 0 to 1
		/// ms for Left, -500 us to 500 us for Center, and -1 ms to 0 for Right. An unknown position
		/// returns without changes.
		/// </summary>
		private void OnXAxisValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				var refLevel = m_data["PVT_XRefLevel_Fall"] as ITimeParameter;
				if (refLevel == null) return;

				var scalePerDiv = m_data["PVT_XScalePerDiv_Fall"] as ITimeParameter;
				if (scalePerDiv == null) return;

				var position = m_data["PVT_XRefPosition_Fall"] as IEnumParameter;
				if (position == null) return;

				double scaleMin = 0;
				double scaleMax = 0;
				switch ((XRefPosition)position.Value)
				{
					case XRefPosition.Left:
						scaleMin = refLevel.Value;
						scaleMax = refLevel.Value + (scalePerDiv.Value * 10);
						break;
					case XRefPosition.Center:
						scaleMin = refLevel.Value - (scalePerDiv.Value * 5);
						scaleMax = refLevel.Value + (scalePerDiv.Value * 5);
						break;
					case XRefPosition.Right:
						scaleMin = refLevel.Value - (scalePerDiv.Value * 10);
						scaleMax = refLevel.Value;
						break;
					default:
						return;
				}

				m_PvTFallGraphTDDLTE.SetUpXRange(scaleMin, scaleMax);
				m_PvTFallGraphTDDLTE.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.UpdateGridAndRefreshAll);
			});
		}
		/// <summary>
		/// Copies the IF bandwidth parameter value onto the graph's IFBW property and does not
		/// trigger a refresh.
		/// </summary>
		private void OnIfBwChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				var ifBw = m_data["PVT_InfoBw"] as IFrequencyParameter;
				if (ifBw != null)
				{
					m_PvTFallGraphTDDLTE.IFBW = ifBw.Value;
				}
			});
		}

        /// <summary>
        /// Raised only for the LTE-Advanced measurement; it rebuilds trace 1 and redraws.
        /// </summary>
        void On70usRMSTraceState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                Update70usRMSTrace();
                m_PvTFallGraphTDDLTE.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RefreshAll);
            });
        }

        private void OnRampLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateRampLine(m_RampLineState.Value);
            });
        }
        #endregion

        #region ====== Utility Methods ======

        /// <summary>
        /// Chooses a unit from the magnitude, and the sign is ignored. Zero and values of 1 s or
        /// more give "s". For example, 2.5e-4 is below 1e-3 but at least 1e-6, so it gives "us".
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            string retUnits = "s";
            double refLevel = Math.Abs(val);

            if (refLevel == 0.0 || refLevel >= 1.0)
            {
                retUnits = "s";		// 1s~..., conv=1
            }
            else if (refLevel >= 1e-3)
            {
                retUnits = "ms";		// 1ms~990ms, conv=1e-3
            }
            else if (refLevel >= 1e-6)
            {
                retUnits = "us";		// 1us ~ 999us, conv=1e-6
            }
            else
            {
                retUnits = "ns";		// 0~990ns, conv = 1e-9
            }
            return retUnits;
        }

        /// <summary>
        /// Uses the same thresholds as ConvertTimeUnit, so the pair forms one reading. For example,
        /// -2.5e-4 gives -250, shown in us. Zero is returned unchanged.
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double retVal = 0;
            double refLevel = Math.Abs(val);

            if (refLevel == 0.0 || refLevel >= 1.0)
            {
                retVal = val;		// 1s~..., conv=1
            }
            else if (refLevel >= 1e-3)
            {
                retVal = val / 1e-3;		// 1ms~990ms, conv=1e-3
            }
            else if (refLevel >= 1e-6)
            {
                retVal = val / 1e-6;		// 1us ~ 999us, conv=1e-6
            }
            else
            {
                retVal = val / 1e-9;		// 0~990ns, conv = 1e-9
            }

            return retVal;
        }

        #endregion

        #region ====== Properties ======
        /// <summary>
        /// Returns null after Dispose.
        /// </summary>
        public PvTFallGraphTDLTE PvTFallGraphTDDLTE
        {
            get { return m_PvTFallGraphTDDLTE; }
        }
        #endregion
    }
}
