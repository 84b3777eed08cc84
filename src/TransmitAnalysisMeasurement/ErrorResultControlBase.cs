/*
 * Shows one float trace from a measurement's data dictionary on a single EvmTimeDomainGraph and
 * keeps the graph's axes in line with X and Y scale parameters. The constructor builds the graph
 * and reads the parent's dictionary. Derived classes fill the scale parameters and the trace
 * source through the InitParam, SetEvent and GetTrace delegates, which the ParentMeas setter runs
 * in that order. After that, parameter change events recompute the axis ranges, and
 * OnResultsUpdated copies the trace into a reusable buffer and redraws it. Graph work is queued
 * through ControlsHelper.SafeBeginInvoke on this control.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;

using Agilent.SA;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Synchronization;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Logging;
using Agilent.SA.Measurements.WcdmaBase;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Measurements.WcdmaMeasCore;
using Agilent.SA.Measurements.WcdmaMeasCore.Interface;
using Agilent.SA.Presentation.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Win;

using Keysight.SA.Data;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    #region ErrorResultControlBase
    /// <summary>
    /// ErrorResultControlBase defines all TD base class.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
	public abstract class ErrorResultControlBase : ResultControl
	{
        /// <summary>
        /// Read from ParentMeas.DataDictionary in the second constructor and again whenever
        /// ParentMeas is set to a non-null value.
        /// </summary>
        protected IDataDictionary m_data;
        /// <summary>
        /// Hooks that derived classes assign; the ParentMeas setter calls each one only when it is
        /// not null, so a class that leaves one unset simply skips that step.
        /// </summary>
        protected ErrorResultControlBase.GetTraceDelegate GetTrace = null;
        protected ErrorResultControlBase.InitializeDispParamDel InitParam = null;
        protected ErrorResultControlBase.InitializeDispParamDel SetEvent = null;

        /// <summary>
        /// These stay null until a derived class assigns them, usually in its InitParam hook, and
        /// the range methods and handlers read them without null checks.
        /// </summary>
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        protected IEnumParameter m_yScaleRefPos;
        protected IBooleanParameter m_yScaleAuto;
        protected IDoubleParameter m_xScaleDiv;
        protected IDoubleParameter m_xScaleRef;
        protected IEnumParameter m_xScaleRefPos;
        protected IBooleanParameter m_xScaleAuto;

        protected IIntParameter m_PointsPerChip;

        /// <summary>
        /// The source list that OnResultsUpdated copies from; GetTrace must have set it before the
        /// first results update.
        /// </summary>
        protected SAListParameter<float> m_trace = null;

        private TransmitAnalysisMeasurement m_ParentMeas;      
        private TransmitAnalysisMeasViewContainer m_ParentDisplay;
        /// <summary>
        /// May be null, so SetEventHandlers subscribes to it only when present.
        /// </summary>
        protected IBooleanParameter m_dirtyMarkerFlag;
        private static object m_lock = new object();

        private System.ComponentModel.IContainer components = null;
        private EvmTimeDomainGraph m_EvmTimeDomainGraph;

        protected delegate SAListParameter<float> GetTraceDelegate();
        protected delegate void InitializeDispParamDel();


        #region Class Constructor
        /// <summary>
        /// constructure 
        /// </summary>
        public ErrorResultControlBase()
            : base()
        {
           
            InitializeComponent();

           // With this constructor the parent, display and data dictionary all stay null until the
           // properties are set.
           DefaultGraph = m_EvmTimeDomainGraph;
        }

        /// <summary>
        /// constructure 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="display"></param>
        public ErrorResultControlBase(TransmitAnalysisMeasurement parent, TransmitAnalysisMeasViewContainer display)
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_ParentMeas = parent;

            m_ParentDisplay = display;

            // Reads through the ParentMeas property just assigned, so a null parent fails here.
            m_data = ParentMeas.DataDictionary;

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Unlike the ParentMeas setter, this constructor does not run the InitParam, SetEvent
            // or GetTrace hooks.
            DefaultGraph = m_EvmTimeDomainGraph;
        }
        #endregion
        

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
        /// Designer layout: the graph fills the control with a -120 to 0 Y range that
        /// InitializeTimeDomainGraph later replaces. The border is given child index 0 last, so it
        /// sits in front of the graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_EvmTimeDomainGraph = new EvmTimeDomainGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_EvmTimeDomainGraph
            // 
            this.m_EvmTimeDomainGraph.AllowDrop = true;
            this.m_EvmTimeDomainGraph.AnnIsLinesTopAuto = true;
            this.m_EvmTimeDomainGraph.AnnotationOn = true;
            this.m_EvmTimeDomainGraph.AnnXColor = Color.White;
            this.m_EvmTimeDomainGraph.AnnXNumberType = default(NumberType);
            this.m_EvmTimeDomainGraph.AnnXTitle = "";
            this.m_EvmTimeDomainGraph.AnnXVisible = false;
            this.m_EvmTimeDomainGraph.AnnXYIsForeColor = true;
            this.m_EvmTimeDomainGraph.AnnYColor = Color.White;
            this.m_EvmTimeDomainGraph.AnnYNumberType = default(NumberType);
            this.m_EvmTimeDomainGraph.AnnYTitle = "";
            this.m_EvmTimeDomainGraph.AnnYVisible = false;
            this.m_EvmTimeDomainGraph.BackColor = Color.Black;
            this.m_EvmTimeDomainGraph.BorderStyle = default(BorderType);
            this.m_EvmTimeDomainGraph.DataAsStrings = new string[] { "" };
            this.m_EvmTimeDomainGraph.DataCount = 6;
            this.m_EvmTimeDomainGraph.DataXUnit = "";
            this.m_EvmTimeDomainGraph.DataYUnit = "";
            this.m_EvmTimeDomainGraph.DebugMask = 0;
            this.m_EvmTimeDomainGraph.DebugName = "";
            this.m_EvmTimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_EvmTimeDomainGraph.DrawAltColor = Color.Yellow;
            this.m_EvmTimeDomainGraph.DrawBarType = default(BarDrawType);
            this.m_EvmTimeDomainGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_EvmTimeDomainGraph.DrawGraphType = GraphDrawType.Line;
            this.m_EvmTimeDomainGraph.DrawLimit = default(DrawLimitType);
            this.m_EvmTimeDomainGraph.DrawLineWidth = 0F;
            this.m_EvmTimeDomainGraph.DrawPointType = default(PointDrawType);
            this.m_EvmTimeDomainGraph.DrawShapeSize = 180;
            this.m_EvmTimeDomainGraph.DrawShapeType = default(ShapeDrawType);
            this.m_EvmTimeDomainGraph.DrawSymColor = Color.Lime;
            this.m_EvmTimeDomainGraph.DrawSymPilotShape = default(StateType);
            this.m_EvmTimeDomainGraph.DrawSymPilotSize = 15F;
            this.m_EvmTimeDomainGraph.DrawSymStateShape = default(StateType);
            this.m_EvmTimeDomainGraph.DrawSymStateSize = 15F;
            this.m_EvmTimeDomainGraph.DrawSymType = default(SymbolDrawType);
            this.m_EvmTimeDomainGraph.GraticuleOn = true;
            this.m_EvmTimeDomainGraph.GridBackColor = Color.Black;
            this.m_EvmTimeDomainGraph.GridBorderColor = Color.Gray;
            this.m_EvmTimeDomainGraph.GridBorderLineWidth = 2F;
            this.m_EvmTimeDomainGraph.GridBorderStyle = default(BorderType);
            this.m_EvmTimeDomainGraph.GridColor = Color.Gray;
            this.m_EvmTimeDomainGraph.GridLineWidth = 1F;
            this.m_EvmTimeDomainGraph.GridText = new string[] { "" };
            this.m_EvmTimeDomainGraph.GridVisible = true;
            this.m_EvmTimeDomainGraph.GridXLineType = GridDrawType.Solid;
            this.m_EvmTimeDomainGraph.GridXMaxDecades = 10D;
            this.m_EvmTimeDomainGraph.GridXTicks = ((short)(10));
            this.m_EvmTimeDomainGraph.GridYLineType = GridDrawType.Solid;
            this.m_EvmTimeDomainGraph.GridYTicks = ((short)(10));
            this.m_EvmTimeDomainGraph.IsChanged = false;
            this.m_EvmTimeDomainGraph.IsCustomerMarker = false;
            this.m_EvmTimeDomainGraph.IsRefreshOnChanged = true;
            this.m_EvmTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.m_EvmTimeDomainGraph.MkrColor = Color.Red;
            this.m_EvmTimeDomainGraph.MkrIsOnDataPoint = true;
            this.m_EvmTimeDomainGraph.MkrsCount = 0;
            this.m_EvmTimeDomainGraph.MkrShape = default(MkrShapeType);
            this.m_EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
            this.m_EvmTimeDomainGraph.MkrsIsCustom = true;
            this.m_EvmTimeDomainGraph.MkrsIsKeyEnable = true;
            this.m_EvmTimeDomainGraph.MkrsIsMouseEnable = true;
            this.m_EvmTimeDomainGraph.MkrsLineWidth = 0F;
            this.m_EvmTimeDomainGraph.MkrVisible = false;
            this.m_EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
            this.m_EvmTimeDomainGraph.NumHDisplayLines = 2;
            this.m_EvmTimeDomainGraph.SclXCoordinate = default(XCoordType);
            this.m_EvmTimeDomainGraph.SclXDataMax = 10000000D;
            this.m_EvmTimeDomainGraph.SclXDataMin = 1000000D;
            this.m_EvmTimeDomainGraph.SclXStyle = default(XAxisType);
            this.m_EvmTimeDomainGraph.SclYCoordinate = default(YCoordType);
            this.m_EvmTimeDomainGraph.SclYMax = 0D;
            this.m_EvmTimeDomainGraph.SclYMin = -120D;
            this.m_EvmTimeDomainGraph.SclYStyle = default(YAxisType);
            this.m_EvmTimeDomainGraph.SelectedMarker = 1;
            this.m_EvmTimeDomainGraph.SelectedTrace = 1;
            this.m_EvmTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.m_EvmTimeDomainGraph.StartTime = 0D;
            this.m_EvmTimeDomainGraph.StopTime = 0D;
            this.m_EvmTimeDomainGraph.TabIndex = 1;
            this.m_EvmTimeDomainGraph.Text = "m_TimeDomainGraph";
            this.m_EvmTimeDomainGraph.Title = "";
            this.m_EvmTimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_EvmTimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // ErrorResultControlBase
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_EvmTimeDomainGraph);
            this.Name = "ErrorResultControlBase";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_EvmTimeDomainGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Passes the current field values, so the scale parameters must already be assigned when
        /// this runs. A reference position change is routed to the same handler as div and ref.
        /// </summary>
        protected virtual void SetEventHandlers()
		{
            // connect to view controls state changed events
            EventConnectionManager.Add(m_yScaleDiv, YScale_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScale_ValueChanged);
            EventConnectionManager.Add(m_yScaleRefPos, YScale_ValueChanged);
            EventConnectionManager.Add(m_xScaleDiv, XScale_ValueChanged);
            EventConnectionManager.Add(m_xScaleRef, XScale_ValueChanged);
            EventConnectionManager.Add(m_xScaleRefPos, XScale_ValueChanged);

            if (m_dirtyMarkerFlag != null)
            {
                EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            }

		}       

        private delegate void AdjustRangeDel( IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, EvmTimeDomainGraph g);

        private static AdjustRangeDel adjustYRange = AdjustYRange;
        private static AdjustRangeDel adjustXRange = AdjustXRange;


        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            // For the Y axis the enum value is counted from the top of the ten divisions. With ref
            // 0 and div 10, value 0 gives -100 to 0, value 5 gives -50 to 50, and value 10 gives 0
            // to 100.
            int refPosIndex = 10 - (int)yScaleRefPos.Value;

            double bottom = yScaleRef.Value - refPosIndex * yScaleDiv.Value;
            double top = yScaleRef.Value + (10 - refPosIndex) * yScaleDiv.Value;


            // Also writes the reference value into the YRef text display so the annotation matches
            // the new range.
            evmGraph.SetUpYRange(bottom, top);

            ((TextDisplay)evmGraph.YRef).Value = yScaleRef.Value;

        }

        private static void AdjustXRange(IEnumParameter xScaleRefPos, IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            // For the X axis the enum value is the number of divisions to the left of the
            // reference. With ref 0 and div 1, value 0 gives 0 to 10 and value 10 gives -10 to 0.
            int refPosIndex = (int)xScaleRefPos.Value;

            double left = xScaleRef.Value - refPosIndex * xScaleDiv.Value;
            double right = xScaleRef.Value + (10 - refPosIndex) * xScaleDiv.Value;

            evmGraph.SetUpXRange(left, right);

            // StartTime and StopTime are kept equal to the X range ends.
            evmGraph.StartTime = left;

            evmGraph.StopTime = right;


        }

        protected virtual void YScale_ValueChanged(object sender, System.EventArgs e)
        {
            // The range change and refresh are queued on this control instead of running in the
            // caller's thread.
            ControlsHelper.SafeBeginInvoke(this,
                delegate
                {

                    AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
                    
                   RefreshGraphs();
                });
            
        }

        protected virtual void XScale_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                delegate
                {
                    AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);

                    RefreshGraphs();
                });
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                delegate()
                {
                    // Shows or hides the graph's dirty marker to match the flag, then invalidates
                    // so it is redrawn.
                    EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;

                    EvmTimeDomainGraph.Invalidate(false);

                });
        }


        /// <summary>
        /// OnResultsUpdated(Object sender, EventArgs e)
        /// Called from the MeasLoop thread, gets new trace. Set this instance's trace and
        /// direct action to update the GUI.
        /// </summary>
        public virtual void OnResultsUpdated(object sender, EventArgs e)
        {
            // Event-signature wrapper so this can be attached directly as a results handler.
            OnResultsUpdated();
        }

        /// <summary>
        /// OnResultsUpdated()
        /// Called from the MeasLoop thread, gets new trace. Set this instance's trace and
        /// direct action to update the GUI.
        /// </summary>
        public virtual void OnResultsUpdated()
        { 
           
            ControlsHelper.SafeBeginInvoke(this,
                delegate
                {
                    // m_traceArray is passed by ref so the copy can supply or replace the buffer.
                    // It starts null and ReleaseResources sets it back to null.
                    ListValueUtil.Copy(m_trace.Value, ref m_traceArray);
                    DoUpdateTrace (m_traceArray);
                });
            
        }


        private SpannedArray<float> m_traceArray = null;

        #region Thread-safe access to GUI. A method to update the text and a delegate to marshal to the GUI thread.

        /// <summary>
        /// Update the grah trace with new data
        /// </summary>
        /// <param name="trace"></param>
        private delegate void TraceUpdated(float[] trace);

        /// <summary>
        /// Update the grah trace with new data
        /// </summary>
        /// <param name="trace"></param>
        private void DoUpdateTrace (SpannedArray<float> trace)
        {
            // A null buffer leaves the displayed trace unchanged.
            if (trace != null)
            {
                // Every point is drawn over a 0.0 to 1.0 span, and trace 0 is switched on each
                // time new data arrives.
                EvmTimeDomainGraph.Traces[0].Update(0.0,1.0,trace,trace.Length,trace.Length);

                    EvmTimeDomainGraph.Traces[0].On = true;

                EvmTimeDomainGraph.Refresh(RefreshType.AllNoSave);
            }
        }

        #endregion

        /// <summary>
        /// Refresh graphs with the latest settings. Currently, this method only draw the graph grid and annotations.
        /// </summary>
        private void RefreshGraphs()
        {
            // Annotations are redrawn first so the new scale text appears, and then the whole
            // graph is redrawn.
            EvmTimeDomainGraph.Refresh(RefreshType.Annotation);
            EvmTimeDomainGraph.Refresh(RefreshType.AllNoSave);
        }
 
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // Uses the graph object as the lock, so this setup runs one call at a time.
            lock (EvmTimeDomainGraph)
            {
                EvmTimeDomainGraph.Text = graphTitle;
                EvmTimeDomainGraph.Title = graphTitle;
                EvmTimeDomainGraph.Name = graphTitle;

                double xLeft = 0.0;
                double xRight = 0.0;
                double yBottom = 0.0;
                double yTop = 0.0;

                // A reference position that matches no case leaves both bounds at 0. For example,
                // Center with ref 0 and div 2 gives -10 to 10.
                XRefPosition xRefPos = (XRefPosition)m_xScaleRefPos.Value;
                double xRef = m_xScaleRef.Value;
                double xDiv = m_xScaleDiv.Value;
                switch (xRefPos)
                {
                    case XRefPosition.Left:
                        xLeft = xRef;
                        xRight = xRef + xDiv * 10;
                        break;
                    case XRefPosition.Center:
                        xLeft = xRef - xDiv * 5;
                        xRight = xRef + xDiv * 5;
                        break;
                    case XRefPosition.Right:
                        xLeft = xRef - xDiv * 10;
                        xRight = xRef;
                        break;
                }

                // Top puts the reference at the top edge: ref 0 with div 10 gives -100 to 0, and
                // Bottom gives 0 to 100.
                YRefPosition yRefPos = (YRefPosition)m_yScaleRefPos.Value;
                double yRef = m_yScaleRef.Value;
                double yDiv = m_yScaleDiv.Value;
                switch (yRefPos)
                {
                    case YRefPosition.Top:
                        yBottom = yRef - yDiv * 10;
                        yTop = yRef;
                        break;
                    case YRefPosition.Center:
                        yBottom = yRef - yDiv * 5;
                        yTop = yRef + yDiv * 5;
                        break;
                    case YRefPosition.Bottom:
                        yBottom = yRef;
                        yTop = yRef + yDiv * 10;
                        break;
                }

                EvmTimeDomainGraph.SetUpXRange(xLeft, xRight);
                EvmTimeDomainGraph.SetUpYRange(yBottom, yTop);
                EvmTimeDomainGraph.StartTime = xLeft;
                EvmTimeDomainGraph.StopTime = xRight;
                // The unit must be set before the value so that the reference annotation is shown
                // in the requested unit.
                EvmTimeDomainGraph.YRef.UnitType = yUnit;
                ((TextDisplay)EvmTimeDomainGraph.YRef).Value = yRef;



                // Trace 0 carries the data. Trace 1 is set to mask mode and kept off.
                EvmTimeDomainGraph.Traces[0].DrawMode = Agilent.SA.Graph.TraceDrawMode.Draw;

                EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.Mask;

                EvmTimeDomainGraph.Traces[1].On = false;

                EvmTimeDomainGraph.CDraw.SymType = SymbolDrawType.Cross;
                EvmTimeDomainGraph.CDraw.SymColor = Color.Blue;
                EvmTimeDomainGraph.CDraw.ShapeSize = 50;
            }
        }

        /// <summary>
        /// The setter runs the hooks in a fixed order: InitParam assigns the parameters, SetEvent
        /// subscribes to them, and GetTrace supplies the source that OnResultsUpdated copies.
        /// Setting it to null keeps the previous dictionary and trace.
        /// </summary>
        public TransmitAnalysisMeasurement ParentMeas
        {
            get
            { return m_ParentMeas; }
            set
            {
                m_ParentMeas = value;
                if (m_ParentMeas != null)
                {
                    m_data = ParentMeas.DataDictionary;
                    if (InitParam != null)
                        InitParam();
                    if (SetEvent != null)
                        SetEvent();
                    if (GetTrace != null)
                        m_trace = GetTrace();
                }
            }
        }
        
        public TransmitAnalysisMeasViewContainer ParentDisplay
        {
            get { return m_ParentDisplay; }
            set { m_ParentDisplay = value; }
        }

        /// <summary>
        /// The handlers and update methods reach the graph through this property, so any graph
        /// assigned here is the one they change.
        /// </summary>
        public EvmTimeDomainGraph EvmTimeDomainGraph
        {
            get { return m_EvmTimeDomainGraph; }
            set { m_EvmTimeDomainGraph = value; }
        }

        public virtual void PrepareResources()
        {

        }

        /// <summary>
        /// Drops the copy buffer so that the next results update gets a fresh one, and then
        /// releases the graph's trace resources.
        /// </summary>
        public virtual void ReleaseResources()
        {
            m_traceArray = null;
            m_EvmTimeDomainGraph.Traces.ReleaseResources();
        }
       
    }
    #endregion



}
