/*
 * Draws the averaged spectrum from the parent measurement's data dictionary as a trace in an OFDMA
 * spectrum graph, with channel-power and occupied-bandwidth annotation, and keeps the graph's Y
 * axis in step with the reference level, scale-per-division, reference position and auto-scale
 * parameters. Setting ParentMeas binds the data dictionary that the other members read, so it has
 * to happen before ControlActivate or DrawResults. ControlActivate subscribes to parameter change
 * events and pushes the current Y range and dirty-marker state to the graph, and ControlInactivate
 * removes the same handlers. Graph updates triggered by parameter events are marshalled to the UI
 * thread with SafeBeginInvoke.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using Trace = Agilent.SA.Graph.GraphTrace;
	[System.ComponentModel.DesignerCategory("")]
	public class OfdmaSpectrumResultControl : ResultControl
	{
		#region Construction and Destruction

		/// <summary>
		/// Element of each Y-scale parameter array that belongs to this spectrum view.
		/// </summary>
		private const int SpectrumDisplayIndex = 1;
		/// <summary>
		/// Element of the MeasReadFetch list array that DrawResults plots.
		/// </summary>
		private const int AveragedSpectrumIndex = 19;

		private OfdmaSpectrumGraph m_OfdmaSpectrumGraph;
		private System.ComponentModel.IContainer components; 
		private IMeasurement m_ParentMeas;
		private IMeasurementViewContainer m_ParentDisplay;
		private IDataDictionary m_Data;
		/// <summary>
		/// Delegates are held in fields so that every += and -= on the parameter events refers to
		/// the same handler instances.
		/// </summary>
		private EventHandler m_YScale_ValueChanged;
		private EventHandler m_yScaleAuto_ValueChanged;

		public OfdmaSpectrumResultControl()
		{
			InitializeComponent();

			this.DefaultGraph = m_OfdmaSpectrumGraph; 

			// Get and Set Visibility
			(m_OfdmaSpectrumGraph.DrawBarGraph.ValueText as SimpleTextDisplay).Visible = false; 
			// The occupied-bandwidth bar stays hidden here; DrawResults shows or hides it from the
			// DsipObwLine flag.
			m_OfdmaSpectrumGraph.DrawBarGraph.ArrowVisible = true;
			m_OfdmaSpectrumGraph.DrawBarGraph.BarVisible = false;

			m_YScale_ValueChanged = new EventHandler(YScale_ValueChanged);
			m_yScaleAuto_ValueChanged = new EventHandler(yScaleAuto_ValueChanged);
		}

		public OfdmaSpectrumResultControl(IMeasurement parent, IMeasurementViewContainer display)
			: this()
		{
			ParentMeas = parent;
			ParentDisplay = display;

            m_YScale_ValueChanged = new EventHandler(YScale_ValueChanged);
            m_yScaleAuto_ValueChanged = new EventHandler(yScaleAuto_ValueChanged);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// An empty buffer differs in length from any non-empty fetched list, so the next
		/// DrawResults allocates a fresh one.
		/// </summary>
		public void ReleaseResources()
		{
			m_SpecTraceArray = new SpannedArray<float>(0);

			m_OfdmaSpectrumGraph.Traces.ReleaseResources();
		}

		private void InitializeComponent()
		{
			this.m_OfdmaSpectrumGraph = new Agilent.SA.Graph.OfdmaSpectrumGraph();
			this.SuspendLayout();
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(568, 328);
			// 
			// m_OfdmaSpectrumGraph
			// 
			this.m_OfdmaSpectrumGraph.AllowDrop = true;
			this.m_OfdmaSpectrumGraph.AnnIsLinesTopAuto = true;
			this.m_OfdmaSpectrumGraph.AnnotationOn = true;
			this.m_OfdmaSpectrumGraph.AnnXColor = System.Drawing.Color.White;
			this.m_OfdmaSpectrumGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.LongDecimal;
			this.m_OfdmaSpectrumGraph.AnnXTitle = "";
			this.m_OfdmaSpectrumGraph.AnnXVisible = false;
			this.m_OfdmaSpectrumGraph.AnnXYIsForeColor = true;
			this.m_OfdmaSpectrumGraph.AnnYColor = System.Drawing.Color.White;
			this.m_OfdmaSpectrumGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.LongDecimal;
			this.m_OfdmaSpectrumGraph.AnnYTitle = "";
			this.m_OfdmaSpectrumGraph.AnnYVisible = false;
			this.m_OfdmaSpectrumGraph.Attenuation = 0;
			this.m_OfdmaSpectrumGraph.BackColor = System.Drawing.Color.Black;
			this.m_OfdmaSpectrumGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_OfdmaSpectrumGraph.Chp = 0;
			this.m_OfdmaSpectrumGraph.DataAsStrings = new string[] {
        ""};
			this.m_OfdmaSpectrumGraph.DataCount = 6;
			this.m_OfdmaSpectrumGraph.DataXUnit = "";
			this.m_OfdmaSpectrumGraph.DataYUnit = "";
			this.m_OfdmaSpectrumGraph.DebugMask = 0;
			this.m_OfdmaSpectrumGraph.DebugName = "";
			this.m_OfdmaSpectrumGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_OfdmaSpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_OfdmaSpectrumGraph.DrawAltColor = System.Drawing.Color.Red;
			this.m_OfdmaSpectrumGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
			this.m_OfdmaSpectrumGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_OfdmaSpectrumGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar;
			this.m_OfdmaSpectrumGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
			this.m_OfdmaSpectrumGraph.DrawLineWidth = 0F;
			this.m_OfdmaSpectrumGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
			this.m_OfdmaSpectrumGraph.DrawShapeSize = 180;
			this.m_OfdmaSpectrumGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
			this.m_OfdmaSpectrumGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_OfdmaSpectrumGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
			this.m_OfdmaSpectrumGraph.DrawSymPilotSize = 15F;
			this.m_OfdmaSpectrumGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
			this.m_OfdmaSpectrumGraph.DrawSymStateSize = 15F;
			this.m_OfdmaSpectrumGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
			this.m_OfdmaSpectrumGraph.GraticuleOn = true;
			this.m_OfdmaSpectrumGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_OfdmaSpectrumGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_OfdmaSpectrumGraph.GridBorderLineWidth = 2F;
			this.m_OfdmaSpectrumGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_OfdmaSpectrumGraph.GridColor = System.Drawing.Color.Gray;
			this.m_OfdmaSpectrumGraph.GridLineWidth = 1F;
			this.m_OfdmaSpectrumGraph.GridText = new string[] {
        ""};
			this.m_OfdmaSpectrumGraph.GridVisible = true;
			this.m_OfdmaSpectrumGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
			this.m_OfdmaSpectrumGraph.GridXMaxDecades = 10;
			this.m_OfdmaSpectrumGraph.GridXTicks = ((short)(10));
			this.m_OfdmaSpectrumGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
			this.m_OfdmaSpectrumGraph.GridYTicks = ((short)(10));
			this.m_OfdmaSpectrumGraph.IsChanged = false;
			this.m_OfdmaSpectrumGraph.IsCustomerMarker = false;
			this.m_OfdmaSpectrumGraph.IsKeyTranslateEnable = false;
			this.m_OfdmaSpectrumGraph.IsRefreshOnChanged = true;
			this.m_OfdmaSpectrumGraph.Location = new System.Drawing.Point(0, 0);
			this.m_OfdmaSpectrumGraph.MkrColor = System.Drawing.Color.Red;
			this.m_OfdmaSpectrumGraph.MkrIsOnDataPoint = true;
			this.m_OfdmaSpectrumGraph.MkrsCount = 0;
			this.m_OfdmaSpectrumGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.VShape;
			this.m_OfdmaSpectrumGraph.MkrsIsAnnotVisible = true;
			this.m_OfdmaSpectrumGraph.MkrsIsCustom = true;
			this.m_OfdmaSpectrumGraph.MkrsIsKeyEnable = true;
			this.m_OfdmaSpectrumGraph.MkrsIsMouseEnable = true;
			this.m_OfdmaSpectrumGraph.MkrsLineWidth = 0F;
			this.m_OfdmaSpectrumGraph.MkrVisible = false;
			this.m_OfdmaSpectrumGraph.Name = "m_OfdmaSpectrumGraph";
			this.m_OfdmaSpectrumGraph.NumHDisplayLines = 2;
			this.m_OfdmaSpectrumGraph.Obw = 0;
			this.m_OfdmaSpectrumGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
			this.m_OfdmaSpectrumGraph.SclXDataMax = 10000000;
			this.m_OfdmaSpectrumGraph.SclXDataMin = 1000000;
			this.m_OfdmaSpectrumGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.AutoDataOnly;
			this.m_OfdmaSpectrumGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
			this.m_OfdmaSpectrumGraph.SclYMax = 0;
			this.m_OfdmaSpectrumGraph.SclYMin = -120;
			this.m_OfdmaSpectrumGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Manual;
			this.m_OfdmaSpectrumGraph.SelectedMarker = 1;
			this.m_OfdmaSpectrumGraph.SelectedTrace = 1;
			this.m_OfdmaSpectrumGraph.Size = new System.Drawing.Size(568, 328);
			this.m_OfdmaSpectrumGraph.StartFreq = 0;
			this.m_OfdmaSpectrumGraph.StopFreq = 0;
			this.m_OfdmaSpectrumGraph.TabIndex = 1;
			this.m_OfdmaSpectrumGraph.Text = "m_OfdmaSpectrumGraph";
			this.m_OfdmaSpectrumGraph.Title = "Power vs. Spectrum";
			this.m_OfdmaSpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_OfdmaSpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_OfdmaSpectrumGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
			this.m_OfdmaSpectrumGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
			// 
			// OfdmaSpectrumResultControl
			// 
			this.Controls.Add(this.m_OfdmaSpectrumGraph);
			this.Name = "OfdmaSpectrumResultControl";
			this.Size = new System.Drawing.Size(568, 328);
			this.Controls.SetChildIndex(this.m_OfdmaSpectrumGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Float buffer handed to the trace; DrawResults reuses it and reallocates only when the
		/// fetched point count changes.
		/// </summary>
		private SpannedArray<float> m_SpecTraceArray; 

		public void ControlActivate()
		{
			SetEventHandlers();
		}

		public void ControlInactivate()
		{
			ReleaseEventHandlers();
		}

		private void SetEventHandlers()
		{
			var YRef = m_Data.SafeGet<IAmplitudeParameterArray>("YRefValueAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var ScaleDiv = m_Data.SafeGet<IRelativeAmplitudeParameterArray>("YScaleDivAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var scaleRefPos = m_Data.SafeGet<IEnumParameterArray>("YRefPositionAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var autoScaling = m_Data.SafeGet<IBooleanParameterArray>("YAutoScalingAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
			// A handler is attached only where the array element is non-null.
			if (ScaleDiv != null) ScaleDiv.AfterValueChanged += m_YScale_ValueChanged;
			if (YRef != null) YRef.AfterValueChanged += m_YScale_ValueChanged;
			if (scaleRefPos != null) scaleRefPos.AfterValueChanged += m_YScale_ValueChanged;
			if (autoScaling != null) autoScaling.AfterValueChanged += m_yScaleAuto_ValueChanged;
			if (dirtyMarker != null) dirtyMarker.AfterValueChanged += OnDirtyMarkerFlag_ValueChanged;
			// Applies the current manual Y range once at activation, on the UI thread, before any
			// parameter changes.
			this.SafeBeginInvoke(new MethodInvoker(() => AdjustYRange(scaleRefPos, YRef, ScaleDiv, m_OfdmaSpectrumGraph)));
			// Syncs the dirty-marker visibility immediately instead of waiting for the flag to
			// change.
			OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);

		}

		/// <summary>
		/// Must detach exactly what SetEventHandlers attached, using the same cached delegates.
		/// </summary>
		private void ReleaseEventHandlers()
		{
			var YRef = m_Data.SafeGet<IAmplitudeParameterArray>("YRefValueAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var ScaleDiv = m_Data.SafeGet<IRelativeAmplitudeParameterArray>("YScaleDivAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var scaleRefPos = m_Data.SafeGet<IEnumParameterArray>("YRefPositionAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var autoScaling = m_Data.SafeGet<IBooleanParameterArray>("YAutoScalingAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			var dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
			if (ScaleDiv != null) ScaleDiv.AfterValueChanged -= m_YScale_ValueChanged;
			if (YRef != null) YRef.AfterValueChanged -= m_YScale_ValueChanged;
			if (scaleRefPos != null) scaleRefPos.AfterValueChanged -= m_YScale_ValueChanged;
			if (autoScaling != null) autoScaling.AfterValueChanged -= m_yScaleAuto_ValueChanged;
			if (dirtyMarker != null) dirtyMarker.AfterValueChanged -= OnDirtyMarkerFlag_ValueChanged;
		}

		public void DrawResults()
		{
			var bObwLineGraph = m_Data["DsipObwLine"] as IBooleanParameter;
			m_OfdmaSpectrumGraph.DrawBarGraph.BarVisible = bObwLineGraph.Value;
			m_OfdmaSpectrumGraph.DrawBarGraph.Visible = bObwLineGraph.Value;

			var list = m_Data.SafeGet<SAListParameterArray<float>>("MeasReadFetch")[AveragedSpectrumIndex];
			var centerFreq = m_Data.SafeGet<IFrequencyParameter>("Center Frequency");
			var freqSpan = m_Data.SafeGet<IFrequencyParameter>("Span");
			var cf = centerFreq.Value;
			var span = freqSpan.Value;
			// Frequency limits are centred on the centre frequency, e.g. 2.5 GHz with a 10 MHz
			// span gives 2.495 GHz to 2.505 GHz.
			var start = cf - span / 2;
			var stop = cf + span / 2;
			m_OfdmaSpectrumGraph.StartFreq = start;
			m_OfdmaSpectrumGraph.StopFreq = stop;

            // verify array length
            if (m_SpecTraceArray == null || m_SpecTraceArray.Length != list.Value.Length)
            {
                // Allocates only on the first call or when the point count changes.
                m_SpecTraceArray = new SpannedArray<float>(list.Value.Length);
            }// if

            for (int i = 0; i < list.Value.Length; ++i)
                m_SpecTraceArray[i] = Convert.ToSingle(list.Value[i]);


            Trace tr = m_OfdmaSpectrumGraph.Traces[0];

            // Point spacing is span divided by point count, so a 10 MHz span over 1000 points
            // places a point every 10 kHz from the start frequency.
            tr.Update(start, span / list.Value.Length, m_SpecTraceArray, m_SpecTraceArray.Length, m_SpecTraceArray.Length);

			var chp = m_Data.SafeGet<IAmplitudeParameter>("ResChannelPower");
			var obw = m_Data.SafeGet<IFrequencyParameter>("ResOccupiedBw");
			m_OfdmaSpectrumGraph.Chp = chp.Value;
			m_OfdmaSpectrumGraph.Obw = obw.Value;
			// Centres the bandwidth bar on the centre frequency with the occupied bandwidth as its
			// width.
			m_OfdmaSpectrumGraph.DrawBarGraph.X = cf;
			m_OfdmaSpectrumGraph.DrawBarGraph.ReferenceBw = obw.Value;
            m_OfdmaSpectrumGraph.Refresh(default(Agilent.SA.Graph.DrawEngine.RefreshType));
		}

		private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			// Parameter events may arrive off the UI thread, so the visibility change and repaint
			// are posted to the control.
			this.SafeBeginInvoke(new MethodInvoker(() =>
			{
				m_OfdmaSpectrumGraph.DirtyMarker.Visible = m_Data.SafeGet<IBooleanParameter>("DirtyMarker").Value;
				m_OfdmaSpectrumGraph.Invalidate(false);
			}));
		}

		#region YScale

		private delegate void AdjustRangeDelY(IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, OfdmaSpectrumGraph g);
		private delegate void InitializeDispParamDel();

		//if the value changes (from manualy changed) will update the trace
		private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, OfdmaSpectrumGraph graph)
		{
			// The axis always spans ten divisions, and the reference position value shifts the top
			// by that many divisions above the reference. With reference 0 and 10 per division,
			// factor 0 gives -100 to 0, and factor 5 gives -50 to 50.
			int factor = (int)yScaleRefPos.Value;
			var newYMin = yScaleRef.Value - 10 * yScaleDiv.Value + factor * yScaleDiv.Value;
			var newYMax = yScaleRef.Value + factor * yScaleDiv.Value;

			graph.SetUpYRange(newYMin, newYMax);
			(graph.YRef as TextDisplay).Value = yScaleRef.Value;
		}

		private void YScale_ValueChanged(object sender, EventArgs e)
		{
			IAmplitudeParameter m_yScaleRef = m_Data.SafeGet<IAmplitudeParameterArray>("YRefValueAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			IRelativeAmplitudeParameter m_yScaleDiv = m_Data.SafeGet<IRelativeAmplitudeParameterArray>("YScaleDivAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			IEnumParameter m_yScaleRefPos = m_Data.SafeGet<IEnumParameterArray>("YRefPositionAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			IBooleanParameter m_yScaleAuto = m_Data.SafeGet<IBooleanParameterArray>("YAutoScalingAbsolutePowerVsTimeSpectrum")[SpectrumDisplayIndex];
			// Redraws the axis from the current manual parameters on the UI thread.
			this.SafeBeginInvoke(new MethodInvoker(()=>AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, m_OfdmaSpectrumGraph)));


			// event chain -- if one is about to change due to value changed event, all possible other changes are blocked
			if (m_yScaleAuto.Value)
			{
				// A manual scale change turns auto-scaling off; the auto handler is detached
				// during the write so that clearing the flag does not queue ScaleY.
				m_yScaleAuto.AfterValueChanged -= m_yScaleAuto_ValueChanged;
				m_yScaleAuto.Value = false;
				m_yScaleAuto.AfterValueChanged += m_yScaleAuto_ValueChanged;
			}
		}

		private void yScaleAuto_ValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(new MethodInvoker(ScaleY));
		}

		/// <summary>
		/// In auto mode the graph picks its Y limits from the averaged data, and those limits are
		/// written back into the parameters. For example, max -10 and min -90 with factor 0 give 8
		/// per division and reference -10, matching AdjustYRange's formula.
		/// </summary>
		private void ScaleY()
		{
			IBooleanParameter paramAutoScale = m_Data["YAutoScalingAbsolutePowerVsSpectrum"] as IBooleanParameter;

			if (paramAutoScale.Value)
			{
				// Set the y-axis to use min and max of the trace 
				this.m_OfdmaSpectrumGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AutoDataAveraged;
				// The refresh makes the graph recompute CScale.YMax and YMin, which are read next.
				this.m_OfdmaSpectrumGraph.Refresh(default(Agilent.SA.Graph.DrawEngine.RefreshType));
				// Get the new yMax and yMin, and apply the new values to current y-axis.
				var newYMax = this.m_OfdmaSpectrumGraph.CScale.YMax;
				var newYMin = this.m_OfdmaSpectrumGraph.CScale.YMin;
				this.m_OfdmaSpectrumGraph.SetUpYRange(newYMin, newYMax);

				// Update the YScale and YReference Level values
				IAmplitudeParameter paramYScaleRef = m_Data["YRefValueAbsolutePowerVsSpectrum"] as IAmplitudeParameter;
				IRelativeAmplitudeParameter paramYScaleDiv =  m_Data["YScaleDivAbsolutePowerVsSpectum"] as IRelativeAmplitudeParameter;
				IEnumParameter paramRefPos = m_Data["YRefPositionAbsolutePowerVsSpectrum"] as IEnumParameter;

				var factor = (int)paramRefPos.Value;
				// Detaching here keeps these writes from reaching YScale_ValueChanged, which would
				// switch auto-scaling back off.
				paramYScaleRef.AfterValueChanged -= m_YScale_ValueChanged;
				paramYScaleDiv.AfterValueChanged -= m_YScale_ValueChanged;
				paramYScaleDiv.Value = (newYMax - newYMin) / 10;
				paramYScaleRef.Value = newYMax - paramYScaleDiv.Value * factor;
				paramYScaleRef.AfterValueChanged += m_YScale_ValueChanged;
				paramYScaleDiv.AfterValueChanged += m_YScale_ValueChanged;

				this.UpdateYrefAnnot();

			}
			else
			{		
				// Back in manual mode, the range is rebuilt from the reference, division and
				// position parameters through YScale_ValueChanged.
				this.m_OfdmaSpectrumGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Manual;
				this.m_OfdmaSpectrumGraph.Refresh(default(Agilent.SA.Graph.DrawEngine.RefreshType));
				YScale_ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Copies the reference level parameter into the graph's Y reference annotation.
		/// </summary>
		private void UpdateYrefAnnot()
		{
			IAmplitudeParameter paramYScaleRef = m_Data["YRefValueAbsolutePowerVsSpectrum"] as IAmplitudeParameter;
			(m_OfdmaSpectrumGraph.YRef as TextDisplay).Value = paramYScaleRef.Value;
		}

		#endregion
		#region Public Properties
        
        public IMeasurement ParentMeas
		{
			get
			{
				return m_ParentMeas; 
			}
            // Binding a measurement replaces the data dictionary used by every handler, so
            // handlers attached to the old dictionary are not moved by this setter.
            set
            {
                m_ParentMeas = value;
                if (m_ParentMeas != null)
                {
                    m_Data = m_ParentMeas.DataDictionary;

                    var SpecArray = m_Data.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
                    var SpecTd = SpecArray[AveragedSpectrumIndex];

                    DefaultGraph = m_OfdmaSpectrumGraph;
                }  
            }
		}

		public IMeasurementViewContainer ParentDisplay
		{
			get
			{
				return m_ParentDisplay; 
			}
			set
			{
				m_ParentDisplay = value; 
			}
		}
		
		/// <summary>
		/// Exposes the graph so callers can reach traces and markers directly.
		/// </summary>
		public OfdmaSpectrumGraph SpectrumGraph
		{
			get
			{
				return m_OfdmaSpectrumGraph; 
			}
		}

		#endregion


	}
}
