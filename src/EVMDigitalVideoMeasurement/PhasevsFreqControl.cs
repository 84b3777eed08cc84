/*
 * Shows a phase-per-subcarrier trace from the measurement's data dictionary in one graph, with X
 * and Y scaling driven by dictionary parameters. The constructor configures the graph and hooks
 * the graticule parameter. ControlActivate subscribes the scale and dirty-marker handlers, and
 * ControlInactivate removes them. DrawResults fetches the trace, derives the trace length from FFT
 * Size, pushes data and the peak-to-peak label, and then applies scaling. Auto-scale paths compute
 * scale values and write them back to the parameters while their own change handlers are detached;
 * manual paths pass the stored reference value, scale per division and reference position to
 * GraphScale.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	[DesignerCategory("")]
	public class PhasevsFreqControl : ResultControl
	{
		private System.ComponentModel.IContainer components;
		private IMeasurement m_ParentMeas;
		private IDataDictionary m_data;
		private EVMDigitalVideoViewContainer m_ParentDisplay;
		/// <summary>
		/// Latest phase trace from the dictionary. It is null until DrawResults finds
		/// "PhasevsCarrier", and is cleared again by ControlInactivate and ReleaseResources;
		/// OnTraceUpdated, DrawResults and ScaleY all check it for null.
		/// </summary>
		private SAListParameter<float> m_PhaseTrace;
		/// <summary>
		/// Number of points drawn, recomputed in DrawResults from FFT Size.
		/// </summary>
		private int m_traceLength;


		private EventHandler m_XScale_ChangedHandler;
		private EventHandler m_YScale_ChangedHandler;
		private EventHandler m_XAutoScale_ChangedHandler;
		private EventHandler m_YAutoScale_ChangedHandler;
		private DigitalVideoIqErrorVsSymbolGraph m_PhaseVsCarrierGraph;
		/// <summary>
		/// Guards the scale-parameter subscriptions so repeated ControlActivate calls attach them
		/// only once; ControlInactivate detaches them and returns this to zero.
		/// </summary>
		private int m_eventCount = 0;
		private EventHandler m_dirtyMarkerHandler;
		private IBooleanParameter m_GraticuleOn;

		/// <summary>
		/// Per-trace draw settings with two entries each, passed to CDraw in DrawResults.
		/// </summary>
		GraphDrawType[] m_GraphDrawType = new GraphDrawType[2] { GraphDrawType.Trace, GraphDrawType.Trace };
		SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2] { SymbolDrawType.DownTriangle, SymbolDrawType.RightTriangle };
		float[] m_LineWidth = new float[2] { 1.0f, 1.5f };

		public PhasevsFreqControl(IMeasurement parent, EVMDigitalVideoViewContainer display)
		{
			InitializeComponent();

			m_ParentMeas = parent;
			m_ParentDisplay = display;
			m_data = m_ParentMeas.DataDictionary;

			// Set the Axis Title,Value format and Axis range.
			m_PhaseVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
			m_PhaseVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			m_PhaseVsCarrierGraph.XAxisTitle.Width = 120;
			m_PhaseVsCarrierGraph.YMin = 0;
			m_PhaseVsCarrierGraph.YRange = 5.0;
			// Overrides the designer's NumOfTraces of 18 so only one trace is set up.
			m_PhaseVsCarrierGraph.NumOfTraces = 1;
			m_PhaseVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
			m_PhaseVsCarrierGraph.Title = "Phase";
			// Gives every Y-side annotation three decimals, up to the graticule's division count.
			for (int i = 0; i < m_PhaseVsCarrierGraph.Graticule.YDivision; i++)
			{
				m_PhaseVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F3";
			}

			// initialize event handlers
			m_XScale_ChangedHandler = new EventHandler(this.XScale_Changed);
			m_YScale_ChangedHandler = new EventHandler(this.YScale_Changed);
			m_XAutoScale_ChangedHandler = new EventHandler(this.XAutoScale_Changed);
			m_YAutoScale_ChangedHandler = new EventHandler(this.YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);

			// initialize parameters and event for translation
			InitializeParameters();

			// Adjust the Graph Marker
			m_PhaseVsCarrierGraph.MerLabel.Location = new Point(361, 20);
			m_PhaseVsCarrierGraph.MerValue.Location = new Point(403, 18);
			m_PhaseVsCarrierGraph.MerUnit.Location = new Point(456, 22);
			m_PhaseVsCarrierGraph.MerLabel.Visible = true;
			m_PhaseVsCarrierGraph.MerValue.Visible = true;
			m_PhaseVsCarrierGraph.MerUnit.Visible = true;

			// Registers this graph as the control's default graph.
			DefaultGraph = (DisplayBase)m_PhaseVsCarrierGraph;
		}

		private void InitializeParameters()
		{
			// Read once and kept, because OnGraticuleUpdated reads its value on every
			// notification.
			m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
			m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, new EventHandler(OnGraticuleUpdated));
		}

		public DigitalVideoIqErrorVsSymbolGraph PhaseVsCarrierGraph
		{
			get { return m_PhaseVsCarrierGraph; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_PhaseVsCarrierGraph = new DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_PhaseVsCarrierGraph
            // 
            this.m_PhaseVsCarrierGraph.AllowDrop = true;
            this.m_PhaseVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsCarrierGraph.AnnotationOn = true;
            this.m_PhaseVsCarrierGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_PhaseVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Value;
            this.m_PhaseVsCarrierGraph.AnnXTitle = "";
            this.m_PhaseVsCarrierGraph.AnnXVisible = false;
            this.m_PhaseVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsCarrierGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_PhaseVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Value;
            this.m_PhaseVsCarrierGraph.AnnYTitle = "";
            this.m_PhaseVsCarrierGraph.AnnYVisible = false;
            this.m_PhaseVsCarrierGraph.BackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_PhaseVsCarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PhaseVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_PhaseVsCarrierGraph.DataCount = 18;
            this.m_PhaseVsCarrierGraph.DataXUnit = "";
            this.m_PhaseVsCarrierGraph.DataYUnit = "";
            this.m_PhaseVsCarrierGraph.DebugMask = 0;
            this.m_PhaseVsCarrierGraph.DebugName = "";
            this.m_PhaseVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PhaseVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PhaseVsCarrierGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_PhaseVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Simple;
            this.m_PhaseVsCarrierGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PhaseVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Trace;
            this.m_PhaseVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Both;
            this.m_PhaseVsCarrierGraph.DrawLineWidth = 0F;
            this.m_PhaseVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_PhaseVsCarrierGraph.DrawShapeSize = 180;
            this.m_PhaseVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            this.m_PhaseVsCarrierGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
            this.m_PhaseVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.State1;
            this.m_PhaseVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.State1;
            this.m_PhaseVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DownArrow;
            this.m_PhaseVsCarrierGraph.GraticuleOn = true;
            this.m_PhaseVsCarrierGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_PhaseVsCarrierGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_PhaseVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_PhaseVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PhaseVsCarrierGraph.GridColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_PhaseVsCarrierGraph.GridLineWidth = 1F;
            this.m_PhaseVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_PhaseVsCarrierGraph.GridVisible = true;
            this.m_PhaseVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_PhaseVsCarrierGraph.GridXMaxDecades = 10;
            this.m_PhaseVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_PhaseVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_PhaseVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_PhaseVsCarrierGraph.IsChanged = false;
            this.m_PhaseVsCarrierGraph.IsCustomerMarker = false;
            this.m_PhaseVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PhaseVsCarrierGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_PhaseVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsCarrierGraph.MkrsCount = 0;
            this.m_PhaseVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_PhaseVsCarrierGraph.MkrsIsCustom = true;
            this.m_PhaseVsCarrierGraph.MkrVisible = false;
            this.m_PhaseVsCarrierGraph.Name = "m_PhaseVsCarrierGraph";
            this.m_PhaseVsCarrierGraph.NumHDisplayLines = 2;
            this.m_PhaseVsCarrierGraph.NumOfTraces = 18;
            this.m_PhaseVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Rectangular;
            this.m_PhaseVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_PhaseVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_PhaseVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_PhaseVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclYMax = 0D;
            this.m_PhaseVsCarrierGraph.SclYMin = -120D;
            this.m_PhaseVsCarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_PhaseVsCarrierGraph.SelectedMarker = 1;
            this.m_PhaseVsCarrierGraph.SelectedTrace = 1;
            this.m_PhaseVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PhaseVsCarrierGraph.TabIndex = 2;
            this.m_PhaseVsCarrierGraph.Title = "";
            this.m_PhaseVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_PhaseVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_PhaseVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Degree;
            this.m_PhaseVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // PhasevsFreqControl
            // 
            this.Controls.Add(this.m_PhaseVsCarrierGraph);
            this.Name = "PhasevsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PhaseVsCarrierGraph, 0);
            this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void ReleaseResources()
		{
			m_PhaseTrace = null;
			// Drops the trace reference before freeing the graph's trace data, so a later redraw
			// cannot push a stale array.
			m_PhaseVsCarrierGraph.Traces.ReleaseResources();
		}

		public void ControlActivate()
		{
			// The dirty-marker handler is attached on every activation, outside the m_eventCount
			// guard used for the scale parameters below.
			IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			param.AfterValueChanged += m_dirtyMarkerHandler;
			// Applies the current DirtyMarker value at once rather than waiting for the next
			// change.
			this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

			if (m_eventCount == 0)
			{
				m_eventCount += 1;
				IDoubleParameter xRefVal = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
				IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
				IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
				IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
				xRefVal.AfterValueChanged += m_XScale_ChangedHandler;
				xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
				xRefPosition.AfterValueChanged += m_XScale_ChangedHandler;
				xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;

				IDoubleParameter yRefVal = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
				IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
				IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
				IBooleanParameter yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

				yRefVal.AfterValueChanged += m_YScale_ChangedHandler;
				yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
				yRefPosition.AfterValueChanged += m_YScale_ChangedHandler;
				yAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
			}
		}

		public void ControlInactivate()
		{
			IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			param.AfterValueChanged -= m_dirtyMarkerHandler;
			// Clears the trace so a later DrawResults that finds no "PhasevsCarrier" key leaves
			// the trace null instead of reusing old data.
			m_PhaseTrace = null;

			// Mirrors the guarded subscription in ControlActivate, so handlers are only removed
			// after they were added.
			if (m_eventCount != 0)
			{
				m_eventCount -= 1;

				IDoubleParameter xRefVal = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
				IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
				IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
				IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
				xRefVal.AfterValueChanged -= m_XScale_ChangedHandler;
				xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
				xRefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
				xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;

				IDoubleParameter yRefVal = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
				IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
				IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
				IBooleanParameter yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

				yRefVal.AfterValueChanged -= m_YScale_ChangedHandler;
				yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
				yRefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
				yAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;

			}
		}

		public void DrawResults()
		{
			// When the key is missing, m_PhaseTrace keeps its previous value, which may be null.
			if (m_data.Contains("PhasevsCarrier"))
			{
				m_PhaseTrace = m_data.SafeGet<SAListParameter<float>>("PhasevsCarrier");
			}
			int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
			// Multiplies before dividing so integer truncation happens only once; if the FFT Size
			// enum's integer value is 1024, 1024*213 = 218112, /256 = 852, +1 = 853 points.
			this.m_traceLength = (FFTSize * 213 / 256) + 1;
			// Pushes trace data before the graph settings below are applied; it does nothing if
			// the trace is null or too short.
			OnTraceUpdated();

			// Display the Marker
			m_PhaseVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
			// The peak-to-peak value is read from the dictionary on its own, not computed from the
			// trace, and shown with two decimals.
			m_PhaseVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value.ToString("F2");
			m_PhaseVsCarrierGraph.MerUnit.Text = "deg";

			// Specify trace chunk number
			m_PhaseVsCarrierGraph.CData[0].SegCount = m_traceLength;

			// Set graph types
			m_PhaseVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);

			// Set symbol size
			m_PhaseVsCarrierGraph.CDraw.ShapeSize = 30;

			// Set symbol types
			m_PhaseVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);

			// Set line or point size
			m_PhaseVsCarrierGraph.CDraw.LineWidth = m_LineWidth;

			// Set average calc
			m_PhaseVsCarrierGraph.CScale.IsAvgCalc = true;
			m_PhaseVsCarrierGraph.CDraw.AvgColor = m_PhaseVsCarrierGraph.Themes.NormalAnnotColor;
			m_PhaseVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;

            m_PhaseVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_PhaseVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // The valid-point count is set only when a trace exists, so a missing trace leaves the
            // previous count.
            if (m_PhaseTrace != null)
            {
                m_PhaseVsCarrierGraph.Traces[0].NumValidPoints = this.m_traceLength;
            }
			m_PhaseVsCarrierGraph.Traces[0].On = true;

			// Scaling runs last because ScaleY reads m_PhaseTrace and the data updated above.
			ScaleX();
			ScaleY();
		}

		private void OnTraceUpdated()
		{
			if (m_PhaseTrace != null)
			{
                // Shorter arrays are skipped, leaving the graph with its earlier data; longer
                // arrays are drawn only up to m_traceLength.
                if (m_PhaseTrace.Value.Length >= this.m_traceLength)
                {
                int traceIndex = 0;
                m_PhaseVsCarrierGraph.Traces[0].Update(traceIndex, 1, m_PhaseTrace.Value, m_traceLength, m_traceLength);
                }
			}
		}

		public void XScale_Changed(Object sender, EventArgs e)
		{
			IBooleanParameter autoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
			// A manual scale change switches auto-scaling off only when the sender's string
			// contains "subcarr". The handler is detached during the write so XAutoScale_Changed
			// does not run ScaleX as well.
			if (sender.ToString().Contains("subcarr") && autoScale.Value)
			{
				autoScale.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
				autoScale.Value = false;
				autoScale.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
			}

            // Queues the rescale through ControlsHelper.SafeBeginInvoke rather than running it
            // inside the parameter's change notification.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.AdjustXScale();
            });
		}

		public void XAutoScale_Changed(Object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.ScaleX();
            });
		}
		public void YScale_Changed(Object sender, EventArgs e)
		{
			IBooleanParameter autoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
			// Same pattern as XScale_Changed, except the sender test only looks for a space in its
			// string.
			if (sender.ToString().Contains(" ") && autoScale.Value)
			{
				autoScale.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
				autoScale.Value = false;
				autoScale.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
			}

            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.AdjustYScale();
            });
		}

		public void YAutoScale_Changed(Object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.ScaleY();
            });
		}

		private void ScaleX()
		{
			IBooleanParameter autoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

			// Auto mode fits the whole trace: with 853 points, xMax = 852, so the scale per
			// division is 85.2 and the reference value is 85.2 times the position's integer value.
			if (autoScale.Value)
			{
				int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
				int traceLength = (FFTSize * 213 / 256) + 1;
				double xMin = 0;
				double xMax = (double)(traceLength - 1);

				m_PhaseVsCarrierGraph.SetUpXRange(xMin, xMax);
				m_PhaseVsCarrierGraph.XLeftText.Value = xMin;
				m_PhaseVsCarrierGraph.XRightText.Value = xMax;

				IDoubleParameter xRefVal = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
				IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
				IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");

				int pos = (int)xRefPosition.Value;

				// Detaches the X scale handler while writing so these writes do not call
				// XScale_Changed, which would turn auto-scaling off and run AdjustXScale.
				xRefVal.AfterValueChanged -= m_XScale_ChangedHandler;
				xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

				xScaleDiv.Value = (xMax - xMin) / 10;
				xRefVal.Value = xMin + xScaleDiv.Value * pos;

				xRefVal.AfterValueChanged += m_XScale_ChangedHandler;
				xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;

				m_PhaseVsCarrierGraph.Refresh(RefreshType.DataReadyPrivate);
				m_PhaseVsCarrierGraph.Refresh(RefreshType.DisplayInvalidatePaint);
			}
			else
				AdjustXScale();
		}

		private void ScaleY()
		{
			IBooleanParameter autoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

			m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;

			if (autoScale.Value)
			{    
				IDoubleParameter yRefVal = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
				IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
				IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");

				// Refreshes before the null check so the graph still repaints when there is no
				// trace to fit.
				m_PhaseVsCarrierGraph.Refresh(RefreshType.DataReadyPrivate);
				m_PhaseVsCarrierGraph.Refresh(RefreshType.DisplayInvalidatePaint);

				if (this.m_PhaseTrace == null)
					return;

                double yMax;
                double yMin;
				int pos = (int)yRefPosition.Value;
				// Builds the current window from the parameters: with a reference of 0, 1 per
				// division and position 0, yMax = 0 and yMin = -10. GraphScale.CalcYMaxMin then
				// adjusts both from the trace data.
				yMax = yRefVal.Value + yScaleDiv.Value * pos;
				yMin = yRefVal.Value - yScaleDiv.Value * (10 - pos);
				GraphScale.CalcYMaxMin(m_PhaseTrace, ref yMax, ref yMin, 3);

				yRefVal.AfterValueChanged -= m_YScale_ChangedHandler;
				yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

				// Writes the fitted window back to the parameters: if the result is 10 to -10, the
				// scale per division is 2 and the reference is 10 - 2*pos. The handlers are
				// detached so these writes do not disable auto-scaling.
				yScaleDiv.Value = (yMax - yMin) / 10;
				yRefVal.Value = yMax - yScaleDiv.Value * pos;

				yRefVal.AfterValueChanged += m_YScale_ChangedHandler;
				yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

				m_PhaseVsCarrierGraph.SetUpYRange(yMin, yMax);
				// Updated after yRefVal changes so the annotation shows the new reference.
				UpdateYrefAnnot();
				m_PhaseVsCarrierGraph.Refresh(RefreshType.DataReadyPrivate);
				m_PhaseVsCarrierGraph.Refresh(RefreshType.DisplayInvalidatePaint);
			}
			else
			{
				m_PhaseVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
				AdjustYScale();
			}
		}

		private void AdjustXScale()
		{
			IDoubleParameter xRefVal = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
			IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
			IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
			// The X reference position's enum value is cast straight to XRefPosition, so both
			// enums must share numbering.
			GraphScale.AdjustXScale(m_PhaseVsCarrierGraph, xRefVal.Value, xScaleDiv.Value, (XRefPosition)xRefPosition.Value);
			m_PhaseVsCarrierGraph.Refresh(RefreshType.DataReadyPrivate);
			m_PhaseVsCarrierGraph.Refresh(RefreshType.DisplayInvalidatePaint);
		}

		private void AdjustYScale()
		{
			IDoubleParameter yRefVal = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
			IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
			IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");

			m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
			
			// Forces linear coordinates, applies the stored Y scale, and then syncs the reference
			// annotation with the parameter.
			GraphScale.AdjustYScale(m_PhaseVsCarrierGraph, yRefVal.Value, yScaleDiv.Value, (YRefPosition)yRefPosition.Value);
			UpdateYrefAnnot();
			m_PhaseVsCarrierGraph.Refresh(RefreshType.DataReadyPrivate);
			m_PhaseVsCarrierGraph.Refresh(RefreshType.DisplayInvalidatePaint);
		}

		private void UpdateYrefAnnot()
		{
			IDoubleParameter yRefVal = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
			// The Y reference annotation is always labelled in degrees, matching the unit
			// conversion set in InitializeComponent.
			m_PhaseVsCarrierGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.Degree;
			((TextDisplay)m_PhaseVsCarrierGraph.YRef).Value = yRefVal.Value;
		}

		private void dirtyMarker_ValueChanged(object sender, EventArgs e)
		{
            // Reads the parameter again inside the queued call, so the marker shows the value at
            // run time rather than at notification.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PhaseVsCarrierGraph.DirtyMarker.Visible = param.Value;

                m_PhaseVsCarrierGraph.Invalidate();
            });
		}


		private delegate void AdjustScale();

		public void OnGraticuleUpdated(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Copies the graticule parameter onto the graph whenever it changes; this is
                // queued through SafeBeginInvoke like the other handlers.
                m_PhaseVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
		}
	}
}
