/*
 * Shows one selected view of a Tx spur result as a spectrum plot holding a measured trace and a
 * limit trace. All settings and results are read from the data dictionary passed to the
 * constructor. The constructor sets up the graph and subscribes to the Y reference level,
 * scale-per-division and reference-position parameters, so any change to them re-runs the Y
 * rescale. DrawResults uses the view selection to pick a trace pair and the matching per-view RBW,
 * VBW, sweep time and frequency span. It then loads both traces, rescales Y, names trace 0 after
 * the averaging type and repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.TxSpur
{
	[System.ComponentModel.DesignerCategory("")]
	public class TxSpurSpectrumResultControl : ResultControl
	{
		SpectralGraph m_spectralGraph;
		private System.ComponentModel.IContainer components = null;
		IDataDictionary m_data;
		/// <summary>
		/// Buffers for the spectrum and limit traces, reused across draws and reallocated only when
		/// the incoming trace length changes.
		/// </summary>
		private double[] m_specTrace;
		private double[] m_limitTrace;
		public SpectralGraph SpectralGraph
		{
			get
			{
				return this.m_spectralGraph;
			}
		}
		public TxSpurSpectrumResultControl(IDataDictionary data)
		{
			InitializeComponent();
			m_data = data;
			// 1001 points is only the starting size; DrawResults resizes both buffers to match the
			// data it receives.
			m_specTrace = new double[1001];
			m_limitTrace = new double[1001];
			this.m_spectralGraph.Annotation.UseCF = false;
			((SimpleTextDisplay)m_spectralGraph.Annotation.XAxis.FreqOffset).Visible = false;
			((SimpleTextDisplay)m_spectralGraph.RefOffset).Visible = false;
			((SimpleTextDisplay)m_spectralGraph.YCenter).Visible = false;
			m_spectralGraph.DirtyMarker.TextColor = Color.Yellow;

			IDoubleParameter yref = (IDoubleParameter)m_data.SafeGet("YRefLevel");
			IDoubleParameter yscale = (IDoubleParameter)m_data.SafeGet("YScalePerDiv");
			IEnumParameter yreftype = (IEnumParameter)m_data.SafeGet("YRefPosition");

			// All three parameters share one handler, so a change to any of them recomputes the
			// whole Y range.
			EventConnectionManager.Add(yref, new EventHandler(OnYscale_ValueChanged));
			EventConnectionManager.Add(yscale, new EventHandler(OnYscale_ValueChanged));
			EventConnectionManager.Add(yreftype, new EventHandler(OnYscale_ValueChanged));

			// Makes the spectral graph the default graph of this result control.
			DefaultGraph = SpectralGraph;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		public void DrawResults()
		{
            SAListParameterArray<double> PlotTraceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            IEnumParameter viewSel = (IEnumParameter)m_data.SafeGet("ViewSelection");
            IEnumParameter typeSel = (IEnumParameter)m_data.SafeGet("SetupMeasType");
            int view = (int)viewSel.Value;
			// Trace pairs start at index 4 of the result array, with the spectrum first and the
			// limit second: view 0 uses 4 and 5, and view 1 uses 6 and 7.
			int vIndex = view * 2 + 4;

            IListParameter specTrace = PlotTraceArray[vIndex];
            IListParameter limitTrace = PlotTraceArray[vIndex+1];

            if (m_specTrace.Length != specTrace.Value.Length || (m_specTrace == null))
                m_specTrace = new double[specTrace.Value.Length];

            // Copying into the member buffer keeps the graph's data separate from the parameter's
            // array.
            specTrace.Value.CopyTo(m_specTrace, 0);

            if (m_limitTrace.Length != limitTrace.Value.Length || (m_limitTrace == null))
                m_limitTrace = new double[limitTrace.Value.Length];

            limitTrace.Value.CopyTo(m_limitTrace, 0);

            IListParameter rbwList = (IListParameter)m_data.SafeGet("SetupSpurRbwList");
            // Each per-view setup list is indexed by the same view value that picked the trace
            // pair.
            double rbw = (double)rbwList.Value[view];

            m_spectralGraph.Rbw = rbw;

            IListParameter vbwList = (IListParameter)m_data.SafeGet("SetupSpurVbwList");
            double vbw = (double)vbwList.Value[view];

            m_spectralGraph.Vbw = vbw;

            IListParameter stList = (IListParameter)m_data.SafeGet("SetupSpurSweepTimeList");
            double st = (double)stList.Value[view];

            m_spectralGraph.SweepTime = st;
			
			IListParameter startList = (IListParameter)m_data.SafeGet("SetupSpurStartFreqList");
            IListParameter stopList = (IListParameter)m_data.SafeGet("SetupSpurStopFreqList");
            double start = (double)startList.Value[view];
            double stop = (double)stopList.Value[view];

			// Spacing between points across the span; for example, 1 GHz to 2 GHz over 1001 points
			// gives 1 MHz per point.
			double stepSize = (stop - start) / (m_specTrace.Length - 1);

			m_spectralGraph.StartFreq = start;
			m_spectralGraph.StopFreq = stop;

            m_spectralGraph.Traces[0].On = true;
            m_spectralGraph.Traces[0].NumValidPoints = m_specTrace.Length;
            // Both traces share the same start and step, so the limit lines up point for point
            // with the spectrum only when both arrays have the same length.
            m_spectralGraph.Traces[0].Update(start, stepSize, m_specTrace,
                m_specTrace.Length, m_specTrace.Length);
            // update trace 2
            m_spectralGraph.Traces[1].On = true;
            m_spectralGraph.Traces[1].NumValidPoints = m_limitTrace.Length;
            m_spectralGraph.Traces[1].Update(start, stepSize, m_limitTrace,
                m_limitTrace.Length, m_limitTrace.Length);

            // Rescaling after the trace update makes the Y range reflect the current settings on
            // every draw.
            AdjustYScale();
            m_spectralGraph.Traces[0].Label.Visible = true;
            UpdateTraceLabelName();
			this.Refresh();
		}
		private void AdjustYScale()
		{
			IDoubleParameter yRefLvl = (IDoubleParameter)m_data.SafeGet("YRefLevel");
			IDoubleParameter yScale = (IDoubleParameter)m_data.SafeGet("YScalePerDiv");
			IEnumParameter yRefType = (IEnumParameter)m_data.SafeGet("YRefPosition");

			double Ymax, Ymin;

			// With reference 0 and 10 per division, TOP gives -100 to 0, CENTER gives -50 to 50,
			// and BOTTOM gives 0 to 100; any other value falls back to TOP.
			switch ((YRefPosition)(int)yRefType.Value)
			{
				case YRefPosition.TOP:
                    Ymax = yRefLvl.Value;
					Ymin = yRefLvl.Value - 10.0 * yScale.Value;
					break;
				case YRefPosition.CENTER:
					Ymax = yRefLvl.Value + 5.0 * yScale.Value;
					Ymin = yRefLvl.Value - 5.0 * yScale.Value;
					break;
				case YRefPosition.BOTTOM:
					Ymax = yRefLvl.Value + 10.0 * yScale.Value;
					Ymin = yRefLvl.Value;
					break;
				default:     // just in case
					Ymax = yRefLvl.Value;
					Ymin = yRefLvl.Value - 10.0 * yScale.Value;
					break;
			}

			// The Y reference annotation is updated together with the range, so the displayed
			// level matches the axis.
			m_spectralGraph.SetUpYRange(Ymin, Ymax);
			((TextDisplay)m_spectralGraph.YRef).Value = yRefLvl.Value;
		}
		private void OnYscale_ValueChanged(object sender, EventArgs e)
		{
			// The rescale is queued through ControlsHelper.SafeBeginInvoke on this control rather
			// than run directly inside the parameter event.
			ControlsHelper.SafeBeginInvoke(this,
				new MethodInvoker(() =>
				{
					AdjustYScale();
				}));
		}
		private void UpdateTraceLabelName()
		{
			// The three known averaging types get short labels; any other value falls back to the
			// enum's own ToString text.
			IEnumParameter typeSel = m_data.SafeGet<IEnumParameter>("SetupAverageType");

            switch ((AverageType)typeSel.Value)
            {
                case AverageType.LOG_PWR_AVG:
                    m_spectralGraph.Traces[0].Label.Name = "Log-Pwr Avg";
                    break;
                case AverageType.LIN_AVG:
                    m_spectralGraph.Traces[0].Label.Name = "Lin Avg";
                    break;
                case AverageType.WEIGHTED_POWER:
                    m_spectralGraph.Traces[0].Label.Name = "Pwr Avg";
                    break;
                default:
                    m_spectralGraph.Traces[0].Label.Name = typeSel.Value.ToString();
                    break;
            }
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.m_spectralGraph = new SpectralGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(776, 536);
            // 
            // m_spectralGraph
            // 
            this.m_spectralGraph.AllowDrop = true;
            this.m_spectralGraph.AnnIsLinesTopAuto = true;
            this.m_spectralGraph.AnnotationOn = true;
            this.m_spectralGraph.AnnXColor = new Xsa.Presentation.BaseColor.Color(255, 255, 255);
            this.m_spectralGraph.AnnXNumberType = new Xsa.Presentation.DrawEngineBase.NumberType();
            this.m_spectralGraph.AnnXTitle = "";
            this.m_spectralGraph.AnnXVisible = false;
            this.m_spectralGraph.AnnXYIsForeColor = true;
            this.m_spectralGraph.AnnYColor = new Xsa.Presentation.BaseColor.Color(255, 255, 255);
            this.m_spectralGraph.AnnYNumberType = new Xsa.Presentation.DrawEngineBase.NumberType();
            this.m_spectralGraph.AnnYTitle = "";
            this.m_spectralGraph.AnnYVisible = false;
            this.m_spectralGraph.Attenuation = 0;
            this.m_spectralGraph.BackColor = new Xsa.Presentation.BaseColor.Color(0, 0, 0);
            this.m_spectralGraph.BorderStyle = new Xsa.Presentation.DrawEngineBase.BorderType();
            this.m_spectralGraph.DataAsStrings = new string[] {
        ""};
            this.m_spectralGraph.DataCount = ((short)(6));
            this.m_spectralGraph.DataXUnit = "";
            this.m_spectralGraph.DataYUnit = "";
            this.m_spectralGraph.DebugMask = 0;
            this.m_spectralGraph.DebugName = "";
            this.m_spectralGraph.DirtyMarkerFont = null;
            this.m_spectralGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spectralGraph.DrawAltColor = new Xsa.Presentation.BaseColor.Color(255, 0, 0);
            this.m_spectralGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Fill;
            this.m_spectralGraph.DrawColor = new Xsa.Presentation.BaseColor.Color(255, 255, 0);
            this.m_spectralGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LinesTop;
            this.m_spectralGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_spectralGraph.DrawLineWidth = 0;
            this.m_spectralGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_spectralGraph.DrawShapeSize = ((short)(180));
            this.m_spectralGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
            this.m_spectralGraph.DrawSymColor = new Xsa.Presentation.BaseColor.Color(0, 255, 0);
            this.m_spectralGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Triangle;
            this.m_spectralGraph.DrawSymPilotSize = 15;
            this.m_spectralGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Triangle;
            this.m_spectralGraph.DrawSymStateSize = 15;
            this.m_spectralGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Symbol;
            this.m_spectralGraph.GraticuleOn = true;
            this.m_spectralGraph.GridBackColor = new Xsa.Presentation.BaseColor.Color(0, 0, 0);
            this.m_spectralGraph.GridBorderColor = new Xsa.Presentation.BaseColor.Color(128, 128, 128);
            this.m_spectralGraph.GridBorderLineWidth = 2;
            this.m_spectralGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Solid;
            this.m_spectralGraph.GridColor = new Xsa.Presentation.BaseColor.Color(128, 128, 128);
            this.m_spectralGraph.GridLineWidth = 1;
            this.m_spectralGraph.GridText = new string[] {
        ""};
            this.m_spectralGraph.GridVisible = true;
            this.m_spectralGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_spectralGraph.GridXMaxDecades = 10F;
            this.m_spectralGraph.GridXTicks = ((short)(10));
            this.m_spectralGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_spectralGraph.GridYTicks = ((short)(10));
            this.m_spectralGraph.IsChanged = false;
            this.m_spectralGraph.IsCustomerMarker = false;
            this.m_spectralGraph.IsKeyTranslateEnable = false;
            this.m_spectralGraph.IsRefreshOnChanged = true;
            this.m_spectralGraph.Location = new System.Drawing.Point(0, 0);
            this.m_spectralGraph.MkrColor = new Xsa.Presentation.BaseColor.Color(255, 0, 0);
            this.m_spectralGraph.MkrIsOnDataPoint = true;
            this.m_spectralGraph.MkrsCount = ((short)(0));
            this.m_spectralGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.CornerReferenced;
            this.m_spectralGraph.MkrsIsAnnotVisible = true;
            this.m_spectralGraph.MkrsIsCustom = true;
            this.m_spectralGraph.MkrsIsKeyEnable = true;
            this.m_spectralGraph.MkrsIsMouseEnable = true;
            this.m_spectralGraph.MkrsLineWidth = 0;
            this.m_spectralGraph.MkrVisible = false;
            this.m_spectralGraph.Name = "m_spectralGraph";
            this.m_spectralGraph.NumHDisplayLines = 2;
            this.m_spectralGraph.NumPoints = 0;
            this.m_spectralGraph.Rbw = 0;
            this.m_spectralGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Log1;
            this.m_spectralGraph.SclXDataMax = 10000000;
            this.m_spectralGraph.SclXDataMin = 1000000;
            this.m_spectralGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Integer;
            this.m_spectralGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Lin1;
            this.m_spectralGraph.SclYMax = 0;
            this.m_spectralGraph.SclYMin = -120;
            this.m_spectralGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Integer;
            this.m_spectralGraph.SelectedMarker = 1;
            this.m_spectralGraph.SelectedTrace = 1;
            this.m_spectralGraph.Size = new System.Drawing.Size(776, 536);
            this.m_spectralGraph.StartFreq = 0;
            this.m_spectralGraph.StopFreq = 0;
            this.m_spectralGraph.SweepTime = 0;
            this.m_spectralGraph.TabIndex = 1;
            this.m_spectralGraph.Text = "spectralGraph1";
            this.m_spectralGraph.Title = "";
            this.m_spectralGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spectralGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spectralGraph.Vbw = 0;
            this.m_spectralGraph.XScale = Agilent.SA.Graph.ScaleType.Linear;
            this.m_spectralGraph.YScale = Agilent.SA.Graph.ScaleType.Logarithmic;
            // 
            // TxSpurSpectrumResultControl
            // 
            this.Controls.Add(this.m_spectralGraph);
            this.Name = "TxSpurSpectrumResultControl";
            this.Size = new System.Drawing.Size(776, 536);
            this.Controls.SetChildIndex(this.m_spectralGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
