/*
 * Shows per-subcarrier amplitude traces from the measurement's data dictionary on one graph,
 * together with a peak-to-peak readout in dB. The constructor configures the graph and caches the
 * graticule and reference-trace parameters. ControlActivate subscribes to marker and X/Y scale
 * parameters, and ControlInactivate removes those subscriptions and drops the cached trace
 * references. DrawResults fetches the traces, derives the trace length from FFT size and carrier
 * mode, pushes data through OnTraceUpdated, picks which of four traces are visible, then runs
 * ScaleX and ScaleY. Scale handlers queue axis work with SafeBeginInvoke, and every routine that
 * writes scale parameters detaches its own handlers around the write so the write does not feed
 * back into itself.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

// Silence compiler warnings about missing xml comment tags:
#pragma warning disable 1591
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Utility;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.T2EVMMeasurement;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.DataTypes;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using System.Data; // for .Tables[], .Rows[], etc.

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	// Graph control for amplitude versus subcarrier, built on ResultControl; it reads every
	// setting and data array by name from the parent measurement's data dictionary.
	[DesignerCategory("")]
	// Silence compiler warnings about missing xml comment tags:
	#pragma warning disable 1591
	public class AmpvsFreqControl : ResultControl
	{
        #region - - - - - Fields, Enums, delegates - - - - -

        private IContainer components;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        private T2EVMViewContainer m_ParentDisplay;
        /// <summary>
        /// Cached from "AmpvsCarrier" and "AmpvsCarrier2" in DrawResults and drawn as graph traces
        /// 0 and 1; cleared by ControlInactivate and ReleaseResources.
        /// </summary>
        private SAListParameter<float> m_AmpTrace;
        private SAListParameter<float> m_AmpTrace2;
        /// <summary>
        /// Points drawn per trace, set by DrawResults; OnTraceUpdated skips any source array
        /// shorter than this.
        /// </summary>
        private int m_traceLength;

        /// <summary>
        /// Stored reference arrays drawn as traces 2 and 3; they are fetched only while the
        /// "RefTraceDisplay" flag is true.
        /// </summary>
        private SAListParameter<float> m_AmpTraceStore;
        private SAListParameter<float> m_AmpTrace2Store;
        private IBooleanParameter m_traceStoreShow;

        /// <summary>
        /// Kept as fields so ControlActivate, ControlInactivate and the scale routines attach and
        /// detach the same handler instances.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;


        /// <summary>
        /// Guards the scale subscriptions. ControlActivate adds them only at 0 and
        /// ControlInactivate removes them only when nonzero, so the count stays at 0 or 1. The
        /// DirtyMarker subscription has no such guard and is added and removed on every call.
        /// </summary>
        private int m_eventCount = 0;

        private DigitalVideoIqErrorVsSymbolGraph m_AmpVsCarrierGraph;

        // Controller
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Connected and disconnected together with the base events in InitializeEvents and
        /// UnInitializeEvents.
        /// </summary>
        private AnnotYDisplayAdapter m_annotYDisplayAdapter;

        protected IBooleanParameter m_GraticuleOn;

        public delegate void AdjustScale();

        #endregion

        public AmpvsFreqControl(IMeasurement parent, T2EVMViewContainer display)
        {
            // Must run first because it creates m_AmpVsCarrierGraph, which every following line
            // uses.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // m_data must be set before InitializeParameters and the adapter constructor, which
            // both read from it.
            m_data = m_ParentMeas.DataDictionary;

            m_AmpVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_AmpVsCarrierGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_AmpVsCarrierGraph.XAxisTitle.Width = 120;

            m_AmpVsCarrierGraph.YMin = 0;
            m_AmpVsCarrierGraph.YRange = 5;

            // Overrides the 18 set in InitializeComponent. Traces 0 and 1 carry live data and
            // traces 2 and 3 carry stored reference data.
            m_AmpVsCarrierGraph.NumOfTraces = 4;
            m_AmpVsCarrierGraph.YRef = new Agilent.SA.Graph.YDisplay("Y Ref", 120, 0, 0, 30);
            m_AmpVsCarrierGraph.Title = "Amptd";
            // Gives each Y-division side annotation two decimal places.
            for (int n = 0; n < m_AmpVsCarrierGraph.Graticule.YDivision; n++)
            {
                m_AmpVsCarrierGraph.Graticule.YSideAnnotation[n].FormatType = "F2";
            }
            // Handlers are only created here; they are attached in ControlActivate.
            m_XScale_ChangedHandler = new System.EventHandler(this.XScale_Changed);
            m_YScale_ChangedHandler = new System.EventHandler(this.YScale_Changed);
            m_XAutoScale_ChangedHandler = new System.EventHandler(this.XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new System.EventHandler(this.YAutoScale_Changed);

            m_dirtyMarkerHandler = new System.EventHandler(dirtyMarker_ValueChanged);
                 
            InitializeParameters();
            m_annotYDisplayAdapter = new AnnotYDisplayAdapter(this, m_data);

            // The MER label, value and unit controls are reused for the peak-to-peak readout;
            // DrawResults later resizes the value, moves the unit and sets the texts.
            m_AmpVsCarrierGraph.MerLabel.Location = new System.Drawing.Point(361, 20);
            m_AmpVsCarrierGraph.MerValue.Location = new System.Drawing.Point(403, 18);
            m_AmpVsCarrierGraph.MerUnit.Location = new System.Drawing.Point(456, 22);
            m_AmpVsCarrierGraph.MerLabel.Visible = true;
            m_AmpVsCarrierGraph.MerValue.Visible = true;
            m_AmpVsCarrierGraph.MerUnit.Visible = true;

            this.DefaultGraph = m_AmpVsCarrierGraph;               
        }

        /// <summary>
        /// Makes InitializeEvents and UnInitializeEvents idempotent, so repeated calls do not
        /// connect or disconnect events twice.
        /// </summary>
        private bool m_eventConnectionFlag = false;

        protected override void InitializeEvents()
        {
            if (!m_eventConnectionFlag)
            {
                m_eventConnectionFlag = true;
                // Base and adapter events are connected under the shared data-object lock, so any
                // other code holding that lock sees both or neither connected.
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    base.InitializeEvents();
                    m_annotYDisplayAdapter.ConnectEvents();
                }
            }
        }
        protected override void UnInitializeEvents()
        {
            if (m_eventConnectionFlag)
            {
                m_eventConnectionFlag = false;
                // The same lock is taken for disconnecting, keeping the pair consistent with
                // connecting.
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    base.UnInitializeEvents();
                    m_annotYDisplayAdapter.DisconnectEvents();
                }
            }
        }


        /// <summary>
        /// Registers the graticule parameter with the display's connection manager, so
        /// OnGraticuleUpdated runs when it changes. The reference-display flag is only cached here
        /// and is read later by OnTraceUpdated.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);

            m_traceStoreShow = m_data.SafeGet<IBooleanParameter>("RefTraceDisplay");
        }

        public DigitalVideoIqErrorVsSymbolGraph AmpVsCarrierGraph
        {
            get { return m_AmpVsCarrierGraph; }
        }

        /// <summary>
        /// Two LINE entries, passed to CDraw.SetGraphType on every DrawResults.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = { GraphDrawType.LINE, GraphDrawType.LINE };

        /// <summary>
        /// Builds the graph and sets its default appearance. The constructor later overrides
        /// NumOfTraces and Title set here.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion2 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsCarrierGraph = new Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsCarrierGraph
            // 
            this.m_AmpVsCarrierGraph.AllowDrop = true;
            this.m_AmpVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsCarrierGraph.AnnotationOn = true;
            this.m_AmpVsCarrierGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsCarrierGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.REAL));
            this.m_AmpVsCarrierGraph.AnnXTitle = "";
            this.m_AmpVsCarrierGraph.AnnXVisible = false;
            this.m_AmpVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_AmpVsCarrierGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsCarrierGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.REAL));
            this.m_AmpVsCarrierGraph.AnnYTitle = "";
            this.m_AmpVsCarrierGraph.AnnYVisible = false;
            this.m_AmpVsCarrierGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsCarrierGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.INNER2));
            this.m_AmpVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.DataCount = 18;
            this.m_AmpVsCarrierGraph.DataXUnit = "";
            this.m_AmpVsCarrierGraph.DataYUnit = "";
            this.m_AmpVsCarrierGraph.DebugMask = 0;
            this.m_AmpVsCarrierGraph.DebugName = "";
            this.m_AmpVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsCarrierGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsCarrierGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BARSINGLE));
            this.m_AmpVsCarrierGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))))); ;
            this.m_AmpVsCarrierGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE));
            this.m_AmpVsCarrierGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.REGULARPOS));
            this.m_AmpVsCarrierGraph.DrawLineWidth = 0F;
            this.m_AmpVsCarrierGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.CONNECTAUTO));
            this.m_AmpVsCarrierGraph.DrawShapeSize = 180;
            this.m_AmpVsCarrierGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.SIMPLE));
            this.m_AmpVsCarrierGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_AmpVsCarrierGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.ETSI_BROADCAST));
            this.m_AmpVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.ETSI_BROADCAST));
            this.m_AmpVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.STATE));
            this.m_AmpVsCarrierGraph.GraticuleOn = true;
            this.m_AmpVsCarrierGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsCarrierGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsCarrierGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.INNER2));
            this.m_AmpVsCarrierGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsCarrierGraph.GridLineWidth = 1F;
            this.m_AmpVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.GridVisible = true;
            this.m_AmpVsCarrierGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.FINE));
            this.m_AmpVsCarrierGraph.GridXMaxDecades = ((double)(10));
            this.m_AmpVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.FINE));
            this.m_AmpVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.IsChanged = false;
            this.m_AmpVsCarrierGraph.IsCustomerMarker = false;
            this.m_AmpVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_AmpVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsCarrierGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsCarrierGraph.MkrsCount = 0;
            this.m_AmpVsCarrierGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.SIMPLETRIANGLE));
            this.m_AmpVsCarrierGraph.MkrsIsCustom = true;
            this.m_AmpVsCarrierGraph.MkrVisible = false;
            this.m_AmpVsCarrierGraph.Name = "m_AmpVsCarrierGraph";
            this.m_AmpVsCarrierGraph.NumHDisplayLines = 2;
            this.m_AmpVsCarrierGraph.NumOfTraces = 18;
            this.m_AmpVsCarrierGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.LIN));
            this.m_AmpVsCarrierGraph.SclXDataMax = 10000000;
            this.m_AmpVsCarrierGraph.SclXDataMin = 1000000;
            this.m_AmpVsCarrierGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.SHOWLABELS));
            this.m_AmpVsCarrierGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LIN));
            this.m_AmpVsCarrierGraph.SclYMax = -0;
            this.m_AmpVsCarrierGraph.SclYMin = -120;
            this.m_AmpVsCarrierGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.VERTICAL));
            this.m_AmpVsCarrierGraph.SelectedMarker = 1;
            this.m_AmpVsCarrierGraph.SelectedTrace = 1;
            this.m_AmpVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsCarrierGraph.TabIndex = 2;
            this.m_AmpVsCarrierGraph.Title = "";
            this.m_AmpVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsCarrierGraph.YCenter = null;
            unitConversion2.CurrentUnit = ((Agilent.SA.Types.YUnitType)(Agilent.SA.Graph.GraphYUnitType.DB));
            this.m_AmpVsCarrierGraph.YUnitConversion = unitConversion2;
            // 
            // AmpvsFreqControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsCarrierGraph);
            this.Name = "AmpvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_AmpVsCarrierGraph, 0);
            this.ResumeLayout(false);
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drops all four cached trace references and releases the graph's trace resources; event
        /// subscriptions are left untouched.
        /// </summary>
        public void ReleaseResources()
        {
            m_AmpTrace = null;
            m_AmpTrace2 = null;

            m_AmpTraceStore = null;
            m_AmpTrace2Store = null;
            m_AmpVsCarrierGraph.Traces.ReleaseResources();
        }

        public void ControlActivate()
        {
            //---------------------------Controller-------------------------------
            // Marker
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Attached on every activation, matching the removal in ControlInactivate.
            dirtyMarkerParam.AfterValueChanged += m_dirtyMarkerHandler;
            // Called directly once so the marker visibility matches the current parameter value
            // before any change event arrives.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The X and Y scale parameters are subscribed only while m_eventCount is 0.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                // graph
                IDoubleParameter xRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter xScaleDivAmpVsParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter xRefPositionAmpVsParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                IBooleanParameter xAutoScalingAmpVsParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
                xRefValueAmpVsParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivAmpVsParam.AfterValueChanged += m_XScale_ChangedHandler;
                xRefPositionAmpVsParam.AfterValueChanged += m_XScale_ChangedHandler;
                xAutoScalingAmpVsParam.AfterValueChanged += m_XAutoScale_ChangedHandler;

                IDoubleParameter yRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter yScaleDivAmpVsParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter yRefPositionAmpVsParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter yAutoScalingAmpVsParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
                yRefValueAmpVsParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivAmpVsParam.AfterValueChanged += m_YScale_ChangedHandler;
                yRefPositionAmpVsParam.AfterValueChanged += m_YScale_ChangedHandler;
                yAutoScalingAmpVsParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        public void ControlInactivate()
        {
            //---------------------------Controller-------------------------------
            // Marker
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged -= m_dirtyMarkerHandler;

            // Cleared so that stale arrays are not drawn; DrawResults fetches them again from the
            // dictionary.
            m_AmpTrace = null;
            m_AmpTrace2 = null;
            m_AmpTraceStore = null;
            m_AmpTrace2Store = null;        

            // Removes the scale subscriptions only if ControlActivate added them.
            if (m_eventCount != 0)
            {
                m_eventCount--;
            IDoubleParameter xRefValueAmpVsParamSub = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
            IDoubleParameter xScaleDivAmpVsParamSub = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
            IEnumParameter xRefPositionAmpVsParamSub = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
            IBooleanParameter xAutoScalingAmpVsParamSub = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            xRefValueAmpVsParamSub.AfterValueChanged -= m_XScale_ChangedHandler;
            xScaleDivAmpVsParamSub.AfterValueChanged -= m_XScale_ChangedHandler;
            xRefPositionAmpVsParamSub.AfterValueChanged -= m_XScale_ChangedHandler;
            xAutoScalingAmpVsParamSub.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter yRefValueAmpVsParamSub = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            IDoubleParameter yScaleDivAmpVsParamSub = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
            IEnumParameter yRefPositionAmpVsParamSub = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
            IBooleanParameter yAutoScalingAmpVsParamSub = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            yRefValueAmpVsParamSub.AfterValueChanged -= m_YScale_ChangedHandler;
            yScaleDivAmpVsParamSub.AfterValueChanged -= m_YScale_ChangedHandler;
            yRefPositionAmpVsParamSub.AfterValueChanged -= m_YScale_ChangedHandler;
            yAutoScalingAmpVsParamSub.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        } // ControlInactivate() 

        public void DrawResults()
        {
            // When a key is missing, the previously cached reference is kept, which is null after
            // ControlInactivate or ReleaseResources.
            if (m_data.Contains("AmpvsCarrier"))
            {
                m_AmpTrace = m_data.SafeGet<SAListParameter<float>>("AmpvsCarrier");                
            }

            if (m_data.Contains("AmpvsCarrier2"))
            {
                m_AmpTrace2 = m_data.SafeGet<SAListParameter<float>>("AmpvsCarrier2");
            }

            // The enum's integer value is used directly as the FFT size and compared against 8192,
            // 16384 and 32768 below.
            int fftSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
            // Extended carrier mode takes the length from a fixed table, and any unlisted FFT size
            // falls back to the 8192 entry.
            if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
            {
                switch (fftSize)
                {
                    case 8192:
                        m_traceLength = 6913;
                        break;
                    case 16384:                        
                        m_traceLength = 13921;
                        break;
                    case 32768:
                        m_traceLength = 27841;
                        break;
                    default:
                        m_traceLength = 6913;
                        break;
                }
            }
            else
            {
                // Integer arithmetic multiplies before dividing. For example, 8192 gives 8192*213
                // = 1744896, then /256 = 6816, then +1 = 6817; 32768 gives 27265.
                m_traceLength = (fftSize * 213 / 256) + 1;                
            }

            // Must follow the length calculation, because OnTraceUpdated uses m_traceLength both
            // as the minimum source size and as the point count.
            OnTraceUpdated();          

            m_AmpVsCarrierGraph.MerValue.Size = new System.Drawing.Size(135, 28);
            m_AmpVsCarrierGraph.MerUnit.Location = new System.Drawing.Point(536, 24);
            m_AmpVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";

            // In MISO with TX2EqTX1, the readout follows MISODispType: TX1 shows the first value,
            // TX2 shows the second, and any other choice shows both, e.g. "1.23 / 0.98". All other
            // modes show only the first value.
            if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) &&
                m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.TX2EqTX1))
            {
                if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX1))
                {
                    m_AmpVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value.ToString("F2");
                }
                else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX2))
                {
                    m_AmpVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq2").Value.ToString("F2");
                }
                else
                {
                    m_AmpVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value.ToString("F2") + " / "
                        + m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq2").Value.ToString("F2");
                }
            }
            else
            {
                m_AmpVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value.ToString("F2");
            }

            m_AmpVsCarrierGraph.MerUnit.Text = " dB";
  
            // Segment count for the first data set follows the computed trace length.
            m_AmpVsCarrierGraph.CData[0].SegCount = m_traceLength;
            m_AmpVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_AmpVsCarrierGraph.CDraw.ShapeSize = 30;

            // Enables the average calculation and draws its line in the theme's normal annotation
            // colour.
            m_AmpVsCarrierGraph.CScale.IsAvgCalc = true;
            m_AmpVsCarrierGraph.CDraw.AvgColor = (Xsa.Presentation.BaseColor.Color)m_AmpVsCarrierGraph.Themes.NormalAnnotColor;
            m_AmpVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;

            m_AmpVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_AmpVsCarrierGraph.CData.XPointsPerSymbol = 1;            

            //code fixes for ESG carrier amptd vs freq result for dvbt
            if (m_AmpTrace != null)
            {
                // Valid-point counts are set only for traces whose source reference exists.
                m_AmpVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }
            if (m_AmpTrace2 != null)
            {
                m_AmpVsCarrierGraph.Traces[1].NumValidPoints = m_traceLength;
            }
               
            // When both the auto-tune and L1 decode error flags are true, live traces 0 and 1 are
            // hidden. Stored traces 2 and 3 keep the visibility OnTraceUpdated gave them.
            if ((bool)m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value && (bool)m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
            {
                m_AmpVsCarrierGraph.Traces[0].On = false;
                m_AmpVsCarrierGraph.Traces[1].On = false;
            }
            else
            {
                //T2 MISO
                if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) &&
                    m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.TX2EqTX1))
                {
                    // Visibility mirrors the readout: TX1 shows trace 0, TX2 shows trace 1, and
                    // any other display type shows both.
                    if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX1))
                    {
                        m_AmpVsCarrierGraph.Traces[0].On = true;
                        m_AmpVsCarrierGraph.Traces[1].On = false;
                    }else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX2))
                    {
                        m_AmpVsCarrierGraph.Traces[0].On = false;
                        m_AmpVsCarrierGraph.Traces[1].On = true;
                    }
                    else
                    {
                        m_AmpVsCarrierGraph.Traces[0].On = true;
                        m_AmpVsCarrierGraph.Traces[1].On = true;
                    }
                }
                else
                {
                    // Outside MISO TX2EqTX1 only the first live trace is shown.
                    m_AmpVsCarrierGraph.Traces[0].On = true;
                    m_AmpVsCarrierGraph.Traces[1].On = false;                   
                }
            }

            // Both axes are recomputed on each draw, so auto-scaled axes follow the newly loaded
            // data.
            ScaleX();
            ScaleY();
        } // DrawResults()

        private void OnTraceUpdated()
        {            
            // A trace is updated only when its source holds at least m_traceLength points. A
            // missing or shorter source leaves that graph trace with its previous data.
            if ((m_AmpTrace != null) && (m_AmpTrace.Value.Length >= m_traceLength))
            {
                int firstIndex = 0;
                m_AmpVsCarrierGraph.Traces[0].Update(firstIndex, 1, m_AmpTrace.Value, m_traceLength, m_traceLength);          
            }

            if ((m_AmpTrace2 != null) && (m_AmpTrace2.Value.Length >= m_traceLength))
            {
                int firstIndex = 0;
                m_AmpVsCarrierGraph.Traces[1].Update(firstIndex, 1, m_AmpTrace2.Value, m_traceLength, m_traceLength);
            }

            // Stored traces are considered only while the reference-display flag is on; otherwise
            // traces 2 and 3 are hidden.
            if (m_traceStoreShow.Value == true)
            {
                if (m_data.Contains("RefCFRTraceStore"))
                {
                    // If the key is absent, the reference cached on an earlier call is used, if
                    // any.
                    m_AmpTraceStore = m_data.SafeGet<SAListParameter<float>>("RefCFRTraceStore");
                }
                if (m_AmpTraceStore != null && m_AmpTraceStore.Value.Length >= m_traceLength)
                {
                    m_AmpVsCarrierGraph.Traces[2].Update(0, 1, m_AmpTraceStore.Value, m_traceLength, m_traceLength);                    
                    // Trace 2 is shown unless the display is MISO TX2EqTX1 showing TX2. This is
                    // the exact complement of trace 3's condition, so at most one stored trace is
                    // visible.
                    if (!m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) ||
                        !m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.TX2EqTX1) ||
                        !m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX2)
                        )
                    {
                        m_AmpVsCarrierGraph.Traces[2].On = true;
                    }
                    else
                    {
                        m_AmpVsCarrierGraph.Traces[2].On = false;
                    }
                }
                else
                {
                    // Hidden when the stored array is missing or shorter than the current trace
                    // length.
                    m_AmpVsCarrierGraph.Traces[2].On = false;                    
                }

                if (m_data.Contains("RefCFRTrace2Store"))
                {
                    m_AmpTrace2Store = m_data.SafeGet<SAListParameter<float>>("RefCFRTrace2Store");
                }
                if (m_AmpTrace2Store != null && m_AmpTrace2Store.Value.Length >= m_traceLength)
                {
                    m_AmpVsCarrierGraph.Traces[3].Update(0, 1, m_AmpTrace2Store.Value, m_traceLength, m_traceLength);                                        
                    if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) &&
                        m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.TX2EqTX1) &&
                        m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX2))
                    {
                        m_AmpVsCarrierGraph.Traces[3].On = true;
                    }
                    else
                    {
                        m_AmpVsCarrierGraph.Traces[3].On = false;
                    }
                }
                else
                {                    
                    // Same rule for the second stored trace.
                    m_AmpVsCarrierGraph.Traces[3].On = false;
                }
            }
            else
            {
                m_AmpVsCarrierGraph.Traces[2].On = false;
                m_AmpVsCarrierGraph.Traces[3].On = false;
            }
        }

        // - - - - - Controller Auto-Generated Event Handlers - - - - -
        public void XScale_Changed(object sender, EventArgs e)
        {
            // A manual X change from a parameter whose ToString contains "subcarr" turns
            // auto-scaling off. The auto handler is detached around that write so it does not also
            // queue an axis update.
            IBooleanParameter autoXScaleParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            if (sender.ToString().Contains("subcarr") && autoXScaleParameter.Value)
            {
                autoXScaleParameter.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                autoXScaleParameter.Value = false;
                autoXScaleParameter.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            // The axis update is queued through SafeBeginInvoke rather than run inside the
            // parameter event.
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                this.AdjustXScale();
            }));
        }

        /// <summary>
        /// Calls AdjustXScale, not ScaleX, so enabling X auto-scale does not recompute the
        /// full-width range here; ScaleX does that on the next DrawResults.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                this.AdjustXScale();
            }));

        }

        /// <summary>
        /// Same rule as the X handler, keyed on a sender whose ToString contains "dB".
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter autoYScaleParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            if (sender.ToString().Contains("dB") && autoYScaleParameter.Value)
            {
                autoYScaleParameter.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                autoYScaleParameter.Value = false;
                autoYScaleParameter.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                this.AdjustYScale();
            }));
        }

        /// <summary>
        /// Unlike the X handler, this calls ScaleY, so enabling Y auto-scale refits the axis to the
        /// current trace at once.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                this.ScaleY();
            }));

        }

        /// <summary>
        /// In auto mode, spans the X axis over every subcarrier index and writes the matching div
        /// and ref values back to the parameters. In manual mode, it applies the stored parameters.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter autoParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");            
            if (autoParameter.Value)
            {
                int fftSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
                int traceLength;
                if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
                {
                    switch (fftSize)
                    {
                        case 8192:
                            traceLength = 6913;
                            break;
                        case 16384:
                            traceLength = 13921;
                            break;
                        case 32768:
                            traceLength = 27841;
                            break;
                        default:
                            traceLength = 6913;
                            break;
                    }
                }
                else
                {
                    // Same length rule as DrawResults, recomputed here so ScaleX does not depend
                    // on m_traceLength.
                    traceLength = (fftSize * 213 / 256) + 1;
                }

                int xRefValue = 0;
                // The axis runs from 0 to length-1; for 6817 points, that is 0 to 6816.
                int xScaleDiv = traceLength-1;
                m_AmpVsCarrierGraph.SetUpXRange(xRefValue, xScaleDiv);
                m_AmpVsCarrierGraph.XLeftText.Value = xRefValue;
                m_AmpVsCarrierGraph.XRightText.Value = xScaleDiv;

                IDoubleParameter xRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter xScaleDivAmpVsParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter xRefPositionAmpVsParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");

                // The enum's integer value is used as a count of divisions.
                int xRefPosition = (int)xRefPositionAmpVsParam.Value;

                // Handlers are detached so these writes do not reach XScale_Changed, which would
                // switch auto-scaling off.
                xRefValueAmpVsParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivAmpVsParam.AfterValueChanged -= m_XScale_ChangedHandler;
                // Div is one tenth of the span, e.g. 6816/10 = 681.6. Ref becomes 0 plus div times
                // the reference position's integer value.
                xScaleDivAmpVsParam.Value = (double)(xScaleDiv - xRefValue) / 10;
                xRefValueAmpVsParam.Value = xRefValue + xScaleDivAmpVsParam.Value * xRefPosition;
                xRefValueAmpVsParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivAmpVsParam.AfterValueChanged += m_XScale_ChangedHandler;
                // Clears the old results, then redraws background and results with the new range.
                m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.CLEARRESULTS);
                m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.DRAWBACKGROUND | Xsa.Presentation.DrawEngineBase.RefreshType.DRAWRESULTS);
            }
            else
            {
                this.AdjustXScale();
            }
        }

        /// <summary>
        /// In auto mode, fits the Y axis to the trace being displayed and writes the resulting div
        /// and ref values back. In manual mode, it sets the axis style and applies the stored
        /// parameters.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter autoParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.LIN;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1.0;
           
            if (autoParameter.Value)
            {
                IDoubleParameter yRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter yScaleDivAmpVsParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter yRefPositionAmpVsParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");

                //T2 MISO
                SAListParameter<float> ampTrace;
                // The fitted trace is the second live trace only for MISO TX2EqTX1 showing TX2;
                // every other case uses the first.
                if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) &&
                    m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.TX2EqTX1))
                {
                    if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX1))
                    {
                        ampTrace = m_AmpTrace;                      
                    }
                    else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.TX2))
                    {
                        ampTrace = m_AmpTrace2;                        
                    }
                    else
                    {
                        ampTrace = m_AmpTrace;
                    }
                }
                else
                {
                    ampTrace = m_AmpTrace;
                }

                // With no data for the chosen trace, the method returns before touching parameters
                // or redrawing.
                if(ampTrace == null)
                {
                    return;
                }

                double max, min;
                int yRefPosition = (int)yRefPositionAmpVsParam.Value;
                // The starting bounds come from the current parameters. For example, ref -10, div
                // 2 and position 5 give max 0 and min -20, which CalcYMaxMin then adjusts against
                // the trace.
                max = yRefValueAmpVsParam.Value + yScaleDivAmpVsParam.Value * yRefPosition;
                min = yRefValueAmpVsParam.Value - yScaleDivAmpVsParam.Value * (10 - yRefPosition);

                GraphScale.CalcYMaxMin(ampTrace, ref max, ref min, 2);

                // Handlers are detached so writing div and ref does not switch Y auto-scaling off
                // through YScale_Changed.
                yRefValueAmpVsParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivAmpVsParam.AfterValueChanged -= m_YScale_ChangedHandler;
                // Div is a tenth of the fitted span, and ref is placed back at the same position.
                // For example, max 5, min -5 and position 5 give div 1 and ref 0.
                yScaleDivAmpVsParam.Value = (max - min) / 10;
                yRefValueAmpVsParam.Value = max - yScaleDivAmpVsParam.Value * yRefPosition;
                yRefValueAmpVsParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivAmpVsParam.AfterValueChanged += m_YScale_ChangedHandler;
                m_AmpVsCarrierGraph.SetUpYRange(min, max);

                UpdateYrefAnnot();

                m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.CLEARRESULTS);
                m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.DRAWBACKGROUND | Xsa.Presentation.DrawEngineBase.RefreshType.DRAWRESULTS);
            }
            else
            {
                m_AmpVsCarrierGraph.CScale.YStyle = YAxisType.VERTICAL;
                this.AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored X ref value, div and ref position through GraphScale, then redraws.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter xRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
            IDoubleParameter xScaleDivAmpVsParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
            IEnumParameter xRefPositionAmpVsParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");

            GraphScale.AdjustXScale(this.m_AmpVsCarrierGraph, xRefValueAmpVsParam.Value, xScaleDivAmpVsParam.Value,
                (XRefPosition)xRefPositionAmpVsParam.Value);
            m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.CLEARRESULTS);
            m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.DRAWBACKGROUND | Xsa.Presentation.DrawEngineBase.RefreshType.DRAWRESULTS);
        }

        /// <summary>
        /// Applies the stored Y parameters, with an extra path for the normalized state that
        /// offsets the axis by the normalize reference level.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            IDoubleParameter yScaleDivAmpVsParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
            IEnumParameter yRefPositionAmpVsParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");

            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.LIN;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1.0;

            IBooleanParameter normState = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            IEnumParameter yRefValueType = m_data.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag");

            if (normState.Value)
            {
                IDoubleParameter normalizeRefLevel = m_data.SafeGet<IDoubleParameter>("NormalizeRefLevel");
                IIntParameter normalizeRefPosition = m_data.SafeGet<IIntParameter>("NormalizeRefPosition");
                // When the flag says Reg, ref is loaded once from "NormalizeYRefValueReg" without
                // triggering YScale_Changed. The flag is then set to Norm so later calls keep the
                // current ref value.
                if (yRefValueType.Value.Equals(AdjustNormalizeYRefValueEnum.Reg))
                {
                    yRefValueAmpVsParam.AfterValueChanged -= m_YScale_ChangedHandler;
                    yRefValueAmpVsParam.Value = m_data.SafeGet<IDoubleParameter>("NormalizeYRefValueReg").Value;
                    yRefValueAmpVsParam.AfterValueChanged += m_YScale_ChangedHandler;

                    yRefValueType.Value = AdjustNormalizeYRefValueEnum.Norm;
                }

                // For example, ref 0, level -3, normalize position 10 and div 1 give max -3 and
                // min -13; position 0 gives max 7 and min -3.
                double max = yRefValueAmpVsParam.Value + normalizeRefLevel.Value + (10 - normalizeRefPosition.Value) * yScaleDivAmpVsParam.Value;
                double min = max - 10 * yScaleDivAmpVsParam.Value;
                m_AmpVsCarrierGraph.SetUpYRange(min, max);
                m_AmpVsCarrierGraph.YRef.UnitType = YUnitType.AMPLITUDE;
                // The annotation shows ref plus level, rounded to two decimals.
                double refValue = yRefValueAmpVsParam.Value + normalizeRefLevel.Value;
                m_AmpVsCarrierGraph.YRef.Value = Math.Round(refValue, 2);
            }
            else
            {
                // Without normalization, GraphScale sets the axis, and the annotation shows the
                // raw ref value.
                GraphScale.AdjustYScale(m_AmpVsCarrierGraph, yRefValueAmpVsParam.Value, yScaleDivAmpVsParam.Value,
                    (YRefPosition)yRefPositionAmpVsParam.Value);
                UpdateYrefAnnot();
            }

            m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.CLEARRESULTS);
            m_AmpVsCarrierGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.DRAWBACKGROUND | Xsa.Presentation.DrawEngineBase.RefreshType.DRAWRESULTS);
        }

        /// <summary>
        /// Copies the raw Y ref parameter into the graph's ref annotation as an amplitude value,
        /// without any normalize offset.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRefValueAmpVsParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            m_AmpVsCarrierGraph.YRef.UnitType = YUnitType.AMPLITUDE;
            m_AmpVsCarrierGraph.YRef.Value = yRefValueAmpVsParam.Value;
        }

        // - - - - - Controller - - - - -
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the queued delegate, so the visibility reflects its
            // value when the delegate runs rather than when the event fired.
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsCarrierGraph.DirtyMarker.Visible = dirtyMarkerParam.Value;

                // Invalidate(false) repaints the graph without invalidating its child controls.
                this.m_AmpVsCarrierGraph.Invalidate(false);      
            }));
        }

        // - - - - - Controller Auto-Generated Event Handlers - - - - -

        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Graticule visibility is copied from the parameter inside the queued delegate, so it
            // reflects the value when the delegate runs.
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                m_AmpVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            }));
        }
    }
}
