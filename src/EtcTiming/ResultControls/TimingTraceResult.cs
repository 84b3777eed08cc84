/*
 * Shows the measurement's timing trace on a graph inside a result window. The constructor builds
 * the graph through designer code, and Initialize must run next. Initialize takes the data
 * dictionary from the measurement, looks up the trace, dirty-marker and connect-points parameters,
 * allocates the two float arrays, subscribes to dirty-marker changes and sets the Y scale.
 * UpdateResults then copies the trace list into the float arrays, redraws trace 0, and picks lines
 * or points from the connect-points parameter. Dirty-marker changes are moved onto the UI thread
 * before they toggle the graph's marker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.Common.MemoryManager;
using Agilent.Sa.System;

using Xsa.Framework.FSkinPresentation;
using Agilent.SA.Instrument.Shared.Utils;

namespace Agilent.SA.Measurements.EtcTiming.ResultControls
{
    // A user control part of a result window of EtcTiming measurement.
    [DesignerCategory("")]
    public class TimingTraceResult : ResultControl
    {
        // Local variables
        private EtcTimingMeas m_parentMeas;
        /// <summary>
        /// Set from the parent measurement in InitializeDataObject; every parameter below is looked
        /// up in it by key.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Watched for changes; its value decides whether the graph's dirty marker is shown.
        /// </summary>
        private IBooleanParameter m_IsDirty;
        public EtcTimingTraceGraph m_etcTimingTraceGraph;

        /// <summary>
        /// Read on each UpdateResults call to choose between drawing lines or points.
        /// </summary>
        private IOnOffParameter m_ConnectTracePoints;
        /// <summary>
        /// varaible to hold the timing trace points
        /// </summary>
        private SAListParameter<double> m_TimingTrace;

        /// <summary>
        /// Float copies of the timing trace, passed as the real and imaginary parts of trace 0;
        /// both start empty and are set to null by ReleaseResources.
        /// </summary>
        private SpannedArray<float> real;
        private SpannedArray<float> imag;

        private System.ComponentModel.IContainer components;

        // constructors
        public TimingTraceResult()
        {
            // required for Window Form Designer support
            InitializeComponent();

            // Assign the default graph object to be the graph created in the designer
            DefaultGraph = m_etcTimingTraceGraph;
        }

        /// <summary>
        /// init function
        /// </summary>
        /// <param name="theMeas"></param>
        public void Initialize(IMeasurement theMeas)
        {
            // Assign the parent measurement object
            m_parentMeas = theMeas as EtcTimingMeas;

            // Inistialize data object
            InitializeDataObject();

            // Initializing the Event Connection Manager.
            InitializeEventConnectionMgr();

            // Initializes graph properties not settable at design time.
            InitializeGraph();
        }

        public void ReleaseResources()
        {
            // UpdateResults still works after this, because it skips Clear on null arrays and
            // passes the arrays to Copy by ref, which lets Copy assign new ones.
            real = null;
            imag = null;
            m_etcTimingTraceGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// To update the display trace
        /// </summary>
        public void UpdateResults()
        {
            if (real != null)
            {
                real.Clear();
            }
            
            if (imag != null)
            {
                imag.Clear();
            }
            
            // The same list fills both arrays, so each point's real and imaginary parts are equal;
            // a trace copied into 500 floats gives an X range of 0 to 500.
            ListValueUtil.Copy<double, float>(m_TimingTrace.Value, ref real);
            ListValueUtil.Copy<double, float>(m_TimingTrace.Value, ref imag);
            
            // Disable the annotation
            m_etcTimingTraceGraph.AnnotationOn = false;
            // Get the number of elements in the timing trace List
            m_etcTimingTraceGraph.SetUpXRange(0, real.Length);
            // Update the timing trace graph
            m_etcTimingTraceGraph.Traces[0].UpdateComplexTrace(0.0, 1.0, real, imag, real.Length);
            // Set the number of points per symbol
            m_etcTimingTraceGraph.CData.PointsPerSymbol = 50;
            
            // In this control, a change to the connect setting shows only on the next
            // UpdateResults call.
            OnOffValue onOff = m_ConnectTracePoints.Value;
            if (onOff == OnOffValue.On)
            {
                // display as lines and points
                GraphDrawType[] drawType;
                // Only element 0 of the draw-type array is changed before it is written back, so
                // the draw types of the graph's other traces stay as they were; the shape size of
                // 2 is set only in this branch.
                m_etcTimingTraceGraph.CDraw.GetGraphType(out drawType);
                drawType[0] = GraphDrawType.Lines;
                m_etcTimingTraceGraph.CDraw.SetGraphType(drawType);
                m_etcTimingTraceGraph.CDraw.ShapeSize = 2;
            }
            else
            {
                // display as points only
                GraphDrawType[] drawType;
                m_etcTimingTraceGraph.CDraw.GetGraphType(out drawType);
                drawType[0] = GraphDrawType.Points;
                m_etcTimingTraceGraph.CDraw.SetGraphType(drawType);
            }
            
            // Redraws only after the data, X range and draw type are all set.
            m_etcTimingTraceGraph.Refresh();
        }

        /// <summary>
        /// void InitializeDataObject()
        /// </summary>
        private void InitializeDataObject()
        {
            // If theMeas was not an EtcTimingMeas, the as cast in Initialize left m_parentMeas
            // null, and this line throws NullReferenceException.
            m_data = m_parentMeas.DataDictionary;
            // These are direct casts, so an entry of another type throws InvalidCastException.
            m_TimingTrace = (SAListParameter<double>)m_data["TIM_TimingTrace"];
            real = new SpannedArray<float>(0);
            imag = new SpannedArray<float>(0);
            m_IsDirty = (IBooleanParameter)m_data["TIM_DirtyMarker"];
            m_ConnectTracePoints = (IOnOffParameter)m_data["TIM_ConnectDisplayPoints"];
        }

        /// <summary>
        /// void InitializeEventConnectionMgr()
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // Needs m_IsDirty, so InitializeDataObject must run first; no initial SetDirtyFlag
            // call is made, so the marker follows only later changes.
            EventConnectionManager.Add(m_IsDirty, DirtyMarker_ValueChanged);
        }

        /// <summary>
        /// InitializeGraph() - set scaling params
        /// </summary>
        private void InitializeGraph()
        {
            m_etcTimingTraceGraph.Title = "";
            // Applied after the designer settings of -120 to 0 with a logarithmic Y coordinate,
            // together with the fractional coordinate set below.
            m_etcTimingTraceGraph.SetUpYRange(-0.7, 0.7);
            // set the Y coordinate type of the display
            m_etcTimingTraceGraph.CScale.YCoordinate = YCoordType.Fraction;
        }

        /// <summary>
        /// DirtyMarker_ValueChanged
        /// </summary>
        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once; the value is
                // read here, on the event's thread, and passed as the argument.
                this.BeginInvoke(new UpdateScalerBoolDel(SetDirtyFlag), m_IsDirty.Value);
            }
            else
            {
                SetDirtyFlag(m_IsDirty.Value);
            }
        }

        private void SetDirtyFlag(bool isDirty)
        {
            // Reached only through DirtyMarker_ValueChanged, so it always runs on the UI thread.
            m_etcTimingTraceGraph.DirtyMarker.Visible = isDirty;
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not on the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_etcTimingTraceGraph = new EtcTimingTraceGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(680, 460);
            // 
            // m_etcTimingTraceGraph
            // 
            this.m_etcTimingTraceGraph.AllowDrop = true;
            this.m_etcTimingTraceGraph.AnnIsLinesTopAuto = true;
            this.m_etcTimingTraceGraph.AnnotationOn = false;
            this.m_etcTimingTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_etcTimingTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_etcTimingTraceGraph.AnnXTitle = "";
            this.m_etcTimingTraceGraph.AnnXVisible = false;
            this.m_etcTimingTraceGraph.AnnXYIsForeColor = true;
            this.m_etcTimingTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_etcTimingTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_etcTimingTraceGraph.AnnYTitle = "";
            this.m_etcTimingTraceGraph.AnnYVisible = false;
            this.m_etcTimingTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_etcTimingTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.LineAll;
            this.m_etcTimingTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_etcTimingTraceGraph.DataCount = 18;
            this.m_etcTimingTraceGraph.DataXUnit = "";
            this.m_etcTimingTraceGraph.DataYUnit = "";
            this.m_etcTimingTraceGraph.DebugMask = 0;
            this.m_etcTimingTraceGraph.DebugName = "";
            this.m_etcTimingTraceGraph.DirtyMarkerFont = null;
            this.m_etcTimingTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_etcTimingTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_etcTimingTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NormalBars;
            this.m_etcTimingTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_etcTimingTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Points;
            this.m_etcTimingTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawAll;
            this.m_etcTimingTraceGraph.DrawLineWidth = 0F;
            this.m_etcTimingTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.SmallDot;
            this.m_etcTimingTraceGraph.DrawShapeSize = 180;
            this.m_etcTimingTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeFilled;
            this.m_etcTimingTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_etcTimingTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.State_Diamond;
            this.m_etcTimingTraceGraph.DrawSymPilotSize = 15F;
            this.m_etcTimingTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.State_Diamond;
            this.m_etcTimingTraceGraph.DrawSymStateSize = 15F;
            this.m_etcTimingTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymPlot;
            this.m_etcTimingTraceGraph.GraticuleOn = true;
            this.m_etcTimingTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_etcTimingTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_etcTimingTraceGraph.GridBorderLineWidth = 2F;
            this.m_etcTimingTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.LineAll;
            this.m_etcTimingTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_etcTimingTraceGraph.GridLineWidth = 1F;
            this.m_etcTimingTraceGraph.GridText = new string[] {
        ""};
            this.m_etcTimingTraceGraph.GridVisible = true;
            this.m_etcTimingTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LineSolid;
            this.m_etcTimingTraceGraph.GridXMaxDecades = 10;
            this.m_etcTimingTraceGraph.GridXTicks = ((short)(10));
            this.m_etcTimingTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LineSolid;
            this.m_etcTimingTraceGraph.GridYTicks = ((short)(10));
            this.m_etcTimingTraceGraph.IsChanged = false;
            this.m_etcTimingTraceGraph.IsCustomerMarker = false;
            this.m_etcTimingTraceGraph.IsKeyTranslateEnable = false;
            this.m_etcTimingTraceGraph.IsRefreshOnChanged = true;
            this.m_etcTimingTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_etcTimingTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_etcTimingTraceGraph.MkrIsOnDataPoint = true;
            this.m_etcTimingTraceGraph.MkrsCount = 0;
            this.m_etcTimingTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrDiamond;
            this.m_etcTimingTraceGraph.MkrsIsCustom = true;
            this.m_etcTimingTraceGraph.MkrVisible = false;
            this.m_etcTimingTraceGraph.Name = "m_etcTimingTraceGraph";
            this.m_etcTimingTraceGraph.NumHDisplayLines = 2;
            this.m_etcTimingTraceGraph.NumOfTraces = 18;
            this.m_etcTimingTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.None;
            this.m_etcTimingTraceGraph.SclXDataMax = 10000000D;
            this.m_etcTimingTraceGraph.SclXDataMin = 1000000D;
            this.m_etcTimingTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_etcTimingTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Logarithmic;
            this.m_etcTimingTraceGraph.SclYMax = 0D;
            this.m_etcTimingTraceGraph.SclYMin = -120D;
            this.m_etcTimingTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_etcTimingTraceGraph.SelectedMarker = 1;
            this.m_etcTimingTraceGraph.SelectedTrace = 1;
            this.m_etcTimingTraceGraph.Size = new System.Drawing.Size(680, 460);
            this.m_etcTimingTraceGraph.TabIndex = 1;
            this.m_etcTimingTraceGraph.Text = "etcTimingTraceGraph1";
            this.m_etcTimingTraceGraph.Title = "";
            this.m_etcTimingTraceGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_etcTimingTraceGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Highest4Bit;
            this.m_etcTimingTraceGraph.YUnitConversion = unitConversion1;
            // 
            // TimingTraceResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_etcTimingTraceGraph);
            this.Name = "TimingTraceResult";
            this.Size = new System.Drawing.Size(680, 460);
            this.Controls.SetChildIndex(this.m_etcTimingTraceGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Delegates
        // Delegates required to callback in the correct thread

        /// <summary>
        /// UpdateScalarStringDel
        /// </summary>
        private delegate void UpdateScalarStringDel(string val);

        /// <summary>
        /// UpdateScalarDoubleDel
        /// </summary>
        private delegate void UpdateScalarDoubleDel(double val);

        /// <summary>
        /// UpdateScalarDouble2Del
        /// </summary>
        private delegate void UpdateScalarDouble2Del(double val, double val2);

        /// <summary>
        /// UpdateScalarDouble2Int1Del
        /// </summary>
        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);

        /// <summary>
        /// UpdateScalerBoolDel
        /// </summary>
        private delegate void UpdateScalerBoolDel(bool val);

        /// <summary>
        /// DrawTraceDel
        /// </summary>
        /// <param name="trace"></param>
        private delegate void DrawTraceDel(double[] trace);
        #endregion
    }
}
