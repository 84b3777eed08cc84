/*
 * Shows spot-frequency phase noise results as a graph. The constructor gets the result trace, the
 * averaged trace, the Y reference and the Y scale per division from the data dictionary, and it
 * subscribes to changes of the last two. When either of those changes, or when the control is
 * activated, the Y range is recomputed on the control's thread. DrawResults copies both traces
 * into fixed 101-point buffers and pushes them to graph traces 0 and 2.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.FrameworkUI;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.SpotFrequencyGraph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.SpotFrequency
{
    /// <summary>
    /// GraphicalResultControl.
    /// </summary>
    [DesignerCategory("")]
    public class GraphicalResultControl : ResultControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicalResultControl" /> class.
        /// Create graph control object and setup its properties.
        /// </summary>
        /// <param name="data">Data dictionary object.</param>
        public GraphicalResultControl(IDataDictionary data)
        {
            InitializeComponent();

            m_resultTrace = data.SafeGet<Keysight.SA.Data.IListParameter>(NameStrings.ResultTrace);
            m_resultTraceAvg = data.SafeGet<Keysight.SA.Data.IListParameter>(NameStrings.ResultAvgTrace);
            m_phaseNoiseYRef = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.PhaseNoiseYRefValue);
            m_phaseNoiseYScalePerDiv = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.PhaseNoiseScalePerDiv);
            // Both parameters share one handler, because the Y range depends on both of them
            // together.
            EventConnectionManager.Add(m_phaseNoiseYRef, PhaseNoiseWindowEventHandler);
            EventConnectionManager.Add(m_phaseNoiseYScalePerDiv, PhaseNoiseWindowEventHandler);

            m_graphControl.Graticule.ShowYScaleType = false;
            m_graphControl.GraphTitle = "Phase Noise";

            // The internal range 0 to 100 covers 101 indices, which matches the size of the trace
            // buffers. The labels set below show that range as 1 to 101.
            m_graphControl.SetUpXRange(0, 100);
            // This overrides the designer value of 1. Trace 2 is the one DrawResults fills with
            // averaged data.
            m_graphControl.SelectedTrace = 2;
            // X Axis range goes from 1 to 101
            m_graphControl.XLeftText.Value = (double)1;
            m_graphControl.XRightText.Value = (double)101;

            m_graphControl.YCenter.Visible = false;
            // With an external format, the YRef label shows the FormattedValue that the Y-range
            // handler assigns.
            m_graphControl.YRef.UseExternalFormat = true;

            DefaultGraph = m_graphControl;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_graphControl = new SpotFrequencyGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // m_graphControl
            // 
            this.m_graphControl.AllowDrop = true;
            this.m_graphControl.AnnIsLinesTopAuto = true;
            this.m_graphControl.AnnotationOn = true;
            this.m_graphControl.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_graphControl.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.notAuto));
            this.m_graphControl.AnnXTitle = "";
            this.m_graphControl.AnnXVisible = false;
            this.m_graphControl.AnnXYIsForeColor = true;
            this.m_graphControl.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_graphControl.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.notAuto));
            this.m_graphControl.AnnYTitle = "";
            this.m_graphControl.AnnYVisible = false;
            this.m_graphControl.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_graphControl.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.btNone));
            this.m_graphControl.DataAsStrings = new string[] { "" };
            this.m_graphControl.DataCount = 6;
            this.m_graphControl.DataXUnit = "";
            this.m_graphControl.DataYUnit = "";
            this.m_graphControl.DebugMask = 0;
            this.m_graphControl.DebugName = "";
            this.m_graphControl.DirtyMarkerFont = null;
            this.m_graphControl.Dock = DockStyle.Fill;
            this.m_graphControl.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_graphControl.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.bdNone));
            this.m_graphControl.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(255, 255, 0)));
            this.m_graphControl.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.gdLines));
            this.m_graphControl.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.dlLower));
            this.m_graphControl.DrawLineWidth = 0f;
            this.m_graphControl.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.pdSymbols));
            this.m_graphControl.DrawShapeSize = 180;
            this.m_graphControl.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.sdDisk));
            this.m_graphControl.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_graphControl.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.st0));
            this.m_graphControl.DrawSymPilotSize = ((short)15);
            this.m_graphControl.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.st0));
            this.m_graphControl.DrawSymStateSize = ((short)15);
            this.m_graphControl.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.sdNone));
            this.m_graphControl.GraticuleOn = true;
            this.m_graphControl.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_graphControl.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_graphControl.GridBorderLineWidth = 2f;
            this.m_graphControl.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.btNone));
            this.m_graphControl.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_graphControl.GridLineWidth = 1f;
            this.m_graphControl.GridText = new string[] { "" };
            this.m_graphControl.GridVisible = true;
            this.m_graphControl.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.gdNum));
            this.m_graphControl.GridXMaxDecades = 10D;
            this.m_graphControl.GridXTicks = ((short)10);
            this.m_graphControl.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.gdNum));
            this.m_graphControl.GridYTicks = ((short)10);
            this.m_graphControl.IsChanged = false;
            this.m_graphControl.IsCustomerMarker = false;
            this.m_graphControl.IsKeyTranslateEnable = false;
            this.m_graphControl.IsRefreshOnChanged = true;
            this.m_graphControl.Location = new System.Drawing.Point(0, 0);
            this.m_graphControl.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_graphControl.MkrIsOnDataPoint = true;
            this.m_graphControl.MkrsCount = 0;
            this.m_graphControl.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.mkDiamondType));
            this.m_graphControl.MkrsIsAnnotVisible = true;
            this.m_graphControl.MkrsIsCustom = true;
            this.m_graphControl.MkrsIsKeyEnable = true;
            this.m_graphControl.MkrsIsMouseEnable = true;
            this.m_graphControl.MkrsLineWidth = 0f;
            this.m_graphControl.MkrVisible = false;
            this.m_graphControl.Name = "m_graphControl";
            this.m_graphControl.NumHDisplayLines = 2;
            this.m_graphControl.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.xLinear));
            this.m_graphControl.SclXDataMax = 10000000;
            this.m_graphControl.SclXDataMin = 1000000;
            this.m_graphControl.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.xPercent));
            this.m_graphControl.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.yLinear));
            this.m_graphControl.SclYMax = 0;
            this.m_graphControl.SclYMin = -120;
            this.m_graphControl.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.yLinear));
            this.m_graphControl.SelectedMarker = 1;
            this.m_graphControl.SelectedTrace = 1;
            this.m_graphControl.TabIndex = 1;
            this.m_graphControl.Text = "";
            this.m_graphControl.Title = "";
            this.m_graphControl.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_graphControl.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // GraphicalResultControl
            // 
            this.Controls.Add(this.m_graphControl);
            this.Name = "GraphicalResultControl";
            this.Controls.SetChildIndex(this.m_graphControl, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gets graph control.
        /// </summary>
        public SpotFrequencyGraph GraphControl
        {
            get
            {
                return m_graphControl;
            }
        }
        /// <summary>
        /// Release bitmap resources
        /// </summary>
        public void ReleaseResources()
        {
            m_graphControl.Traces.ReleaseResources();
        }
        /// <summary>
        /// Base class Activate Handler
        /// </summary>
        protected override void Activate()
        {
            // Reusing the change handler here brings the Y axis up to date with the current
            // parameter values, even if no change event arrived while the control was inactive.
            PhaseNoiseWindowEventHandler(this, EventArgs.Empty);
        }

        private void PhaseNoiseWindowEventHandler(object sender, EventArgs e)
        {
            // The parameter values are read when the queued delegate runs on the control's thread,
            // not when the event fires.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The plot spans ten divisions below the reference. For example, a reference of
                // -20 with a scale of 10 per division gives a range from -120 to -20.
                double ybottom = m_phaseNoiseYRef.Value - (m_phaseNoiseYScalePerDiv.Value * 10);
                double yref = m_phaseNoiseYRef.Value;
                m_graphControl.YRef.FormatedString = m_phaseNoiseYRef.FormattedValue;
                m_graphControl.SetUpYRange(ybottom, yref);
            }));
        }

        /// <summary>
        /// Draw controls.
        /// </summary>
        public void DrawResults()
        {
            // The buffers are reused on every call. The copy starts at index 0, so any slots past
            // the copied count keep their earlier contents.
            m_resultTrace.Value.CopyTo(m_trace, 0);

            m_resultTraceAvg.Value.CopyTo(m_traceAvg, 0);

            // The whole 101-point buffer goes to trace 0 as both the point count and the length.
            // Trace 2 gets the averaged buffer the same way.
            m_graphControl.Traces[0].Update(0, 1, m_trace, m_trace.Length, m_trace.Length);
            m_graphControl.Traces[2].Update(0, 1, m_traceAvg, m_traceAvg.Length, m_traceAvg.Length);

            // be aggressive repainting so the CW is wiped as the data changes
            m_graphControl.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.rtSelectiveTrace);
        }

        private SpotFrequencyGraph m_graphControl;
        /// <summary>
        /// The length 101 matches the X range of 0 to 100 set in the constructor.
        /// </summary>
        private double[] m_trace = new double[101];
        private double[] m_traceAvg = new double[101];
        private Keysight.SA.Data.IListParameter m_resultTrace;
        private Keysight.SA.Data.IListParameter m_resultTraceAvg;
        private Keysight.SA.Data.IDoubleParameter m_phaseNoiseYRef;
        private Keysight.SA.Data.IDoubleParameter m_phaseNoiseYScalePerDiv;
        private System.ComponentModel.Container components = null;
    }
}
