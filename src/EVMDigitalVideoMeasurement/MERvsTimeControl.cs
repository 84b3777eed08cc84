/*
 * Plots a MER trace against point index on a graph, with a horizontal limit line and three labels
 * along the bottom for total time, total points and failed points. Every value is read by name
 * from the parent measurement's data dictionary. The constructor builds and configures the graph.
 * ControlActivate subscribes handlers to the scaling, limit and dirty-marker parameters, and
 * ControlInactivate removes the same handlers. DrawResults pulls the latest counts and trace and
 * then applies X and Y scaling. Scale handlers queue their redraw onto the control's thread via
 * SafeBeginInvoke, and they detach their own handlers while writing parameters back so those
 * writes do not re-trigger them.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Licensing;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Drawing;
using System.Windows.Forms;
using Color = Xsa.Presentation.BaseColor.Color;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Summary description for MERvsTimeControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MERvsTimeControl : ResultControl
    {
        /// <summary>
        /// Each of these two-entry arrays is handed to the graph's draw settings on every
        /// DrawResults call that plots a trace.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[2] { GraphDrawType.Fast, GraphDrawType.Fast };
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2] { SymbolDrawType.Square, SymbolDrawType.LowDensityFilledSquare };
        private float[] m_LineWidth = new float[2] { 1, 1 };

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created in InitializeComponent, exposed through MERvsTimeGraph and also assigned to
        /// DefaultGraph, which UpdateColors reads for the label backgrounds.
        /// </summary>
        private IqErrorVsSymbolGraph m_MERvsTimeGraph;
        
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private EVMDigitalVideoViewContainer m_ParentDisplay;

        /// <summary>
        /// Fetched in DrawResults only when the dictionary holds "MERvsTime", and cleared by
        /// ReleaseResources and ControlInactivate; while null, OnTraceUpdated draws nothing and
        /// ScaleY's autoscale branch returns early.
        /// </summary>
        private SAListParameter<float> m_MERTrace;
        /// <summary>
        /// Copied from MERTotalNum; used as the segment count, the number of valid points and the
        /// update length for trace 0.
        /// </summary>
        private int m_traceLength;

        private IDoubleParameter m_MERLimit;
        private IBooleanParameter m_MERLimitState;
        private HorizDisplayLine m_MERLimitLine;
        /// <summary>
        /// These delegates are kept in fields so ControlActivate, ControlInactivate and the scale
        /// routines add and remove the same handler objects.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;

        private Label m_TotalTime;
        private Label m_TotalPoints;
        private Label m_MERFailedPoints;
        private IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// InitializeComponent must run first because it creates the graph and labels that the rest
        /// of the constructor configures. The constructor then overrides designer values, for
        /// example reducing NumOfTraces from 18 to 1.
        /// </summary>
        public MERvsTimeControl(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The parent must implement IDataContainer; otherwise this cast throws
            // InvalidCastException.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            
            m_MERvsTimeGraph.XAxisTitle.Text = "MER Points";
            m_MERvsTimeGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            m_MERvsTimeGraph.XAxisTitle.Width = 120;

            m_MERvsTimeGraph.YMin = 0;
            m_MERvsTimeGraph.YRange = 100;
            m_MERvsTimeGraph.NumOfTraces = 1;

            // The Y reference annotation is labelled MER here; UpdateYrefAnnot later sets its unit
            // and value.
            m_MERvsTimeGraph.YRef = new YDisplay(@"MER", 0, 20, 0, 30);

            // Gives every Y side annotation one decimal place, so 23.456 is shown as 23.5.
            for (int i = 0; i < m_MERvsTimeGraph.Graticule.YDivision; i++)
            {
                m_MERvsTimeGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
            }

            // set up limit parameters
            m_MERLimit = m_data.SafeGet<IDoubleParameter>("MERvsTimeLimit");
            // The limit value and on/off state are kept for the lifetime of the control; their
            // change handlers are only attached between ControlActivate and ControlInactivate.
            m_MERLimitState = m_data.SafeGet<IBooleanParameter>("MERLimitLineState");

            // setup the scale event handlers
            m_XScale_ChangedHandler = new System.EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new System.EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new System.EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new System.EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new System.EventHandler(dirtyMarker_ValueChanged);

            // The graticule handler is registered through the display's EventConnectionManager
            // rather than being added and removed in ControlActivate and ControlInactivate like
            // the other handlers.
            InitializeParameters();

            // InitializeComponent sets NumHDisplayLines to 2; the first of those lines is used as
            // the MER limit line. The cast assumes it is a HorizDisplayLine.
            m_MERLimitLine = (HorizDisplayLine)m_MERvsTimeGraph.HDisplayLines[0];

            // With an external format, the label shows whatever string is assigned to
            // FormatedString, which is filled from the limit parameter's FormattedValue.
            m_MERLimitLine.Label.UseExternalFormat = true;
            m_MERLimitLine.Label.Visible = true;

            // UpdateColors takes the label background colour from DefaultGraph, so it must be set
            // before the first DrawResults.
            DefaultGraph = m_MERvsTimeGraph;
        }

        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        public Agilent.SA.Graph.IqErrorVsSymbolGraph MERvsTimeGraph
        {
            get { return m_MERvsTimeGraph; }
        }

        public HorizDisplayLine MERLimitLine
        {
            get { return m_MERLimitLine; }
        }

        /// <summary>
        /// The graph fills the control from (1,1) at 857x620, and the three labels sit at y=610,
        /// overlapping its bottom edge. Each SetChildIndex(…, 0) moves a control to the front. The
        /// final z-order is therefore failed points, total points, total time, border, then the
        /// graph at the back, so the labels draw over the graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_MERvsTimeGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.m_TotalTime = new System.Windows.Forms.Label();
            this.m_TotalPoints = new System.Windows.Forms.Label();
            this.m_MERFailedPoints = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(857, 640);

            // 
            // m_MERvsTimeGraph
            // 
            this.m_MERvsTimeGraph.AllowDrop = true;
            this.m_MERvsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_MERvsTimeGraph.AnnotationOn = true;
            this.m_MERvsTimeGraph.AnnXColor = (Color)System.Drawing.Color.White;
            this.m_MERvsTimeGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)NumberType.Floating;
            this.m_MERvsTimeGraph.AnnXTitle = "";
            this.m_MERvsTimeGraph.AnnXVisible = false;
            this.m_MERvsTimeGraph.AnnXYIsForeColor = true;
            this.m_MERvsTimeGraph.AnnYColor = (Color)System.Drawing.Color.White;
            this.m_MERvsTimeGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)NumberType.Floating;
            this.m_MERvsTimeGraph.AnnYTitle = "";
            this.m_MERvsTimeGraph.AnnYVisible = false;
            this.m_MERvsTimeGraph.BackColor = (Color)System.Drawing.Color.Black;
            this.m_MERvsTimeGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)BorderType.Compressed;
            this.m_MERvsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_MERvsTimeGraph.DataCount = 18;
            this.m_MERvsTimeGraph.DataXUnit = "";
            this.m_MERvsTimeGraph.DataYUnit = "";
            this.m_MERvsTimeGraph.DebugMask = 0;
            this.m_MERvsTimeGraph.DebugName = "";
            this.m_MERvsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MERvsTimeGraph.DrawAltColor = (Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_MERvsTimeGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)BarDrawType.Quantize;
            this.m_MERvsTimeGraph.DrawColor = (Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_MERvsTimeGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)GraphDrawType.Fast;
            this.m_MERvsTimeGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)DrawLimitType.None;
            this.m_MERvsTimeGraph.DrawLineWidth = 0F;
            this.m_MERvsTimeGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)PointDrawType.Symbol;
            this.m_MERvsTimeGraph.DrawShapeSize = 180;
            this.m_MERvsTimeGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)ShapeDrawType.Triangle;
            this.m_MERvsTimeGraph.DrawSymColor = (Color)System.Drawing.Color.Lime;
            this.m_MERvsTimeGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)StateType.Square;
            this.m_MERvsTimeGraph.DrawSymPilotSize = 15F;
            this.m_MERvsTimeGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)StateType.Square;
            this.m_MERvsTimeGraph.DrawSymStateSize = 15F;
            this.m_MERvsTimeGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)SymbolDrawType.ADVideoNotSet;
            this.m_MERvsTimeGraph.GraticuleOn = true;
            this.m_MERvsTimeGraph.GridBackColor = (Color)System.Drawing.Color.Black;
            this.m_MERvsTimeGraph.GridBorderColor = (Color)System.Drawing.Color.Gray;
            this.m_MERvsTimeGraph.GridBorderLineWidth = 2F;
            this.m_MERvsTimeGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)BorderType.Compressed;
            this.m_MERvsTimeGraph.GridColor = (Color)System.Drawing.Color.Gray;
            this.m_MERvsTimeGraph.GridLineWidth = 1F;
            this.m_MERvsTimeGraph.GridText = new string[] {
        ""};
            this.m_MERvsTimeGraph.GridVisible = true;
            this.m_MERvsTimeGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)GridDrawType.Solid;
            this.m_MERvsTimeGraph.GridXMaxDecades = 10;
            this.m_MERvsTimeGraph.GridXTicks = ((short)(10));
            this.m_MERvsTimeGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)GridDrawType.Solid;
            this.m_MERvsTimeGraph.GridYTicks = ((short)(10));
            this.m_MERvsTimeGraph.IsChanged = false;
            this.m_MERvsTimeGraph.IsCustomerMarker = false;
            this.m_MERvsTimeGraph.IsKeyTranslateEnable = false;
            this.m_MERvsTimeGraph.IsRefreshOnChanged = true;
            this.m_MERvsTimeGraph.Location = new System.Drawing.Point(1, 1);
            this.m_MERvsTimeGraph.MkrColor = (Color)System.Drawing.Color.Red;
            this.m_MERvsTimeGraph.MkrIsOnDataPoint = true;
            this.m_MERvsTimeGraph.MkrsCount = 0;
            this.m_MERvsTimeGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)MkrShapeType.MkrTriangle;
            this.m_MERvsTimeGraph.MkrsIsCustom = true;
            this.m_MERvsTimeGraph.MkrVisible = false;
            this.m_MERvsTimeGraph.Name = "m_MERvsTimeGraph";
            this.m_MERvsTimeGraph.NumHDisplayLines = 2;
            this.m_MERvsTimeGraph.NumOfTraces = 18;
            this.m_MERvsTimeGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.Rectangular;
            this.m_MERvsTimeGraph.SclXDataMax = 10000000;
            this.m_MERvsTimeGraph.SclXDataMin = 1000000;
            this.m_MERvsTimeGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.Linear;
            this.m_MERvsTimeGraph.SclYCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.Linear;
            this.m_MERvsTimeGraph.SclYMax = 0;
            this.m_MERvsTimeGraph.SclYMin = -120;
            this.m_MERvsTimeGraph.SclYStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)YAxisType.Linear;
            this.m_MERvsTimeGraph.SelectedMarker = 1;
            this.m_MERvsTimeGraph.SelectedTrace = 1;
            this.m_MERvsTimeGraph.Size = new System.Drawing.Size(857, 620);
            this.m_MERvsTimeGraph.TabIndex = 1;
            this.m_MERvsTimeGraph.Text = "MERvsTimeGraph";
            this.m_MERvsTimeGraph.Title = "";
            this.m_MERvsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_MERvsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_MERvsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dB;
            unitConversion1.InputZ = 50;
            this.m_MERvsTimeGraph.YUnitConversion = unitConversion1;
            // 
            // m_TotalTime
            // 
            this.m_TotalTime.BackColor = System.Drawing.Color.Transparent;
            this.m_TotalTime.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_TotalTime.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_TotalTime.Dock = System.Windows.Forms.DockStyle.None;

            this.m_TotalTime.Location = new System.Drawing.Point(20, 610);
            this.m_TotalTime.Name = "m_TotalTime";
            this.m_TotalTime.Size = new System.Drawing.Size(300, 23);
            this.m_TotalTime.TabIndex = 2;
            this.m_TotalTime.Text = "Total Time: ";
            // 
            // m_TotalPoints
            // 
            this.m_TotalPoints.BackColor = System.Drawing.Color.Transparent;
            this.m_TotalPoints.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_TotalPoints.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_TotalPoints.Dock = System.Windows.Forms.DockStyle.None;

            this.m_TotalPoints.Location = new System.Drawing.Point(350, 610);
            this.m_TotalPoints.Name = "m_TotalPoints";
            this.m_TotalPoints.Size = new System.Drawing.Size(300, 23);
            this.m_TotalPoints.TabIndex = 3;
            this.m_TotalPoints.Text = "Total Points: ";
            // 
            // m_MERFailedPoints
            // 
            this.m_MERFailedPoints.BackColor = System.Drawing.Color.Transparent;
            this.m_MERFailedPoints.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_MERFailedPoints.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_MERFailedPoints.Dock = System.Windows.Forms.DockStyle.None;

            this.m_MERFailedPoints.Location = new System.Drawing.Point(680, 610);
            this.m_MERFailedPoints.Name = "m_MERFailedPoints";
            this.m_MERFailedPoints.Size = new System.Drawing.Size(300, 23);
            this.m_MERFailedPoints.TabIndex = 4;
            this.m_MERFailedPoints.Text = "Failed Points: ";
            // 
            // MERvsTimeControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_MERFailedPoints);
            this.Controls.Add(this.m_TotalTime);
            this.Controls.Add(this.m_TotalPoints);
            this.Controls.Add(m_MERvsTimeGraph);
            this.Name = "MERvsTimeControl";
            this.Size = new System.Drawing.Size(857, 640);
            this.Controls.SetChildIndex(this.m_MERvsTimeGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_TotalTime, 0);
            this.Controls.SetChildIndex(this.m_TotalPoints, 0);
            this.Controls.SetChildIndex(this.m_MERFailedPoints, 0);

            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Only the components container is disposed explicitly here; everything else is left to
        /// the base class Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// ReleaseResources is called when the measurement is stopped to allow the 
        /// measurement display to relegate any large memory objects that aren't
        /// needed after the measurement has been stopped.
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the trace reference lets the trace data be collected; the next DrawResults
            // fetches it again from the dictionary.
            m_MERTrace = null;

            m_MERvsTimeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Must be balanced by ControlInactivate. Calling it twice without an inactivate in between
        /// adds every handler twice, so each change would then be handled twice.
        /// </summary>
        public void ControlActivate()
        {
            //connect to an event handler since DirtyMarker could be hit from command
            IBooleanParameter bParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            bParam.AfterValueChanged += m_dirtyMarkerHandler;
            // Invoked once directly so the dirty marker matches the parameter's current value
            // before any change event arrives.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            ///---- hookups for scaling
            IDoubleParameter dblParamX = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
            IDoubleParameter dblParamWidthX = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
            IEnumParameter enumXRefPosMERVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
            IBooleanParameter booleanXAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
            dblParamX.AfterValueChanged += m_XScale_ChangedHandler;
            dblParamWidthX.AfterValueChanged += m_XScale_ChangedHandler;
            enumXRefPosMERVsTime.AfterValueChanged += m_XScale_ChangedHandler;
            booleanXAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;

            IDoubleParameter dblParamY = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            IDoubleParameter dblParamHeightY = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
            IEnumParameter enumYRefPosMERVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
            IBooleanParameter booleanYAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
            dblParamY.AfterValueChanged += m_YScale_ChangedHandler;
            dblParamHeightY.AfterValueChanged += m_YScale_ChangedHandler;
            enumYRefPosMERVsTime.AfterValueChanged += m_YScale_ChangedHandler;
            booleanYAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;

            // limit hookups
            m_MERLimit.AfterValueChanged += MERLimitLineValueChanged;
            m_MERLimitState.AfterValueChanged += MERLimitLineStateChanged;
        }
        
        /// <summary>
        /// Removes exactly the handlers ControlActivate added, fetching the same parameters by the
        /// same names.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter bParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            bParam.AfterValueChanged -= m_dirtyMarkerHandler;

            // With the trace cleared, ScaleY's autoscale returns early until DrawResults fetches
            // the trace again.
            m_MERTrace = null;

            ///---- hookups for scaling
            IDoubleParameter dblParamX = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
            IDoubleParameter dblParamWidthX = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
            IEnumParameter enumXRefPosMERVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
            IBooleanParameter booleanXAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
            dblParamX.AfterValueChanged -= m_XScale_ChangedHandler;
            dblParamWidthX.AfterValueChanged -= m_XScale_ChangedHandler;
            enumXRefPosMERVsTime.AfterValueChanged -= m_XScale_ChangedHandler;
            booleanXAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter dblParamY = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            IDoubleParameter dblParamHeightY = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
            IEnumParameter enumYRefPosMERVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
            IBooleanParameter booleanYAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
            dblParamY.AfterValueChanged -= m_YScale_ChangedHandler;
            dblParamHeightY.AfterValueChanged -= m_YScale_ChangedHandler;
            enumYRefPosMERVsTime.AfterValueChanged -= m_YScale_ChangedHandler;
            booleanYAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;


            // limit hookups
            m_MERLimit.AfterValueChanged -= MERLimitLineValueChanged;
            m_MERLimitState.AfterValueChanged -= MERLimitLineStateChanged;
        }

        /// <summary>
        /// The three labels are refreshed on every call. The graph is only redrawn when MERTotalNum
        /// is positive and MEROverflowFlag is false; otherwise it keeps whatever it last showed.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            IDoubleParameter dblParamTotTime = m_data.SafeGet<IDoubleParameter>("MERTotalTime_D");
            IDoubleParameter dblParamTotTime2 = m_data.SafeGet<IDoubleParameter>("MERTotalTime_H");
            IDoubleParameter dblParamTotTime3 = m_data.SafeGet<IDoubleParameter>("MERTotalTime_M");
            IDoubleParameter dblParamTotTime4 = m_data.SafeGet<IDoubleParameter>("MERTotalTime_S");
            // Joins the four formatted time values with single spaces after the prefix.
            m_TotalTime.Text = "Total Time: " + 
                dblParamTotTime.FormattedValue + " " + dblParamTotTime2.FormattedValue + " " + dblParamTotTime3.FormattedValue + " " + dblParamTotTime4.FormattedValue;

            IIntParameter intMerTotalPoints = m_data.SafeGet<IIntParameter>("MERTotalPoints");
            m_TotalPoints.Text = "Total Points: " + intMerTotalPoints.Value.ToString();

            IIntParameter intMerFailedPoints = m_data.SafeGet<IIntParameter>("MERFailedPoints");
            m_MERFailedPoints.Text = "Failed Points: " + intMerFailedPoints.Value.ToString();

            IIntParameter intParamMERTotalNum = m_data.SafeGet<IIntParameter>("MERTotalNum");
            IBooleanParameter booleanOverflow = m_data.SafeGet<IBooleanParameter>("MEROverflowFlag");
            if (intParamMERTotalNum.Value > 0 && !booleanOverflow.Value)
            {
                // If "MERvsTime" is absent, m_MERTrace keeps its previous value, which may be
                // null.
                if (m_data.Contains("MERvsTime"))
                {
                    m_MERTrace = m_data.SafeGet<SAListParameter<float>>("MERvsTime");
                }
                m_traceLength = intParamMERTotalNum.Value;

                // Pushes the trace data into trace 0 before the segment count and draw settings
                // below are applied.
                OnTraceUpdated();

                int marketNumA_pointsNumber = m_data.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value;
                m_MERvsTimeGraph.CData[0].SegCount = m_traceLength;

                m_MERvsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);

                m_MERvsTimeGraph.CDraw.ShapeSize = 30;
                m_MERvsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);

                m_MERvsTimeGraph.CDraw.LineWidth = m_LineWidth;

                m_MERvsTimeGraph.CScale.IsAvgCalc = true;
                m_MERvsTimeGraph.CDraw.AvgColor = (Color)m_MERvsTimeGraph.Themes.NormalAnnotColor;
                m_MERvsTimeGraph.CDraw.AvgLineWidth = 1.5f;
                m_MERvsTimeGraph.CData.PointsPerSymbol = 1;
                m_MERvsTimeGraph.CData.XPointsPerSymbol = 1;

                // NumValidPoints is only updated when a trace is present; otherwise trace 0 keeps
                // its earlier count.
                if (null != m_MERTrace)
                {
                    m_MERvsTimeGraph.Traces[0].NumValidPoints = m_traceLength;
                }
                m_MERvsTimeGraph.Traces[0].On = true;  //mer trace is always visible
                // X is scaled before Y; ScaleY's autoscale needs m_MERTrace, which was set above.
                ScaleX();
                ScaleY();

                // The limit line is resynced here as well, because limit changes made while the
                // control was inactive raised no handler.
                m_MERLimitLine.Visible = m_MERLimitState.Value;
                m_MERLimitLine.Value = m_MERLimit.Value;
                m_MERLimitLine.Label.FormatedString = m_MERLimit.FormattedValue;
            }
        }

        /// <summary>
        /// The labels are visible only when both ScreenAnnotState and SystemAnnotations are true.
        /// Each label takes the graph's background colour; its text is white when that colour
        /// equals Color.Black and black for any other background.
        /// </summary>
        private void UpdateColors()
        {
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_TotalTime.Visible = false;
                m_TotalPoints.Visible = false;
                m_MERFailedPoints.Visible = false;
            }
            else
            {
                m_TotalTime.Visible = true;
                m_TotalPoints.Visible = true;
                m_MERFailedPoints.Visible = true;
            }

			m_TotalTime.BackColor = (System.Drawing.Color)DefaultGraph.BackColor;
            if (m_TotalTime.BackColor == System.Drawing.Color.Black)
            {
                m_TotalTime.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                m_TotalTime.ForeColor = System.Drawing.Color.Black;
            }

			m_TotalPoints.BackColor = (System.Drawing.Color)DefaultGraph.BackColor;
            if (m_TotalPoints.BackColor == System.Drawing.Color.Black)
            {
                m_TotalPoints.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                m_TotalPoints.ForeColor = System.Drawing.Color.Black;
            }

			m_MERFailedPoints.BackColor = (System.Drawing.Color)DefaultGraph.BackColor;
            if (m_MERFailedPoints.BackColor == System.Drawing.Color.Black)
            {
                m_MERFailedPoints.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                m_MERFailedPoints.ForeColor = System.Drawing.Color.Black;
            }

			// The control's own background follows the graph so the area around the graph matches
			// it.
			this.BackColor = (System.Drawing.Color)m_MERvsTimeGraph.BackColor;
        }

        /// <summary>
        /// Sends m_traceLength values from the MER list into trace 0; nothing happens while the
        /// trace is null.
        /// </summary>
        private void OnTraceUpdated()
        {
            if (m_MERTrace != null)
                m_MERvsTimeGraph.Traces[0].Update(0, 1, m_MERTrace.Value, m_traceLength, m_traceLength);
        }

        /// <summary>
        /// Runs on the thread that raised the parameter event; unlike the scale handlers, it is not
        /// queued through SafeBeginInvoke.
        /// </summary>
        private void MERLimitLineStateChanged(object sender, System.EventArgs e)
        {
            m_MERLimitLine.Visible = m_MERLimitState.Value;
        }

        /// <summary>
        /// Keeps the line position and its label text in step with the limit parameter.
        /// </summary>
        private void MERLimitLineValueChanged(object sender, System.EventArgs e)
        {
            m_MERLimitLine.Value = m_MERLimit.Value;
            m_MERLimitLine.Label.FormatedString = m_MERLimit.FormattedValue;
        }

        /// <summary>
        /// A manual change to the X reference value, division width or reference position switches
        /// X autoscale off. Its handler is detached during that write so XAutoScale_Changed does
        /// not fire and rescale; the axis is then rebuilt from the parameters on the control's
        /// thread.
        /// </summary>
        public void XScale_Changed(object sender, System.EventArgs e)
        {
            IBooleanParameter autoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
            if (autoScaling.Value == true)
            {
                autoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                autoScaling.Value = false;
                autoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {                
                AdjustXScale();
            }));
        }

        /// <summary>
        /// Queued onto the control's thread. ScaleX then either recomputes the autoscaled range or
        /// applies the manual parameters.
        /// </summary>
        public void XAutoScale_Changed(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                ScaleX();
            }));
        }

        /// <summary>
        /// Autoscale is only cleared when the sender's ToString() text contains "dB". For any other
        /// sender, autoscale is left as it is, but the Y axis is still rebuilt from the current
        /// parameters.
        /// </summary>
        public void YScale_Changed(object sender, System.EventArgs e)
        {
            IBooleanParameter autoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
            // Only apply the autoscale false setting if the parameter is changing between relative and ref position types or when the unit is changing.
            if (sender.ToString().Contains("dB") && autoScaling.Value == true)
            {
                // Removing the event handler and changing the Autoscaling status
                // can not have this code executed twice since it causes an infinite loop
                autoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                autoScaling.Value = false;
                autoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                AdjustYScale();
            }));               
        }

        /// <summary>
        /// Queued onto the control's thread; ScaleY decides between autoscaling and the manual
        /// parameters.
        /// </summary>
        public void YAutoScale_Changed(object sender, System.EventArgs e)
        {           
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                ScaleY();
            }));
        }

        /// <summary>
        /// With autoscale on, the axis spans 0 to N-1, where N is MERvsTimePointNumSetup. For
        /// example, N=1001 gives stop 1000, a division of 100, and with reference position 5 a
        /// reference value of 500. The scale handlers are detached during these writes so
        /// XScale_Changed does not switch autoscale off. With autoscale off, the axis comes from
        /// the stored parameters.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter autoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
            if (autoScaling.Value == true)
            {
                int numSymbolPoints = m_data.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value;
                double start = 0;
                double stop = numSymbolPoints - 1;

                m_MERvsTimeGraph.SetUpXRange(start, stop);
                m_MERvsTimeGraph.XLeftText.Value = start;
                m_MERvsTimeGraph.XRightText.Value = stop;

                IDoubleParameter dblParamX = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
                IDoubleParameter dblParamWidthX = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
                IEnumParameter enumXRefPosMERVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
                int tmpRefPos = (int)enumXRefPosMERVsTime.Value;

                dblParamX.AfterValueChanged -= m_XScale_ChangedHandler;
                dblParamWidthX.AfterValueChanged -= m_XScale_ChangedHandler;

                dblParamWidthX.Value = (stop - start) / 10.0;
                dblParamX.Value = start + dblParamWidthX.Value * tmpRefPos;

                dblParamX.AfterValueChanged += m_XScale_ChangedHandler;
                dblParamWidthX.AfterValueChanged += m_XScale_ChangedHandler;
                m_MERvsTimeGraph.Refresh();
                m_MERvsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.XAxisUnitChanged);                
            }
            else 
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// The starting bounds come from the stored parameters, with the reference position counted
        /// down from the top. For example, ref 30, division 5, position 0 gives top 30 and bottom
        /// -20. GraphScale.CalcYMaxMin then adjusts both bounds from the trace. The division is
        /// recomputed as a tenth of the span, and the reference is recomputed as top minus division
        /// times position: bounds of 40 and 0 give division 4 and ref 40.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter autoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
            m_MERvsTimeGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.Linear;
            if (autoScaling.Value == true) 
            {                
                IDoubleParameter dblParamY = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
                IDoubleParameter dblParamHeightY = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
                IEnumParameter enumFigMERVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
                // With no trace, this returns after forcing linear coordinates but before changing
                // the range or the parameters.
                if (m_MERTrace == null)
                {
                    return;
                }

                double top;
                double bottom;
                int tmpRefPos = (int)enumFigMERVsTime.Value;
                top = (dblParamY.Value + dblParamHeightY.Value * tmpRefPos);
                bottom = (dblParamY.Value - dblParamHeightY.Value * (10 - tmpRefPos));
                GraphScale.CalcYMaxMin(m_MERTrace, ref top, ref bottom); 

                m_MERvsTimeGraph.SetUpYRange(bottom, top);

                // Handlers are detached so these writes do not reach YScale_Changed and turn
                // autoscale off.
                dblParamY.AfterValueChanged -= m_YScale_ChangedHandler;
                dblParamHeightY.AfterValueChanged -= m_YScale_ChangedHandler;

                dblParamHeightY.Value = ((top - bottom) / 10.0);
                dblParamY.Value = top - dblParamHeightY.Value * tmpRefPos;

                dblParamY.AfterValueChanged += m_YScale_ChangedHandler;
                dblParamHeightY.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();
                m_MERvsTimeGraph.Refresh();
                m_MERvsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.XAxisUnitChanged);
            }
            else
            {
                // In manual mode the Y axis style is forced to linear before the stored reference,
                // division and position are applied.
                m_MERvsTimeGraph.CScale.YStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)YAxisType.Linear;
                AdjustYScale();               
            }
        }

        /// <summary>
        /// Rebuilds the X axis from the stored reference value, division width and reference
        /// position; the enum's value is cast straight to XRefPosition.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter dblParamX = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
            IDoubleParameter dblParamWidthX = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
            IEnumParameter enumXRefPosMERVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");

            GraphScale.AdjustXScale(m_MERvsTimeGraph, dblParamX.Value, dblParamWidthX.Value, (XRefPosition)enumXRefPosMERVsTime.Value);
            m_MERvsTimeGraph.Refresh();
            m_MERvsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.XAxisUnitChanged);
        }

        /// <summary>
        /// Rebuilds the Y axis from the stored parameters, refreshes the reference annotation and
        /// redraws the graph.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter dblParamY = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            IDoubleParameter dblParamHeightY = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
            IEnumParameter enumFigMERVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");

            m_MERvsTimeGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.Linear;
            GraphScale.AdjustYScale(m_MERvsTimeGraph, dblParamY.Value, dblParamHeightY.Value, (YRefPosition)enumFigMERVsTime.Value);

            UpdateYrefAnnot();
            m_MERvsTimeGraph.Refresh();
            m_MERvsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.XAxisUnitChanged);
        }

        /// <summary>
        /// The unit is set before the value on every call, so the annotation always reports the
        /// reference in PowerDb.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter dblParamY = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            m_MERvsTimeGraph.YRef.UnitType = YUnitType.PowerDb;
            m_MERvsTimeGraph.YRef.Value = dblParamY.Value;
        }

        private delegate void AdjustScale();

        /// <summary>
        /// The parameter is read inside the queued delegate, so the marker reflects the value at
        /// the moment the delegate runs on the control's thread.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                IBooleanParameter bParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_MERvsTimeGraph.DirtyMarker.Visible = bParam.Value;

                m_MERvsTimeGraph.Invalidate();
            }));
        }

        /// <summary>
        /// Registered in InitializeParameters; it applies the graticule parameter's current value
        /// on the control's thread.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                // Turn on/off graticule (horizontal lines, grid area box and tick labels)
                m_MERvsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
            }));
        }
       
    }
}
