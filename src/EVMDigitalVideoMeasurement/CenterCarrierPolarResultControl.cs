using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LTE.Common;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    using QuadWindowTypeEnum = IqErrorQuadWindowTypeEnum;

    [DesignerCategory("")]
    public class CenterCarrierPolarResultControl : ResultControl
    {
        #region private members

        private IContainer components;
        /// <summary>
        /// Number of I/Q pairs in the last plotted trace, which is half the length of the
        /// interleaved list.
        /// </summary>
        private int m_traceLength;
        private SpannedArray<float> m_iTrace;
        private SpannedArray<float> m_qTrace;
        /// <summary>
        /// Reference points given to the graph as symbol states; each reference update replaces the
        /// whole array.
        /// </summary>
        private float[] m_iqRefTrace;
        /// <summary>
        /// Set true only when the last OnIqTraceUpdated plotted points; DrawResults uses it to
        /// switch trace 0 on or off.
        /// </summary>
        private Boolean m_IqTraceDisplay;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private ConstellationGraph m_PolarGraph;
        /// <summary>
        /// Kept in a field so ControlActivate subscribes and ControlInactivate unsubscribes the
        /// same delegate.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        #endregion

        #region constructor
        public CenterCarrierPolarResultControl(IMeasurement parent, EVMDigitalVideoViewContainer display, IResultsView view)
        {
            // Must run first because it creates m_PolarGraph, which the lines below configure.
            InitializeComponent();
            m_PolarGraph.GraphTitleText.Name = "I/Q Mismatch Polar Graph";
            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;
            m_traceLength = 0;
            m_IqTraceDisplay = false;
            // Empty buffers fail the length check on the first update, so they are reallocated at
            // the measured length.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);

            InitializePolarGraph();
            DefaultGraph = m_PolarGraph;

            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;
        }
        #endregion

        #region properties
        public ConstellationGraph PolarGraph { get { return m_PolarGraph; } }
        #endregion

        #region methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Forces reallocation of SPAN memory.  Applied in high fail result
        /// </summary>
        public void ReleaseResources()
        {
            // Null buffers make OnIqTraceUpdated allocate fresh span arrays on its next call.
            m_iTrace = null;
            m_qTrace = null;
            m_iqRefTrace = new float[0];

            m_PolarGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Componet Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_PolarGraph
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.GBorderEmpty;
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = (short)6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.GBarDrawOutline;
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GVector;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.GNoLimit;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.GXPoint;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.GShapeRectangle;
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.GShapeNone;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.GShapeCross;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.GSymMarker0;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.GBorderEmpty;
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GGridCustomPower;
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GGridCustomPower;
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.GMkrCustomLine;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.GXLog;
            this.m_PolarGraph.SclXDataMax = 255.75D;
            this.m_PolarGraph.SclXDataMin = 0D;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.GXAxisCoupledFreq;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.GYUnknown;
            this.m_PolarGraph.SclYMax = 1.5D;
            this.m_PolarGraph.SclYMin = -1.5D;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.GYAxisCoupledFreq;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_PolarGraph.YCenter = null;
            // 
            // CenterCarrierPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "I/Q Mismatch Polar Graph";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Trace Initialization and Updating
        /// <summary>
        /// Set up the ranges and drawing style of the I/Q Mismatch polar graph.
        /// </summary>
        private void InitializePolarGraph()
        {

            m_PolarGraph.Traces[0].Label.Name = "I/Q Mismatch Polar Graph";

            m_PolarGraph.SetUpXRange(0, 65535);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            // One point per symbol, so each I/Q pair plots as a single point.
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;

            m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.GSymMarker1;
            m_PolarGraph.CDraw.SymColor = Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            // No reference shapes are drawn until OnIqRefTraceUpdated supplies reference data.
            m_PolarGraph.CDraw.SymStateShape = StateType.GShapeNone;
            m_PolarGraph.CScale.YCoordinate = YCoordType.GYLinearVolts;
        }

        /// <summary>
        /// Update the I/Q Mismatch control to plot the measured I/Q data.
        /// </summary>
        public void OnIqTraceUpdated()
        {
            m_IqTraceDisplay = false;

            // Update Iq trace
            SAListParameter<float> iqDat;

            // The TwoPart estimate type reads the center-carrier result list, and any other type
            // reads ResIqMeas.
            if ((enumIQMismatchEstType)m_data.SafeGet<IEnumParameter>("IQMismatchEstType").Value == enumIQMismatchEstType.TwoPart)
            {
                iqDat = m_data.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrier");
            }
            else
            {
                iqDat = m_data.SafeGet<SAListParameter<float>>("ResIqMeas");
            }
            // An empty list returns with the display flag already cleared, so DrawResults hides
            // the trace.
            if (iqDat.Value.Length == 0)
            {
                return;
            }

            // Lists of one or two values also leave the flag false. For example, a two-value list
            // is not greater than 2, so nothing is plotted.
            if ((iqDat != null) && (iqDat.Value.Length > 2))
            {
                // Values alternate I, Q, I, Q. For example, 8 values give 4 points, and 7 values
                // give 3, so the unpaired last value is ignored.
                m_traceLength = iqDat.Value.Length / 2;
                if ((m_iTrace == null) || (m_iTrace.Length != m_traceLength))
                {
                    m_iTrace = new SpannedArray<float>(m_traceLength);
                }
                if ((m_qTrace == null) || (m_qTrace.Length != m_traceLength))
                {
                    m_qTrace = new SpannedArray<float>(m_traceLength);
                }
                for (int n = 0; n < m_traceLength; n++)
                {
                    m_iTrace[n] = iqDat.Value[n * 2];
                    m_qTrace[n] = iqDat.Value[(n * 2) + 1];
                }

                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
                if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                {
                    m_IqTraceDisplay = false;
                }            
            }
            
        }

        public void OnIqRefTraceUpdated()
        {           
            // Update IqRef trace
            SAListParameter<float> dataArray = m_data.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrierRef");
            if (dataArray.Value.Length == 0)
            {
                return;
            }

            if ((dataArray != null) && (dataArray.Value.Length > 2))
            {
                // A new array each call hands the graph a fresh reference rather than changing the
                // one it already holds.
                m_iqRefTrace = new float[dataArray.Value.Length];

                for (int index = 0; index < dataArray.Value.Length; index++)
                {
                    m_iqRefTrace[index] = Convert.ToSingle(dataArray.Value[index]);
                }

                // Reference points are drawn as size-5 crosses only after reference data has
                // arrived.
                m_PolarGraph.CDraw.SymStateShape = StateType.GShapeCross;
                m_PolarGraph.CData.SymStates = m_iqRefTrace;
                m_PolarGraph.CDraw.SymStateSize = 5f;
            }
        }

        #endregion

        /// <summary>
        /// Maps the vector/constellation choice onto the graph's line and symbol flags; any other
        /// enum value leaves both flags unchanged.
        /// </summary>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.vecConstBoth:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.vecLine:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.vecConstOnly:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
            }
        }

        /// <summary>
        /// Draw results to the display here
        /// </summary>
        public void DrawResults()
        {
            // Only on if Graph Ann State is on
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = false;
            }

            OnIqTraceUpdated();
            OnIqRefTraceUpdated();
            // Forces a points-only plot on every draw, overriding the designer's IsLineOn setting
            // and any earlier DetermineLineAndDot choice.
            m_PolarGraph.IsSymbolOn = true;
            m_PolarGraph.IsLineOn = false;

            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;

            m_PolarGraph.Refresh();
        }

        override protected void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public void ControlActivate()
        {
            IBooleanParameter DIRTY_MARKER = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            DIRTY_MARKER.AfterValueChanged += m_dirtyMarkerHandler;
            // Applies the current dirty-marker value at once instead of waiting for the next
            // change event.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter DIRTY_MARKER = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            DIRTY_MARKER.AfterValueChanged -= m_dirtyMarkerHandler;

            // Drops the I/Q buffers; the next OnIqTraceUpdated allocates them again at the
            // measured length.
            m_iTrace = null;
            m_qTrace = null;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued through SafeBeginInvoke, and the parameter is read again
            // inside, so the marker shows the value current when the queued work runs.
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                IBooleanParameter DIRTY_MARKER = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PolarGraph.DirtyMarker.Visible = DIRTY_MARKER.Value;
                // Passing false repaints the graph itself without invalidating its child controls.
                m_PolarGraph.Invalidate(false);
            }));
        }
    }
}
