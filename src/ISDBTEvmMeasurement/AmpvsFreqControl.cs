/*
 * Draws an amplitude-versus-subcarrier trace, with an optional stored reference trace, for an
 * ISDB-T EVM measurement, reading all data and scale settings from the parent measurement's data
 * dictionary. The constructor builds the graph and hooks graticule changes; ControlActivate then
 * subscribes to the dirty-marker flag and, on its first pass, to the X and Y scale parameters,
 * while ControlInactivate undoes both and drops the cached traces. DrawResults derives the trace
 * length from segment count and mode, pushes data through OnTraceUpdated, then rescales both axes.
 * Scale parameter events defer ScaleX/ScaleY or AdjustXScale/AdjustYScale, and the scaling code
 * writes reference and division values back with the matching handlers detached so its own writes
 * do not re-trigger it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class AmpvsFreqControl : ResultControl
    {
        #region variable
        private IMeasurement            m_ParentMeas;                   //parent IMeasurement
        /// <summary>
        /// Source of every parameter and trace this control reads; taken from the parent
        /// measurement in the constructor and used by all later methods.
        /// </summary>
        private IDataDictionary         m_data;                         //Dictionary object from measurment
        
        private ISDBTEvmViewContainer            m_ParentDisplay;                //parent Display
        private SAListParameter<float>  m_AmpTrace;                     //Trace Values Parameter
        /// <summary>
        /// Reference trace shown as the second graph trace; only fetched while RefTraceDisplay is
        /// true.
        /// </summary>
        private SAListParameter<float>  m_AmpTraceStore;                //Trace Ref Values Parameter
        /// <summary>
        /// Gates the reference trace: when false, OnTraceUpdated turns trace 1 off and never reads
        /// the stored data.
        /// </summary>
        private IBooleanParameter       m_traceStoreShow;
        /// <summary>
        /// Point count for the main trace, set by DrawResults as segments times carriers per
        /// segment plus one; also sets the X range in ScaleX.
        /// </summary>
        private int                     m_traceLength;                  //Number of trace points
        /// <summary>
        /// Always reset to 0 in OnTraceUpdated, so the X range in ScaleX starts at 0.
        /// </summary>
        private int                     m_traceStart;                   //Trace object X Axis co-ordinate start
        private EventHandler            m_XScale_ChangedHandler;        //X Axis Event Handler changed for scaling
        private EventHandler            m_YScale_ChangedHandler;        //Y Axis Event Handler changed for scaling
        private EventHandler            m_XAutoScale_ChangedHandler;    //X Axis Event Handler Check for auto scaling
        private EventHandler            m_YAutoScale_ChangedHandler;    //Y Axis Event Handler Check for auto scaling
        /// <summary>
        /// Counts whether the scale handlers are attached: ControlActivate attaches them only while
        /// it is 0, ControlInactivate detaches only while it is non-zero.
        /// </summary>
        private int                     m_eventCount = 0;
        private System.EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;
        AnnotYDisplayAdapter m_annotYDisplayAdapter;
        /// <summary>
        /// Guards InitializeEvents and UnInitializeEvents so each connects or disconnects only when
        /// the state actually changes.
        /// </summary>
        private bool m_eventConnectionFlag = false;
        private System.ComponentModel.IContainer components = null;
        private DigitalVideoIqErrorVsSymbolGraph m_AmpVsCarrierGraph;

        /// <summary>
        /// One draw type per trace index, matching the two traces (measured and reference) that
        /// DrawResults passes to SetGraphType.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = 
{
	GraphDrawType.Line,
	GraphDrawType.Line};
        #endregion
        /// <summary>
        /// /Constructor Override
        /// </summary>
        /// <param name="parent">parent - parent IMeasurement</param>
        public AmpvsFreqControl(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Must run first: it creates m_AmpVsCarrierGraph, which every following line
            // configures.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Must be set before InitializeParameters and the annotation adapter, both of which
            // read the dictionary.
            m_data = m_ParentMeas.DataDictionary;
            AmpVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            AmpVsCarrierGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            AmpVsCarrierGraph.XAxisTitle.Width = 120;
            AmpVsCarrierGraph.YMin = 0.0f;
            AmpVsCarrierGraph.YRange = 5.0f;
            // Overrides the designer's trace count, since this runs after InitializeComponent;
            // only trace 0 (measured) and trace 1 (reference) are used.
            AmpVsCarrierGraph.NumOfTraces = 2;
            AmpVsCarrierGraph.YRef = new YDisplay("Y Ref", 120, 0, 0, 30);            
            AmpVsCarrierGraph.Title = "Amptd";
            // Formats each Y side annotation with two decimals, one entry per Y graticule
            // division.
            for (int i = 0; i < AmpVsCarrierGraph.Graticule.YDivision; i++)
            {
                AmpVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }
            //Defining the event and attaching it to their Event Handlers
            m_XScale_ChangedHandler         = new EventHandler(XScale_Changed);     
            m_YScale_ChangedHandler         = new EventHandler(YScale_Changed);              
            m_XAutoScale_ChangedHandler     = new EventHandler(XAutoScale_Changed);  
            m_YAutoScale_ChangedHandler     = new EventHandler(YAutoScale_Changed); 
            m_dirtyMarkerHandler            = new EventHandler(dirtyMarker_ValueChanged);
            // Needs m_ParentDisplay, because the graticule handler is registered through its event
            // connection manager.
            InitializeParameters();
            m_annotYDisplayAdapter = new AnnotYDisplayAdapter(this, m_data);
            // Positions the three label controls used to show the peak-to-peak value written by
            // DrawResults.
            AmpVsCarrierGraph.MerLabel.Location = new System.Drawing.Point(361, 20);
            AmpVsCarrierGraph.MerValue.Location = new System.Drawing.Point(403, 18);
            AmpVsCarrierGraph.MerUnit.Location = new System.Drawing.Point(456, 22);
            AmpVsCarrierGraph.MerLabel.Visible = true;
            AmpVsCarrierGraph.MerValue.Visible = true;
            AmpVsCarrierGraph.MerUnit.Visible = true;

            /* Assigns Default Result Graph and Cal Graph objects */
            DefaultGraph = AmpVsCarrierGraph;
        }

        /// <summary>
        /// Designer layout of the control
        /// </summary>
        private void InitializeComponent()
        {
            UnitConversion unitConversion1 = new UnitConversion();
            this.m_AmpVsCarrierGraph = new DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsCarrierGraph
            // 
            this.m_AmpVsCarrierGraph.AllowDrop = true;
            this.m_AmpVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsCarrierGraph.AnnotationOn = true;
            this.m_AmpVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AmpVsCarrierGraph.AnnXNumberType = NumberType.Normal;
            this.m_AmpVsCarrierGraph.AnnXTitle = "";
            this.m_AmpVsCarrierGraph.AnnXVisible = false;
            this.m_AmpVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_AmpVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AmpVsCarrierGraph.AnnYNumberType = NumberType.Normal;
            this.m_AmpVsCarrierGraph.AnnYTitle = "";
            this.m_AmpVsCarrierGraph.AnnYVisible = false;
            this.m_AmpVsCarrierGraph.BackColor = System.Drawing.Color.Black;
            this.m_AmpVsCarrierGraph.BorderStyle = BorderType.None;
            this.m_AmpVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.DataCount = 18;
            this.m_AmpVsCarrierGraph.DataXUnit = "";
            this.m_AmpVsCarrierGraph.DataYUnit = "";
            this.m_AmpVsCarrierGraph.DebugMask = 0;
            this.m_AmpVsCarrierGraph.DebugName = "";
            this.m_AmpVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_AmpVsCarrierGraph.DrawBarType = BarDrawType.Normal;
            this.m_AmpVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsCarrierGraph.DrawGraphType = GraphDrawType.Line;
            this.m_AmpVsCarrierGraph.DrawLimit = DrawLimitType.None;
            this.m_AmpVsCarrierGraph.DrawLineWidth = 0F;
            this.m_AmpVsCarrierGraph.DrawPointType = PointDrawType.Dot;
            this.m_AmpVsCarrierGraph.DrawShapeSize = 180;
            this.m_AmpVsCarrierGraph.DrawShapeType = ShapeDrawType.Circle;
            this.m_AmpVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AmpVsCarrierGraph.DrawSymPilotShape = StateType.Circle;
            this.m_AmpVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymStateShape = StateType.Circle;
            this.m_AmpVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymType = SymbolDrawType.Dot;
            this.m_AmpVsCarrierGraph.GraticuleOn = true;
            this.m_AmpVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AmpVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AmpVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsCarrierGraph.GridBorderStyle = BorderType.None;
            this.m_AmpVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AmpVsCarrierGraph.GridLineWidth = 1F;
            this.m_AmpVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.GridVisible = true;
            this.m_AmpVsCarrierGraph.GridXLineType = GridDrawType.Dot;
            this.m_AmpVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_AmpVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.GridYLineType = GridDrawType.Dot;
            this.m_AmpVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.IsChanged = false;
            this.m_AmpVsCarrierGraph.IsCustomerMarker = false;
            this.m_AmpVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_AmpVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AmpVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsCarrierGraph.MkrsCount = 0;
            this.m_AmpVsCarrierGraph.MkrShape = MkrShapeType.Diamond;
            this.m_AmpVsCarrierGraph.MkrsIsCustom = true;
            this.m_AmpVsCarrierGraph.MkrVisible = false;
            this.m_AmpVsCarrierGraph.Name = "m_AmpVsCarrierGraph";
            this.m_AmpVsCarrierGraph.NumHDisplayLines = 2;
            this.m_AmpVsCarrierGraph.NumOfTraces = 18;
            this.m_AmpVsCarrierGraph.SclXCoordinate = XCoordType.Linear;
            this.m_AmpVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_AmpVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_AmpVsCarrierGraph.SclXStyle = XAxisType.Linear;
            this.m_AmpVsCarrierGraph.SclYCoordinate = YCoordType.Linear;
            this.m_AmpVsCarrierGraph.SclYMax = 0D;
            this.m_AmpVsCarrierGraph.SclYMin = -120D;
            this.m_AmpVsCarrierGraph.SclYStyle = YAxisType.Linear;
            this.m_AmpVsCarrierGraph.SelectedMarker = 1;
            this.m_AmpVsCarrierGraph.SelectedTrace = 1;
            this.m_AmpVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsCarrierGraph.TabIndex = 3;
            this.m_AmpVsCarrierGraph.Title = "";
            this.m_AmpVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = YUnitType.dB;
            this.m_AmpVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // AmpvsFreqControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsCarrierGraph);
            this.Name = "AmpvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_AmpVsCarrierGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // components is the designer container; only it is disposed here before the base class
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Overidden Initialize Events Method
        /// Also Connect events to graphs
        /// </summary>
        protected override void InitializeEvents()
        {
            // Connecting twice would double-subscribe the base and annotation events, so the flag
            // makes repeated calls no-ops.
            if (m_eventConnectionFlag == false)
            {
                m_eventConnectionFlag = true;
                // Events are connected under the data object's sync root so the connection does
                // not interleave with other code holding that lock.
                lock (DataObject.SyncRoot)
                {
                    base.InitializeEvents();
                    m_annotYDisplayAdapter.ConnectEvents();
                }
            }
        }
        /// <summary>
        /// Overidden UnInitialize Events Method
        /// Also Disconnect events to graphs
        /// </summary>
         protected override void UnInitializeEvents()
        {
            // Mirror of InitializeEvents: only disconnects when a prior connect set the flag.
            if (m_eventConnectionFlag == true)
            {
                m_eventConnectionFlag = false;
                lock (DataObject.SyncRoot)
                {
                    base.UnInitializeEvents();
                    m_annotYDisplayAdapter.DisconnectEvents();
                }
            }
        }
        /// <summary>
        /// Method to read dynamic graph params and attach events in to it
        /// </summary>
        private void InitializeParameters()
        {
            // Graticule visibility is tracked through the display's connection manager rather than
            // a direct subscription, so its lifetime follows the display.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, new EventHandler(OnGraticuleUpdated));

            // Read once here; its current value is checked on each OnTraceUpdated call.
            m_traceStoreShow = m_data.SafeGet<IBooleanParameter>("RefTraceDisplay");
        }

        /// <summary>
        /// Release Resources Method
        /// </summary>
        public void ReleaseResources()
        {
            // Drops cached trace parameters so the next DrawResults must fetch them again, then
            // releases the graph's trace storage.
            m_AmpTrace = null;
            m_AmpTraceStore                 = null;           
            AmpVsCarrierGraph.Traces.ReleaseResources();
        }
        /// <summary>
        /// Activate Method - calls at first invoke.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Calls the handler once directly so the dirty marker matches the current flag without
            // waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);            

            // Scale handlers are attached only on the first activation; later calls while the
            // count is non-zero skip this block.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                IDoubleParameter XRefValue          = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter XScaleDiv          = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter   XRefPosition       = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                IBooleanParameter XAutoScaling      = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                // Any of reference value, scale per division or reference position changing
                // triggers XScale_Changed; the auto-scale flag has its own handler.
                XRefValue.AfterValueChanged         += m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged         += m_XScale_ChangedHandler;
                XRefPosition.AfterValueChanged      += m_XScale_ChangedHandler;
                XAutoScaling.AfterValueChanged      += m_XAutoScale_ChangedHandler;

                IDoubleParameter YRefValue          = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YScaleDiv          = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPosition         = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter YAutoScaling      = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
                // Y side follows the same pattern, using the Log AMP vs subcarrier parameters.
                YRefValue.AfterValueChanged         += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged         += m_YScale_ChangedHandler;
                YRefPosition.AfterValueChanged      += m_YScale_ChangedHandler;
                YAutoScaling.AfterValueChanged      += m_YAutoScale_ChangedHandler;     
            }           

           
        }      
        /// <summary>
        /// Inactivate Method -Calls on closing of active display.
        /// </summary>
        public void ControlInactivate()
        {
            // Undoes ControlActivate: detaches the dirty-marker handler and clears the cached
            // traces so stale data is not redrawn.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_AmpTrace = null;
            m_AmpTraceStore = null;
            
            // Only detaches when ControlActivate attached, keeping the count at 0 or 1.
            if (m_eventCount != 0)
            {
                m_eventCount--;
                IDoubleParameter XRefValue          = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter XScaleDiv          = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter   XRefPosition       = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                IBooleanParameter XAutoScaling      = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                XRefValue.AfterValueChanged         -= m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged         -= m_XScale_ChangedHandler;
                XRefPosition.AfterValueChanged      -= m_XScale_ChangedHandler;
                XAutoScaling.AfterValueChanged      -= m_XAutoScale_ChangedHandler;

                IDoubleParameter YRefValue          = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YScaleDiv          = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPosition         = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter YAutoScaling      = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
                YRefValue.AfterValueChanged         -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged         -= m_YScale_ChangedHandler;
                YRefPosition.AfterValueChanged      -= m_YScale_ChangedHandler;
                YAutoScaling.AfterValueChanged      -= m_YAutoScale_ChangedHandler;
            }            
        }
        /// <summary>
        /// Method for Drawing values 
        /// </summary>
        public void DrawResults()
        {
            // If the result is absent, m_AmpTrace keeps its previous value, which is null after
            // ControlInactivate or ReleaseResources.
            if (m_data.Contains("AmpvsCarrier"))
            {
                m_AmpTrace = m_data.SafeGet<SAListParameter<float>>("AmpvsCarrier");
            }
           
            // Segment count multiplies the per-segment carrier count below to give the total X
            // points.
            int segNum = m_data.SafeGet<IIntParameter>("Segment Num").Value;
            int carrierNum;

            // set carrier number per segment according to mode
            switch ((ISDBTEvmMeaurment.Mode)(m_data.SafeGet<IEnumParameter>("Mode").Value))
            {
                case ISDBTEvmMeaurment.Mode.Mode1:          //for mode 1
                    {
                        carrierNum = 108;              
                        break;
                    }
                case ISDBTEvmMeaurment.Mode.Mode2:          //for mode 2
                    {
                        carrierNum = 216;
                        break;
                    }
                case ISDBTEvmMeaurment.Mode.Mode3:          //for mode 3
                default:
                    {
                        carrierNum = 432;
                        break;
                    }
            }
            
           // Set carrier number as m_traceLength
            m_traceLength = segNum * carrierNum + 1;

            // Loads trace data before the graph settings below, so the length just computed is the
            // one applied to both traces.
            OnTraceUpdated();
            AmpVsCarrierGraph.MerLabel.Text  = "Pk-Pk: ";
            // Peak-to-peak value is read fresh on each draw and shown with two decimals beside the
            // graph title.
            AmpVsCarrierGraph.MerValue.Text  = m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value.ToString("F2");
            AmpVsCarrierGraph.MerUnit.Text   = " dB";
            // Segment count for the first data channel equals the full trace length.
            AmpVsCarrierGraph.CData[0].SegCount = m_traceLength; ;
            AmpVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            // Turns on average calculation; the average line is drawn in the theme's normal
            // annotation colour at width 1.5.
            AmpVsCarrierGraph.CScale.IsAvgCalc = true;
            AmpVsCarrierGraph.CDraw.AvgColor = AmpVsCarrierGraph.Themes.NormalAnnotColor;
            AmpVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;

            AmpVsCarrierGraph.CData.PointsPerSymbol = 1;
            AmpVsCarrierGraph.CData.XPointsPerSymbol = 1;
  
            // Valid-point count is only set when a trace exists; otherwise trace 0 keeps its
            // earlier count.
            if (m_AmpTrace != null)
            {
                AmpVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }
            // Trace 0 is switched on even with no data, unlike trace 1 whose state OnTraceUpdated
            // decides.
            AmpVsCarrierGraph.Traces[0].On = true;
            /*scaling*/
            ScaleX();
            ScaleY();
        }
       
        /// <summary>
        /// Update graph with parameter data
        /// </summary>
        private void OnTraceUpdated()
        {
            m_traceStart = 0;
            // Data is only pushed when the array holds at least m_traceLength values; a shorter
            // array leaves the graph's previous contents in place.
            if (m_AmpTrace != null && m_AmpTrace.Value.Length >= m_traceLength)
            {
                AmpVsCarrierGraph.Traces[0].Update(m_traceStart, 1, m_AmpTrace.Value, m_traceLength, m_traceLength);
            }

            // Reference trace is styled and refreshed only when its display flag is set; otherwise
            // it is switched off.
            if (m_traceStoreShow.Value)
            {
                AmpVsCarrierGraph.Traces[1].NormalColor = System.Drawing.Color.FromArgb(180, 40, 210);
                AmpVsCarrierGraph.Traces[1].OnePointLine = false;
                // If the stored reference is absent, the earlier m_AmpTraceStore is reused, which
                // may be null.
                if (m_data.Contains("RefCFRTraceStore"))
                {
                    m_AmpTraceStore = m_data.SafeGet<SAListParameter<float>>("RefCFRTraceStore");
                }

                // Same length rule as the main trace; a missing or short reference hides trace 1
                // instead of drawing partial data.
                if (m_AmpTraceStore != null && m_AmpTraceStore.Value.Length >= m_traceLength)
                {
                    AmpVsCarrierGraph.Traces[1].Update(m_traceStart, 1, m_AmpTraceStore.Value, m_traceLength, m_traceLength);
                    AmpVsCarrierGraph.Traces[1].On = true;
                }
                else
                {
                    AmpVsCarrierGraph.Traces[1].On = false;
                }
            }
            else
            {
                AmpVsCarrierGraph.Traces[1].On = false;
            }
            
        }
        /// <summary>
        /// Gets called on change on Graph values 
        /// </summary>
        /// <param name="sender">sender - control</param>
        /// <param name="e">e - value changed</param>
        public void XScale_Changed(object sender, EventArgs e)
        {                  
            // A manual scale change should leave auto scaling; the flag is turned off with its own
            // handler detached so XAutoScale_Changed does not run ScaleX on top of this
            // adjustment.
            IBooleanParameter XAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            // Only senders whose string form contains "subcarr" switch auto scaling off; other
            // senders just trigger the re-adjustment.
            if (sender.ToString().Contains("subcarr") && XAutoScaling.Value)
            {
                XAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XAutoScaling.Value = false;
                XAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            // The rescale is deferred through ControlsHelper.SafeBeginInvoke rather than run
            // inside the parameter event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { AdjustXScale(); }));            
            
        }
        /// <summary>
        /// Auto-scale flag changed: ScaleX either recomputes from the trace length or applies the
        /// manual settings.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { ScaleX(); }));
        }
        /// <summary>
        /// Y counterpart of XScale_Changed; here the sender's string form must contain "dB" to
        /// switch Y auto scaling off.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {                      
            IBooleanParameter YAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            if (sender.ToString().Contains("dB") && YAutoScaling.Value)
            {
                YAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YAutoScaling.Value = false;
                YAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { AdjustYScale(); }));            
        }
        /// <summary>
        /// Y auto-scale flag changed: ScaleY recomputes from data or falls back to AdjustYScale.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { ScaleY(); }));
        }
        /// <summary>
        /// Set X-axis of graph 
        /// </summary>
        private void ScaleX()
        {           
            IBooleanParameter XAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            // Auto scaling fits the axis to the whole trace; otherwise the stored reference value,
            // division and position are applied by AdjustXScale.
            if (XAutoScaling.Value)
            {
                //calculates X_Max using Trace length and adjust the scale                    
                int minX = m_traceStart;
                // Example: m_traceLength 1405 gives minX 0 and maxX 1404.
                int maxX = m_traceStart + m_traceLength - 1;              

                AmpVsCarrierGraph.SetUpXRange(minX, maxX);
                AmpVsCarrierGraph.XLeftText.Value = minX;
                AmpVsCarrierGraph.XRightText.Value = maxX;
                IDoubleParameter XRefValue          = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter XScaleDiv          = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter   XRefPosition       = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");

                // Handlers are detached while writing back the computed values, so these writes do
                // not re-enter XScale_Changed and trigger another adjustment.
                XRefValue.AfterValueChanged         -= m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged         -= m_XScale_ChangedHandler;
                
                // Ten divisions across the range: 1404 / 10 = 140.4 per division; if the position
                // value casts to 5, the reference becomes 0 + 140.4 * 5 = 702.
                double xScaleDivFreq                = (((double)maxX - (double)minX)) / 10;
                double xRefValueFreq                = minX + xScaleDivFreq * (int)XRefPosition.Value;
                XScaleDiv.Value                     = xScaleDivFreq;
                XRefValue.Value                     = xRefValueFreq;

                XRefValue.AfterValueChanged         += m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged         += m_XScale_ChangedHandler;
           

                // Both a normal and a forced refresh are issued after every scale change in this
                // control.
                AmpVsCarrierGraph.Refresh(RefreshType.Normal);
                AmpVsCarrierGraph.Refresh(RefreshType.Force);
            }
            else
            {
                AdjustXScale();
            }
        }
        /// <summary>
        /// Set Y-axis of graph 
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter YAutoScaling      = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            // Linear coordinates with a scale factor of 1 are reset before either branch, so
            // values are plotted as stored.
            AmpVsCarrierGraph.CScale.YCoordinate    = YCoordType.Linear;
            AmpVsCarrierGraph.CScale.YScaleFactor   = 1.0;
            if (YAutoScaling.Value)
            {
                IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
           
                // Without trace data there is nothing to fit, so the axis is left unchanged and no
                // parameters are written.
                if (m_AmpTrace == null)  
                    return;
 
                double dYMax, dYMin;
                // Starting limits from the current settings: with reference 0, 0.5 per division
                // and position value 0, max is 0 and min is 0 - 0.5 * 10 = -5.
                dYMax = YRefValue.Value + YScaleDiv.Value * (int)YRefPosition.Value;
                dYMin = YRefValue.Value - YScaleDiv.Value * (10 - (int)YRefPosition.Value);
                // Both limits are passed by reference so GraphScale.CalcYMaxMin can update them
                // from the trace data.
                GraphScale.CalcYMaxMin(m_AmpTrace, ref dYMax, ref dYMin, 2);
                AmpVsCarrierGraph.SetUpYRange(dYMin, dYMax);

                YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // Converts the fitted limits back into settings: ten divisions across the range,
                // and the reference placed at the division given by the position, the inverse of
                // the formulas above.
                YScaleDiv.Value = (dYMax - dYMin) / 10;
                YRefValue.Value = dYMax - YScaleDiv.Value * (int)YRefPosition.Value;

                YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                // Keeps the Y reference annotation in step with the value just written, since the
                // handler was detached during that write.
                UpdateYrefAnnot();
                
                AmpVsCarrierGraph.Refresh(RefreshType.Normal);
                AmpVsCarrierGraph.Refresh(RefreshType.Force);
            }
            else
            {
                // Manual mode applies the stored settings through AdjustYScale, which also handles
                // normalization.
                AmpVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                AdjustYScale();
            }
        }       

        /// <summary>
        /// Adjust graph settings based on measurment parameter changes
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter XRefValue      = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
            IDoubleParameter XScaleDiv      = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
            IEnumParameter   XRefPosition   = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
            // Maps reference value, per-division scale and position onto the graph's X axis
            // through the shared GraphScale helper.
            GraphScale.AdjustXScale(AmpVsCarrierGraph, XRefValue.Value, XScaleDiv.Value, (XRefPosition)(XRefPosition.Value));
            AmpVsCarrierGraph.Refresh(RefreshType.Normal);
            AmpVsCarrierGraph.Refresh(RefreshType.Force);
        
        }
        /// <summary>
        /// Adjust graph settings based on measurment parameter changes
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter YRefValue      = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            IDoubleParameter YScaleDiv      = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
            IEnumParameter   YRefPosition   = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
            AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            AmpVsCarrierGraph.CScale.YScaleFactor = 1.0;

            IBooleanParameter normalizeState = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            IEnumParameter normalYRefValueState = m_data.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag");
            // With normalization on, the range is built around the reference plus the normalize
            // reference level instead of through GraphScale.AdjustYScale.
            if (normalizeState.Value)
            {
                IDoubleParameter normalizeYRefValue = m_data.SafeGet<IDoubleParameter>("NormalizeRefLevel");
                IIntParameter normalYRefValueposition = m_data.SafeGet<IIntParameter>("NormalizeRefPosition");
                // One-time step: copies the register value into the Y reference with its handler
                // detached, then sets the flag to toNormalizeYRef so later calls skip the copy
                // until the flag is set back.
                if(normalYRefValueState.Value.Equals(AdjustNormalizeYRefValueEnum.toMeasuredYRef)) //adjust yref to measurment yref according to yref position
                {
                    YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                    YRefValue.Value = m_data.SafeGet<IDoubleParameter>("NormalizeYRefValueReg").Value;
                    YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                    normalYRefValueState.Value = AdjustNormalizeYRefValueEnum.toNormalizeYRef;
                }

                // Example: reference 0, normalize level 2, normalize position 5 and 1 per division
                // give max 0 + 2 + 5 * 1 = 7 and min 7 - 10 = -3.
                double maxValue = YRefValue.Value + normalizeYRefValue.Value 
                    + (10 - normalYRefValueposition.Value) * YScaleDiv.Value;
                double minValue = maxValue - 10 * YScaleDiv.Value;
                AmpVsCarrierGraph.SetUpYRange(minValue, maxValue);
               
                AmpVsCarrierGraph.YRef.UnitType = YUnitType.spectralDensity;
                // The annotation shows the combined reference rounded to two decimals, e.g. 0 + 2
                // = 2.00.
                double normalizeYRef = YRefValue.Value + normalizeYRefValue.Value;
                AmpVsCarrierGraph.YRef.Value =
                    System.Math.Round(normalizeYRef, 2);
            }
            else
            {              
                
                // Without normalization the generic helper sets the range and the annotation shows
                // the plain reference value.
                GraphScale.AdjustYScale(AmpVsCarrierGraph, YRefValue.Value, YScaleDiv.Value, (YRefPosition)(YRefPosition.Value));
                UpdateYrefAnnot();
            }
            AmpVsCarrierGraph.Refresh(RefreshType.Normal);
            AmpVsCarrierGraph.Refresh(RefreshType.Force);
        }

        /// <summary>
        /// Shows the current Y reference parameter in the graph's reference annotation; called
        /// after auto or manual Y scaling outside normalization.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            AmpVsCarrierGraph.YRef.UnitType = YUnitType.spectralDensity;
            AmpVsCarrierGraph.YRef.Value = YRefValue.Value;
        }

        /// <summary>
        /// Re-reads the flag inside the deferred call, so the marker shows the value current when
        /// the call runs, then invalidates the graph to redraw it.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                AmpVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                AmpVsCarrierGraph.Invalidate(false);
            }));
        }
        /// <summary>
        /// Event Change of Graticule.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event arguments.</param>
        public void OnGraticuleUpdated(object sender, System.EventArgs e)
        {
            // Copies the graticule parameter onto the graph through a deferred call, since this
            // handler fires from the parameter change.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                AmpVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            }));
        }

        public Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph AmpVsCarrierGraph { get { return m_AmpVsCarrierGraph; } }

        public delegate void AdjustScale();
    }
}
