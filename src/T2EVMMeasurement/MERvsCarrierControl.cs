/*************************************************************
 * 
 * DVB-T2 Measurement MER vs. Freqency Result Draw code.
 * 
 * Description: Definition of the class that display the MER vs. Frequency
 *				The derived class from VSAResultControl. The main work are:
 *				(1) MER vs. Frequency Results Draw Logic
 *				
 *************************************************************/


using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Exceptions;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Agilent.SA.InstInterfaces;

using Xsa.Presentation.DrawEngineBase;

using FmtVariables = Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;
using System.Linq;

// All measurement code is packaged in this name space
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    using YCoordType = Agilent.SA.Graph.DrawEngine.YCoordType;
    using YAxisType = Agilent.SA.Graph.DrawEngine.YAxisType;
    /// <summary>
    /// Adds a control to be used in Trace display configuration
    /// </summary>
    /// <remarks></remarks>
    [System.ComponentModel.DesignerCategory("")]
    public class MERvsCarrierControl : ResultControl
    {
        #region local variables
        /// <summary>
        /// required  designer variable, inherit components :IContainer
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Needed for knowing which measurement we're in.
        /// </summary>
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Data dictionary of the parent measurement. Every parameter this control reads or writes
        /// is fetched from it by name through SafeGet, including scale settings, mode flags and
        /// trace lists.
        /// </summary>
        private IDataDictionary m_data;       
        /// <summary>
        /// Owning view container. Here it is used only for its EventConnectionManager, which
        /// carries the graticule subscription.
        /// </summary>
        private T2EVMViewContainer m_ParentDisplay;

        /// <summary>
        /// Trace values currently plotted: the "MERvsCarrier" list when YScaleType is Log,
        /// otherwise the "EVMvsCarrier" list. It stays null until DrawResults finds "MERvsCarrier"
        /// in the dictionary. ControlInactivate and ReleaseResources set it back to null. While it
        /// is null, the trace is not updated and automatic Y scaling returns early.
        /// </summary>
        private SAListParameter<float> m_MERvsCarrier;
        /// <summary>
        /// Number of points drawn. DrawResults recomputes it from FFTSize and Carrier Mode before
        /// OnTraceUpdated reads it; for example a normal-mode FFT size of 8192 gives 8192 * 213 /
        /// 256 + 1 = 6817.
        /// </summary>
        private int m_traceLength;

        /// <summary>
        /// Event handler
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        /// <summary>
        /// Event handler
        /// </summary>
        private EventHandler m_YScale_ChangedHandler;
        /// <summary>
        /// Event handler
        /// </summary>
        private EventHandler m_XAutoScale_ChangedHandler;
        /// <summary>
        /// Event handler
        /// </summary>
        private EventHandler m_YAutoScale_ChangedHandler;
        /// <summary>
        /// Event handler
        /// </summary>
        private EventHandler m_ScaleTypeValueChanged;
        /// <summary>
        /// event contrl Count
        /// </summary>
        private int m_eventCount = 0;

        /// <summary>
        /// Quad graph this control is attached to
        /// </summary>
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_MERVsCarrierGraph;

        /// <summary>
        /// Graticule on/off parameter
        /// </summary>        
        protected IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// Handler for the "DirtyMarker" parameter. It is kept in a field so ControlInactivate
        /// removes the same delegate that ControlActivate added.
        /// </summary>
        EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Constructor, sets up member variables
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="display"></param>
        /// <remarks></remarks>
        public MERvsCarrierControl(IMeasurement parent, T2EVMViewContainer display)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Both references must be set before InitializeParameters runs below, because it reads
            // m_data and m_ParentDisplay.
            m_ParentMeas = parent;            
            m_ParentDisplay = display;

            //Needed to allow using ((IDataContainer)m_ParentMeas).DataDictionary
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            //***set up Error Vector vs subcarrier index here*****            
            m_MERVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            // The graph object only exists after InitializeComponent has run, so every axis
            // setting from here on has to follow that call.
            m_MERVsCarrierGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_MERVsCarrierGraph.XAxisTitle.Width = 120;
            m_MERVsCarrierGraph.XAxisTitle.Height = 30;


            // These assignments override the designer values; for example the designer sets 18
            // traces, and only one is used here.
            this.m_MERVsCarrierGraph.YMin = 0;
            this.m_MERVsCarrierGraph.YRange = 5;
            this.m_MERVsCarrierGraph.NumOfTraces = 1;
            this.m_MERVsCarrierGraph.YRef = new Agilent.SA.Graph.YDisplay("Y Ref", 0, 20, 0, 30);

            // Initial title only; DrawResults replaces it with "MER" or "EVM" on each redraw
            // according to YScaleType.
            this.m_MERVsCarrierGraph.Title = "MER";
            // Gives every Y-side division annotation two decimal places; the loop runs once per Y
            // division reported by the graticule.
            for (int i = 0; i < this.m_MERVsCarrierGraph.Graticule.YDivision; i++)
            {
                this.m_MERVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Add handler to be notified of X scale changes           
            m_XScale_ChangedHandler = new EventHandler(this.XScale_Changed);

            // Add handler to be notified of Y scale changes
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);

            // Add handler to be notified of X Auto Scale changes
            m_XAutoScale_ChangedHandler = new EventHandler(this.XAutoScale_Changed);

            // Add handler to be notified of Y Auto Scale changes
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);

            //dirty marker handler
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // Each handler delegate is created once and kept in a field. The += and -= pairs in
            // ControlActivate, ControlInactivate and the scaling methods then always refer to the
            // same instances.
            this.m_ScaleTypeValueChanged = new EventHandler(ScaleType_ValueChanged);

            // Must follow the assignments above: it needs m_data for the lookup and
            // m_ParentDisplay for the event connection.
            InitializeParameters();

            DefaultGraph = m_MERVsCarrierGraph;
        }

        /// <summary>
        /// Looks up the shared graticule switch and registers OnGraticuleUpdated for it through the
        /// display's EventConnectionManager. Unlike the scale handlers, this subscription is not
        /// touched by ControlActivate or ControlInactivate.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);            
        }

        /// <summary>
        /// Read-only access to the graph for callers that need it directly rather than through
        /// DefaultGraph.
        /// </summary>
        public IqErrorVsSymbolGraph MERVsCarrierGraph
        {
            get { return this.m_MERVsCarrierGraph; }
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_MERVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_MERVsCarrierGraph
            // 
            this.m_MERVsCarrierGraph.AllowDrop = true;
            this.m_MERVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_MERVsCarrierGraph.AnnotationOn = true;
            this.m_MERVsCarrierGraph.AnnXColor = Color.White;
            this.m_MERVsCarrierGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.Display;
            this.m_MERVsCarrierGraph.AnnXTitle = "";
            this.m_MERVsCarrierGraph.AnnXVisible = false;
            this.m_MERVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_MERVsCarrierGraph.AnnYColor = Color.White;
            this.m_MERVsCarrierGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.Display;
            this.m_MERVsCarrierGraph.AnnYTitle = "";
            this.m_MERVsCarrierGraph.AnnYVisible = false;
            this.m_MERVsCarrierGraph.BackColor = Color.Black;
            this.m_MERVsCarrierGraph.BorderStyle = Graph.DrawEngine.BorderType.None;
            this.m_MERVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_MERVsCarrierGraph.DataCount = 18;
            this.m_MERVsCarrierGraph.DataXUnit = "";
            this.m_MERVsCarrierGraph.DataYUnit = "";
            this.m_MERVsCarrierGraph.DebugMask = 0;
            this.m_MERVsCarrierGraph.DebugName = "";
            this.m_MERVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MERVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_MERVsCarrierGraph.DrawAltColor = Color.Red;
            this.m_MERVsCarrierGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.FullBar;
            this.m_MERVsCarrierGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_MERVsCarrierGraph.DrawGraphType = Graph.DrawEngine.GraphDrawType.YLines;
            this.m_MERVsCarrierGraph.DrawLimit = Graph.DrawEngine.DrawLimitType.None;
            this.m_MERVsCarrierGraph.DrawLineWidth = 0F;
            this.m_MERVsCarrierGraph.DrawPointType = Graph.DrawEngine.PointDrawType.Points;
            this.m_MERVsCarrierGraph.DrawShapeSize = 180;
            this.m_MERVsCarrierGraph.DrawShapeType = Graph.DrawEngine.ShapeDrawType.Normal;
            this.m_MERVsCarrierGraph.DrawSymColor = Color.Lime;
            this.m_MERVsCarrierGraph.DrawSymPilotShape = Graph.DrawEngine.StateType.Plus;
            this.m_MERVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymStateShape = Graph.DrawEngine.StateType.Plus;
            this.m_MERVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_MERVsCarrierGraph.DrawSymType = Graph.DrawEngine.SymbolDrawType.Point;
            this.m_MERVsCarrierGraph.GraticuleOn = true;
            this.m_MERVsCarrierGraph.GridBackColor = Color.Black;
            this.m_MERVsCarrierGraph.GridBorderColor = Color.Gray;
            this.m_MERVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_MERVsCarrierGraph.GridBorderStyle = Graph.DrawEngine.BorderType.None;
            this.m_MERVsCarrierGraph.GridColor = Color.Gray;
            this.m_MERVsCarrierGraph.GridLineWidth = 1F;
            this.m_MERVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_MERVsCarrierGraph.GridVisible = true;
            this.m_MERVsCarrierGraph.GridXLineType = Graph.DrawEngine.GridDrawType.Log;
            this.m_MERVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_MERVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_MERVsCarrierGraph.GridYLineType = Graph.DrawEngine.GridDrawType.Log;
            this.m_MERVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_MERVsCarrierGraph.IsChanged = true;
            this.m_MERVsCarrierGraph.IsCustomerMarker = false;
            this.m_MERVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_MERVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_MERVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_MERVsCarrierGraph.MkrColor = Color.Red;
            this.m_MERVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_MERVsCarrierGraph.MkrsCount = 0;
            this.m_MERVsCarrierGraph.MkrShape = Graph.DrawEngine.MkrShapeType.Normal;
            this.m_MERVsCarrierGraph.MkrsIsCustom = true;
            this.m_MERVsCarrierGraph.MkrVisible = false;
            this.m_MERVsCarrierGraph.Name = "m_MERVsCarrierGraph";
            this.m_MERVsCarrierGraph.NumHDisplayLines = 2;
            this.m_MERVsCarrierGraph.NumOfTraces = 18;
            this.m_MERVsCarrierGraph.SclXCoordinate = Graph.DrawEngine.XCoordType.Numeric;
            this.m_MERVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_MERVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_MERVsCarrierGraph.SclXStyle = Graph.DrawEngine.XAxisType.Linear;
            this.m_MERVsCarrierGraph.SclYCoordinate = Graph.DrawEngine.YCoordType.Numeric;
            this.m_MERVsCarrierGraph.SclYMax = 0D;
            this.m_MERVsCarrierGraph.SclYMin = -120D;
            this.m_MERVsCarrierGraph.SclYStyle = Graph.DrawEngine.YAxisType.Linear;
            this.m_MERVsCarrierGraph.SelectedMarker = 1;
            this.m_MERVsCarrierGraph.SelectedTrace = 1;
            this.m_MERVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_MERVsCarrierGraph.TabIndex = 2;
            this.m_MERVsCarrierGraph.Title = "";
            this.m_MERVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_MERVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_MERVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Unknown;
            this.m_MERVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // SubcarrierMERControl
            // 
            this.Controls.Add(this.m_MERVsCarrierGraph);
            this.Name = "SubcarrierMERControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_MERVsCarrierGraph, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        /// <remarks></remarks>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true and it exists; base.Dispose
            // runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Delegate declaration for scale adjustment
        /// </summary>
        public delegate void AdjustScale();

        /// <summary>
        /// Releases the trace data held by this control
        /// </summary>
        public void ReleaseResources()
        {
            // After this, DrawResults restores the trace only if "MERvsCarrier" is in the
            // dictionary again. The graph's own trace buffers are released separately on the next
            // line.
            this.m_MERvsCarrier = null;
            this.m_MERVsCarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Called by framework when this control is activated by container
        /// </summary>
        /// <remarks></remarks>
        public void ControlActivate()
        {
            // This subscription sits outside the m_eventCount guard. Each call to ControlActivate
            // adds one handler, and each ControlInactivate removes one.
            IBooleanParameter dirtyBoolValue = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyBoolValue.AfterValueChanged += m_dirtyMarkerHandler;
            // Runs the handler once now so the dirty label matches the current value, instead of
            // waiting for the next change notification.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Connect parameter changes to drawResults. 
            if (0 == m_eventCount)
            {
                // m_eventCount goes from 0 to 1 here. A second activation with no inactivation in
                // between skips this block, so the scale handlers are not subscribed twice.
                m_eventCount++;

                // For m_MERVsCarrierGraph control, subscribe to caution signals of the X,Y data dictionary variables 
                IDoubleParameter XRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                // The X reference value, division and position feed XScale_Changed. The auto-scale
                // switch gets its own handler, because toggling it reruns ScaleX rather than only
                // applying the stored settings.
                IDoubleParameter XScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter XRefPositionMERVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IBooleanParameter XAutoScalingMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
                XRefValueMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XRefPositionMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XAutoScalingMERVsSubcarr.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // Y                
                IDoubleParameter YRefValueLogMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDoubleParameter YScaleDivLogMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IEnumParameter YRefPositionLogMERVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IBooleanParameter YAutoScalingLogMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                // The linear EVM reference and division share the Y-scale handler with the log
                // ones. The reference position and auto-scale switch used for both scale types are
                // the Log parameters above.
                IDoubleParameter YRefValueLinEVMVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDoubleParameter YScaleDivLinEVMVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                YRefValueLogMERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivLogMERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YRefPositionLogMERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoScalingLogMERVsSubcarr.AfterValueChanged += m_YAutoScale_ChangedHandler;

                YRefValueLinEVMVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivLinEVMVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;

                // A change of either scale type reruns all of DrawResults, because it switches the
                // title, the source list and the set of axis parameters.
                IEnumParameter xScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
                IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
                xScaleType.AfterValueChanged += m_ScaleTypeValueChanged;
                yScaleType.AfterValueChanged += m_ScaleTypeValueChanged;

            }
        }

        /// <summary>
        /// Called by framework when this control is deactivated by container
        /// </summary>
        /// <remarks></remarks>
        public void ControlInactivate()
        {
            // Mirrors ControlActivate: removes the dirty-marker handler on every call and drops
            // the trace reference. A later activation therefore shows no new data until
            // DrawResults runs.
            IBooleanParameter dirtyBoolValue = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyBoolValue.AfterValueChanged -= m_dirtyMarkerHandler;

            m_MERvsCarrier = null;

            // Disconnect parameter changes drawResults.
            if (0 != m_eventCount)
            {
                // Back to 0, so the next ControlActivate subscribes again. When the count is
                // already 0, the block is skipped and no -= is attempted.
                m_eventCount--;

                // For m_MERVsCarrierGraph control, unsubscribe from caution signals of the X,Y data dictionary variables 
                IDoubleParameter XRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                // Fetches the same parameters by the same names as ControlActivate, so each -=
                // removes exactly the handler added there.
                IDoubleParameter XScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter XRefPositionMERVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                IBooleanParameter XAutoScalingMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
                XRefValueMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XRefPositionMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XAutoScalingMERVsSubcarr.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                // Y                
                IDoubleParameter YRefValueLogMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                IDoubleParameter YScaleDivLogMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                IEnumParameter YRefPositionLogMERVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                IBooleanParameter YAutoScalingLogMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                IDoubleParameter YRefValueLinEVMVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                IDoubleParameter YScaleDivLinEVMVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");

                YRefValueLogMERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivLogMERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YRefPositionLogMERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoScalingLogMERVsSubcarr.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                YRefValueLinEVMVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivLinEVMVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;

                IEnumParameter xScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
                IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
                xScaleType.AfterValueChanged -= m_ScaleTypeValueChanged;
                yScaleType.AfterValueChanged -= m_ScaleTypeValueChanged;
            }
        }

        // Moved the draw graph type to measurement dependent code, so that it only
        // reflets the data to display
        /// <summary>
        /// Graphing type used when drawing Y-line graphs
        /// </summary>
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_GraphDrawType = {
                                                                                  Graph.DrawEngine.GraphDrawType.YLines,
                                                                                  Graph.DrawEngine.GraphDrawType.YLines
                                                                              };

        /// <summary>
        /// Symbol type used when drawing points on a Y-line graph
        /// </summary>
        private Agilent.SA.Graph.DrawEngine.SymbolDrawType[] m_SymbolDrawType = {
                                                                                    Agilent.SA.Graph.DrawEngine.SymbolDrawType.Star,
                                                                                    Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle
                                                                                };
        /// <summary>
        /// Line width of Y-Line graphs
        /// </summary>
        private float[] m_LineWidth = {
                                          1,
                                          1.5f
                                      };
        /// <summary>
        /// Function to draw the results on control according to the event type
        /// </summary>
        public void DrawResults()
        {
            // A Log scale means the MER view, and any other scale type means the EVM view; the
            // same test picks the data list further down.
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                m_MERVsCarrierGraph.Title = "MER";
            }
            else {
                m_MERVsCarrierGraph.Title = "EVM";
            }
            // Subcarrier indices are whole numbers, so the edge annotations use no decimals. In
            // frequency mode they show two decimals of the value after GetValue_Unit has rescaled
            // it to GHz, MHz or KHz.
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
            {
                m_MERVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
                m_MERVsCarrierGraph.XLeftText.FormatType = "F0";
                m_MERVsCarrierGraph.XRightText.FormatType = "F0";
            }
            else
            {
                m_MERVsCarrierGraph.XAxisTitle.Text = "Frequency";
                m_MERVsCarrierGraph.XLeftText.FormatType = "F2";
                m_MERVsCarrierGraph.XRightText.FormatType = "F2";
            }

            // The presence check is on "MERvsCarrier" even when the linear branch then reads
            // "EVMvsCarrier". If the key is absent, m_MERvsCarrier keeps whatever it held before,
            // which may be null.
            if (m_data.Contains("MERvsCarrier"))
            {
                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                {
                    m_MERvsCarrier = m_data.SafeGet<SAListParameter<float>>("MERvsCarrier");
                }
                else
                {
                    m_MERvsCarrier = m_data.SafeGet<SAListParameter<float>>("EVMvsCarrier");
                }
                

            }

            // User defined FFT Size, 04/10/2013
            int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;

            // Extended carrier mode uses a fixed count per FFT size, with 6913 for any size not
            // listed; normal mode derives the count. ScaleX repeats the same table, so both places
            // must be changed together.
            if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.eExtendedCarrierMode))
            {
                switch (FFTSize)
                {
                    case 8192:  // 2K extended mode                    
                        m_traceLength = 6913;
                        break;
                    case 16384:  // 4K extended mode
                        m_traceLength = 13921;
                        break;
                    case 32768:  // 8K extended mode
                        m_traceLength = 27841;
                        break;
                    default:
                        m_traceLength = 6913;
                        break;
                }
            }
            else // normal mode
            {
                // Worked values: 16384 gives 16384 * 213 / 256 = 13632, plus 1 = 13633; 32768
                // gives 27264 + 1 = 27265. The cast truncates any fractional part before the 1 is
                // added.
                m_traceLength = (int)(FFTSize * 213.0 / 256) + 1;
            }
            // Needs the m_traceLength just computed. It loads points into trace 0 only when enough
            // data is present.
            OnTraceUpdated();           
            // The segment count of the first data set follows the trace length. The two-entry
            // draw-type, symbol and line-width arrays are handed to the draw engine again on every
            // redraw.
            m_MERVsCarrierGraph.CData[0].SegCount = m_traceLength;                      
            m_MERVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_MERVsCarrierGraph.CDraw.ShapeSize = 30;
            m_MERVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_MERVsCarrierGraph.CDraw.LineWidth = m_LineWidth;            
            // Average calculation is switched on, and its line is drawn in the theme's normal
            // annotation colour at width 1.5.
            m_MERVsCarrierGraph.CScale.IsAvgCalc = true;
            m_MERVsCarrierGraph.CDraw.AvgColor = m_MERVsCarrierGraph.Themes.NormalAnnotColor;
            m_MERVsCarrierGraph.CDraw.AvgLineWidth = 1.5F;
            m_MERVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_MERVsCarrierGraph.CData.XPointsPerSymbol = 1;
            
            // NumValidPoints is set only when a trace list is held; with no data, the trace keeps
            // its previous count.
            if (m_MERvsCarrier != null)
            {
                this.m_MERVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            // Boolean not showing graph
            if (m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value && m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
            {
                // The trace is hidden when both the auto-tune flag and the L1 decode error flag
                // are true. Otherwise it is hidden only in T2-Lite transmission mode with MISOMode
                // at emNotChecked, and shown in every other case.
                this.m_MERVsCarrierGraph.Traces[0].On = false;
            }
            else
            {
                if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(FmtVariables.enumT2TransMode.eT2LiteMode))
                {
                    if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.emNotChecked))
                    {
                        this.m_MERVsCarrierGraph.Traces[0].On = false;
                    }
                    else
                        this.m_MERVsCarrierGraph.Traces[0].On = true;
                }
                else
                    this.m_MERVsCarrierGraph.Traces[0].On = true;
            }

            // Axes are set last, after the trace length and data are in place. ScaleY's automatic
            // branch depends on the m_MERvsCarrier set above.
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Event triggered whenever trace data is updated
        /// </summary>
        /// <remarks></remarks>
        private void OnTraceUpdated()
        {
            // Updates only when the list holds at least m_traceLength values. A shorter or missing
            // list leaves the trace with its previous points.
            if (m_MERvsCarrier != null && m_MERvsCarrier.Value.Length >= m_traceLength)
            {
                double xStart, xIncrement;

                // In subcarrier mode the X value of point n is simply n.
                if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
                {
                    xStart = 0.0;
                    xIncrement = 1.0;
                }
                else
                {
                    int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
                    int RadioBW = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                    double fc = ((IParameter<double>)m_data.SafeGet<IFrequencyParameter>("Center Frequency")).Value;

                    // The spacing grows with the integer value of the Radio BW enum and shrinks
                    // with FFT size. ScaleX uses the same expression, so the plotted points line
                    // up with the axis range set there.
                    double subCarSpacing = 2.048e9 * RadioBW / (224.0 * FFTSize) / 8e6;      // change of subcarr spacing formula   
                    // The first point sits half the trace length below fc, using integer division.
                    // For 6817 points that is fc - 3408 * spacing, so point 3408 lands exactly on
                    // fc.
                    xStart = fc - (m_traceLength / 2) * subCarSpacing;
                    xIncrement = subCarSpacing;
                }              
                
                m_MERVsCarrierGraph.Traces[0].Update(xStart, xIncrement, m_MERvsCarrier.Value, m_traceLength, (int)(m_traceLength));
            }
        }

        /// <summary>
        /// Function to change the scale according as scale type changes between "Log" and "Linear"
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks></remarks>
        public void ScaleType_ValueChanged(object sender, EventArgs e)
        {
            // Posts DrawResults through ControlsHelper.SafeBeginInvoke, so the redraw runs on the
            // control later rather than inside the parameter's change notification.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                DrawResults();
            });
        }
        /// <summary>
        /// Function to scale X scale
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks></remarks>
        public void XScale_Changed(object sender, EventArgs e)
        {
            // Editing the X reference or division switches X auto scaling off. This happens only
            // when the sender's string form contains "subcarr", or contains "Hz" while
            // WindowFocus_IQ points at the IQ error vs carrier graph.
            IBooleanParameter XAutoScalingMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

            if (sender.ToString().Contains("subcarr") || (sender.ToString().Contains("Hz") 
                && m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value.Equals(QuadWindowTypeEnum.emIqErrVsCarrierGraph)))
            {
                if (XAutoScalingMERVsSubcarr.Value) // should turn off autoscaling
                {                    
                    // The auto-scale handler is detached while the switch is cleared. This write
                    // then does not fire XAutoScale_Changed and run ScaleX over the value just
                    // entered.
                    XAutoScalingMERVsSubcarr.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    XAutoScalingMERVsSubcarr.Value = false;
                    XAutoScalingMERVsSubcarr.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }
            // The switch has already been cleared synchronously, so the queued AdjustXScale
            // applies the stored reference and division as they are.
            ControlsHelper.SafeBeginInvoke(this, delegate()
           {
               AdjustXScale();
           });
        }
        /// <summary>
        /// Function to scale X Auto scale
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks></remarks>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {

            // Turning auto scale on makes ScaleX recompute the full range; turning it off lets
            // ScaleX fall through to AdjustXScale.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                ScaleX();
            });
        }

        /// <summary>
        /// Function to scale Y scale
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks></remarks>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter YAutoScalingLogMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

            // Same pattern as XScale_Changed: a sender whose string form contains "dB" or "%"
            // switches Y auto scaling off. Its handler is detached during the write, so
            // YAutoScale_Changed does not fire.
            if (sender.ToString().Contains("dB") || sender.ToString().Contains("%"))
            {
                if (YAutoScalingLogMERVsSubcarr.Value) // should turn off autoscaling
                {                    
                    YAutoScalingLogMERVsSubcarr.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    YAutoScalingLogMERVsSubcarr.Value = false;
                    YAutoScalingLogMERVsSubcarr.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                AdjustYScale();
            });
        }
        /// <summary>
        /// Function to scale Y Auto scale
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks></remarks>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            // In both cases ScaleY reads the new switch value and decides whether to recompute
            // from data or apply the stored settings.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                ScaleY();
            });
        }
        /// <summary>
        /// Function to scale X
        /// </summary>
        private void ScaleX()
        {
            // With X auto scaling on, the range covers every point of the trace and the reference
            // and division parameters are rewritten to match. With it off, AdjustXScale applies
            // the stored settings.
            IBooleanParameter XAutoScalingMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
            if (XAutoScalingMERVsSubcarr.Value)
            {
                // Same count as m_traceLength in DrawResults. It is computed again because ScaleX
                // also runs from XAutoScale_Changed with no redraw first.
                int FFTSize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
                int FFTNumber;
                if (m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.eExtendedCarrierMode))
                {
                    switch (FFTSize)
                    {
                        case 8192:  // 2K extended mode                    
                            FFTNumber = 6913;
                            break;
                        case 16384:  // 4K extended mode
                            FFTNumber = 13921;
                            break;
                        case 32768:  // 8K extended mode
                            FFTNumber = 27841;
                            break;
                        default:
                            FFTNumber = 6913;
                            break;
                    }
                }
                else
                {                    
                    FFTNumber = (int)(FFTSize * 213.0 / 256) + 1;
                }

                double fc = ((IParameter<double>)m_data.SafeGet<IFrequencyParameter>("Center Frequency")).Value;

                double xMin, xMax;
                
                IDoubleParameter XRefValueMERVsSubcarr;
                IDoubleParameter XScaleDivMERVsSubcarr;
                IEnumParameter xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");           
                // The reference position enum is used as an integer number of divisions above xMin
                // in the formulas below.
                int XRefPos = (int)((IEnumParameter)(xRefPosition)).Value;     
 
                if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
                {
                    xMin = 0;
                    // Worked case: 6817 points give xMax 6816 and a division of 681.6. With a
                    // position value of 0, the reference is 0.
                    xMax = (FFTNumber - 1);                    
               
                    XRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                    XScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                    // Handlers are detached while the division and reference are written, so these
                    // writes do not reach XScale_Changed and turn auto scaling off.
                    XRefValueMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDivMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;

                    // The division is written first because the reference is computed from the
                    // division just stored.
                    XScaleDivMERVsSubcarr.Value = (xMax - xMin) / 10;
                    XRefValueMERVsSubcarr.Value = xMin + XScaleDivMERVsSubcarr.Value * XRefPos;
                    XRefValueMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                    XScaleDivMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;

                    m_MERVsCarrierGraph.SetUpXRange(xMin, xMax);
                    // Edge annotations show raw indices with an empty unit.
                    m_MERVsCarrierGraph.XLeftText.Value = xMin;
                    m_MERVsCarrierGraph.XRightText.Value = xMax;

                    m_MERVsCarrierGraph.XLeftText.Unit = "";
                    m_MERVsCarrierGraph.XRightText.Unit = "";
                }
                else
                {
                    int RadioBW = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;

                    // Same spacing formula as OnTraceUpdated, so the axis range and the plotted
                    // points agree.
                    double subCarSpacing = 2.048e9 * RadioBW / (224 * FFTSize) / 8e6;      // change of subcarr spacing formula   

                    // Uses integer division of the point count: for 6817 points the range runs
                    // from fc - 3408 spacings to fc + 3407 spacings, matching the point positions
                    // set in OnTraceUpdated.
                    xMin = fc - (FFTNumber / 2)*subCarSpacing;
                    xMax = fc + ((FFTNumber / 2) - 1)*subCarSpacing;

                    m_MERVsCarrierGraph.SetUpXRange(xMin, xMax);

                    double tempXMin = xMin;
                    double tempXMax = xMax;
                    string unit1 = "Hz";
                    string unit2 = "Hz";

                    // Each edge value is rescaled separately, so the left and right annotations
                    // can carry different units.
                    GetValue_Unit(ref tempXMin, ref unit1);          //left and right annotation
                    GetValue_Unit(ref tempXMax, ref unit2);

                    m_MERVsCarrierGraph.XLeftText.Value = tempXMin;
                    m_MERVsCarrierGraph.XRightText.Value = tempXMax;
                    m_MERVsCarrierGraph.XLeftText.Unit = unit1;
                    m_MERVsCarrierGraph.XRightText.Unit = unit2;

                    // default view (center freq in the middle, with either of center frequency of center subcarrier)
                    XRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                    XScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");

                    XRefValueMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                    XScaleDivMERVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;

                    XScaleDivMERVsSubcarr.Value = (xMax - xMin) / 10;

                    // For the center position, the reference is xMin plus half the point count in
                    // spacings, which is exactly fc. For 6817 points the span is 6815 spacings, so
                    // xMin + 5 divisions would give fc - 0.5 spacing instead.
                    if (XRefPos == (int)XRefPosition.Center)
                        XRefValueMERVsSubcarr.Value = ((xMin + (FFTNumber / 2)*subCarSpacing));         //use center freq - minor fix to avoid oscilation
                    else
                        XRefValueMERVsSubcarr.Value = xMin + XScaleDivMERVsSubcarr.Value * XRefPos;

                    XRefValueMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                    XScaleDivMERVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                }
                // Both the data and the graticule are refreshed, so the trace and the grid labels
                // follow the new range.
                m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
                m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graticule);

            }
            else
            {
                AdjustXScale();
            }
        }
        /// <summary>
        /// Function to scale Y
        /// </summary>
        private void ScaleY()
        {
            // The Y auto-scale switch and the reference position are the Log parameters for both
            // scale types. Only the reference and division parameters differ between Log and
            // Linear.
            IBooleanParameter YAutoScalingLogMERVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.Numeric;
            if (YAutoScalingLogMERVsSubcarr.Value)
            {
                IDoubleParameter YRefValueMERVsSubcarr, YScaleDivMERVsSubcarr;
                
                if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                {
                    YRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                    YScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                }
                else
                {
                    YRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                    YScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                }

                IEnumParameter YRefPositionMERVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");

                // With no trace list the method stops here, leaving the Y range, the parameters
                // and the annotation as they were.
                if (m_MERvsCarrier == null)
                    return;

                double localMax, localMin;
                // Worked case: reference 20, division 5 and a position value of 2 give a starting
                // window from 20 + 10 = 30 down to 20 - 40 = -20.
                int YRefPos = (int)((IEnumParameter)(YRefPositionMERVsSubcarr)).Value;               

                localMax = YRefValueMERVsSubcarr.Value + YScaleDivMERVsSubcarr.Value * YRefPos;
                localMin = YRefValueMERVsSubcarr.Value - YScaleDivMERVsSubcarr.Value * (10 - YRefPos);
               
                // GraphScale.CalcYMaxMin receives the trace and both bounds by reference and may
                // replace the bounds; the last argument is passed as 2.
                GraphScale.CalcYMaxMin(m_MERvsCarrier, ref localMax, ref localMin, 2);
                
                // Handlers are detached while writing, so YScale_Changed does not switch auto
                // scaling off in response to this method's own updates.
                YRefValueMERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivMERVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                // Division and reference are recomputed from the final bounds. With 30 and -20 the
                // division is 5, and for position 2 the reference is 30 - 10 = 20, which inverts
                // the formulas above exactly.
                YScaleDivMERVsSubcarr.Value = (localMax - localMin) / 10;
                YRefValueMERVsSubcarr.Value = localMax - YScaleDivMERVsSubcarr.Value * YRefPos;
                
                YRefValueMERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivMERVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;

                m_MERVsCarrierGraph.SetUpYRange(localMin, localMax);

                // Copies the new reference into the YRef annotation, with the unit of the current
                // scale type.
                UpdateYrefAnnot();

                m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
                m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graticule);
            }
            else
            {
                // In manual mode the axis style is forced to Linear before the stored settings are
                // applied.
                m_MERVsCarrierGraph.CScale.YStyle = YAxisType.Linear;                
                AdjustYScale();
            }
        }

        /// <summary>
        /// Function to adjust the X scale
        /// </summary>
        private void AdjustXScale()
        {          
            // GraphScale.AdjustXScale places subcarrier ranges. Frequency ranges are computed here
            // so their edge annotations can be rescaled to GHz, MHz or KHz.
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
            {
                IDoubleParameter XRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                IDoubleParameter XScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                IEnumParameter XRefPositionMERVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                GraphScale.AdjustXScale(m_MERVsCarrierGraph, XRefValueMERVsSubcarr.Value, XScaleDivMERVsSubcarr.Value, (XRefPosition)XRefPositionMERVsSubcarr.Value);
                m_MERVsCarrierGraph.XLeftText.Unit = "";
                m_MERVsCarrierGraph.XRightText.Unit = "";
            }
            else
            {
                IDoubleParameter XRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsFreq");
                IDoubleParameter XScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsFreq");
                IEnumParameter XRefPositionMERVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");

                double tempMin, tempMax;

                // Worked case with reference 500e6 and division 1e6: Left spans 500e6 to 510e6,
                // Center spans 495e6 to 505e6, and Right spans 490e6 to 500e6. Any other position
                // value falls to a fixed range of -420 to 420.
                switch ((XRefPosition)((IEnumParameter)(XRefPositionMERVsSubcarr)).Value)
                {
                    case XRefPosition.Left:                    
                        tempMin = XRefValueMERVsSubcarr.Value;
                        tempMax = tempMin + 10 * XScaleDivMERVsSubcarr.Value;
                        break;
                    case XRefPosition.Center:
                        tempMin = XRefValueMERVsSubcarr.Value - 5 * XScaleDivMERVsSubcarr.Value;
                        tempMax = tempMin + 10 * XScaleDivMERVsSubcarr.Value;
                        break;
                    case XRefPosition.Right:
                        tempMin = XRefValueMERVsSubcarr.Value - 10 * XScaleDivMERVsSubcarr.Value;
                        tempMax = XRefValueMERVsSubcarr.Value;
                        break;
                    default:
                        tempMin = -420;
                        tempMax = 420;
                        break;
                }

                m_MERVsCarrierGraph.SetUpXRange(tempMin, tempMax);

                // Copies keep tempMin and tempMax in hertz for the range, while only the
                // annotation values are rescaled.
                double leftPres = tempMin;
                double rightPres = tempMax;
                string unit1 = "Hz";
                string unit2 = "Hz";

                GetValue_Unit(ref leftPres, ref unit1);          //left and right annotation
                GetValue_Unit(ref rightPres, ref unit2);

                m_MERVsCarrierGraph.XLeftText.Value = leftPres;
                m_MERVsCarrierGraph.XRightText.Value = rightPres;
                m_MERVsCarrierGraph.XLeftText.Unit = unit1;
                m_MERVsCarrierGraph.XRightText.Unit = unit2;
            }
            m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
            m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graticule);
        }
        /// <summary>
        /// Function to adjust the scale of Y atomatically
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter YRefValueMERVsSubcarr, YScaleDivMERVsSubcarr;
            // A Log scale uses the MER reference and division, otherwise the linear EVM ones. The
            // reference position is the Log parameter in both cases.
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                YRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                YScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
            }
            else
            {
                YRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                YScaleDivMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
            }

            IEnumParameter YRefPositionMERVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");

            m_MERVsCarrierGraph.CScale.YCoordinate = YCoordType.Numeric;

            // GraphScale.AdjustYScale places the Y range from the stored reference, division and
            // position. The annotation update and refreshes follow so the labels match.
            GraphScale.AdjustYScale(m_MERVsCarrierGraph, YRefValueMERVsSubcarr.Value, YScaleDivMERVsSubcarr.Value, (YRefPosition)YRefPositionMERVsSubcarr.Value);
            UpdateYrefAnnot();
            m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Data);
            m_MERVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graticule);
        }

        /// <summary>
        /// Sets the YRef annotation unit to dB for the Log scale type and Percent for any other,
        /// then shows that scale's reference value. Both ScaleY and AdjustYScale call it after
        /// changing the range.
        /// </summary>
        private void UpdateYrefAnnot()
        {            
            IDoubleParameter YRefValueMERVsSubcarr;
            if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
            {
                YRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = YUnitType.dB;
            }
            else
            {
                YRefValueMERVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                m_MERVsCarrierGraph.YRef.UnitType = YUnitType.Percent;
            }

            m_MERVsCarrierGraph.YRef.Value = YRefValueMERVsSubcarr.Value;            
        }
        /// <summary>
        /// make dirty label visible
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        /// <remarks></remarks>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the queued delegate, so the label follows the value at
            // the time the delegate runs. Invalidate then makes the graph repaint with it.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter save = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_MERVsCarrierGraph.DirtyMarker.Visible = save.Value;
                m_MERVsCarrierGraph.Invalidate();
            });
        }
        /// <summary>
        /// Graticule on or off for all result control.
        /// </summary>
        /// <param name="sender">Nominal source of event</param>
        /// <param name="e">Event arguments</param>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Queued like the other handlers; the graph's GraticuleOn follows the shared "Evm
            // Graticule On" parameter.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_MERVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }
        /// <summary>
        /// Rescales a hertz value for display and sets its unit: 1.5e9 becomes 1.5 "GHz", 474e6
        /// becomes 474 "MHz", and 2500 becomes 2.5 "KHz". Absolute values are compared, so negative
        /// values scale the same way. Below 1000, neither val nor the caller's unit is changed.
        /// </summary>
        private void GetValue_Unit(ref double val, ref string u)
        {
            if (Math.Abs(val) >= 1e9)
            {
                val = (val * 1e-9);
                u = "GHz";
            }
            else if (Math.Abs(val) >= 1e6)
            {
                val = (val * 1e-6);
                u = "MHz";
            }
            else if (Math.Abs(val) >= 1e3)
            {
                val = (val * 1e-3);
                u = "KHz";
            }
        }
        #endregion
    }
}
