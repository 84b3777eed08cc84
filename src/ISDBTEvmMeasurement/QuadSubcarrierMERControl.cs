/*
 * Draws one MER or EVM trace against subcarrier index or frequency in a single graph, and keeps
 * the graph's X and Y scales in step with scale parameters held in the parent measurement's data
 * dictionary. ControlActivate subscribes handlers to those parameters, and ControlInactivate
 * detaches them. Each handler passes its graph work through ControlsHelper.SafeBeginInvoke with
 * this control instead of running it inside the event. DrawResults is the central path:
 * OnTraceUpdated copies the chosen slice of the result vector into m_traceVec and sets
 * m_traceStart and m_traceLength, then ScaleX and ScaleY size the axes from those three fields.
 * With auto-scaling on, the scale routines write their computed reference and per-division values
 * back into the parameters with their own handlers detached, so those writes do not come back as
 * user edits.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using IDataObject = Keysight.SA.Data.IDataObject;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Graph control owned by an ISDBTEvmViewContainer. The Y axis shows MER when "YScaleType" is
    /// Log and EVM otherwise, and the X axis shows subcarrier index or frequency as "XScaleType"
    /// selects. m_traceVec, m_traceStart and m_traceLength are the state shared between methods:
    /// OnTraceUpdated writes them and the scale methods read them.
    /// </summary>
    [DesignerCategory("")]
    public class QuadSubcarrierMERControl : ResultControl
    {
        public delegate void AdjustScale();

        private System.ComponentModel.IContainer components;

        private IMeasurement m_ParentMeas;

        private IDataDictionary m_data;

        private ISDBTEvmViewContainer m_ParentDisplay;

        private IqErrorVsSymbolGraph m_MERVsCarrierGraph;

        /// <summary>
        /// Per-curve draw settings handed to the graph's CDraw in DrawResults. The three arrays are
        /// indexed together and hold two entries each.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[]{GraphDrawType.Lines,GraphDrawType.Lines};

        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[]{SymbolDrawType.Circle,SymbolDrawType.Diamond};

        private float[] m_LineWidth = new float[]{1f,1.5f};

        /// <summary>
        /// Copy of the displayed slice of the result vector. It is null after ReleaseResources or
        /// ControlInactivate until OnTraceUpdated allocates it again, and after each successful
        /// update its length equals m_traceLength.
        /// </summary>
        private SpannedArray<float> m_traceVec;

        /// <summary>
        /// Number of points shown, set by OnTraceUpdated. It is assigned before the result vector
        /// is checked, so ScaleX reads an up-to-date count even when no data was loaded.
        /// </summary>
        private int m_traceLength;

        /// <summary>
        /// Index of the first shown point within the full result vector. It stays 0 except in the
        /// ISDBTMM layer and segment views.
        /// </summary>
        private int m_traceStart;

        /// <summary>
        /// The handlers are created once in the constructor and kept in fields, so
        /// ControlInactivate and the scale routines detach the same instances that were attached.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;

        private EventHandler m_YScale_ChangedHandler;

        private EventHandler m_XAutoScale_ChangedHandler;

        private EventHandler m_YAutoScale_ChangedHandler;

        private EventHandler m_ScaleTypeValueChanged;

        /// <summary>
        /// Guard for the scale-parameter subscriptions. ControlActivate adds them only while this
        /// is 0 and raises it to 1, and ControlInactivate removes them only while it is nonzero and
        /// lowers it. This keeps repeated activation from attaching the scale handlers twice.
        /// </summary>
        private int m_eventCount;

        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Graticule visibility parameter, whose value OnGraticuleUpdated copies to the graph.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// InitializeComponent must run first because it creates m_MERVsCarrierGraph, which the
        /// following lines configure. m_data and m_ParentDisplay must be set before
        /// InitializeParameters reads them. The cast requires the parent measurement to implement
        /// IDataContainer and throws InvalidCastException otherwise.
        /// </summary>
        public QuadSubcarrierMERControl(IMeasurement parent,ISDBTEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            m_MERVsCarrierGraph.XAxisTitle.Text = "Sub Carrier";
            m_MERVsCarrierGraph.XAxisTitle.Width = 90;
            m_MERVsCarrierGraph.XAxisTitle.Height = 30;
            m_MERVsCarrierGraph.YMin = 0.0;
            m_MERVsCarrierGraph.YRange = 5.0;

            // Replaces the designer's 18 traces with one, because only trace 0 is ever filled.
            m_MERVsCarrierGraph.NumOfTraces = 1;

            // Y reference annotation; UpdateYrefAnnot sets its value and unit later.
            m_MERVsCarrierGraph.YRef = new YDisplay("Y Ref",0,20,0,30);
            m_MERVsCarrierGraph.Title = "MER";
            // Two decimal places on each Y division label.
            for (int i = 0; i < m_MERVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_MERVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Empty placeholder. OnTraceUpdated replaces it whenever its length differs from
            // m_traceLength.
            m_traceVec = new SpannedArray<float>(0);

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);

            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            m_ScaleTypeValueChanged = new EventHandler(ScaleType_ValueChanged);
            InitializeParameters();

            // Registers the graph as the base ResultControl's default graph.
            base.DefaultGraph = m_MERVsCarrierGraph;
        }

        /// <summary>
        /// Gives the owning view container access to the graph.
        /// </summary>
        public IqErrorVsSymbolGraph MERVsCarrierGraph
        {
            get
            {
                return m_MERVsCarrierGraph;
            }
        }

        /// <summary>
        /// Designer-style setup of the graph. Some values set here, such as NumOfTraces and Title,
        /// are replaced in the constructor, and the axis ranges are reset by later SetUpXRange and
        /// SetUpYRange calls.
        /// </summary>
        private void InitializeComponent()
        {
            UnitConversion unitConversion1 = new UnitConversion();
            this.m_MERVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            ((System.Windows.Forms.Control)this._border).Size = new System.Drawing.Size(376,256);
            // 
            // m_MERVsCarrierGraph
            // 
            this.m_MERVsCarrierGraph.AllowDrop = true;
            this.m_MERVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_MERVsCarrierGraph.AnnotationOn = true;
            this.m_MERVsCarrierGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_MERVsCarrierGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.DecimalWithUnit));
            this.m_MERVsCarrierGraph.AnnXTitle = "";
            this.m_MERVsCarrierGraph.AnnXVisible = false;
            this.m_MERVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_MERVsCarrierGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_MERVsCarrierGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.DecimalWithUnit));
            this.m_MERVsCarrierGraph.AnnYTitle = "";
            this.m_MERVsCarrierGraph.AnnYVisible = false;
            this.m_MERVsCarrierGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_MERVsCarrierGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BorderLine));
            this.m_MERVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_MERVsCarrierGraph.DataCount = 18;
            this.m_MERVsCarrierGraph.DataXUnit = "";
            this.m_MERVsCarrierGraph.DataYUnit = "";
            this.m_MERVsCarrierGraph.DebugMask = 0;
            this.m_MERVsCarrierGraph.DebugName = "";
            this.m_MERVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MERVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MERVsCarrierGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_MERVsCarrierGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BottomCenter));
            this.m_MERVsCarrierGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_MERVsCarrierGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines));
            this.m_MERVsCarrierGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.LowerLimit));
            this.m_MERVsCarrierGraph.DrawLineWidth = 0F;
            this.m_MERVsCarrierGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.PointOnly));
            this.m_MERVsCarrierGraph.DrawShapeSize = 180;
            this.m_MERVsCarrierGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle));
            this.m_MERVsCarrierGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_MERVsCarrierGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_MERVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_MERVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None));
            this.m_MERVsCarrierGraph.GraticuleOn = true;
            this.m_MERVsCarrierGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_MERVsCarrierGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_MERVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_MERVsCarrierGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BorderLine));
            this.m_MERVsCarrierGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_MERVsCarrierGraph.GridLineWidth = 1F;
            this.m_MERVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_MERVsCarrierGraph.GridVisible = true;
            this.m_MERVsCarrierGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.DottedLine));
            this.m_MERVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_MERVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_MERVsCarrierGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.DottedLine));
            this.m_MERVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_MERVsCarrierGraph.IsChanged = true;
            this.m_MERVsCarrierGraph.IsCustomerMarker = false;
            this.m_MERVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_MERVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_MERVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_MERVsCarrierGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_MERVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_MERVsCarrierGraph.MkrsCount = 0;
            this.m_MERVsCarrierGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Line));
            this.m_MERVsCarrierGraph.MkrsIsCustom = true;
            this.m_MERVsCarrierGraph.MkrVisible = false;
            this.m_MERVsCarrierGraph.Name = "m_MERVsCarrierGraph";
            this.m_MERVsCarrierGraph.NumHDisplayLines = 2;
            this.m_MERVsCarrierGraph.NumOfTraces = 18;
            this.m_MERVsCarrierGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_MERVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_MERVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_MERVsCarrierGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Offset));
            this.m_MERVsCarrierGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_MERVsCarrierGraph.SclYMax = 0D;
            this.m_MERVsCarrierGraph.SclYMin = -120D;
            this.m_MERVsCarrierGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Offset));
            this.m_MERVsCarrierGraph.SelectedMarker = 1;
            this.m_MERVsCarrierGraph.SelectedTrace = 1;
            this.m_MERVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_MERVsCarrierGraph.TabIndex = 2;
            this.m_MERVsCarrierGraph.Title = "";
            this.m_MERVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_MERVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_MERVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = YUnitType.Linear;
            this.m_MERVsCarrierGraph.YUnitConversion =  unitConversion1;
            // 
            // QuadSubcarrierMERControl
            // 
            this.Controls.Add((System.Windows.Forms.Control)this.m_MERVsCarrierGraph);
            this.Name = "SubcarrierMERControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex((System.Windows.Forms.Control)this._border,0);
            this.Controls.SetChildIndex((System.Windows.Forms.Control)this.m_MERVsCarrierGraph,0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer component container when one exists, then runs the base disposal,
        /// which in Windows Forms also disposes child controls such as the graph.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeParameters()
        {
            // This subscription goes through the parent display's EventConnectionManager and is
            // not removed in ControlInactivate, so it stays active across activate and inactivate
            // cycles.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On") as IBooleanParameter;
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        /// <summary>
        /// Drops the trace copy and the graph's trace buffers. Until OnTraceUpdated allocates a new
        /// buffer, DrawResults skips setting SegCount and NumValidPoints, and ScaleY's auto path
        /// returns early.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = null;
            m_MERVsCarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Attaches the parameter handlers when the view becomes active. Each call must be paired
        /// with ControlInactivate, because the dirty-marker and layer/segment handlers are added on
        /// every call without a guard.
        /// </summary>
        public void ControlActivate()
	{
            IDataObject dataObject = m_data.SafeGet<IBooleanParameter>("DirtyMarker") as IDataObject;
            dataObject.AfterValueChanged += m_dirtyMarkerHandler;
            // Runs the handler once directly so the dirty marker shows the current value instead
            // of waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            if (m_eventCount == 0)
            {
                m_eventCount++;

                IDataObject dataObject1 = (IDataObject)m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDataObject dataObject2 = (IDataObject)m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IDataObject dataObject3 = (IDataObject)m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IDataObject dataObject4 = (IDataObject)m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                // Reference value, per-division and reference position share one handler, which
                // switches auto-scaling off on user edits. The auto flag has its own handler,
                // which reruns ScaleX.
                dataObject1.AfterValueChanged += m_XScale_ChangedHandler;
                dataObject2.AfterValueChanged += m_XScale_ChangedHandler;
                dataObject3.AfterValueChanged += m_XScale_ChangedHandler;
                dataObject4.AfterValueChanged += m_XAutoScale_ChangedHandler;


                // Y uses the Log reference position and Log auto-scaling parameters in both MER
                // and EVM modes. Only the reference value and per-division have separate Lin EVM
                // parameters.
                IDataObject dataObject5 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDataObject dataObject6 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IDataObject dataObject7 = (IDataObject)m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IDataObject dataObject8 = (IDataObject)m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                IDataObject dataObject9 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDataObject dataObject10 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                dataObject5.AfterValueChanged += m_YScale_ChangedHandler;
                dataObject6.AfterValueChanged += m_YScale_ChangedHandler;
                dataObject7.AfterValueChanged += m_YScale_ChangedHandler;
                dataObject8.AfterValueChanged += m_YAutoScale_ChangedHandler;
                dataObject9.AfterValueChanged += m_YScale_ChangedHandler;
                dataObject10.AfterValueChanged += m_YScale_ChangedHandler;


                // A change to either scale type needs a full redraw, because the trace source, the
                // titles and the axis label formats all depend on them.
                IDataObject dataObject11 = (IDataObject)m_data.SafeGet<IEnumParameter>("XScaleType");
                IDataObject dataObject12 = (IDataObject)m_data.SafeGet<IEnumParameter>("YScaleType");

                dataObject11.AfterValueChanged += m_ScaleTypeValueChanged;
                dataObject12.AfterValueChanged += m_ScaleTypeValueChanged;



            }

            // A change to the layer or segment selection, or to a segment count, triggers a
            // redraw, because OnTraceUpdated derives the shown slice from these values.
            var measView = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
            var superSeg = m_data.SafeGet<IIntParameter>("SuperSegIndex");
            var superType = m_data.SafeGet<IEnumParameter>("LayerIndex");
            var seg = m_data.SafeGet<IIntParameter>("SegIndex");
            var LayerA = m_data.SafeGet<IIntParameter>("Layer A Segment Count");
            var LayerB = m_data.SafeGet<IIntParameter>("Layer B Segment Count");
            // Under ISDBTSB the segment counts come from the Tsb parameters, so those are the ones
            // watched.
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTSB))
            {
                LayerA = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerB = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            }
            // These subscriptions sit outside the m_eventCount guard.
            measView.AfterValueChanged += LayerSeg_Changed;
            superSeg.AfterValueChanged += LayerSeg_Changed;
            superType.AfterValueChanged += LayerSeg_Changed;
            seg.AfterValueChanged += LayerSeg_Changed;
            LayerA.AfterValueChanged += LayerSeg_Changed;
            LayerB.AfterValueChanged += LayerSeg_Changed;
        }

        /// <summary>
        /// Detaches what ControlActivate attached and drops the trace copy. Each parameter is
        /// looked up again by name, so the handlers are removed from the objects currently stored
        /// under those names.
        /// </summary>
        public void ControlInactivate()
        {
            IDataObject dataObject = m_data.SafeGet<IBooleanParameter>("DirtyMarker") as IDataObject;
            dataObject.AfterValueChanged -= m_dirtyMarkerHandler;
            // With the buffer gone, the next OnTraceUpdated allocates a new one.
            m_traceVec = null;
            if (m_eventCount != 0)
            {
                m_eventCount--;

                IDataObject dataObject1 = (IDataObject)m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDataObject dataObject2 = (IDataObject)m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IDataObject dataObject3 = (IDataObject)m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IDataObject dataObject4 = (IDataObject)m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                dataObject1.AfterValueChanged -= m_XScale_ChangedHandler;
                dataObject2.AfterValueChanged -= m_XScale_ChangedHandler;
                dataObject3.AfterValueChanged -= m_XScale_ChangedHandler;
                dataObject4.AfterValueChanged -= m_XAutoScale_ChangedHandler;


                IDataObject dataObject5 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDataObject dataObject6 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IDataObject dataObject7 = (IDataObject)m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IDataObject dataObject8 = (IDataObject)m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                IDataObject dataObject9 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDataObject dataObject10 = (IDataObject)m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                dataObject5.AfterValueChanged -= m_YScale_ChangedHandler;
                dataObject6.AfterValueChanged -= m_YScale_ChangedHandler;
                dataObject7.AfterValueChanged -= m_YScale_ChangedHandler;
                dataObject8.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                dataObject9.AfterValueChanged -= m_YScale_ChangedHandler;
                dataObject10.AfterValueChanged -= m_YScale_ChangedHandler;

                IDataObject dataObject11 = (IDataObject)m_data.SafeGet<IEnumParameter>("XScaleType");
                IDataObject dataObject12 = (IDataObject)m_data.SafeGet<IEnumParameter>("YScaleType");

                dataObject11.AfterValueChanged -= m_ScaleTypeValueChanged;
                dataObject12.AfterValueChanged -= m_ScaleTypeValueChanged;

            }

            var measView = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
            var superSeg = m_data.SafeGet<IIntParameter>("SuperSegIndex");
            var superType = m_data.SafeGet<IEnumParameter>("LayerIndex");
            var seg = m_data.SafeGet<IIntParameter>("SegIndex");
            var LayerA = m_data.SafeGet<IIntParameter>("Layer A Segment Count");
            var LayerB = m_data.SafeGet<IIntParameter>("Layer B Segment Count");
            // The same Radio Std test as in ControlActivate chooses which segment-count pair to
            // detach from. It matches the attached pair as long as Radio Std is unchanged between
            // the two calls.
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTSB))
            {
                LayerA = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerB = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            }
            measView.AfterValueChanged -= LayerSeg_Changed;

            superSeg.AfterValueChanged -= LayerSeg_Changed;
            superType.AfterValueChanged -= LayerSeg_Changed;
            seg.AfterValueChanged -= LayerSeg_Changed;
            LayerA.AfterValueChanged -= LayerSeg_Changed;
            LayerB.AfterValueChanged -= LayerSeg_Changed;
        }

        /// <summary>
        /// Sets the titles and X label formats from the scale types, reloads the trace, applies the
        /// drawing style, then rescales. OnTraceUpdated must run before ScaleX and ScaleY, because
        /// both read the m_traceLength, m_traceStart and m_traceVec values it sets.
        /// </summary>
        public void DrawResults()
        {
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                m_MERVsCarrierGraph.Title = "MER";
            }
            else
            {
                m_MERVsCarrierGraph.Title = "EVM";
            }
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Sub_Carrier))
            {
                m_MERVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
                // Subcarrier indices are whole numbers, so the edge labels show no decimals.
                // Frequencies show two decimals after GetValue_Unit has scaled them.
                m_MERVsCarrierGraph.XLeftText.FormatType = "F0";
                m_MERVsCarrierGraph.XRightText.FormatType = "F0";
            }
            else
            {
                m_MERVsCarrierGraph.XAxisTitle.Text = "Frequency";
                m_MERVsCarrierGraph.XLeftText.FormatType = "F2";
                m_MERVsCarrierGraph.XRightText.FormatType = "F2";
            }

            OnTraceUpdated();

            // Skipped when no buffer exists, for example after ReleaseResources when no usable
            // result vector was found.
            if (m_traceVec != null)
            {
                m_MERVsCarrierGraph.CData[0].SegCount = m_traceLength;
            }

            m_MERVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_MERVsCarrierGraph.CDraw.ShapeSize = 30;
            m_MERVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_MERVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            m_MERVsCarrierGraph.CScale.IsAvgCalc = true;
            m_MERVsCarrierGraph.CDraw.AvgColor = m_MERVsCarrierGraph.Themes.NormalAnnotColor;
            m_MERVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            // One graph point per symbol on both axes, so each subcarrier value maps to exactly
            // one point.
            m_MERVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_MERVsCarrierGraph.CData.XPointsPerSymbol = 1;

            if (m_traceVec != null)
            {
                m_MERVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            // Trace 0 is switched on even when no new data was loaded.
            m_MERVsCarrierGraph.Traces[0].On = true;

            ScaleX();
            ScaleY();
        }
        /// <summary>
        /// Chooses the source vector, computes the point count from Mode and "Segment Num", and
        /// loads trace 0 with the chosen slice plus its X start and step. Nothing is loaded when
        /// "MERvsCarrier" is absent or the vector holds fewer than segmentNum * subcarrierPERSeg +
        /// 1 values, but m_traceLength is updated in every case.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> vector = null;
            // The presence of "MERvsCarrier" gates both sources. A Log Y scale reads the MER
            // values, and any other Y scale type reads "EVMvsCarrier".
            if (m_data.Contains("MERvsCarrier"))
            {
                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                {
                    vector = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("MERvsCarrier");
                }
                else
                {
                    vector = (SAListParameter<float>)m_data.SafeGet<SAListParameter<float>>("EVMvsCarrier");
                }
            }
            var segmentNum = m_data.SafeGet<IIntParameter>("Segment Num").Value;
            int subcarrierPERSeg = 0;
            double deltaFreq = 0.0d;
            // Mode sets the points per segment and a frequency step. Any value other than 1 or 2
            // falls through to the Mode 3 case.
            switch ((int)m_data.SafeGet<IEnumParameter>("Mode").Value)
            {
                case 1:
                    subcarrierPERSeg = 108;
                    deltaFreq = 3968.253968253968d;
                    break;
                case 2:
                    subcarrierPERSeg = 216;
                    deltaFreq = 1984.126984126984d;
                    break;
                case 3:
                default:
                    subcarrierPERSeg = 432;
                    deltaFreq = 992.063492063492d;
                    break;

            }
            // The step is divided by 6e6 and multiplied by the integer value of the "Radio BW"
            // enum.
            deltaFreq = deltaFreq / 6e6 * (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            // The count is whole segments plus one extra point. Example: Mode 1 with Segment Num
            // 13 gives 13 * 108 + 1 = 1405 points.
            var totalData = segmentNum * subcarrierPERSeg + 1;
            m_traceLength = totalData;

            if (vector != null && vector.Value.Length >= m_traceLength)
            {
                // Every standard other than ISDBTMM shows the whole vector from index 0.
                if (!m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTMM))
                {
                    m_traceStart = 0;
                    // The buffer is reallocated only when the length changes, so repeated redraws
                    // reuse it.
                    if (m_traceVec == null || m_traceVec.Length != m_traceLength)
                    {
                        m_traceVec = new SpannedArray<float>(m_traceLength);
                    }
                    for (int ii = 0; ii < m_traceLength; ii++)
                    {
                        m_traceVec[ii] = vector.Value[ii];
                    }
                    double X = 0.0d;
                    double deltaX = 1.0d;
                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Sub_Carrier))
                    {
                        X = m_traceStart;
                        deltaX = 1.0d;
                    }
                    else
                    {
                        var strCF = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        // m_traceLength / 2 is integer division done before the multiply. With
                        // 1405 points it gives 702, so the first point sits 702 steps below the
                        // centre frequency.
                        X = strCF - m_traceLength / 2 * deltaFreq;
                        deltaX = deltaFreq;
                    }
                    // Trace 0 receives the start X, the X step, the data, and the length, which is
                    // passed twice.
                    m_MERVsCarrierGraph.Traces[0].Update(X, deltaX, m_traceVec, m_traceLength, m_traceLength);
                }
                else
                {
                    // ISDBTMM: the shown slice depends on "LayerSegSelect".
                    var measView = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
                    var superSeg = m_data.SafeGet<IIntParameter>("SuperSegIndex").Value;
                    var seg = m_data.SafeGet<IIntParameter>("SegIndex").Value;
                    var layerType = (int)m_data.SafeGet<IEnumParameter>("LayerIndex").Value;
                    var superSegType = m_data.SafeGet<SAListParameter<int>>("SuperSeg Type");
                    var superSegNumPerSuperSeg = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");
                    var superSegNumPerLayer = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");

                    m_traceStart = 0;

                    if (measView.Value.Equals(LayerSegEnum.FULL))
                    {
                        m_traceStart = 0;
                        // The full view shows the same span as the other standards.
                        m_traceLength = segmentNum * subcarrierPERSeg + 1;
                    }
                    else if (measView.Value.Equals(LayerSegEnum.SUPERSEG))
                    {
                        // SUPERSEG: the start is the sum of the segment counts of all earlier
                        // super-segments times the points per segment, and the length covers the
                        // selected super-segment without the extra point. Example: Mode 1 with
                        // counts [1, 3, ...] and SuperSegIndex 1 gives start 108 and length 324.
                        for (int i = 0; i < superSeg; i++)
                        {
                            m_traceStart += superSegNumPerSuperSeg.Value[i] * subcarrierPERSeg;
                        }
                        m_traceLength = superSegNumPerSuperSeg.Value[superSeg] * subcarrierPERSeg;
                    }
                    else if (measView.Value.Equals(LayerSegEnum.NORMALSEG))
                    {
                        // NORMALSEG: finds the super-segment that contains SegIndex from a running
                        // sum of counts. With counts [1, 3] and SegIndex 2 the sums are 1 and then
                        // 4, and 4 > 2 selects index 1. If no sum exceeds SegIndex, superIndex
                        // stays 0.
                        var superIndex = 0;
                        var Num = 0;
                        for (int j = 0; j < superSegNumPerSuperSeg.Value.Length; j++)
                        {
                            Num += superSegNumPerSuperSeg.Value[j];
                            if (Num > seg)
                            {
                                superIndex = j;
                                break;
                            }
                        }
                        // Type 0 shows the whole containing super-segment, using the same start
                        // and length rule as SUPERSEG; any other type shows only the selected
                        // segment. With the example above in Mode 1, type 0 gives start 108 and
                        // length 324, and any other type gives start 2 * 108 = 216 and length 108.
                        if (superSegType.Value[superIndex] == 0)
                        {
                            m_traceStart = 0;
                            for (int i = 0; i < superIndex; i++)
                            {
                                m_traceStart += superSegNumPerSuperSeg.Value[i] * subcarrierPERSeg;
                            }
                            m_traceLength = superSegNumPerSuperSeg.Value[superIndex] * subcarrierPERSeg;
                        }
                        else
                        {
                            m_traceStart = seg * subcarrierPERSeg;
                            m_traceLength = subcarrierPERSeg;
                        }
                    }

                    if (m_traceVec == null || m_traceVec.Length != m_traceLength)
                    {
                        m_traceVec = new SpannedArray<float>(m_traceLength);
                    }
                    for (int ii = 0; ii < m_traceLength; ii++)
                    {
                        // Reads from m_traceStart onward in the full vector, so m_traceStart +
                        // m_traceLength must not exceed the vector's length.
                        m_traceVec[ii] = vector.Value[ii + m_traceStart];
                    }

                    double X = 0.0d;
                    double deltaX = 1.0d;
                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Sub_Carrier))
                    {
                        // In subcarrier mode X counts from the slice start, so the labels keep
                        // each point's index within the full vector.
                        X = m_traceStart;
                        deltaX = 1.0d;
                    }
                    else
                    {
                        var strCF = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        // The start is the lowest frequency of the full trace plus the slice
                        // offset. (totalData - 1) / 2 is integer division; 1405 points give 702.
                        // Using totalData rather than the slice length keeps each slice at its own
                        // place in the full band.
                        X = strCF - (totalData - 1) / 2 * deltaFreq + m_traceStart * deltaFreq;
                        deltaX = deltaFreq;
                    }
                    m_MERVsCarrierGraph.Traces[0].Update(X, deltaX, m_traceVec, m_traceLength, m_traceLength);
                }

            }
        }

        /// <summary>
        /// Scale type changes redraw everything on the control through SafeBeginInvoke.
        /// </summary>
        public void ScaleType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DrawResults();
            });
        }

        /// <summary>
        /// A user edit to an X scale parameter switches auto-scaling off and then applies the
        /// manual scale. The sender's string form decides this: it must contain "subcarr", or
        /// contain "Hz" while "WindowFocus_IQ" is IQ.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter dataObject1 = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

            if (sender.ToString().Contains("subcarr") || (sender.ToString().Contains("Hz") && ((QuadWindowTypeEnum)m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value).Equals(QuadWindowTypeEnum.IQ)))
            {
                if (dataObject1.Value)
                {
                    // The auto handler is detached during this write so clearing the flag does not
                    // also run ScaleX. It is reattached straight away.
                    dataObject1.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                    dataObject1.Value = false;
                    dataObject1.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
                }
            }
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustXScale();
            });
        }

        /// <summary>
        /// Turning auto on recomputes the scale. Turning it off applies the stored manual values
        /// through ScaleX's else branch.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleX();
            });
        }

        /// <summary>
        /// Works like XScale_Changed but checks for "dB" or "%" in the sender text. Only the Log
        /// auto flag is cleared, because that flag serves both Y modes.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter dataObject1 = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

            if (sender.ToString().Contains("dB") || sender.ToString().Contains("%"))
            {
                if (dataObject1.Value)
                {
                    dataObject1.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
                    dataObject1.Value = false;
                    dataObject1.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
                }
            }
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustYScale();
            });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleY();
            });
        }

        /// <summary>
        /// With auto-scaling on, derives the X range from the current slice, writes the
        /// per-division and reference values back to the parameters, and updates the edge labels.
        /// With it off, applies the stored manual values through AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xAutoScalingParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

            if (xAutoScalingParam.Value)
            {
                var segmentNum = m_data.SafeGet<IIntParameter>("Segment Num").Value;
                int subcarrierPERSeg = 0;
                switch ((int)m_data.SafeGet<IEnumParameter>("Mode").Value)
                {
                    case 1:
                        subcarrierPERSeg = 108;
                        break;
                    case 2:
                        subcarrierPERSeg = 216;
                        break;
                    case 3:
                    default:
                        subcarrierPERSeg = 432;
                        break;

                }
                // totalData is used only by the ISDBTMM frequency branch, to place the slice
                // within the full band.
                var totalData = segmentNum * subcarrierPERSeg + 1;
                double minimum = 0;
                double maximum = 0;
                IDoubleParameter refValueParam;
                IDoubleParameter scaleParam;
                IEnumParameter refPosParam = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                // The reference position enum serves as an integer multiple of the per-division
                // value.
                int refPosition = (int)refPosParam.Value;
                if (!m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTMM))
                {

                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Sub_Carrier))
                    {
                        minimum = 0;
                        // Example: 1405 points give a range of 0 to 1404, 140.4 per division, and
                        // a reference of 140.4 * refPosition.
                        maximum = minimum + m_traceLength - 1;

                        refValueParam = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                        scaleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                        // The handlers are detached around these writes so they are not treated as
                        // user edits. Otherwise XScale_Changed would clear auto-scaling.
                        refValueParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.Value = ((maximum - minimum) / 10.0);
                        refValueParam.Value = (minimum + scaleParam.Value * refPosition);
                        refValueParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                        m_MERVsCarrierGraph.SetUpXRange(minimum, maximum);

                        m_MERVsCarrierGraph.XLeftText.Value = minimum;
                        m_MERVsCarrierGraph.XRightText.Value = maximum;
                        m_MERVsCarrierGraph.XLeftText.Unit = "";
                        m_MERVsCarrierGraph.XRightText.Unit = "";

                    }
                    else
                    {
                        var strCF = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        double deltaFreq = 0.0d;
                        switch ((int)m_data.SafeGet<IEnumParameter>("Mode").Value)
                        {
                            case 1:
                                deltaFreq = 3968.253968253968d;
                                break;
                            case 2:
                                deltaFreq = 1984.126984126984d;
                                break;
                            case 3:
                            default:
                                deltaFreq = 992.063492063492d;
                                break;
                        }
                        deltaFreq = deltaFreq / 6e6 * (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                        // With 1405 points, the minimum is 702 steps below the centre and the
                        // maximum is 701 steps above it, both from integer halving.
                        minimum = strCF - m_traceLength / 2 * deltaFreq;
                        maximum = strCF + ((m_traceLength / 2) - 1) * deltaFreq;

                        m_MERVsCarrierGraph.SetUpXRange(minimum, maximum);

                        var minimumValue = minimum;
                        var maximumValue = maximum;
                        var minimumUnit = "Hz";
                        var maximumUnit = "Hz";
                        GetValue_Unit(ref minimumValue, ref minimumUnit);
                        GetValue_Unit(ref maximumValue, ref maximumUnit);
                        m_MERVsCarrierGraph.XLeftText.Value = minimumValue;
                        m_MERVsCarrierGraph.XRightText.Value = maximumValue;
                        m_MERVsCarrierGraph.XLeftText.Unit = minimumUnit;
                        m_MERVsCarrierGraph.XRightText.Unit = maximumUnit;

                        // Frequency mode writes to the Freq parameter pair, while the reference
                        // position parameter is shared with subcarrier mode.
                        refValueParam = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                        scaleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                        refValueParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.Value = ((maximum - minimum) / 10.0);
                        // Reference position 5 puts the reference m_traceLength / 2 steps above
                        // the minimum, which here works out to the centre frequency. Every other
                        // position uses the minimum plus refPosition divisions.
                        if (refPosition == 5)
                        {
                            refValueParam.Value = minimum + (m_traceLength / 2) * deltaFreq;
                        }
                        else
                        {
                            refValueParam.Value = (minimum + scaleParam.Value * refPosition);
                        }
                        refValueParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                    }

                }
                else
                {
                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Sub_Carrier))
                    {
                        // In ISDBTMM subcarrier mode the axis starts at the slice start, matching
                        // the X start given to Trace.Update.
                        minimum = m_traceStart;
                        maximum = minimum + m_traceLength - 1;

                        refValueParam = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                        scaleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                        refValueParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.Value = ((maximum - minimum) / 10.0);
                        refValueParam.Value = (minimum + scaleParam.Value * refPosition);
                        refValueParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                        m_MERVsCarrierGraph.SetUpXRange(minimum, maximum);

                        m_MERVsCarrierGraph.XLeftText.Value = minimum;
                        m_MERVsCarrierGraph.XRightText.Value = maximum;
                        m_MERVsCarrierGraph.XLeftText.Unit = "";
                        m_MERVsCarrierGraph.XRightText.Unit = "";

                    }
                    else
                    {
                        var strCF = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        double deltaFreq = 0.0d;
                        switch ((int)m_data.SafeGet<IEnumParameter>("Mode").Value)
                        {
                            case 1:
                                deltaFreq = 3968.253968253968d;
                                break;
                            case 2:
                                deltaFreq = 1984.126984126984d;
                                break;
                            case 3:
                            default:
                                deltaFreq = 992.063492063492d;
                                break;
                        }
                        deltaFreq = deltaFreq / 6e6 * (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                        // The maximum uses start + length rather than start + length - 1, so the
                        // range ends one step past the slice's last point.
                        minimum = strCF - (totalData - 1) / 2 * deltaFreq + m_traceStart * deltaFreq;
                        maximum = strCF - (totalData - 1) / 2 * deltaFreq + (m_traceStart + m_traceLength) * deltaFreq;

                        m_MERVsCarrierGraph.SetUpXRange(minimum, maximum);

                        var minimumValue = minimum;
                        var maximumValue = maximum;
                        var minimumUnit = "Hz";
                        var maximumUnit = "Hz";
                        GetValue_Unit(ref minimumValue, ref minimumUnit);
                        GetValue_Unit(ref maximumValue, ref maximumUnit);
                        m_MERVsCarrierGraph.XLeftText.Value = minimumValue;
                        m_MERVsCarrierGraph.XRightText.Value = maximumValue;
                        m_MERVsCarrierGraph.XLeftText.Unit = minimumUnit;
                        m_MERVsCarrierGraph.XRightText.Unit = maximumUnit;

                        refValueParam = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                        scaleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                        refValueParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                        scaleParam.Value = ((maximum - minimum) / 10.0);
                        if (refPosition == 5)
                        {
                            // In ISDBTMM this lands the reference at the middle of the slice, not
                            // at the centre frequency.
                            refValueParam.Value = minimum + (m_traceLength / 2) * deltaFreq;
                        }
                        else
                        {
                            refValueParam.Value = (minimum + scaleParam.Value * refPosition);
                        }
                        refValueParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                        scaleParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                    }

                }


                // Annotation is refreshed first and curves second, the same order as in every
                // scaling path.
                m_MERVsCarrierGraph.Refresh(RefreshType.Annotation);
                m_MERVsCarrierGraph.Refresh(RefreshType.CurvesAndMarkers);
            }
            else
            {
                AdjustXScale();
            }

        }

        /// <summary>
        /// Forces a linear Y coordinate in both modes. The Log/Lin scale type only chooses which
        /// parameter pair is used.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yAutoScalingParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;

            if (yAutoScalingParam.Value)
            {
                IDoubleParameter refValueParam;
                IDoubleParameter scaleParam;
                IEnumParameter refPosParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                {
                    refValueParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                    scaleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                }
                else
                {
                    refValueParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                    scaleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                }


                // With no data yet, the parameters are left untouched and no refresh happens.
                if (m_traceVec == null)
                {
                    return;
                }

                int refPosition = (int)refPosParam.Value;

                // Seed values built from the current parameters. GraphScale.CalcYMaxMin receives
                // the trace and both values by reference, and the values it leaves become the top
                // and bottom of the range.
                var xRefValue = refValueParam.Value + scaleParam.Value * refPosition;
                var xMinimum = refValueParam.Value - scaleParam.Value * (10 - refPosition);
                GraphScale.CalcYMaxMin(m_traceVec, ref xRefValue, ref xMinimum, 2);
                m_MERVsCarrierGraph.SetUpYRange(xMinimum, xRefValue);
                refValueParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                scaleParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                // Per-division is a tenth of the range, and the reference is derived back from the
                // top. Example: top 30 and bottom 10 give 2 per division, and refPosition 0 gives
                // a reference of 30.
                scaleParam.Value = ((xRefValue - xMinimum) / 10.0);
                refValueParam.Value = (xRefValue - scaleParam.Value * refPosition);
                refValueParam.AfterValueChanged += this.m_YScale_ChangedHandler;
                scaleParam.AfterValueChanged += this.m_YScale_ChangedHandler;
                UpdateYrefAnnot();
                m_MERVsCarrierGraph.Refresh(RefreshType.Annotation);
                m_MERVsCarrierGraph.Refresh(RefreshType.CurvesAndMarkers);
            }
            else
            {
                // Manual mode uses offset axis style and the stored parameter values.
                m_MERVsCarrierGraph.CScale.YStyle = YAxisType.Offset;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored manual X parameters. Subcarrier mode hands the work to
        /// GraphScale.AdjustXScale. Frequency mode computes the range here so the edge labels can
        /// carry Hz, KHz, MHz or GHz units.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter refValueParam;
            IDoubleParameter scaleParam;
            IEnumParameter refPosParam = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Sub_Carrier))
            {
                refValueParam = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                scaleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                GraphScale.AdjustXScale(m_MERVsCarrierGraph, refValueParam.Value, scaleParam.Value, (XRefPosition)refPosParam.Value);
                m_MERVsCarrierGraph.XLeftText.Unit = "";
                m_MERVsCarrierGraph.XRightText.Unit = "";
            }
            else
            {
                refValueParam = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                scaleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                double minXValue = 0.0d;
                double maxXValue = 0.0d;
                switch ((XRefPosition)refPosParam.Value)
                {
                    case XRefPosition.XrefLeft:
                        minXValue = refValueParam.Value;
                        // Ten divisions span the axis: left puts the reference at the minimum,
                        // centre five divisions in, and right at the maximum. Example: a centre
                        // reference of 100e6 with 1e6 per division gives 95e6 to 105e6, labelled
                        // 95 MHz and 105 MHz.
                        maxXValue = minXValue + 10.0 * scaleParam.Value;
                        break;
                    case XRefPosition.XrefCenter:
                        minXValue = refValueParam.Value - 5.0 * scaleParam.Value;
                        maxXValue = minXValue + 10.0 * scaleParam.Value;
                        break;
                    case XRefPosition.XrefRight:
                        minXValue = refValueParam.Value - 10.0 * scaleParam.Value;
                        maxXValue = refValueParam.Value;
                        break;
                    default:
                        // Any other reference position falls back to a fixed span of -420 to 420.
                        minXValue = -420.0d;
                        maxXValue = 420.0d;
                        break;
                }
                m_MERVsCarrierGraph.SetUpXRange(minXValue, maxXValue);

                var minimum = minXValue;
                var maximum = maxXValue;
                var minimumUnit = "Hz";
                var maximumUnit = "Hz";
                GetValue_Unit(ref minimum, ref minimumUnit);
                GetValue_Unit(ref maximum, ref maximumUnit);
                m_MERVsCarrierGraph.XLeftText.Value = minimum;
                m_MERVsCarrierGraph.XRightText.Value = maximum;
                m_MERVsCarrierGraph.XLeftText.Unit = minimumUnit;
                m_MERVsCarrierGraph.XRightText.Unit = maximumUnit;
            }


            m_MERVsCarrierGraph.Refresh(RefreshType.Annotation);
            m_MERVsCarrierGraph.Refresh(RefreshType.CurvesAndMarkers);
        }

        /// <summary>
        /// Copies the active Y mode's reference value into the annotation. MER is shown unitless
        /// and EVM in percent.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter refValueParam;
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                refValueParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = YUnitType.Unitless;
            }
            else
            {
                refValueParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = YUnitType.Percent;
            }

            m_MERVsCarrierGraph.YRef.Value = refValueParam.Value;
        }

        /// <summary>
        /// Applies the manual Y parameters. The reference value and per-division pair is chosen by
        /// mode, the reference position parameter is shared, and GraphScale.AdjustYScale sets the
        /// range from them.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter refValueParam;
            IDoubleParameter scaleParam;
            IEnumParameter refPosParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                refValueParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                scaleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
            }
            else
            {
                refValueParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                scaleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
            }
            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            GraphScale.AdjustYScale(m_MERVsCarrierGraph, refValueParam.Value, scaleParam.Value, (YRefPosition)refPosParam.Value);
            UpdateYrefAnnot();

            m_MERVsCarrierGraph.Refresh(RefreshType.Annotation);
            m_MERVsCarrierGraph.Refresh(RefreshType.CurvesAndMarkers);
        }

        /// <summary>
        /// The value is read inside the invoked action, so the marker follows the parameter as it
        /// is when the action runs. Invalidate(false) repaints the graph without invalidating its
        /// child controls.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_MERVsCarrierGraph.DirtyMarker.Visible = dirtyParam.Value;
                this.m_MERVsCarrierGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Registered in InitializeParameters through the display's EventConnectionManager.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_MERVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }

        /// <summary>
        /// A layer or segment change alters the shown slice, so it needs a full redraw.
        /// </summary>
        public void LayerSeg_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DrawResults();
            });
        }

        /// <summary>
        /// Rescales a frequency to GHz, MHz or KHz according to its magnitude, using the absolute
        /// value so negative values scale too. Below 1e3 the value and unit are left unchanged,
        /// which is why callers pass "Hz" as the default. Example: 5.5e8 becomes 550 with "MHz",
        /// and -2e3 becomes -2 with "KHz".
        /// </summary>
        private void GetValue_Unit(ref double val,ref string u)
        {

            if (Math.Abs(val) >= 1e9)
            {
                val = val * 1e-9;
                u = "GHz";
            }
            else if (Math.Abs(val) >= 1e6)
            {
                val = val * 1e-6;
                u = "MHz";
            }
            else if (Math.Abs(val) >= 1e3)
            {
                val = val * 1e-3;
                u = "KHz";
            }

        }
    }
}
