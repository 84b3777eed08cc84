/*
 * Plots group delay per subcarrier for up to two transmitters as bars on one graph, with a
 * peak-to-peak readout in nanoseconds. All traces, flags and axis settings come from the parent
 * measurement's data dictionary. The constructor styles the graph and creates the handler
 * delegates. ControlActivate hooks DirtyMarker and the X/Y axis parameters, and ControlInactivate
 * unhooks them and drops the trace references. DrawResults loads the traces, derives the
 * subcarrier count from FFT size and carrier mode, sets the readout and which traces are visible,
 * then runs ScaleX and ScaleY. Auto-scaling writes the derived reference and per-division values
 * back to the parameters with this control's own handlers detached during the write.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Presentation;
using Agilent.SA.Types;

using Keysight.SA.Data;
using Agilent.SA.InstConfInterfaces;

using Agilent.SA.Utils;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Group delay Vs freq
    /// </summary>
    [DesignerCategoryAttribute("")]
    public class GroupDelayvsFreqControl : ResultControl
    {
        #region Instance Variables
        /// <summary>
        /// define component
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Parent Measurement for this control
        /// </summary>
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Platform Database of parent measurement.
        /// </summary>
        private IDataDictionary m_data;        
        /// <summary>
        /// Parent Display that is containing this control
        /// </summary>
        private T2EVMViewContainer m_ParentDisplay;        
        /// <summary>
        /// Group delay versus subcarrier trace of the first transmitter.
        /// </summary>
        private SAListParameter<float> m_GDTrace;
        /// <summary>
        /// Group delay versus subcarrier trace of the second transmitter.
        /// </summary>
        private SAListParameter<float> m_GDTrace2;
        /// <summary>
        /// Length of group delay trace.
        /// </summary>
        private Int32 m_traceLength; 
        /// <summary>
        /// Handler delegates built once in the constructor and reused for every subscribe and
        /// unsubscribe on the axis parameters; the three X (or Y) reference, scale-per-division and
        /// position parameters share one handler, and each auto-scale flag has its own.
        /// </summary>
        private System.EventHandler m_XScale_ChangedHandler;
        private System.EventHandler m_YScale_ChangedHandler;
        private System.EventHandler m_XAutoScale_ChangedHandler;
        private System.EventHandler m_YAutoScale_ChangedHandler;

        /// <summary>
        /// Activation guard that is either 0 or 1: ControlActivate subscribes the axis handlers
        /// only when it is 0 and raises it, and ControlInactivate unsubscribes only when it is
        /// non-zero and lowers it, so a second activate without an inactivate adds no duplicate
        /// axis subscriptions.
        /// </summary>
        private Int32 m_eventCount;
        /// <summary>
        /// DigitalVideoIqErrorVsSymbolGraph instance
        /// </summary>        
        private DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrierGraph;
        /// <summary>
        /// Event handler for DirtyMarker parameter value change event
        /// </summary>
        private System.EventHandler m_dirtyMarkerHandler;
        /// <summary>
        /// Database flag "Evm Graticule On", copied onto the graph's GraticuleOn by
        /// OnGraticuleUpdated whenever it changes.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// DrawType for trace1 and trace2
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] 
        {
            GraphDrawType.Bar,          
            GraphDrawType.Bar,          
        };
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent Measurement for this control</param>
        /// <param name="display">Results display container that holds instances of this control</param>
        public GroupDelayvsFreqControl(IMeasurement parent, T2EVMViewContainer display)
        {
            // InitializeComponent must run first because it creates m_GDVsCarrierGraph, which
            // every following line dereferences.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The parent must implement IDataContainer; any other measurement type throws
            // InvalidCastException here.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            m_GDVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_GDVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_GDVsCarrierGraph.XAxisTitle.Width = 120;
            m_GDVsCarrierGraph.YMin = 0.0;
            m_GDVsCarrierGraph.YRange = 5.0;
            // Overrides the designer value of 18; only trace indexes 0 and 1 are filled and
            // switched on by DrawResults.
            m_GDVsCarrierGraph.NumOfTraces = 2; //Both traces are plotted
            m_GDVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_GDVsCarrierGraph.Title = "Group Delay";
            // Y side annotations are shown as whole numbers ("F0") for every Y division the
            // graticule has.
            for (int i = 0; i < m_GDVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_GDVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F0";
            }
            // Stored so ControlActivate/ControlInactivate and the auto-scale code can attach and
            // detach the same delegate instances.
            m_XScale_ChangedHandler = this.XScale_Changed;
            m_YScale_ChangedHandler = this.YScale_Changed;
            m_XAutoScale_ChangedHandler = this.XAutoScale_Changed;
            m_YAutoScale_ChangedHandler = this.YAutoScale_Changed;
           
            m_dirtyMarkerHandler = this.dirtyMarker_ValueChanged;
                        
            // Needs m_data and m_ParentDisplay, so it runs only after both are assigned above.
            InitializeParameters();
            // The MER label, value and unit fields are reused as the peak-to-peak readout;
            // DrawResults later relabels them, resizes the value and moves the unit.
            m_GDVsCarrierGraph.MerLabel.Location = new Point(361, 20);
            m_GDVsCarrierGraph.MerValue.Location = new Point(403, 18);
            m_GDVsCarrierGraph.MerUnit.Location = new Point(456, 22);
            m_GDVsCarrierGraph.MerLabel.Visible = true;
            m_GDVsCarrierGraph.MerValue.Visible = true;
            m_GDVsCarrierGraph.MerUnit.Visible = true;

            // Registers the graph with the ResultControl base as its default graph.
            DefaultGraph = m_GDVsCarrierGraph;
        }

        /// <summary>
        /// Initialize parameters of Platfrom database
        /// </summary>
        private void InitializeParameters()
        {
            // The parameter is kept in a field so that OnGraticuleUpdated can read its value each
            // time it fires.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            // The display container's EventConnectionManager connects OnGraticuleUpdated to
            // changes of this parameter.
            m_ParentDisplay.EventConnectionManager.Add(this.m_GraticuleOn, this.OnGraticuleUpdated);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets a pointer to the current digital video graph used for drawing
        /// </summary>
        public DigitalVideoIqErrorVsSymbolGraph GDVsCarrierGraph
        {
            get { return m_GDVsCarrierGraph; }
        }
        #endregion
                
        #region Component Designer generated code
        /// <summary>
        /// Initialize control appearance with visual designer
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_GDVsCarrierGraph = new Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_GDVsCarrierGraph
            // 
            this.m_GDVsCarrierGraph.AllowDrop = true;
            this.m_GDVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_GDVsCarrierGraph.AnnotationOn = true;
            this.m_GDVsCarrierGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_GDVsCarrierGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.FreeForm));
            this.m_GDVsCarrierGraph.AnnXTitle = "";
            this.m_GDVsCarrierGraph.AnnXVisible = false;
            this.m_GDVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_GDVsCarrierGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_GDVsCarrierGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.FreeForm));
            this.m_GDVsCarrierGraph.AnnYTitle = "";
            this.m_GDVsCarrierGraph.AnnYVisible = false;
            this.m_GDVsCarrierGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_GDVsCarrierGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_GDVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_GDVsCarrierGraph.DataCount = 18;
            this.m_GDVsCarrierGraph.DataXUnit = "";
            this.m_GDVsCarrierGraph.DataYUnit = "";
            this.m_GDVsCarrierGraph.DebugMask = 0;
            this.m_GDVsCarrierGraph.DebugName = "";
            this.m_GDVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_GDVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GDVsCarrierGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_GDVsCarrierGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.NoOutline));
            this.m_GDVsCarrierGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_GDVsCarrierGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar));
            this.m_GDVsCarrierGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.ColorChange));
            this.m_GDVsCarrierGraph.DrawLineWidth = 0F;
            this.m_GDVsCarrierGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.FourByFourPixels));
            this.m_GDVsCarrierGraph.DrawShapeSize = 180;
            this.m_GDVsCarrierGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Diamond));
            this.m_GDVsCarrierGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_GDVsCarrierGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Diamond));
            this.m_GDVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Diamond));
            this.m_GDVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.PointType));
            this.m_GDVsCarrierGraph.GraticuleOn = true;
            this.m_GDVsCarrierGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_GDVsCarrierGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_GDVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_GDVsCarrierGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_GDVsCarrierGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_GDVsCarrierGraph.GridLineWidth = 1F;
            this.m_GDVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_GDVsCarrierGraph.GridVisible = true;
            this.m_GDVsCarrierGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Linear));
            this.m_GDVsCarrierGraph.GridXMaxDecades = 10;
            this.m_GDVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_GDVsCarrierGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Linear));
            this.m_GDVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_GDVsCarrierGraph.IsChanged = false;
            this.m_GDVsCarrierGraph.IsCustomerMarker = false;
            this.m_GDVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_GDVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_GDVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_GDVsCarrierGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_GDVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_GDVsCarrierGraph.MkrsCount = 0;
            this.m_GDVsCarrierGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Arrow));
            this.m_GDVsCarrierGraph.MkrsIsCustom = true;
            this.m_GDVsCarrierGraph.MkrVisible = false;
            this.m_GDVsCarrierGraph.Name = "m_GDVsCarrierGraph";
            this.m_GDVsCarrierGraph.NumHDisplayLines = 2;
            this.m_GDVsCarrierGraph.NumOfTraces = 18;
            this.m_GDVsCarrierGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Lin));
            this.m_GDVsCarrierGraph.SclXDataMax = 10000000;
            this.m_GDVsCarrierGraph.SclXDataMin = 1000000;
            this.m_GDVsCarrierGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Centered));
            this.m_GDVsCarrierGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Lin));
            this.m_GDVsCarrierGraph.SclYMax = 0;
            this.m_GDVsCarrierGraph.SclYMin = -120;
            this.m_GDVsCarrierGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.RangePerDiv));
            this.m_GDVsCarrierGraph.SelectedMarker = 1;
            this.m_GDVsCarrierGraph.SelectedTrace = 1;
            this.m_GDVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_GDVsCarrierGraph.TabIndex = 2;
            this.m_GDVsCarrierGraph.Title = "";
            this.m_GDVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_GDVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_GDVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Time;
            this.m_GDVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // GroupDelayvsFreqControl
            // 
            this.Controls.Add(this.m_GDVsCarrierGraph);
            this.Name = "GroupDelayvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_GDVsCarrierGraph, 0);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        override protected void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs whether or not disposing is true.
            base.Dispose(disposing);
        }
        #endregion
        #region Public Methods
                
                /// <summary>
        /// Release the native resources
        /// </summary>
        public void ReleaseResources()
        {
            // Drops the references to the database trace lists before asking the graph's traces to
            // release their own resources.
            m_GDTrace = null;
            m_GDTrace2 = null;
            m_GDVsCarrierGraph.Traces.ReleaseResources();

        }
        /// <summary>
        /// ControlActivate method is called when a display tab is selected (when the results control container window becomes visible or active)
        /// </summary>
        /// <seealso cref="ControlInactivate">Detailed description for ControlInactivate.</seealso>
        public void ControlActivate()
        {
            // Hook the DirtyMarker event.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Subscribing and then calling the handler at once makes the marker match the current
            // DirtyMarker value without waiting for the next change.
            dirtyMarker.AfterValueChanged += this.m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Axis handlers are attached only on the first activation; see m_eventCount.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter xautoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                // Any change to the X reference, scale per division or reference position goes to
                // XScale_Changed, while the X auto-scale flag goes to XAutoScale_Changed.
                xRef.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged += this.m_XScale_ChangedHandler;
                xautoScale.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
                IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter yautoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                // Same pairing for the Y parameters, which use the linear ("Lin") set of names.
                yRef.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged += this.m_YScale_ChangedHandler;
                yautoScale.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
        }
        /// <summary>
        /// ControlInactivate is called when the display tab is changed pages(when the results control container window becomes hidden)
        /// </summary>
        public void ControlInactivate()
        {
            // Un-Hook the DirtyMarker event.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Unhooked on every inactivate, independently of the axis-handler guard below.
            dirtyMarker.AfterValueChanged -= this.m_dirtyMarkerHandler;

            // With the references cleared, DrawResults must fetch the traces again, and ScaleY
            // returns without auto-scaling until it does.
            m_GDTrace = null;
            m_GDTrace2 = null;
            if (m_eventCount != 0)
            {
                // Lowering the guard back to 0 lets the next ControlActivate attach the axis
                // handlers again.
                m_eventCount--;
                IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter xautoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                xRef.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xautoScale.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter yautoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                yRef.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yautoScale.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
            }

        }

        /// <summary>
        /// DrawResults is given the opportunity to draw results after the new state has been completely calculated or re-drawn from an archive.
        /// </summary>
        public void DrawResults()
        {
            // Each trace is taken only if its key exists; if a key is absent, the field keeps its
            // previous value, which is null after ControlInactivate.
            if (m_data.Contains("GDvsCarrier"))
            {
                m_GDTrace = m_data.SafeGet<SAListParameter<float>>("GDvsCarrier");
            }
            if (m_data.Contains("GDvsCarrier2"))
            {
                m_GDTrace2 = m_data.SafeGet<SAListParameter<float>>("GDvsCarrier2");
            }

            // The FFTSize enum value, cast to int, is used directly as the FFT point count in the
            // length lookup.
            int fftMode = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
            // Extended carrier mode maps 8192 to 6912, 16384 to 13920 and 32768 to 27840
            // subcarriers; any other FFT size falls back to 6912.
            if ((m_data.SafeGet<IEnumParameter>("Carrier Mode")).Value.Equals(enumCarrierMode.Extended))
            {
                switch (fftMode)
                {
                    case 8192:
                        m_traceLength = 6912;
                        break;
                    case 16384:
                        m_traceLength = 13920;
                        break;
                    case 32768:
                        m_traceLength = 27840;
                        break;
                    default:
                        m_traceLength = 6912;
                        break;
                }
            }
            else
            {
                // Normal mode scales the FFT size by 213/256 with integer arithmetic, multiplying
                // first: 8192 gives 8192*213/256 = 6816, and 32768 gives 27264.
                m_traceLength = fftMode * 213 / 256;
            }
            // Must follow the length computation because OnTraceUpdated compares each list length
            // with m_traceLength.
            OnTraceUpdated();

            // The value box is widened and the unit moved right to fit the readout, which can hold
            // two values.
            m_GDVsCarrierGraph.MerValue.Size = new Size(135, 28);
            m_GDVsCarrierGraph.MerUnit.Location = new Point(536, 24);
            m_GDVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // In MISO with SeqLoc mode, MISODispType selects the first transmitter's value, the
            // second's, or any other choice shows both as "first / second". Outside that mode only
            // the first value is shown. Values use two decimals.
            if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO)
                && m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SeqLoc))
            {

                if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MISO1))
                    m_GDVsCarrierGraph.MerValue.Text = ((m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq")).Value).ToString("F2");
                else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MISO2))
                    m_GDVsCarrierGraph.MerValue.Text = ((m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq2")).Value).ToString("F2");
                else
                    m_GDVsCarrierGraph.MerValue.Text = ((m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq")).Value).ToString("F2")+ " / " + ((m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq2")).Value).ToString("F2");
            }
            else
                m_GDVsCarrierGraph.MerValue.Text = ((m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq")).Value).ToString("F2");

            m_GDVsCarrierGraph.MerUnit.Text = " ns";

            // The segment count of the first CData entry is set to the subcarrier count.
            m_GDVsCarrierGraph.CData[0].SegCount = m_traceLength;

            // Applies m_GraphDrawType, drawing both traces as bars.
            m_GDVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_GDVsCarrierGraph.CDraw.ShapeSize = 30;

            // Turns on the average calculation; its line is drawn in the theme's normal annotation
            // colour at width 1.5.
            m_GDVsCarrierGraph.CScale.IsAvgCalc = true;
            m_GDVsCarrierGraph.CDraw.AvgColor = m_GDVsCarrierGraph.Themes.NormalAnnotColor;
            m_GDVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_GDVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_GDVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // NumValidPoints is set only for traces fetched from the database; a trace not fetched
            // keeps its earlier count.
            if (m_GDTrace != null)
                m_GDVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            if (m_GDTrace2 != null)
                m_GDVsCarrierGraph.Traces[1].NumValidPoints = m_traceLength;

            // When both the auto-tune flag and the L1 decode error flag are set, both traces are
            // hidden, whatever the MISO settings are.
            if (m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value &&
                m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
            {
                m_GDVsCarrierGraph.Traces[0].On = false;
                m_GDVsCarrierGraph.Traces[1].On = false;
            }
            else if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO) 
                && m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SeqLoc))
            {
                // In MISO SeqLoc mode the display type picks the first trace, the second trace, or
                // both, using the same choice as the peak-to-peak readout above.
                if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MISO1))
                {
                    m_GDVsCarrierGraph.Traces[0].On = true;
                    m_GDVsCarrierGraph.Traces[1].On = false;
                }
                else  if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MISO2))
                {
                    m_GDVsCarrierGraph.Traces[0].On = false;
                    m_GDVsCarrierGraph.Traces[1].On = true;
                }
                else 
                {
                    m_GDVsCarrierGraph.Traces[0].On = true;
                    m_GDVsCarrierGraph.Traces[1].On = true;
                }
            }
            else
            {
                // Outside MISO SeqLoc only the first transmitter's trace is shown.
                m_GDVsCarrierGraph.Traces[0].On = true;
                m_GDVsCarrierGraph.Traces[1].On = false;
            }

            // Scaling runs last so that X auto-scale uses the current carrier settings and Y
            // auto-scale uses the traces just loaded.
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// This method updates the graph traces with the group delay trace data
        /// </summary>
        private void OnTraceUpdated()
        {
            // Copies a list into its graph trace only when the list holds at least m_traceLength
            // values; a shorter list or a null reference leaves that graph trace as it was.
            if (m_GDTrace != null)
            {
                if (m_GDTrace.Value.Length >= m_traceLength)
                {
                    Int32 arrayOffset = 0;
                    // The first point sits at offset 0, and m_traceLength is passed for both
                    // counts, so only the first m_traceLength values are plotted.
                    m_GDVsCarrierGraph.Traces[0].Update((double)arrayOffset, 1, m_GDTrace.Value, m_traceLength, m_traceLength);
                }
            }

            if (m_GDTrace2 != null)
            {
                if (m_GDTrace2.Value.Length >= m_traceLength)
                {
                    Int32 arrayOffset = 0;
                    m_GDVsCarrierGraph.Traces[1].Update((double)arrayOffset, 1, m_GDTrace2.Value, m_traceLength, m_traceLength);
                }
            }


        }
        /// <summary>
        /// Event handler for XScale,Xref, scaleDiv parameters change event
        /// </summary>
        /// <param name="sender">source for the event</param>
        /// <param name="e">event - arguments</param>
        public void XScale_Changed(object sender, EventArgs e)
        {
            // Turn off XAutoScaling if Xrefpos, Xref or XscaleDiv is changed on this window
            IBooleanParameter xautoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            // Auto-scaling is switched off only when the sender's string form contains "subcarr"
            // (a case-sensitive match) and auto-scaling is on. The auto-scale handler is detached
            // around the write so that clearing the flag does not also queue ScaleX.
            if (sender.ToString().Contains("subcarr") && xautoScale.Value)
            {
                xautoScale.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                xautoScale.Value = false;
                xautoScale.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
            }
            // The axis update is queued onto the control's thread through SafeBeginInvoke rather
            // than run inside the parameter event.
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate() { AdjustXScale(); });

        }
        /// <summary>
        /// Event handler for XAutoScaling  parameter change event
        /// </summary>
        /// <param name="sender">source for the event</param>
        /// <param name="e">event - arguments</param>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            // Queues ScaleX, which either auto-ranges or applies the stored manual settings,
            // depending on the flag's new value.
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate() { ScaleX(); });
        }
        /// <summary>
        /// Event handler for YScale,Yref, scaleDiv parameters change event
        /// </summary>
        /// <param name="sender">source for the event</param>
        /// <param name="e">event - arguments</param>
        public void YScale_Changed(object sender, EventArgs e)
        {
            // Turn off YAutoScaling if ns,Yref or YscaleDiv are changed in the window.
            IBooleanParameter yautoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            // Same rule as for X, but the sender's string form must contain "ns".
            if (sender.ToString().Contains("ns") && yautoScale.Value)
            {
                yautoScale.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
                yautoScale.Value = false;
                yautoScale.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate() { AdjustYScale(); });

        }
        /// <summary>
        /// Event handler for YAutoScaling  parameter change event
        /// </summary>
        /// <param name="sender">source for the event</param>
        /// <param name="e">event - arguments</param>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            // Queues ScaleY on the control's thread; ScaleY reads the flag again to choose between
            // auto-ranging and manual scaling.
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate() { ScaleY(); });
        }

        /// <summary>
        /// This method uses the instance data to establish over-rides and new max and min for the xAxis
        /// </summary>
        private void ScaleX()
        {
            // With auto-scaling on, the X range is the full subcarrier index range 0 to length-1;
            // otherwise the stored manual settings are applied.
            IBooleanParameter xautoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            if (xautoScale.Value)
            {
                // This uses the same FFT size and carrier mode mapping as DrawResults; the two
                // must agree or the axis will not match the plotted points.
                int fftMode = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
                int traceLength;
                if ((m_data.SafeGet<IEnumParameter>("Carrier Mode")).Value.Equals(enumCarrierMode.Extended))
                {
                    switch (fftMode)
                    {
                        case 8192:
                            traceLength = 6912;
                            break;
                        case 16384:
                            traceLength = 13920;
                            break;
                        case 32768:
                            traceLength = 27840;
                            break;
                        default:
                            traceLength = 6912;
                            break;
                    }
                }
                else
                {
                    traceLength = fftMode * 213 / 256;
                }

                int xMin = 0;
                // For example, normal mode with FFT size 8192 gives a range of 0 to 6815.
                int xMax = traceLength - 1;

                // Set up xRange
                m_GDVsCarrierGraph.SetUpXRange(xMin, xMax);
                m_GDVsCarrierGraph.XLeftText.Value = xMin;
                m_GDVsCarrierGraph.XRightText.Value = xMax;
                IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                // The enum value is used as a count of divisions when placing the reference value
                // below.
                int RefPosition = (int)xRefPosition.Value;
                
                // Detached so that writing the derived values does not fire XScale_Changed, which
                // could clear auto-scaling and queue AdjustXScale.
                xRef.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                // The span is split into 10 divisions, with the reference at RefPosition divisions
                // from xMin. For 0 to 6815 the scale is 681.5 per division, and RefPosition 5
                // gives a reference of 3407.5.
                xScaleDiv.Value = ((double)xMax - (double)xMin) / 10;
                xRef.Value = xMin + xScaleDiv.Value * RefPosition;
                xRef.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                
                // refresh display 
                m_GDVsCarrierGraph.Refresh(RefreshType.Quick);
                // Follows the Quick refresh with a DisplayData refresh, the same pair used after
                // every axis change here.
                m_GDVsCarrierGraph.Refresh(RefreshType.DisplayData);
            }
            else
                AdjustXScale();
        }
        /// <summary>
        /// This method uses the instance data to establish over-rides and new max and min for the yAxis
        /// </summary>
        private void ScaleY()
        {
            // See if YAutoScaling is on
            IBooleanParameter yautoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            // The Y axis is forced to linear coordinates before either branch runs.
            m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.Lin;
            if (yautoScale.Value)
            {
                IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

                // The display type chooses which trace feeds auto-scaling: MISO2 uses the second
                // transmitter, and every other case uses the first.
                SAListParameter<float> gdTrace;
                if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO)
                   && m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SeqLoc))
                {

                    if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MISO1))
                        gdTrace = m_GDTrace;
                    else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.MISO2))
                        gdTrace = m_GDTrace2;
                    else
                        gdTrace = m_GDTrace;
                }
                else
                    gdTrace = m_GDTrace;

                // If the chosen trace has not been loaded, auto-scaling stops here and the Y axis
                // keeps its previous range.
                if (gdTrace == null)
                    return;

                double yMax, yMin;
                int refPosition = (int)yRefPosition.Value;
                // The starting bounds come from the stored settings, with the reference
                // refPosition divisions below the top of a 10-division span. Reference 5, 1 per
                // division and refPosition 2 give yMax 7 and yMin -3.
                yMax = yRef.Value + yScaleDiv.Value * refPosition;
                yMin = yRef.Value - yScaleDiv.Value * (10 - refPosition);

                // GraphScale.CalcYMaxMin receives the trace and may change both bounds through
                // ref, with 2 passed as its last argument.
                GraphScale.CalcYMaxMin(gdTrace, ref yMax, ref yMin, 2);

                // Detached while the derived values are written so that YScale_Changed does not
                // fire for them.
                yRef.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                // Inverts the formula above. Bounds 12 and -8 give 2 per division, and refPosition
                // 2 then gives a reference of 12 - 4 = 8.
                yScaleDiv.Value = (yMax - yMin) / 10;
                yRef.Value = yMax - yScaleDiv.Value * refPosition;
                yRef.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;

                // The range is applied after the parameters are updated, so UpdateYrefAnnot shows
                // the reference just written.
                m_GDVsCarrierGraph.SetUpYRange(yMin, yMax);
                UpdateYrefAnnot();
                m_GDVsCarrierGraph.Refresh(RefreshType.Quick);
                m_GDVsCarrierGraph.Refresh(RefreshType.DisplayData);
            }
            else
            {
                // The manual path sets range-per-division style before applying the stored
                // settings.
                m_GDVsCarrierGraph.CScale.YStyle = YAxisType.RangePerDiv;
                AdjustYScale();
            }
        }

        /// <summary>
        /// This method adjust the display xAxis based on instance Parameters(Xref, XscaleDiv, XrefPosition)
        /// </summary>
        private void AdjustXScale()
        {
            // Get Display Scaling Info from platform Database
            IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
            IDoubleParameter xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
            IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");

            // The reference position enum's integer value is cast to the graph's XRefPosition
            // type.
            GraphScale.AdjustXScale(m_GDVsCarrierGraph, xRef.Value, xScaleDiv.Value, (XRefPosition)(int)xRefPosition.Value);

            // refresh display
            m_GDVsCarrierGraph.Refresh(RefreshType.Quick);
            m_GDVsCarrierGraph.Refresh(RefreshType.DisplayData);
        }
        /// <summary>
        /// This method adjust the display yAxis based on instance Parameters(Yref, YscaleDiv, YrefPosition) 
        /// </summary>
        private void AdjustYScale()
        {
            // Get Display Scaling Info from platform Database
            IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
            IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
            // Linear coordinates are set again here because AdjustYScale is also called directly
            // from the Y scale handler, not only from ScaleY.
            m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.Lin;

            // The reference position is cast to the graph's YRefPosition type in the same way as
            // for X.
            GraphScale.AdjustYScale(m_GDVsCarrierGraph, yRef.Value, yScaleDiv.Value, (YRefPosition)(int)yRefPosition.Value);
            // Refreshes the reference annotation after the axis is adjusted so it shows the stored
            // reference value.
            UpdateYrefAnnot();
            // refresh display
            m_GDVsCarrierGraph.Refresh(RefreshType.Quick);
            m_GDVsCarrierGraph.Refresh(RefreshType.DisplayData);
        }
        /// <summary>
        /// update Yref annotation in the display.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            // The annotation shows the stored linear Y reference value in nanoseconds.
            m_GDVsCarrierGraph.YRef.Unit = "ns";
            m_GDVsCarrierGraph.YRef.Value = yRef.Value;
        }

        /// <summary>
        /// Event handler for dirtyMarker parameter change event
        /// </summary>
        /// <param name="sender">source for the event</param>
        /// <param name="e">event - arguments</param>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // Queued onto the control's thread. The handler reads the parameter again instead of
            // using the event arguments, so the current value is always the one applied.
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Switch on or off the dirty marker.
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                // The overlay visibility follows the DirtyMarker flag, and Invalidate(false)
                // repaints the graph without its child controls.
                m_GDVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_GDVsCarrierGraph.Invalidate(false);
            });
        }

        public delegate void AdjustScale();

        /// <summary>
        /// Mirrors the graticule flag onto the graph on the control's thread each time the
        /// parameter changes.
        /// </summary>
        public void OnGraticuleUpdated(object sender, System.EventArgs e)
        {
            Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_GDVsCarrierGraph.GraticuleOn = this.m_GraticuleOn.Value;
            });
        }
        


        #endregion
    }
}
