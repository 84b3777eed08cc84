/*
 * Plots one trace of MER values, read by name from the parent measurement's data dictionary, on an
 * IqErrorVsSymbolGraph, with a horizontal limit line and three labels for total time, total points
 * and failed points. The constructor builds the graph, fetches the limit parameters and creates
 * the scale and dirty-marker handler delegates once. ControlActivate attaches those delegates to
 * the axis, auto-scale, limit and dirty-marker parameters, and ControlInactivate detaches them.
 * DrawResults is called by the container: it fills the labels, copies the trace into the graph,
 * sets up drawing and then runs ScaleX and ScaleY. Parameter-change handlers post their work to
 * the UI thread with SafeBeginInvoke. The auto-scale paths write the reference and division
 * parameters back, briefly unhooking their own handlers so that those writes do not re-enter the
 * scaling code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    using GraphDrawType = Agilent.SA.Graph.DrawEngine.GraphDrawType;
    using SymbolDrawType = Agilent.SA.Graph.DrawEngine.SymbolDrawType;
    using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
    using YCoordType = Agilent.SA.Graph.DrawEngine.YCoordType;
    using YAxisType = Agilent.SA.Graph.DrawEngine.YAxisType;
    [System.ComponentModel.DesignerCategory("")]
    public class MERvsTimeControl : ResultControl
    {
        /// <summary>
        /// Delegate to AdjustAutoScale method.
        /// </summary>
        public delegate void AdjustScale();

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The one graph that every drawing, scaling and limit-line method works on; it is also
        /// exposed through the MERvsTimeGraph property.
        /// </summary>
        private IqErrorVsSymbolGraph m_MERvsTimeGraph;
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Taken from the parent measurement in the constructor; every parameter this control reads
        /// or writes is looked up here by its string name, so a renamed key breaks the lookup.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// Only its EventConnectionManager is used, to hook the graticule parameter.
        /// </summary>
        private T2EVMViewContainer m_ParentDisplay = null;
        /// <summary>
        /// Latest MER list, set in DrawResults only when the "MERvsTime" entry exists, and cleared
        /// by ReleaseResources and ControlInactivate; while it is null, OnTraceUpdated draws
        /// nothing and Y auto-scaling returns early.
        /// </summary>
        private SAListParameter<float> m_MERTrace;
        /// <summary>
        /// Copied from "MERTotalNum" in DrawResults and used as the point count, segment count and
        /// number of valid points of trace 0.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// Limit value and visibility parameters, fetched once so that ControlActivate and
        /// ControlInactivate add and remove handlers on the same objects.
        /// </summary>
        private IDoubleParameter m_MERLimit;
        private IBooleanParameter m_MERLimitState;
        /// <summary>
        /// First horizontal display line of the graph, used to draw the MER limit.
        /// </summary>
        private HorizDisplayLine m_MERLimitLine;

        /// <summary>
        /// Created once in the constructor so that the same delegate instances can be added and
        /// removed; the temporary unhooking in the scale methods depends on this.
        /// </summary>
        private System.EventHandler m_XScale_ChangedHandler = null;
        private System.EventHandler m_YScale_ChangedHandler = null;
        private System.EventHandler m_XAutoScale_ChangedHandler = null;
        private System.EventHandler m_YAutoScale_ChangedHandler = null;
        private System.EventHandler m_dirtyMarkerHandler = null;

        private System.Windows.Forms.Label m_TotalTime;
        private System.Windows.Forms.Label m_TotalPoints;
        private System.Windows.Forms.Label m_MERFailedPoints;
        /// <summary>
        /// Subscribed in InitializeParameters through the display's EventConnectionManager, not in
        /// ControlActivate, so it stays hooked while the control is inactive.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn; // Evm Graticule On isn't contained in the resultsData(internal).

        // initializes GraphTraces drawing arrays
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Marker, GraphDrawType.Marker };
        /// <summary>
        /// These arrays are handed to CDraw in DrawResults; each holds two entries although only
        /// trace 0 is configured.
        /// </summary>
        private Agilent.SA.Graph.DrawEngine.SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.OpenSqSym, SymbolDrawType.OpenRoundSym };
        /// <summary>
        /// Line widths assigned to CDraw.LineWidth in DrawResults, one entry per draw-type entry.
        /// </summary>
        private float[] m_LineWidth = new float[] { 1, 1 };

        /// <summary>
        /// Constructor
        /// </summary>
        public MERvsTimeControl(IMeasurement parent, T2EVMViewContainer display)
        {
            // Must run first because it creates m_MERvsTimeGraph and the labels that the following
            // lines configure.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The parent must implement IDataContainer, otherwise this cast throws
            // InvalidCastException.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            // initialize graph params - PointsPerSymbol now done automatically
            this.m_MERvsTimeGraph.XAxisTitle.Text = "MER Points";
            // Bold Arial at 12 points for the X axis title, matching the label fonts set in
            // InitializeComponent.
            this.m_MERvsTimeGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold,
                                                                            System.Drawing.GraphicsUnit.Point, (byte)0);
            this.m_MERvsTimeGraph.XAxisTitle.Width = 120;

            // Initial Y span runs from 0 to 100 until ScaleY or AdjustYScale sets the real range.
            this.m_MERvsTimeGraph.YMin = 0;
            this.m_MERvsTimeGraph.YRange = 100;
            // Overrides the 18 traces configured in InitializeComponent, so only Traces[0] is
            // used.
            this.m_MERvsTimeGraph.NumOfTraces = 1; // 1 trace for MER vs Time
            // Initial Y reference display; UpdateYrefAnnot later switches its unit to dB and sets
            // its value from "YRefValueLogMERVsTime".
            this.m_MERvsTimeGraph.YRef = new YDisplay("Data MER", 0, 20, 0, 30);

            // set Side Annot formatstyles to "F1"
            for (int i = 0; i < this.m_MERvsTimeGraph.Graticule.YDivision; i++)
            {
                // Gives every Y side annotation one decimal place, for example 12.34 is shown as
                // 12.3.
                this.m_MERvsTimeGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
            }

            // If this key is absent, SafeGet's result here is what ControlActivate and DrawResults
            // later rely on without further checks.
            this.m_MERLimit = m_data.SafeGet<IDoubleParameter>("MERvsTimeLimit");

            this.m_MERLimitState = m_data.SafeGet<IBooleanParameter>("MERLimitLineState");

            // The handlers are stored before InitializeParameters and before any activation, so
            // that ControlActivate can attach them.
            this.m_XScale_ChangedHandler = new System.EventHandler(this.XScale_Changed);
            this.m_YScale_ChangedHandler = new System.EventHandler(this.YScale_Changed);
            this.m_XAutoScale_ChangedHandler = new System.EventHandler(this.XAutoScale_Changed);
            this.m_YAutoScale_ChangedHandler = new System.EventHandler(this.YAutoScale_Changed);
            this.m_dirtyMarkerHandler = new System.EventHandler(this.dirtyMarker_ValueChanged);

            // Only hooks the graticule parameter; the scale parameters are hooked later in
            // ControlActivate.
            InitializeParameters();

            // Set member variables for the simple display line objects.
            this.m_MERLimitLine = (HorizDisplayLine)this.m_MERvsTimeGraph.HDisplayLines[0];

            // The label uses an external format so that it shows FormatedString, which DrawResults
            // and MERLimitLineValueChanged set from the limit parameter's FormattedValue.
            this.m_MERLimitLine.Label.UseExternalFormat = true;
            this.m_MERLimitLine.Label.Visible = true;

            // Registers the MER graph as this ResultControl's default graph.
            this.DefaultGraph = m_MERvsTimeGraph;
        }

        /// <summary>
        /// Initialize parameters to monitor for changes.
        /// </summary>
        private void InitializeParameters()
        {
            // Kept in a field because OnGraticuleUpdated reads its value every time it fires.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");

            // A new delegate is passed here, so the handler stays attached through activation
            // changes and is managed by the display's connection manager.
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, new System.EventHandler(this.OnGraticuleUpdated));
        }

        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            // border
            // 
            this._border.Size = new System.Drawing.Size(857, 640);

            // 
            // m_MERvsTimeGraph
            // 
            this.m_MERvsTimeGraph.AllowDrop = true;
            this.m_MERvsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_MERvsTimeGraph.AnnotationOn = true;
            this.m_MERvsTimeGraph.AnnXColor = System.Drawing.Color.White;
            this.m_MERvsTimeGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.DblNumber));
            this.m_MERvsTimeGraph.AnnXTitle = "";
            this.m_MERvsTimeGraph.AnnXVisible = false;
            this.m_MERvsTimeGraph.AnnXYIsForeColor = true;
            this.m_MERvsTimeGraph.AnnYColor = System.Drawing.Color.White;
            this.m_MERvsTimeGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.DblNumber));
            this.m_MERvsTimeGraph.AnnYTitle = "";
            this.m_MERvsTimeGraph.AnnYVisible = false;
            this.m_MERvsTimeGraph.BackColor = System.Drawing.Color.Black;
            this.m_MERvsTimeGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.STDBorder));
            this.m_MERvsTimeGraph.DataAsStrings = new string[] {
            ""};
            this.m_MERvsTimeGraph.DataCount = 18;
            this.m_MERvsTimeGraph.DataXUnit = "";
            this.m_MERvsTimeGraph.DataYUnit = "";
            this.m_MERvsTimeGraph.DebugMask = 0;
            this.m_MERvsTimeGraph.DebugName = "";
            this.m_MERvsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MERvsTimeGraph.DrawAltColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_MERvsTimeGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Bar));
            this.m_MERvsTimeGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_MERvsTimeGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Marker));
            this.m_MERvsTimeGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None));
            this.m_MERvsTimeGraph.DrawLineWidth = ((float)(0));
            this.m_MERvsTimeGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Line));
            this.m_MERvsTimeGraph.DrawShapeSize = 180;
            this.m_MERvsTimeGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle));
            this.m_MERvsTimeGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_MERvsTimeGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Default));
            this.m_MERvsTimeGraph.DrawSymPilotSize = ((float)(15));
            this.m_MERvsTimeGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Default));
            this.m_MERvsTimeGraph.DrawSymStateSize = ((float)(15));
            this.m_MERvsTimeGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.FillSqSym));
            this.m_MERvsTimeGraph.GraticuleOn = true;
            this.m_MERvsTimeGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_MERvsTimeGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_MERvsTimeGraph.GridBorderLineWidth = ((float)(2));
            this.m_MERvsTimeGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.STDBorder));
            this.m_MERvsTimeGraph.GridColor = System.Drawing.Color.Gray;
            this.m_MERvsTimeGraph.GridLineWidth = ((float)(1));
            this.m_MERvsTimeGraph.GridText = new string[] {
            ""};
            this.m_MERvsTimeGraph.GridVisible = true;
            this.m_MERvsTimeGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.AllGrid));
            this.m_MERvsTimeGraph.GridXMaxDecades = ((double)(10));
            this.m_MERvsTimeGraph.GridXTicks = ((short)(10));
            this.m_MERvsTimeGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.AllGrid));
            this.m_MERvsTimeGraph.GridYTicks = ((short)(10));
            this.m_MERvsTimeGraph.IsChanged = false;
            this.m_MERvsTimeGraph.IsCustomerMarker = false;
            this.m_MERvsTimeGraph.IsKeyTranslateEnable = false;
            this.m_MERvsTimeGraph.IsRefreshOnChanged = true;
            this.m_MERvsTimeGraph.Location = new System.Drawing.Point(1, 1);
            this.m_MERvsTimeGraph.MkrColor = System.Drawing.Color.Red;
            this.m_MERvsTimeGraph.MkrIsOnDataPoint = true;
            this.m_MERvsTimeGraph.MkrsCount = 0;
            this.m_MERvsTimeGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.CircleDart));
            this.m_MERvsTimeGraph.MkrsIsCustom = true;
            this.m_MERvsTimeGraph.MkrVisible = false;
            this.m_MERvsTimeGraph.Name = "m_MERvsTimeGraph";
            this.m_MERvsTimeGraph.NumHDisplayLines = 2;
            this.m_MERvsTimeGraph.NumOfTraces = 18;
            this.m_MERvsTimeGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.LinearX));
            this.m_MERvsTimeGraph.SclXDataMax = ((double)(10000000));
            this.m_MERvsTimeGraph.SclXDataMin = ((double)(1000000));
            this.m_MERvsTimeGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.LinearT));
            this.m_MERvsTimeGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LinearY));
            this.m_MERvsTimeGraph.SclYMax = ((double)(0));
            this.m_MERvsTimeGraph.SclYMin = ((double)(-120));
            this.m_MERvsTimeGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.LinearY));
            this.m_MERvsTimeGraph.SelectedMarker = 1;
            this.m_MERvsTimeGraph.SelectedTrace = 1;
            this.m_MERvsTimeGraph.Size = new System.Drawing.Size(857, 620);
            this.m_MERvsTimeGraph.TabIndex = 1;
            this.m_MERvsTimeGraph.Text = "MERvsTimeGraph";
            this.m_MERvsTimeGraph.Title = "";
            this.m_MERvsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_MERvsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_MERvsTimeGraph.YCenter = null;

            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.RAW;
            unitConversion1.InputZ = 50;
            this.m_MERvsTimeGraph.YUnitConversion = unitConversion1;

            // 
            // m_TotalTime
            // 
            this.m_TotalTime.BackColor = System.Drawing.Color.Transparent;
            this.m_TotalTime.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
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
            this.m_TotalPoints.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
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
            this.m_MERFailedPoints.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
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
            this.Controls.Add(this.m_MERvsTimeGraph);

            this.Name = "MERvsTimeControl";
            this.Size = new System.Drawing.Size(857, 640);

            this.Controls.SetChildIndex(this.m_MERvsTimeGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_TotalTime, 0);
            this.Controls.SetChildIndex(this.m_TotalPoints, 0);
            this.Controls.SetChildIndex(this.m_MERFailedPoints, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed explicitly; the child controls go through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release the resources used in this control.
        /// </summary>
        public void ReleaseResources()
        {
            // After this, nothing is drawn until DrawResults fetches the list again and copies it
            // into the graph.
            m_MERTrace = null;

            // Frees the graph's trace buffers as well as the reference to the list.
            m_MERvsTimeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Called whenever the VSA activates this control, which happens when the measurement display is selected.
        /// The control must subscribe to the data that it wants updates from.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Subscribes with the stored delegate so that ControlInactivate can remove this exact
            // instance.
            dirtyMarkerParam.AfterValueChanged += m_dirtyMarkerHandler;
            // Calls the handler once right away so that the dirty marker matches the current
            // parameter value without waiting for a change.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
            IDoubleParameter xScale = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
            IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
            IBooleanParameter xAutoState = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
            // Reference value, division size and reference position share one X handler; the
            // auto-scale flag gets its own handler that rescales instead of switching auto off.
            xRef.AfterValueChanged += this.m_XScale_ChangedHandler;
            xScale.AfterValueChanged += this.m_XScale_ChangedHandler;
            xRefPos.AfterValueChanged += this.m_XScale_ChangedHandler;
            xAutoState.AfterValueChanged += this.m_XAutoScale_ChangedHandler;

            IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            IDoubleParameter yScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
            IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
            IBooleanParameter yAutoState = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
            // Y hooks mirror the X hooks, on the log-scale parameter set.
            yRef.AfterValueChanged += this.m_YScale_ChangedHandler;
            yScale.AfterValueChanged += this.m_YScale_ChangedHandler;
            yRefPos.AfterValueChanged += this.m_YScale_ChangedHandler;
            yAutoState.AfterValueChanged += this.m_YAutoScale_ChangedHandler;

            // Removal in ControlInactivate works with a fresh delegate because delegates compare
            // equal when both target and method match.
            this.m_MERLimit.AfterValueChanged += new EventHandler(MERLimitLineValueChanged);
            this.m_MERLimitState.AfterValueChanged += new EventHandler(MERLimitLineStateChanged);

        }

        /// <summary>
        /// Called whenever the VSA inactivates this control, which happens when the measurement display is deselected,
        /// or the VSA starts to close.
        /// The control must unsubscribe from its data.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Detached before the trace is cleared so that no marker refresh is queued for an
            // inactive control.
            dirtyMarkerParam.AfterValueChanged -= m_dirtyMarkerHandler;

            // Clearing the trace stops Y auto-scaling until the next DrawResults supplies data.
            m_MERTrace = null;

            IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
            IDoubleParameter xScale = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
            IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
            IBooleanParameter xAutoState = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
            // The same stored delegates that ControlActivate added are removed here.
            xRef.AfterValueChanged -= this.m_XScale_ChangedHandler;
            xScale.AfterValueChanged -= this.m_XScale_ChangedHandler;
            xRefPos.AfterValueChanged -= this.m_XScale_ChangedHandler;
            xAutoState.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;

            IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            IDoubleParameter yScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
            IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
            IBooleanParameter yAutoState = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");
            yRef.AfterValueChanged -= this.m_YScale_ChangedHandler;
            yScale.AfterValueChanged -= this.m_YScale_ChangedHandler;
            yRefPos.AfterValueChanged -= this.m_YScale_ChangedHandler;
            yAutoState.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;

            // Each removal matches the delegate added in ControlActivate by target and method.
            this.m_MERLimit.AfterValueChanged -= new EventHandler(MERLimitLineValueChanged);
            this.m_MERLimitState.AfterValueChanged -= new EventHandler(MERLimitLineStateChanged);
        }

        /// <summary>
        /// Called by the container control to draw results to this control
        /// </summary>
        public void DrawResults()
        {
            // Runs first so that label visibility and colours follow the current annotation state
            // and graph background before the texts are set.
            UpdateColors();

            IDoubleParameter paramTotTimeD = m_data.SafeGet<IDoubleParameter>("MERTotalTime_D");
            IDoubleParameter paramTotTimeH = m_data.SafeGet<IDoubleParameter>("MERTotalTime_H");
            IDoubleParameter paramTotTimeM = m_data.SafeGet<IDoubleParameter>("MERTotalTime_M");
            IDoubleParameter paramTotTimeS = m_data.SafeGet<IDoubleParameter>("MERTotalTime_S");

            // Joins the four formatted time parts with single spaces after the "Total Time: "
            // prefix.
            this.m_TotalTime.Text = "Total Time: " + paramTotTimeD.FormattedValue + " " + paramTotTimeH.FormattedValue + " " + paramTotTimeM.FormattedValue + " " + paramTotTimeS.FormattedValue;
            this.m_TotalPoints.Text = "Total Points: " + m_data.SafeGet<IIntParameter>("MERTotalPoints").Value.ToString();
            this.m_MERFailedPoints.Text = "Failed Points: " + m_data.SafeGet<IIntParameter>("MERFailedPoints").Value.ToString();

            // The graph is touched only when at least one MER point exists and the overflow flag
            // is clear; otherwise only the labels change, and the previous trace, scaling and
            // limit line stay on screen.
            if (m_data.SafeGet<IIntParameter>("MERTotalNum").Value > 0 && !m_data.SafeGet<IBooleanParameter>("MEROverflowFlag").Value)
            {

                // If the list is absent, m_MERTrace keeps whatever it held before, which may be
                // null.
                if (m_data.Contains("MERvsTime"))
                {
                    m_MERTrace = m_data.SafeGet<SAListParameter<float>>("MERvsTime");
                }

                // The same count as in the guard above is used as the trace length.
                m_traceLength = m_data.SafeGet<IIntParameter>("MERTotalNum").Value;

                // update the trace every time unless auto tune = on && L1 decode errored.
                if (!m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value || !m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
                {
                    // Skipped only when auto tune and the L1 decode error flag are both true,
                    // which is the same case in which trace 0 is hidden below.
                    OnTraceUpdated();
                }

                // update graph accordingly for segcount, graph types, symbol types, linewidth, draw avg trace, & avg drawcolor
                int segCount = m_data.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value;
                // Segment count equals the trace length, so one segment holds all points, for
                // example 500 segments for 500 points.
                m_MERvsTimeGraph.CData[0].SegCount = m_traceLength;
                // Draw types, symbol types and line widths come from the per-trace arrays declared
                // in the fields.
                m_MERvsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);
                m_MERvsTimeGraph.CDraw.ShapeSize = 30;
                m_MERvsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);
                m_MERvsTimeGraph.CDraw.LineWidth = this.m_LineWidth;
                // Enables average calculation, drawn in the theme's normal annotation colour at
                // width 1.5.
                m_MERvsTimeGraph.CScale.IsAvgCalc = true;
                m_MERvsTimeGraph.CDraw.AvgColor = m_MERvsTimeGraph.Themes.NormalAnnotColor;
                m_MERvsTimeGraph.CDraw.AvgLineWidth = 1.5f;

                // One point per symbol on both axes, so each MER value takes one X position.
                m_MERvsTimeGraph.CData.PointsPerSymbol = 1;
                m_MERvsTimeGraph.CData.XPointsPerSymbol = 1;

                if (m_MERTrace != null)
                {
                    // Points are marked valid only when a list was fetched; otherwise the count
                    // from an earlier draw is left alone.
                    this.m_MERvsTimeGraph.Traces[0].NumValidPoints = m_traceLength;
                }

                if (m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value && m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
                {
                    // Hides the trace in exactly the case where OnTraceUpdated was skipped, so
                    // stale data is not shown.
                    m_MERvsTimeGraph.Traces[0].On = false;
                }
                else
                {
                    this.m_MERvsTimeGraph.Traces[0].On = true;
                }

                // X is scaled before Y; Y auto-scaling reads the trace copied above.
                ScaleX();
                ScaleY();

                //
                // Render the limit line
                //
                m_MERLimitLine.Visible = m_MERLimitState.Value;
                // Reapplied on every draw so that the line matches the parameters even if they
                // changed while no handler was attached.
                m_MERLimitLine.Value = m_MERLimit.Value;
                m_MERLimitLine.Label.FormatedString = m_MERLimit.FormattedValue;
            }
        }

        /// <summary>
        /// Update all colors to differentiate between dark and light mode.
        /// </summary>
        private void UpdateColors()
        {
            // Labels are hidden if either screen or system annotations are off, and shown only
            // when both are on.
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                this.m_TotalTime.Visible = false;
                this.m_TotalPoints.Visible = false;
                this.m_MERFailedPoints.Visible = false;
            }
            else
            {
                this.m_TotalTime.Visible = true;
                this.m_TotalPoints.Visible = true;
                this.m_MERFailedPoints.Visible = true;
            }

            // Set back color of labels
            this.m_TotalTime.BackColor = this.m_MERvsTimeGraph.BackColor;
            // The label background follows the graph's background; white text on black, black text
            // on any other colour.
            if (m_TotalTime.BackColor == System.Drawing.Color.Black)
            {
                this.m_TotalTime.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                this.m_TotalTime.ForeColor = Color.Black;
            }

            // Set back color of labels
            this.m_TotalPoints.BackColor = this.m_MERvsTimeGraph.BackColor;
            if (m_TotalPoints.BackColor == System.Drawing.Color.Black)
            {
                this.m_TotalPoints.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                this.m_TotalPoints.ForeColor = Color.Black;
            }

            // Set back color of labels
            this.m_MERFailedPoints.BackColor = this.m_MERvsTimeGraph.BackColor;
            if (m_MERFailedPoints.BackColor == System.Drawing.Color.Black)
            {
                this.m_MERFailedPoints.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                this.m_MERFailedPoints.ForeColor = Color.Black;
            }

            // Set back color of the control
            this.BackColor = this.m_MERvsTimeGraph.BackColor;
        }

        /// <summary>
        /// Ensure trace data is accessable to graph.
        /// Transfers data from the SAList object to a TraceData object
        /// </summary>
        private void OnTraceUpdated()
        {

            // Without a fetched list the graph keeps whatever trace data it already had.
            if (m_MERTrace != null)
            {
                // Copies m_traceLength values from the list into trace 0, passing that length both
                // as the data size and as the point count.
                this.m_MERvsTimeGraph.Traces[0].Update(0, 1, m_MERTrace.Value, m_traceLength, m_traceLength);   // List Size can be encapsulated in the value.
            }
        }

        /// <summary>
        /// Event handler for MER Limit Line selection.
        /// </summary>
        private void MERLimitLineStateChanged(object sender, EventArgs e)
        {
            // Only visibility changes here; the value and label are set in
            // MERLimitLineValueChanged and DrawResults.
            m_MERLimitLine.Visible = m_MERLimitState.Value;
        }

        /// <summary>
        /// Event handler for MER Limit Line value change.
        /// </summary>
        private void MERLimitLineValueChanged(object sender, EventArgs e)
        {
            // Value and label text are updated together so that the drawn line and its annotation
            // never disagree.
            m_MERLimitLine.Value = m_MERLimit.Value;
            m_MERLimitLine.Label.FormatedString = m_MERLimit.FormattedValue;
        }

        #region X/Y Scale Change Methods

        // Set the Scale event handler
        public void XScale_Changed(object sender, System.EventArgs e)
        {
            // Any manual change to the X reference, division or position turns X auto-scaling off,
            // and the manual values are then applied.
            IBooleanParameter XAutoState = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");

            if (XAutoState.Value == true)
            {
                // Unhook the Auto state event handler to prevent the Scale call back on this event.
                XAutoState.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;

                // The auto handler is detached while this is written, so clearing auto does not
                // also queue ScaleX.
                XAutoState.Value = false;

                // Rehook the Auto state event handler.
                XAutoState.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
            }

            // Parameter events may arrive off the UI thread, so the graph work is posted with
            // SafeBeginInvoke and runs later rather than inside this handler.
            MethodInvoker AdjustScaleMethod = delegate()
            {
                // Call AdjustXScale using the Windows Forms Thread.
                this.AdjustXScale();
            };
            this.SafeBeginInvoke(AdjustScaleMethod);

        }

        /// <summary> 
        /// Event handler for X Scaling Auto state.
        /// </summary>
        public void XAutoScale_Changed(object sender, System.EventArgs e)
        {
            // Either auto-scaling or the manual values are applied on the UI thread, depending on
            // the new flag value.
            MethodInvoker AdjustScaleMethod = delegate()
            {
                // Call ScaleX using the Windows Forms Thread.
                this.ScaleX();
            };
            this.SafeBeginInvoke(AdjustScaleMethod);
        }

        // Set the Scale event handler
        public void YScale_Changed(object sender, System.EventArgs e)
        {
            // Auto is turned off only when the sender's ToString() contains "dB"; any other sender
            // just re-applies the manual Y values while auto stays on.
            IBooleanParameter YAutoState = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");

            // only toggle auto off for log plot parameter changes
            if (sender.ToString().Contains("dB") && YAutoState.Value == true)
            {
                // Unhook the Auto state event handler to prevent the Scale call back on this event.
                YAutoState.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;

                // Written with the auto handler detached, so clearing auto does not queue ScaleY.
                YAutoState.Value = false;

                // Rehook the Auto state event handler.
                YAutoState.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }

            MethodInvoker AdjustScaleMethod = delegate()
            {
                // Call AdjustYScale using the Windows Forms Thread.
                this.AdjustYScale();
            };
            this.SafeBeginInvoke(AdjustScaleMethod);
        }

        /// <summary> 
        /// Event handler for Y Scaling Auto state.
        /// </summary>
        public void YAutoScale_Changed(object sender, System.EventArgs e)
        {
            // ScaleY chooses the auto or the manual path from the current flag.
            MethodInvoker AdjustScaleMethod = delegate()
            {
                // Call ScaleY using the Windows Forms Thread.
                this.ScaleY();
            };
            this.SafeBeginInvoke(AdjustScaleMethod);
        }

        /// <summary>
        /// Scale X axis based on auto adjust scaling or on current reference and division position on X graph
        /// </summary>
        private void ScaleX()
        {

            // In auto mode the axis spans the configured point count; otherwise the stored
            // reference and division are applied.
            IBooleanParameter XAutoState = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");

            if (XAutoState.Value == true)
            {
                int targetbits = m_data.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value;
                double minBit = 0;
                // Indices are 0-based, so for 1000 points the axis runs from 0 to 999.
                double maxBit = targetbits - 1;                                                   // Max is 0-based, so maxBit= targetbits-1
                this.m_MERvsTimeGraph.SetUpXRange(minBit, maxBit);
                this.m_MERvsTimeGraph.XLeftText.Value = minBit;
                this.m_MERvsTimeGraph.XRightText.Value = maxBit;

                IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
                IDoubleParameter xdiv = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
                IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
                int divLoc = (int)xRefPos.Value;

                // Unhook the scale event handler to prevent infinite recursion
                xRef.AfterValueChanged -= this.m_XScale_ChangedHandler;
                // Detached so that writing the derived division and reference below does not call
                // XScale_Changed, which would switch auto off.
                xdiv.AfterValueChanged -= this.m_XScale_ChangedHandler;

                //xscale &Xref
                xdiv.Value = (maxBit - minBit) / 10.0;
                // With the 0 to 999 range the division is 99.9; a position value of 5 gives a
                // reference of 0 + 99.9 * 5 = 499.5. The position parameter is not written, so its
                // handler stays attached.
                xRef.Value = minBit + (xdiv.Value * divLoc);

                // Rehook the scale change event handler.
                xRef.AfterValueChanged += this.m_XScale_ChangedHandler;
                xdiv.AfterValueChanged += this.m_XScale_ChangedHandler;


                // When the xscale is calculated then scaling is adjusted. 

                // update Graph here
                this.m_MERvsTimeGraph.Refresh(RefreshType.Background);
                // The background is redrawn before the data because the axis has changed.
                this.m_MERvsTimeGraph.Refresh(RefreshType.Data);
            }
            else
            {
                // Manual mode applies the stored reference, division and position without
                // recalculating them.
                this.AdjustXScale();

            }
        }

        /// <summary>
        /// Scale Y axis based on auto adjust scaling or on current reference and 
        /// division position on Y graph
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter YAutoState = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");

            // The Y coordinate is always set to linear, in both auto and manual modes.
            this.m_MERvsTimeGraph.CScale.YCoordinate = YCoordType.LinearY;

            if (YAutoState.Value == true)
            {
                //
                // Autoscaling enabled so limits are based on data in the trace
                //
                IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");    // indivVar reference of Graph
                IDoubleParameter yScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");   // set trace resolution here

                IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");   //individual "refLevelOffsetVar"

                // With no data the current range and parameters are left as they are.
                if (m_MERTrace == null)
                {
                    return; // No Point in Autoscaling to no data
                }

                double maxY, minY;
                int divLoc = (int)yRefPos.Value;

                // The current settings seed the limits; reference 40, division 5 and position 2
                // give a max of 50 and a min of 40 - 5 * 8 = 0.
                maxY = yRef.Value + (yScale.Value * divLoc);
                minY = yRef.Value - (yScale.Value * (10 - divLoc));

                // The seeded limits are passed by reference together with the trace, and whatever
                // this call leaves in them becomes the displayed range.
                GraphScale.CalcYMaxMin(m_MERTrace, ref maxY, ref minY, 1);

                // Set display ymin/ymax values
                this.m_MERvsTimeGraph.SetUpYRange(minY, maxY);

                // Unhook the scale event handler to prevent infinite recursion
                yRef.AfterValueChanged -= this.m_YScale_ChangedHandler;
                // Detached so that the write-back below does not reach YScale_Changed and re-enter
                // the scaling code.
                yScale.AfterValueChanged -= this.m_YScale_ChangedHandler;

                yScale.Value = (maxY - minY) / 10.0;
                // Here the reference is counted down from the maximum, unlike X where it is
                // counted up from the minimum; for max 50, min 0 and position 2: division 5,
                // reference 50 - 10 = 40.
                yRef.Value = maxY - (yScale.Value * divLoc);

                // Rehook the scale change event handler.
                yRef.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScale.AfterValueChanged += this.m_YScale_ChangedHandler;

                // Called after yRef has been rewritten so that the annotation shows the derived
                // reference.
                this.UpdateYrefAnnot(); // set AnnotFormat			
                // update Graph here
                this.m_MERvsTimeGraph.Refresh(RefreshType.Background);
                this.m_MERvsTimeGraph.Refresh(RefreshType.Data);
            }
            else
            {
                // Manual mode forces a linear Y style before the stored values are applied.
                m_MERvsTimeGraph.CScale.YStyle = YAxisType.LinearY;
                this.AdjustYScale();
            }
        }

        /// <summary>
        /// Adjust X scale
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter xRef = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
            IDoubleParameter xScale = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
            IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
            IBooleanParameter xAutoState = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");

            // The enum's value is cast straight to XRefPosition, so both enums must use matching
            // numeric values.
            GraphScale.AdjustXScale(this.m_MERvsTimeGraph, xRef.Value, xScale.Value, (XRefPosition)xRefPos.Value);

            // Force the graph to completely redraw because of the scaling change.
            this.m_MERvsTimeGraph.Refresh(RefreshType.Background);
            this.m_MERvsTimeGraph.Refresh(RefreshType.Data);
        }

        /// <summary>
        /// Adjust Y scale
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
            IDoubleParameter yScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
            IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");

            // The linear coordinate is reset here too, because handlers call this method directly
            // without going through ScaleY.
            this.m_MERvsTimeGraph.CScale.YCoordinate = YCoordType.LinearY;

            // The same value cast is used for Y, into YRefPosition.
            GraphScale.AdjustYScale(this.m_MERvsTimeGraph, yRef.Value, yScale.Value, (YRefPosition)yRefPos.Value);
            // Reset the AnnotFormat whenever the Yref is changed, because the Annotation is Hardcoded somewhere else.
            UpdateYrefAnnot();

            // Force the graph to completely redraw because of the scaling change.
            this.m_MERvsTimeGraph.Refresh(RefreshType.Background);
            this.m_MERvsTimeGraph.Refresh(RefreshType.Data);
        }

        /// <summary>
        /// Update the Y reference.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRef = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");

            // Update the AnnotFormat whenever the yRef is changed, because the Annotation is Hardcoded.
            this.m_MERvsTimeGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.DB;
            // The reference display is forced to dB units and shows the raw parameter value.
            this.m_MERvsTimeGraph.YRef.Value = yRef.Value;
        }

        #endregion X/Y Scale Change Methods

        /// <summary>
        /// Event Handler for the Dirty Markers.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // Posted to the UI thread because the parameter may change on another thread;
            // ControlActivate also calls this once directly.
            MethodInvoker RefreshGraphAction = delegate()
            {
                // You can set this flag by right-clicking on a parameter in the Session File Vew or the Remote Command Window
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                // Marker visibility follows the parameter value read when the posted action runs,
                // not when the event fired.
                m_MERvsTimeGraph.DirtyMarker.Visible = dirtyMarker.Value;

                // Repaints only the graph surface, without invalidating child controls.
                m_MERvsTimeGraph.Invalidate(false);
            };

            this.SafeBeginInvoke(RefreshGraphAction);
        }

        /// <summary>
        /// Event handler for the Evm Graticule parameter
        /// </summary>
        public void OnGraticuleUpdated(object sender, System.EventArgs e)
        {
            MethodInvoker GraticuleOnAction = delegate()
            {
                // Reads the field at run time, so the newest graticule setting is applied even if
                // several updates were queued.
                this.m_MERvsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
            };

            this.SafeBeginInvoke(GraticuleOnAction);
        }

        /// <summary>
        /// Keep track of the MERvsTimeGraph.
        /// </summary>
        public IqErrorVsSymbolGraph MERvsTimeGraph
        {
            get { return m_MERvsTimeGraph; }
        }

        /// <summary>
        /// Keep track of the MERLimitLine.
        /// </summary>
        public HorizDisplayLine MERLimitLine
        {
            get { return m_MERLimitLine; }
        }
    } //class
} //namespace
