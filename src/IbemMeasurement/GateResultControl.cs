/*
 * A Windows Forms control that hosts one graph for a gate view and keeps it in step with named
 * parameters read from a shared data dictionary: y range, sweep-time annotation, a dirty marker,
 * and vertical lines for the gate reference, gate start, gate stop and a min-fast offset. The
 * constructor configures the graph and makes it the default graph. ActivateControl subscribes a
 * handler to each parameter's AfterValueChanged and then runs every handler once so the graph
 * shows current values; InActivateControl removes the same subscriptions. The line positions form
 * a chain: start is reference plus delay, stop is start plus length, and the min-fast line is
 * reference plus offset, so moving the reference recomputes the others.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	[DesignerCategory("")]
	public class GateResultControl : BaseGraphControl
	{
		#region Data Members
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Makes Dispose run its body once; later calls do nothing.
		/// </summary>
		private bool m_isDisposed = false;
		public BaseGraph m_gateGraph;
		/// <summary>
		/// Every handler looks its parameter up here by name on each call instead of caching it, so
		/// the values shown are the dictionary's values at the time of the call.
		/// </summary>
		private IDataDictionary m_data;
		#endregion

		#region Constructors

		public GateResultControl(IDataDictionary data)
		{
			m_data = data;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Hides the reference, frequency-domain and bandwidth annotations, and switches the
			// second x annotation to an externally supplied string that OnSweepTimeChanged later
			// overwrites with the real sweep time.
			m_gateGraph.YRef.Visible = false;
			m_gateGraph.RefOffset.Visible = false;
			m_gateGraph.Annotation.XAxis.X1.Visible = false;
			m_gateGraph.Annotation.XAxis.X2.UseExternalFormat = true;
			m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time 2 ms";
			m_gateGraph.Annotation.XAxis.Rbw.Visible = false;
			m_gateGraph.Annotation.XAxis.Vbw.Visible = false;
			m_gateGraph.Annotation.XAxis.FreqOffset.Visible = false;
			m_gateGraph.Annotation.XAxis.SweepTime.Visible = false;
			m_gateGraph.YCenter.Visible = false;
			m_gateGraph.Graticule.YMarginTop = 25;
			m_gateGraph.Graticule.YMarginBottom = 25;
			m_gateGraph.Graticule.ScalePDivYPos = 9;
			m_gateGraph.Graticule.LogLinYPos = 25;
			m_gateGraph.DirtyMarker.TextColor = System.Drawing.Color.Yellow;
			// All four lines start visible; UpdateRefLine, UpdateMinFastLine and
			// OnGateControlChanged later hide some of them depending on gate method and gate
			// control.
			m_gateGraph.StartLine.Visible = true;
			m_gateGraph.StopLine.Visible = true;
			m_gateGraph.RefLine.Visible = true;
			m_gateGraph.Ref2Line.Visible = true;

			DefaultGraph = m_gateGraph;

			// A direct cast, unlike the "as" lookups elsewhere: a null result is skipped, but an
			// entry of another type throws. The format string set here controls the FormattedValue
			// text that OnSweepTimeChanged puts in the annotation.
			ITimeParameter sweepTimeParam = (ITimeParameter)m_data.SafeGet("GateViewSweepTime");
			if (sweepTimeParam != null)
			{
				sweepTimeParam.FormatString = "{0:A3}s";
			}
		}
		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			// Children are disposed only when disposing is true, but the graph reference is
			// cleared and the base class disposed in either case.
			if (!m_isDisposed)
			{
				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}

					if (m_gateGraph != null)
					{
						m_gateGraph.Dispose();
					}
				}

				this.m_gateGraph = null;
				base.Dispose(disposing);
				m_isDisposed = true;
			}
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_gateGraph = new Agilent.SA.Measurements.IbemMeasurement.BaseGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(528, 408);
			// 
			// m_gateGraph
			// 
			this.m_gateGraph.AllowDrop = true;
			this.m_gateGraph.AnnIsLinesTopAuto = true;
			this.m_gateGraph.AnnotationOn = true;
			this.m_gateGraph.AnnXColor = System.Drawing.Color.White;
			this.m_gateGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
			this.m_gateGraph.AnnXTitle = "";
			this.m_gateGraph.AnnXVisible = false;
			this.m_gateGraph.AnnXYIsForeColor = true;
			this.m_gateGraph.AnnYColor = System.Drawing.Color.White;
			this.m_gateGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
			this.m_gateGraph.AnnYTitle = "";
			this.m_gateGraph.AnnYVisible = false;
			this.m_gateGraph.Attenuation = 0;
			this.m_gateGraph.BackColor = System.Drawing.Color.Black;
			this.m_gateGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
			this.m_gateGraph.DataAsStrings = new string[] {
																															""};
			this.m_gateGraph.DataCount = (short)(6);
			this.m_gateGraph.DataXUnit = "";
			this.m_gateGraph.DataYUnit = "";
			this.m_gateGraph.DebugMask = 0;
			this.m_gateGraph.DebugName = "";
			this.m_gateGraph.DirtyMarkerFont = null;
			this.m_gateGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_gateGraph.DrawAltColor = System.Drawing.Color.Red;
			this.m_gateGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(0));
			this.m_gateGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
			this.m_gateGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(5));
			this.m_gateGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0));
			this.m_gateGraph.DrawLineWidth = 0F;
			this.m_gateGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(0));
			this.m_gateGraph.DrawShapeSize = (short)(180);
			this.m_gateGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(0));
			this.m_gateGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_gateGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
			this.m_gateGraph.DrawSymPilotSize = 15F;
			this.m_gateGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
			this.m_gateGraph.DrawSymStateSize = 15F;
			this.m_gateGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(0));
			this.m_gateGraph.GraticuleOn = true;
			this.m_gateGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_gateGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_gateGraph.GridBorderLineWidth = 2F;
			this.m_gateGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
			this.m_gateGraph.GridColor = System.Drawing.Color.Gray;
			this.m_gateGraph.GridLineWidth = 1F;
			this.m_gateGraph.GridText = new string[] {
																										 ""};
			this.m_gateGraph.GridVisible = true;
			this.m_gateGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
			this.m_gateGraph.GridXMaxDecades = 10;
			this.m_gateGraph.GridXTicks = (System.Int16)(10);
			this.m_gateGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
			this.m_gateGraph.GridYTicks = (System.Int16)(10);
			this.m_gateGraph.IsChanged = false;
			this.m_gateGraph.IsCustomerMarker = false;
			this.m_gateGraph.IsKeyTranslateEnable = false;
			this.m_gateGraph.IsRefreshOnChanged = true;
			this.m_gateGraph.Location = new System.Drawing.Point(0, 0);
			this.m_gateGraph.MkrColor = System.Drawing.Color.Red;
			this.m_gateGraph.MkrIsOnDataPoint = true;
			this.m_gateGraph.MkrsCount = (System.Int16)(0);
			this.m_gateGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(0));
			this.m_gateGraph.MkrsIsAnnotVisible = true;
			this.m_gateGraph.MkrsIsCustom = true;
			this.m_gateGraph.MkrsIsKeyEnable = true;
			this.m_gateGraph.MkrsIsMouseEnable = true;
			this.m_gateGraph.MkrsLineWidth = 0F;
			this.m_gateGraph.MkrVisible = false;
			this.m_gateGraph.Name = "m_gateGraph";
			this.m_gateGraph.NumHDisplayLines = (System.Int16)(2);
			this.m_gateGraph.NumPoints = (System.Int16)(0);
			this.m_gateGraph.Rbw = 0;
			this.m_gateGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(0));
			this.m_gateGraph.SclXDataMax = 10000000;
			this.m_gateGraph.SclXDataMin = 1000000;
			this.m_gateGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(0));
			this.m_gateGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(0));
			this.m_gateGraph.SclYMax = 0;
			this.m_gateGraph.SclYMin = -120;
			this.m_gateGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(0));
			this.m_gateGraph.SelectedMarker = 1;
			this.m_gateGraph.SelectedTrace = 1;
			this.m_gateGraph.Size = new System.Drawing.Size(528, 408);
			this.m_gateGraph.StartFreq = 0;
			this.m_gateGraph.StopFreq = 0;
			this.m_gateGraph.SweepTime = 0;
			this.m_gateGraph.TabIndex = 1;
			this.m_gateGraph.Title = "";
			this.m_gateGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_gateGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_gateGraph.Vbw = 0;
			this.m_gateGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
			this.m_gateGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
			// 
			// CommonGateResultControl
			// 
			this.Controls.Add(this.m_gateGraph);
			this.Name = "CommonGateResultControl";
			this.Size = new System.Drawing.Size(528, 408);
			this.Controls.SetChildIndex(this.m_gateGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion


		#endregion

		#region Public Methods
		/// <summary>
		/// Public entry point; the virtual method it calls is where subclasses change which
		/// parameters are watched.
		/// </summary>
		public void ActivateControl()
		{
			ActivateGateResult();
		}

		/// <summary>
		/// A parameter that is missing or of another type is skipped without error. YRefValue,
		/// YScalePerDiv and YRefPosition all share OnYScaleChanged. Each call adds handlers, so
		/// calling this twice without InActivateControl in between makes each handler run twice per
		/// change.
		/// </summary>
		protected virtual void ActivateGateResult()
		{
			IFrequencyParameter centerFreqParam = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
			if (centerFreqParam != null)
			{
				centerFreqParam.AfterValueChanged += new EventHandler(OnCenterFrequencyChanged);
			}

			IAmplitudeParameter paramYRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
			if (paramYRefValue != null)
			{
				paramYRefValue.AfterValueChanged += new EventHandler(OnYScaleChanged);
			}
			IRelativeAmplitudeParameter paramYScalePerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
			if (paramYScalePerDiv != null)
			{
				paramYScalePerDiv.AfterValueChanged += new EventHandler(OnYScaleChanged);
			}
			IEnumParameter paramYRefPosition = m_data.SafeGet("YRefPosition") as IEnumParameter;
			if (paramYRefPosition != null)
			{
				paramYRefPosition.AfterValueChanged += new EventHandler(OnYScaleChanged);
			}

			ITimeParameter paramSweepTime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
			if (paramSweepTime != null)
			{
				paramSweepTime.AfterValueChanged += new EventHandler(OnSweepTimeChanged);
			}
			ITimeParameter gateRef = m_data.SafeGet("GateReference") as ITimeParameter;
			if (gateRef != null)
			{
				gateRef.AfterValueChanged += new EventHandler(OnGateRefChanged);
			}
			ITimeParameter gateStart = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
			if (gateStart != null)
			{
				gateStart.AfterValueChanged += new EventHandler(OnGateStartChanged);
			}
			ITimeParameter gateStop = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
			if (gateStop != null)
			{
				gateStop.AfterValueChanged += new EventHandler(OnGateStopChanged);
			}
			IEnumParameter gateControl = m_data.SafeGet("GateControl") as IEnumParameter;
			if (gateControl != null)
			{
				gateControl.AfterValueChanged += new EventHandler(OnGateControlChanged);
			}
			ITimeParameter minFastOffset = m_data.SafeGet("GateMinFast") as ITimeParameter;
			if (minFastOffset != null)
			{
				minFastOffset.AfterValueChanged += new EventHandler(OnGateMinFastChanged);
			}
			IBooleanParameter dirtyMarkerFlag = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
			if (dirtyMarkerFlag != null)
			{
				dirtyMarkerFlag.AfterValueChanged += new EventHandler(OnDirtyMarkerFlagValueChanged);
			}

			// Brings the graph in line with current values without waiting for a change.
			// OnGateRefChanged sets the reference before OnGateStartChanged and
			// OnGateMinFastChanged, which both offset from it.
			OnCenterFrequencyChanged(this, null);
			OnYScaleChanged(this, null);
			OnSweepTimeChanged(this, null);
			OnGateControlChanged(this, null);
			OnGateRefChanged(this, null);
			OnGateStartChanged(this, null);
			OnGateStopChanged(this, null);
			OnGateMinFastChanged(this, null);
			OnDirtyMarkerFlagValueChanged(this, null);
		}

		public void InActivateControl()
		{
			InActivateGateResult();
		}

		/// <summary>
		/// Removing with a new delegate works because delegates with the same target and method
		/// compare equal, so this removes exactly the handlers ActivateGateResult added.
		/// </summary>
		protected virtual void InActivateGateResult()
		{
			IFrequencyParameter centerFreqParam = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
			if (centerFreqParam != null)
			{
				centerFreqParam.AfterValueChanged -= new EventHandler(OnCenterFrequencyChanged);
			}

			IAmplitudeParameter paramYRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
			if (paramYRefValue != null)
			{
				paramYRefValue.AfterValueChanged -= new EventHandler(OnYScaleChanged);
			}
			IRelativeAmplitudeParameter paramYScalePerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
			if (paramYScalePerDiv != null)
			{
				paramYScalePerDiv.AfterValueChanged -= new EventHandler(OnYScaleChanged);
			}
			IEnumParameter paramYRefPosition = m_data.SafeGet("YRefPosition") as IEnumParameter;
			if (paramYRefPosition != null)
			{
				paramYRefPosition.AfterValueChanged -= new EventHandler(OnYScaleChanged);
			}

			ITimeParameter paramSweepTime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
			if (paramSweepTime != null)
			{
				paramSweepTime.AfterValueChanged -= new EventHandler(OnSweepTimeChanged);
			}
			ITimeParameter gateRef = m_data.SafeGet("GateReference") as ITimeParameter;
			if (gateRef != null)
			{
				gateRef.AfterValueChanged -= new EventHandler(OnGateRefChanged);
			}
			ITimeParameter gateStart = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
			if (gateStart != null)
			{
				gateStart.AfterValueChanged -= new EventHandler(OnGateStartChanged);
			}
			ITimeParameter gateStop = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
			if (gateStop != null)
			{
				gateStop.AfterValueChanged -= new EventHandler(OnGateStopChanged);
			}
			IEnumParameter gateControl = m_data.SafeGet("GateControl") as IEnumParameter;
			if (gateControl != null)
			{
				gateControl.AfterValueChanged -= new EventHandler(OnGateControlChanged);
			}
			ITimeParameter minFastOffset = m_data.SafeGet("GateMinFast") as ITimeParameter;
			if (minFastOffset != null)
			{
				minFastOffset.AfterValueChanged -= new EventHandler(OnGateMinFastChanged);
			}
			IBooleanParameter dirtyMarkerFlag = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
			if (dirtyMarkerFlag != null)
			{
				dirtyMarkerFlag.AfterValueChanged -= new EventHandler(OnDirtyMarkerFlagValueChanged);
			}
		}
		#endregion

		#region Event Handlers

		protected virtual void OnCenterFrequencyChanged(object sender, EventArgs e)
		{
			IFrequencyParameter param = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
			if (param != null)
			{
				// Start and stop both get the center frequency, giving a zero-width frequency
				// range; for example, 1e9 gives {1e9, 1e9}.
				m_gateGraph.StartStopFreq = new double[] { param.Value, param.Value };
				m_gateGraph.Invalidate();
			}
		}

		protected virtual void OnYScaleChanged(object sender, EventArgs e)
		{
			// These defaults (-100 to 0) are used when any of the three y parameters is missing.
			// topLim always receives the lower value and is passed first.
			double topLim = -100.0;
			double bottomLim = 0.0;

			IAmplitudeParameter paramYRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
			IRelativeAmplitudeParameter paramYScalePerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
			IEnumParameter paramYRefPosition = m_data.SafeGet("YRefPosition") as IEnumParameter;
			if (paramYRefValue != null && paramYScalePerDiv != null && paramYRefPosition != null)
			{
				// The range always covers ten divisions. Example with 10 per div: Top with ref 0
				// gives (-100, 0); CenterLine with ref -50 gives (-100, 0); Bottom with ref -100
				// gives (-100, 0). Any other position is handled like Top.
				switch ((YRefPosition)paramYRefPosition.Value)
				{
					case YRefPosition.Top:
						bottomLim = paramYRefValue.Value;
						topLim = paramYRefValue.Value - paramYScalePerDiv.Value * 10;
						break;
					case YRefPosition.CenterLine:
						bottomLim = paramYRefValue.Value + paramYScalePerDiv.Value * 5;
						topLim = paramYRefValue.Value - paramYScalePerDiv.Value * 5;
						break;
					case YRefPosition.Bottom:
						bottomLim = paramYRefValue.Value + paramYScalePerDiv.Value * 10;
						topLim = paramYRefValue.Value;
						break;
					default:
						bottomLim = paramYRefValue.Value;
						topLim = paramYRefValue.Value - paramYScalePerDiv.Value * 10;
						break;
				}
			}

			m_gateGraph.SetUpYRange(topLim, bottomLim);
			m_gateGraph.Invalidate();
		}

		protected virtual void OnSweepTimeChanged(object sender, EventArgs e)
		{
			ITimeParameter param = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
			if (param != null)
			{
				// FormattedValue uses the format string set in the constructor, so this text
				// replaces the fixed placeholder set there.
				m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time " + param.FormattedValue;
				m_gateGraph.SweepTime = param.Value;
				m_gateGraph.Invalidate();
			}
		}

		protected virtual void OnGateControlChanged(object sender, EventArgs e)
		{
			IEnumParameter param = m_data.SafeGet("GateControl") as IEnumParameter;
			if (param != null)
			{
				// Only these two modes change the stop line; any other value leaves its visibility
				// as it was but still redraws.
				switch ((GateControl)param.Value)
				{
					case GateControl.FixedPulseDelay:
						m_gateGraph.StopLine.Visible = true;
						break;
					case GateControl.FixedPulseLength:
						m_gateGraph.StopLine.Visible = false;
						break;
				}
				m_gateGraph.Invalidate();
			}
		}

		protected virtual void OnGateRefChanged(object sender, EventArgs e)
		{
			UpdateRefLine();
		}

		protected virtual void OnGateStartChanged(object sender, EventArgs e)
		{
			UpdateGateStartLine();
		}

		protected virtual void OnGateStopChanged(object sender, EventArgs e)
		{
			UpdateGateStopLine();
		}

		protected virtual void OnGateMinFastChanged(object sender, EventArgs e)
		{
			UpdateMinFastLine();
		}

		protected virtual void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
		{
			IBooleanParameter param = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
			if (param != null)
			{
				m_gateGraph.DirtyMarker.Visible = param.Value;
				m_gateGraph.Invalidate();
			}
		}

		#endregion

		#region Private Members
		/// <summary>
		/// The reference line is shown only for SingleGate and GateView. When hidden, its stored
		/// value is not refreshed and the dependent lines are not recomputed here, so they keep
		/// offsetting from the last reference value.
		/// </summary>
		protected virtual void UpdateRefLine()
		{
			GateMethod gateMethod = (GateMethod)(m_data.SafeGet("GateMethod") as IEnumParameter).Value;
			m_gateGraph.RefLine.Visible = (gateMethod == GateMethod.SingleGate || gateMethod == GateMethod.GateView);
			if (m_gateGraph.RefLine.Visible)
			{
				ITimeParameter param = m_data.SafeGet("GateReference") as ITimeParameter;
				if (param != null)
				{
					m_gateGraph.RefLine.Value = param.Value;
					m_gateGraph.Invalidate();
					// Start (and, through it, stop) and the min-fast line are all offsets from
					// RefLine.Value, so they are recomputed after it moves.
					UpdateGateStartLine();
					UpdateMinFastLine();
				}
			}
		}
		protected virtual void UpdateMinFastLine()
		{
			// Shown only for GateView, so SingleGate shows the reference line without this one.
			GateMethod gateMethod = (GateMethod)(m_data.SafeGet("GateMethod") as IEnumParameter).Value;
			m_gateGraph.Ref2Line.Visible = (gateMethod == GateMethod.GateView);
			if (m_gateGraph.Ref2Line.Visible)
			{
				ITimeParameter param = m_data.SafeGet("GateMinFast") as ITimeParameter;
				if (param != null)
				{
					double offset = param.Value;
					// Offset from the reference line; for example, a reference of 1 ms and an
					// offset of 0.2 ms put this line at 1.2 ms.
					m_gateGraph.Ref2Line.Value = offset + m_gateGraph.RefLine.Value;
					m_gateGraph.Invalidate();
				}
			}
		}

		protected virtual void UpdateGateStartLine()
		{
			ITimeParameter param = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
			if (param != null)
			{
				// For example, a reference of 1 ms and a compensated delay of 0.5 ms put the start
				// line at 1.5 ms. The stop line is then recomputed because it is measured from the
				// start line.
				m_gateGraph.StartLine.Value = m_gateGraph.RefLine.Value + param.Value;
				m_gateGraph.Invalidate();
				UpdateGateStopLine();
			}
		}

		protected virtual void UpdateGateStopLine()
		{
			ITimeParameter param = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
			if (param != null)
			{
				// Continuing the example, a start of 1.5 ms and a length of 2 ms give 3.5 ms. The
				// value is updated even when OnGateControlChanged has hidden the stop line, so it
				// is correct when the line is shown again.
				m_gateGraph.StopLine.Value = m_gateGraph.StartLine.Value + param.Value;
				m_gateGraph.Invalidate();
			}
		}
		#endregion
	}
}
