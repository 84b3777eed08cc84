/*
 * Shows a single-trace graph of preamble frequency error per sample for an OFDM WLAN measurement,
 * kept in step with scale and marker parameters from the measurement's data dictionary. The
 * constructor builds the graph, looks up the parameters once and binds the handler delegates.
 * ControlActivate subscribes those handlers and runs each once, so the graph matches the current
 * settings, and ControlInactivate unsubscribes them. Handlers queue their work onto the control's
 * thread before touching the graph. DrawResults loads the latest error vector into trace 0 and
 * does a full refresh, while scale changes refresh without rescaling.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.WlanEvm
{
	[DesignerCategory("")]
	public class OfdmPreFreqErrResults : ResultControl
	{
		private IContainer components;

		public delegate void AdjustScale();

		private readonly IMeasurement m_parentMeas;

		private WlanPreFreqErrGraph m_currentGraph;

		private readonly IDataDictionary m_data;

		private ITimeParameter m_xRef;

		private ITimeParameter m_xScaleDiv;

		private IEnumParameter m_xRefPos;

		private IBooleanParameter m_xAutoScale;

		private ITimeFreqParameter m_yRefLin;

		private ITimeFreqParameter m_yScaleDivLin;

		private IEnumParameter m_yRefPosLin;

		private IBooleanParameter m_yAutoScaleLin;

		private IBooleanParameter m_dirtyMarker;

		/// <summary>
		/// Handlers are created once and kept, so the same delegate instances are registered on
		/// every activation.
		/// </summary>
		private readonly EventHandler m_xScaleChangedHandler;

		private readonly EventHandler m_yScaleChangedHandler;

		private readonly EventHandler m_dirtyMarkerHandler;

		private readonly object m_lock = new object();

		private IEnumParameter m_radioStd;

		public OfdmPreFreqErrResults(IMeasurement parent)
		{
			// InitializeComponent must run first because it creates m_currentGraph, which the
			// following lines configure.
			InitializeComponent();
			m_parentMeas = parent;
			m_data = m_parentMeas.DataDictionary;
			// Parameters are looked up once here, and the handlers read their current values each
			// time they run.
			InitializeObjects();
			m_currentGraph.NumOfTraces = 1;
			m_xScaleChangedHandler = XScaleChanged;
			m_yScaleChangedHandler = YScaleChanged;
			m_dirtyMarkerHandler = DirtyMarkerValueChanged;
			m_currentGraph.Title = "Preamble Freq Error";
			DefaultGraph = m_currentGraph;
		}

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
			m_currentGraph.Traces.ReleaseResources();
		}

		private void InitializeObjects()
		{
			m_xRef = m_data.SafeGet<ITimeParameter>(NameStrings.XScaleRefPFE);
			m_xScaleDiv = m_data.SafeGet<ITimeParameter>(NameStrings.XScaleDivPFE);
			m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPFE);
			m_xAutoScale = m_data.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPFE);
			m_yRefLin = m_data.SafeGet<ITimeFreqParameter>(NameStrings.YScaleRefPFE);
			m_yScaleDivLin = m_data.SafeGet<ITimeFreqParameter>(NameStrings.YScaleDivPFE);
			m_yRefPosLin = m_data.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosPFE);
			m_yAutoScaleLin = m_data.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoPFE);
			m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
		}

		public void ControlActivate()
		{
			// set up event handlers
			EventConnectionManager.Add(m_xRef, m_xScaleChangedHandler);
			EventConnectionManager.Add(m_xScaleDiv, m_xScaleChangedHandler);
			EventConnectionManager.Add(m_xRefPos, m_xScaleChangedHandler);
			EventConnectionManager.Add(m_yRefLin, m_yScaleChangedHandler);
			EventConnectionManager.Add(m_yScaleDivLin, m_yScaleChangedHandler);
			EventConnectionManager.Add(m_yRefPosLin, m_yScaleChangedHandler);
			EventConnectionManager.Add(m_dirtyMarker, m_dirtyMarkerHandler);
			// Running each handler once makes the marker and both axes reflect the current
			// parameter values rather than waiting for the next change.
			DirtyMarkerValueChanged(this, EventArgs.Empty);
			YScaleChanged(this, EventArgs.Empty);
			XScaleChanged(this, EventArgs.Empty);
		}

		public void ControlInactivate()
		{
			EventConnectionManager.Remove(m_xRef);
			EventConnectionManager.Remove(m_xScaleDiv);
			EventConnectionManager.Remove(m_xRefPos);
			EventConnectionManager.Remove(m_yRefLin);
			EventConnectionManager.Remove(m_yScaleDivLin);
			EventConnectionManager.Remove(m_yRefPosLin);
			EventConnectionManager.Remove(m_dirtyMarker);
			EventConnectionManager.Remove(m_radioStd);
		}

		public void XScaleChanged(object sender, EventArgs e)
		{
			// SafeBeginInvoke queues the update on the control's thread, so the graph is only
			// touched there, and the parameter values are read when the queued call runs, not when
			// the event fires.
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				AdjustXScale(m_xRef.Value, m_xScaleDiv.Value, (XRefPositionIQ) m_xRefPos.Value);
				// NoRescale keeps the X range that AdjustXScale has just set.
				m_currentGraph.Refresh(RefreshType.NoRescale);
			});
		}

		public void YScaleChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				Utilities.AdjustYScale(m_currentGraph, m_yRefLin.Value, m_yScaleDivLin.Value, (YRefPosition)m_yRefPosLin.Value);
				UpdateYrefAnnot();
				m_currentGraph.Refresh(RefreshType.NoRescale);
			});
		}

		private void OnTraceUpdated()
		{
			// A missing or empty vector returns without touching the trace, so the previous trace
			// stays on screen.
			SAListParameter<float> pFE = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);

			if (pFE == null)
			{
				return;
			}
			if (pFE.Value.Length < 1)
			{
				return;
			}

			int numPoints = pFE.Value.Length;
			// X positions end at 0 with a step of 1, so with 100 points the offset is -99 and the
			// points sit at -99 through 0.
			double xOffset = 1 - numPoints;
			m_currentGraph.Traces[0].Update(xOffset, 1, pFE.Value, numPoints, numPoints);
		}

		/// <summary>
		/// Builds a ten-division window from the reference and the time per division. For example,
		/// Center with xRef 0 and 1 µs per division gives -5 µs to 5 µs. Right and any unknown
		/// position put the reference at the right edge.
		/// </summary>
		private void AdjustXScale(double xRef, double xScaleDiv, XRefPositionIQ xRefPos)
		{
			double startX, stopX;

			switch (xRefPos)
			{
				case XRefPositionIQ.Left:
					startX = xRef;
					stopX = startX + (10 * xScaleDiv);
					break;
				case XRefPositionIQ.Center:
					startX = xRef - (5 * xScaleDiv);
					stopX = startX + (10 * xScaleDiv);
					break;
				case XRefPositionIQ.Right:
				default:
					startX = xRef - (10 * xScaleDiv);
					stopX = xRef;
					break;
			}

			// Save off the starting values, before scaling them (for use later)
			double startTime = startX;
			double stopTime = stopX;

			// Convert to OTAChip timeframe using sample period
			startX /= Utilities.GetPFESampleTime(m_radioStd);
			stopX /= Utilities.GetPFESampleTime(m_radioStd);

			// The axis itself is in samples. Both ends are divided by the radio standard's sample
			// time and shifted by its bypass point count, while the unscaled times go to StartTime
			// and StopTime.
			m_currentGraph.SetUpXRange(startX + Utilities.GetPFEByPassPoints(m_radioStd), stopX + Utilities.GetPFEByPassPoints(m_radioStd));

			m_currentGraph.StartTime = startTime;
			m_currentGraph.StopTime = stopTime;
		}

		private void UpdateYrefAnnot()
		{
			// Reads the same parameter as m_yRefLin, but as an IDoubleParameter, to show its raw
			// value. The cast relies on YRef being a TextDisplay.
			IDoubleParameter YRefPSD = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleRefPFE);
			m_currentGraph.YRef.UnitType = YUnitType.Unknown;
			TextDisplay textDisplay = (TextDisplay)m_currentGraph.YRef;
			textDisplay.Value = YRefPSD.Value;
		}

		private void DirtyMarkerValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				// The flag is fetched from the dictionary again on each call instead of using
				// m_dirtyMarker.
				IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
				m_currentGraph.DirtyMarker.Visible = dirtyMarker.Value;
				// Invalidate(false) repaints the graph without invalidating its child controls.
				m_currentGraph.Invalidate(false);
			});
		}

		public void DrawResults()
		{
			// Trace data has to be loaded before the full refresh draws it.
			OnTraceUpdated();
			m_currentGraph.Refresh(RefreshType.Full);
		}

		public WlanPreFreqErrGraph OFDMPreFreqErrGraph => m_currentGraph;

		/// <summary>
		/// Designer-style setup. The final SetChildIndex calls move _border to index 0 last, which
		/// puts the border in front of the graph in z-order.
		/// </summary>
		private void InitializeComponent()
		{
			m_currentGraph = new WlanPreFreqErrGraph();
			SuspendLayout();
			// 
			// _border
			// 
			_border.Name = "_border";
			_border.Size = new System.Drawing.Size(376, 256);
			// 
			// m_currentGraph
			// 
			m_currentGraph.AllowDrop = true;
			m_currentGraph.AnnIsLinesTopAuto = true;
			m_currentGraph.AnnotationOn = true;
			m_currentGraph.AnnXColor = System.Drawing.Color.White;
			m_currentGraph.AnnXNumberType = NumberType.Normal;
			m_currentGraph.AnnXTitle = "";
			m_currentGraph.AnnXVisible = false;
			m_currentGraph.AnnXYIsForeColor = true;
			m_currentGraph.AnnYColor = System.Drawing.Color.White;
			m_currentGraph.AnnYNumberType = NumberType.Normal;
			m_currentGraph.AnnYTitle = "";
			m_currentGraph.AnnYVisible = false;
			m_currentGraph.BackColor = System.Drawing.Color.Black;
			m_currentGraph.BorderStyle = BorderType.Normal;
			m_currentGraph.DataAsStrings = new string[] { "" };
			m_currentGraph.DataCount = 6;
			m_currentGraph.DataXUnit = "";
			m_currentGraph.DataYUnit = "";
			m_currentGraph.DebugMask = 0U;
			m_currentGraph.DebugName = "";
			m_currentGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			m_currentGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			m_currentGraph.DrawAltColor = System.Drawing.Color.Red;
			m_currentGraph.DrawBarType = BarDrawType.Off;
			m_currentGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			m_currentGraph.DrawGraphType = GraphDrawType.Tracking;
			m_currentGraph.DrawLimit = DrawLimitType.Off;
			m_currentGraph.DrawLineWidth = 0F;
			m_currentGraph.DrawPointType = PointDrawType.Off;
			m_currentGraph.DrawShapeSize = 180;
			m_currentGraph.DrawShapeType = ShapeDrawType.Off;
			m_currentGraph.DrawSymColor = System.Drawing.Color.Lime;
			m_currentGraph.DrawSymPilotShape = StateType.Off;
			m_currentGraph.DrawSymPilotSize = 15F;
			m_currentGraph.DrawSymStateShape = StateType.Off;
			m_currentGraph.DrawSymStateSize = 15F;
			m_currentGraph.DrawSymType = SymbolDrawType.Off;
			m_currentGraph.GraticuleOn = true;
			m_currentGraph.GridBackColor = System.Drawing.Color.Black;
			m_currentGraph.GridBorderColor = System.Drawing.Color.Gray;
			m_currentGraph.GridBorderLineWidth = 2F;
			m_currentGraph.GridBorderStyle = BorderType.Normal;
			m_currentGraph.GridColor = System.Drawing.Color.Gray;
			m_currentGraph.GridLineWidth = 1F;
			m_currentGraph.GridText = new string[] { "" };
			m_currentGraph.GridVisible = true;
			m_currentGraph.GridXLineType = GridDrawType.DotNoExendAxis;
			m_currentGraph.GridXMaxDecades = 10D;
			m_currentGraph.GridXTicks = ((short)(10));
			m_currentGraph.GridYLineType = GridDrawType.DotNoExendAxis;
			m_currentGraph.GridYTicks = ((short)(10));
			m_currentGraph.IsChanged = false;
			m_currentGraph.IsCustomerMarker = false;
			m_currentGraph.IsKeyTranslateEnable = false;
			m_currentGraph.IsRefreshOnChanged = true;
			m_currentGraph.Location = new System.Drawing.Point(0, 0);
			m_currentGraph.MkrColor = System.Drawing.Color.Red;
			m_currentGraph.MkrIsOnDataPoint = true;
			m_currentGraph.MkrsCount = 0U;
			m_currentGraph.MkrShape = MkrShapeType.Dot;
			m_currentGraph.MkrsIsAnnotVisible = true;
			m_currentGraph.MkrsIsCustom = true;
			m_currentGraph.MkrsIsKeyEnable = true;
			m_currentGraph.MkrsIsMouseEnable = true;
			m_currentGraph.MkrsLineWidth = 0F;
			m_currentGraph.MkrVisible = false;
			m_currentGraph.Name = "m_currentGraph";
			m_currentGraph.NumHDisplayLines = 2;
			m_currentGraph.SclXCoordinate = XCoordType.Linear;
			m_currentGraph.SclXDataMax = 10000000D;
			m_currentGraph.SclXDataMin = 1000000D;
			m_currentGraph.SclXStyle = XAxisType.Value;
			m_currentGraph.SclYCoordinate = YCoordType.DB;
			m_currentGraph.SclYMax = 0D;
			m_currentGraph.SclYMin = -120D;
			m_currentGraph.SclYStyle = YAxisType.Value;
			m_currentGraph.SelectedMarker = 1;
			m_currentGraph.SelectedTrace = 1;
			m_currentGraph.Size = new System.Drawing.Size(376, 256);
			m_currentGraph.TabIndex = 1;
			m_currentGraph.Text = "wlanPreambleFreqErrorGraph";
			m_currentGraph.Title = "";
			m_currentGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			m_currentGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
			m_currentGraph.YCenter = null;
			m_currentGraph.Graticule.XMarginLeft = 50;
			Controls.Add(m_currentGraph);
			Name = "PreFreqErrControl";
			Size = new System.Drawing.Size(376, 256);
			Controls.SetChildIndex(m_currentGraph, 0);
			Controls.SetChildIndex(_border, 0);
			ResumeLayout(false);

		}

		/// <summary>
		/// Labels each horizontal gridline from the top down. The top value depends on the
		/// reference position, and each following line is one division lower. Values beyond ±1000
		/// are shown in kHz. For example, Center with reference 0 and 500 per division gives a top
		/// of 2500, shown as 2.5 kHz. The fourth line is 1000 and stays in Hz, because the test is
		/// strictly greater.
		/// </summary>
		private void SetYAxisValueAndUnit()
		{
			double value = 0.0;
			double reference = m_yRefLin.Value;
			double scaleDiv = m_yScaleDivLin.Value;
			var yAxisType = (YRefPosition) m_yRefPosLin.Value;
			switch (yAxisType)
			{
				case YRefPosition.Left:
					value = reference;
					break;
				case YRefPosition.Center:
					value = reference + 5.0 * scaleDiv;
					break;
				case YRefPosition.Right:
					value = reference + 10.0 * scaleDiv;
					break;
				default:
					value = reference;
					break;
			}
			TextDisplay[] ySideAnnotation = m_currentGraph.Graticule.YSideAnnotation;
			int count = ySideAnnotation.Length;
			double[] annotValues = new double[count];
			for (int i = 0; i < count; i++)
			{
				double lineValue = value - i * scaleDiv;
				if (Math.Abs(lineValue) > 1000.0)
				{
					lineValue /= 1000.0;
					ySideAnnotation[i].Unit = "kHz";
				}
				else
				{
					ySideAnnotation[i].Unit = "Hz";
				}
				annotValues[i] = lineValue;
			}
			m_currentGraph.Graticule.YAnnotValues = annotValues;
		}
	}
}
