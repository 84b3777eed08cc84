/*
 * Shows a group delay trace against subcarrier index for the CMMB EVM measurement and keeps its
 * axes in step with scale parameters held in the measurement's data dictionary. ControlActivate
 * subscribes to the dirty-marker flag and, once per activation cycle, to the X and Y scale
 * parameters; ControlInactivate removes those subscriptions. DrawResults reads the group delay
 * list, trace length, peak-to-peak value and validity flags, pushes the trace into the graph, then
 * runs ScaleX and ScaleY. Scale parameter changes reach the graph through handlers that post
 * AdjustXScale, AdjustYScale, ScaleX or ScaleY through ControlsHelper.SafeBeginInvoke. Auto
 * scaling writes computed values back into those same parameters, with its own handlers detached
 * while it writes.
 */
namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    using XRefPosition = Agilent.SA.Measurements.XRefPosition;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Xsa.Measurements.Presentation;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.GpsaEngine;
    using Agilent.SA.GpsaTypes;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.UI;
    using Agilent.SA.UI.Controls;
    using Agilent.SA.Utils;
    using Agilent.SA.Vsa;
    using Agilent.SA.Graph;
    using Agilent.SA.GraphicalObject;
    using Agilent.SA.Types;
    using Agilent.SA.DataAccess;
    using Agilent.SA.Localization;
    using Agilent.SAPhysics;
    using GraphDrawType = Agilent.SA.Graph.DrawEngine.GraphDrawType;
    using SymbolDrawType = Agilent.SA.Graph.DrawEngine.SymbolDrawType;
    using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
    using YCoordType = Agilent.SA.Graph.DrawEngine.YCoordType;
    using YAxisType = Agilent.SA.Graph.DrawEngine.YAxisType;
    using YRefPosition = Agilent.SA.Measurements.YRefPosition;
    using Keysight.SA.Mcl.Infrastructure;
    using Keysight.SA.Data;
    using Keysight.NativeMemory.Arrays;

	/// <summary>
    /// Group Delay vs Freq view for CMMB EVM measurement.
    /// </summary>
    [DesignerCategory("")]
    public class GroupDelayvsFreqControl : ResultControl
    {
        #region Private/protected data
        private IMeasurement m_ParentMeas;        // parent measurement
        private IDataDictionary m_data;    // data container
        private CMMBEvmViewContainer m_ParentDisplay; //parent display
        /// <summary>
        /// Borrowed from the data dictionary in DrawResults; it stays null until a "GDvsCarrier"
        /// entry exists, and ScaleY's auto branch returns early while it is null.
        /// </summary>
        private SAListParameter<float> m_GDTrace = null; // group delay trace
        /// <summary>
        /// Number of points drawn, set in DrawResults from the Mode parameter: 3076 when Mode is
        /// 4096, otherwise 628.
        /// </summary>
        private int m_traceLength; // trace length
        /// <summary>
        /// Counts scale handler subscriptions so that ControlActivate attaches them only when the
        /// count is 0 and ControlInactivate detaches them only when it is above 0, keeping it at 0
        /// or 1.
        /// </summary>
        private int m_eventCount = 0;
        private System.EventHandler m_dirtyMarkerHandler;

        // draw type
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Lines, GraphDrawType.Lines };
        /// <summary>
        /// Each of these two-entry arrays is handed to the graph's draw engine in DrawResults on
        /// every redraw.
        /// </summary>
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.Diamond, SymbolDrawType.FilledDiamond };
        private float[] m_LineWidth = new float[] { 1, 1.5f };
        protected IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// The handler delegates are created once in the constructor and kept, so that the add and
        /// remove calls across activation and auto scaling all use the same instances.
        /// </summary>
        private System.EventHandler m_XScale_ChangedHandler;
        private System.EventHandler m_YScale_ChangedHandler;
        private System.EventHandler m_XAutoScale_ChangedHandler;
        private System.EventHandler m_YAutoScale_ChangedHandler;

        public delegate void AdjustScale();

        #endregion

        #region Constructors
        /// <summary>
        /// initialize a new instance of the GroupDelayvsFreqControl class
        /// </summary>
        /// <param name="parent">the parent measurement.</param>
        public GroupDelayvsFreqControl(IMeasurement parent, CMMBEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            m_data = m_ParentMeas.DataDictionary;

            // Initialize graph contents
            m_GDVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            // The constructor runs after InitializeComponent and overrides some designer values,
            // such as NumOfTraces, which drops from 18 to 1, and Title.
            m_GDVsCarrierGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_GDVsCarrierGraph.XAxisTitle.Width = 120;
            m_GDVsCarrierGraph.YMin = 0.0;
            m_GDVsCarrierGraph.YRange = 5.0;
            m_GDVsCarrierGraph.NumOfTraces = 1;
            m_GDVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_GDVsCarrierGraph.Title = "Group Delay";

            // Sets integer formatting on each Y side annotation; the loop bound comes from the
            // graticule's own division count.
            for (int i = 0; i < m_GDVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_GDVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F0";
            }

            // These delegates must exist before ControlActivate runs, because that method adds
            // them to the parameters' events.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new System.EventHandler(dirtyMarker_ValueChanged);


            // InitializeParameters needs m_ParentDisplay and m_data, so it must stay after they
            // are assigned.
            InitializeParameters();

            // The MER label, value and unit fields are repositioned and shown because DrawResults
            // reuses them to display the peak-to-peak group delay.
            m_GDVsCarrierGraph.MerLabel.Location = new System.Drawing.Point(361, 20);
            m_GDVsCarrierGraph.MerValue.Location = new System.Drawing.Point(403, 18);
            m_GDVsCarrierGraph.MerUnit.Location = new System.Drawing.Point(456, 22);

            m_GDVsCarrierGraph.MerLabel.Visible = true;
            m_GDVsCarrierGraph.MerValue.Visible = true;
            m_GDVsCarrierGraph.MerUnit.Visible = true;

            this.DefaultGraph = m_GDVsCarrierGraph;
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        private Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrierGraph;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_GDVsCarrierGraph = new Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // m_GDVsCarrierGraph
            // 
            this.m_GDVsCarrierGraph.AllowDrop = true;
            this.m_GDVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_GDVsCarrierGraph.AnnotationOn = true;
            this.m_GDVsCarrierGraph.AnnXColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.White);
            this.m_GDVsCarrierGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.NumberTypeToNumberTypeWrapper(Agilent.SA.Graph.DrawEngine.NumberType.Nominal);
            this.m_GDVsCarrierGraph.AnnXTitle = "";
            this.m_GDVsCarrierGraph.AnnXVisible = false;
            this.m_GDVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_GDVsCarrierGraph.AnnYColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.White);
            this.m_GDVsCarrierGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.NumberTypeToNumberTypeWrapper(Agilent.SA.Graph.DrawEngine.NumberType.Nominal);
            this.m_GDVsCarrierGraph.AnnYTitle = "";
            this.m_GDVsCarrierGraph.AnnYVisible = false;
            this.m_GDVsCarrierGraph.BackColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Black);
            this.m_GDVsCarrierGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.BorderTypeToBorderTypeWrapper(Agilent.SA.Graph.DrawEngine.BorderType.None);
            this.m_GDVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_GDVsCarrierGraph.DataCount = 18;
            this.m_GDVsCarrierGraph.DataXUnit = "";
            this.m_GDVsCarrierGraph.DataYUnit = "";
            this.m_GDVsCarrierGraph.DebugMask = 0;
            this.m_GDVsCarrierGraph.DebugName = "";
            this.m_GDVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_GDVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GDVsCarrierGraph.DrawAltColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Red);
            this.m_GDVsCarrierGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.BarDrawTypeToBarDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.BarDrawType.Vertical);
            this.m_GDVsCarrierGraph.DrawColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))));
            this.m_GDVsCarrierGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.GraphDrawTypeToGraphDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines);
            this.m_GDVsCarrierGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.DrawLimitTypeToDrawLimitTypeWrapper(Agilent.SA.Graph.DrawEngine.DrawLimitType.None);
            this.m_GDVsCarrierGraph.DrawLineWidth = 0F;
            this.m_GDVsCarrierGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.PointDrawTypeToPointDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.PointDrawType.Off);
            this.m_GDVsCarrierGraph.DrawShapeSize = 180;
            this.m_GDVsCarrierGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ShapeDrawTypeToShapeDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square);
            this.m_GDVsCarrierGraph.DrawSymColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Lime);
            this.m_GDVsCarrierGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.StateTypeToStateTypeWrapper(Agilent.SA.Graph.DrawEngine.StateType.Symbol);
            this.m_GDVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.StateTypeToStateTypeWrapper(Agilent.SA.Graph.DrawEngine.StateType.Symbol);
            this.m_GDVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.SymbolDrawTypeToSymbolDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None);
            this.m_GDVsCarrierGraph.GraticuleOn = true;
            this.m_GDVsCarrierGraph.GridBackColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Black);
            this.m_GDVsCarrierGraph.GridBorderColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Gray);
            this.m_GDVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_GDVsCarrierGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.BorderTypeToBorderTypeWrapper(Agilent.SA.Graph.DrawEngine.BorderType.None);
            this.m_GDVsCarrierGraph.GridColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Gray);
            this.m_GDVsCarrierGraph.GridLineWidth = 1F;
            this.m_GDVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_GDVsCarrierGraph.GridVisible = true;
            this.m_GDVsCarrierGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.GridDrawTypeToGridDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.GridDrawType.Light);
            this.m_GDVsCarrierGraph.GridXMaxDecades = 10F;
            this.m_GDVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_GDVsCarrierGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.GridDrawTypeToGridDrawTypeWrapper(Agilent.SA.Graph.DrawEngine.GridDrawType.Light);
            this.m_GDVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_GDVsCarrierGraph.IsChanged = false;
            this.m_GDVsCarrierGraph.IsCustomerMarker = false;
            this.m_GDVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_GDVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_GDVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_GDVsCarrierGraph.MkrColor = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.ColorToColorWrapper(System.Drawing.Color.Red);
            this.m_GDVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_GDVsCarrierGraph.MkrsCount = 0;
            this.m_GDVsCarrierGraph.MkrShape = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.MkrShapeTypeToMkrShapeTypeWrapper(Agilent.SA.Graph.DrawEngine.MkrShapeType.Off);
            this.m_GDVsCarrierGraph.MkrsIsCustom = true;
            this.m_GDVsCarrierGraph.MkrVisible = false;
            this.m_GDVsCarrierGraph.Name = "m_GDVsCarrierGraph";
            this.m_GDVsCarrierGraph.NumHDisplayLines = 2;
            this.m_GDVsCarrierGraph.NumOfTraces = 18;
            this.m_GDVsCarrierGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.XCoordTypeToXCoordTypeWrapper(Agilent.SA.Graph.DrawEngine.XCoordType.Lin);
            this.m_GDVsCarrierGraph.SclXDataMax = 10000000.000000;
            this.m_GDVsCarrierGraph.SclXDataMin = 1E+06;
            this.m_GDVsCarrierGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.XAxisTypeToXAxisTypeWrapper(Agilent.SA.Graph.DrawEngine.XAxisType.Down);
            this.m_GDVsCarrierGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.YCoordTypeToYCoordTypeWrapper(Agilent.SA.Graph.DrawEngine.YCoordType.Lin);
            this.m_GDVsCarrierGraph.SclYMax = 0;
            this.m_GDVsCarrierGraph.SclYMin = -120;
            this.m_GDVsCarrierGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.GTCWrapperHelper.YAxisTypeToYAxisTypeWrapper(Agilent.SA.Graph.DrawEngine.YAxisType.Right);
            this.m_GDVsCarrierGraph.SelectedMarker = 1;
            this.m_GDVsCarrierGraph.SelectedTrace = 1;
            this.m_GDVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_GDVsCarrierGraph.TabIndex = 3;
            this.m_GDVsCarrierGraph.Title = "";
            this.m_GDVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_GDVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_GDVsCarrierGraph.YCenter = null;
            
            UnitConversion unitConverter = new UnitConversion();
            unitConverter.CurrentUnit = Agilent.SA.Types.YUnitType.Ns;
            m_GDVsCarrierGraph.YUnitConversion = unitConverter;

            // 
            // GroupDelayvsFreqControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_GDVsCarrierGraph);
            this.Name = "GroupDelayvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.ResumeLayout(false);
        }
        #endregion

        #region Clean up any resources being used
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the graph is a child control added to
            // Controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialize control based on Measurement object
        /// <summary>
        /// Initialize the parameters.
        /// </summary>
        private void InitializeParameters()
        {
            // Registers OnGraticuleUpdated through the parent display's EventConnectionManager, so
            // this subscription is not one that ControlInactivate removes.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add((m_GraticuleOn), OnGraticuleUpdated);       
        }
        #endregion

        #region Release Resource
        /// <summary>
        /// Releasea the resources.
        /// </summary>
        public void ReleaseResources()
        {
            m_GDTrace = null; // set to null instead of releasing object since this control doesn't own.
            m_GDVsCarrierGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Activate/Inactive Control
        /// <summary>
        /// Control activation
        /// </summary>
        public void ControlActivate()
        {
            // The dirty-marker handler is added on every call, and the handler is then run once
            // directly so the marker shows the current flag value immediately.
            IBooleanParameter DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            DirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Subscribes to X and Y reference value, scale per division, reference position and
            // auto scaling. Reference value, per-division and position changes go to the manual
            // handlers, and the auto scaling flags go to the auto handlers.
            if(m_eventCount == 0)
            {
                ++m_eventCount;
            
                //X scale register
                IDoubleParameter XRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter XScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter XRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter xAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                XRefValueDoubleParam.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivDoubleParam.AfterValueChanged += m_XScale_ChangedHandler;
                XRefPositionEnumParam.AfterValueChanged += m_XScale_ChangedHandler;
                xAutoScailingBooleanParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
            
                //Y scale register
                IDoubleParameter YRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter YScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter YRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter yAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                YRefValueDoubleParam.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivDoubleParam.AfterValueChanged += m_YScale_ChangedHandler;
                YRefPositionEnumParam.AfterValueChanged += m_YScale_ChangedHandler;
                yAutoScailingBooleanParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            
        }

        /// <summary>
        /// code to handle program after exit control
        /// </summary>
        public void ControlInactivate()
        {
            // Removes the dirty-marker handler and drops the trace reference, so DrawResults has
            // to fetch "GDvsCarrier" again and ScaleY's auto branch does nothing until then.
            IBooleanParameter DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            DirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_GDTrace = null;
            // Undoes the subscriptions made in ControlActivate only when the counter shows they
            // are in place, so repeated inactivation does not affect the events.
            if (m_eventCount > 0)
            {
                --m_eventCount;
            
                //X scale register
                IDoubleParameter XRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter XScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter XRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter xAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                XRefValueDoubleParam.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivDoubleParam.AfterValueChanged -= m_XScale_ChangedHandler;
                XRefPositionEnumParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xAutoScailingBooleanParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
            
                //Y scale register
                IDoubleParameter YRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter YScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter YRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter yAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                YRefValueDoubleParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivDoubleParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YRefPositionEnumParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yAutoScailingBooleanParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }
        #endregion
        #region Drawing Result graph

        /// <summary>
        /// Redraws the view from the measurement's current results. The trace length must be set
        /// before OnTraceUpdated because that method both offsets and checks the data by it.
        /// </summary>
        public void DrawResults()
        {
            // When the entry is absent, m_GDTrace keeps whatever it held before, which is null
            // after ControlInactivate or ReleaseResources.
            if (m_data.Contains("GDvsCarrier"))
            {
                m_GDTrace = m_data.SafeGet<SAListParameter<float>>("GDvsCarrier");

            }

            if (m_data.SafeGet<IEnumParameter>("Mode").Value == 4096)
            {
                m_traceLength = 3076;
            }
            else
            {
                m_traceLength = 628;
            }

            OnTraceUpdated();

            //Display Pk-Pk
            m_GDVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // Formats the peak-to-peak group delay with two decimals into the relabelled MER
            // fields.
            m_GDVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value.ToString("F2");
            m_GDVsCarrierGraph.MerUnit.Text = " ns";

            // The segment count, draw types, symbol types, line widths and average settings are
            // reapplied on every call, and the average line takes the theme's normal annotation
            // colour.
            m_GDVsCarrierGraph.CData[0].SegCount = m_traceLength;

            m_GDVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_GDVsCarrierGraph.CDraw.ShapeSize = 30;
            m_GDVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_GDVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            m_GDVsCarrierGraph.CScale.IsAvgCalc = true;
            m_GDVsCarrierGraph.CDraw.AvgColor = m_GDVsCarrierGraph.Themes.NormalAnnotColor;
            m_GDVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_GDVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_GDVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // NumValidPoints is only set when a trace list exists, so without data the graph keeps
            // its earlier count.
            if (m_GDTrace != null)
            {
                m_GDVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            // Hides the trace when InvalidLCH is set, or when the EVM measurement type is
            // DataCapture and IsFrameSync is false; otherwise it is shown.
            if ((m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value) ||
                ((m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.DataCapture)) && m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value == false))
            {
                m_GDVsCarrierGraph.Traces[0].On = false;
            }
            else
            {
                m_GDVsCarrierGraph.Traces[0].On = true;
            }
            
            // Update graph
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Centres the trace on subcarrier zero. With integer division, 628 points give first =
        /// -(627)/2 = -313, so the points run from -313 to 314; 3076 points give -1537 to 1538.
        /// </summary>
        private void OnTraceUpdated()
        {
            int first = -(m_traceLength - 1) / 2;
            // A list shorter than m_traceLength is skipped entirely, leaving the previously drawn
            // data on the graph.
            if (m_GDTrace != null && m_GDTrace.Value.Length >= m_traceLength)
                m_GDVsCarrierGraph.Traces[0].Update(first, 1, m_GDTrace.Value, m_traceLength, m_traceLength);
        }
        #endregion
        #region Scaling

        /// <summary>
        /// A manual X scale change turns X auto scaling off when the sender's text contains
        /// "subcarr" and auto scaling is on. The auto handler is detached around that write so that
        /// clearing the flag does not also queue ScaleX.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter xAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            // X scale changed manually
            if (sender.ToString().Contains("subcarr") && xAutoScailingBooleanParam.Value)
            {
                xAutoScailingBooleanParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAutoScailingBooleanParam.Value = false;
                xAutoScailingBooleanParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            // The axis update is posted through ControlsHelper.SafeBeginInvoke rather than run
            // inside the parameter's change event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    AdjustXScale();
                }));
        }

        /// <summary>
        /// Runs the full ScaleX, which recomputes the range when auto scaling is on and applies the
        /// stored parameters when it is off.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    ScaleX();
                }));
        }

        /// <summary>
        /// Works like XScale_Changed, but it tests the sender's text for "ns" and clears the Y auto
        /// scaling flag.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter yAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            // Y scale changed manually
            if (sender.ToString().Contains("ns") && yAutoScailingBooleanParam.Value)
            {
                yAutoScailingBooleanParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yAutoScailingBooleanParam.Value = false;
                yAutoScailingBooleanParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    AdjustYScale();
                }));
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    ScaleY();
                }));
        }
                
        /// <summary>
        /// Scale X axis
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            if (xAutoScailingBooleanParam.Value == true)
            {
                int symbolNumber;
                //X range auto scale
                if (m_data.SafeGet<IEnumParameter>("Mode").Value == 4096)
                {
                    symbolNumber = 3076;
                }
                else
                {
                    symbolNumber = 628;
                }
                // For 628 points, minX = -314 and maxX = -314 + 628 - 1 = 313; for 3076 points,
                // minX = -1538 and maxX = 1537.
                int minX = -(symbolNumber) / 2, maxX = minX + symbolNumber - 1;

                m_GDVsCarrierGraph.SetUpXRange(minX, maxX);
                m_GDVsCarrierGraph.XLeftText.Value = minX;
                m_GDVsCarrierGraph.XRightText.Value = maxX;

                //Change xref value & xdiv parameter & refresh left right annotation
                IDoubleParameter XRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter XScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter XRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                int XRefPosition = XRefPositionEnumParam.Value;
                // The handlers are detached during the write-back; otherwise each assignment would
                // fire XScale_Changed, which could clear auto scaling and queue another
                // AdjustXScale.
                XRefValueDoubleParam.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivDoubleParam.AfterValueChanged -= m_XScale_ChangedHandler;

                // Ten divisions span the range, so 628 points give (313 + 314) / 10 = 62.7. The
                // reference value is then the X position of the division named by the enum value,
                // counted from the left edge.
                XScaleDivDoubleParam.Value = (maxX - minX) / 10.0;
                XRefValueDoubleParam.Value = minX + XScaleDivDoubleParam.Value * XRefPosition;
                XRefValueDoubleParam.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivDoubleParam.AfterValueChanged += m_XScale_ChangedHandler;
                m_GDVsCarrierGraph.Refresh(RefreshType.DrawOnly);
                m_GDVsCarrierGraph.Refresh(RefreshType.AnnotationOnly);
            }
            else
            {
                AdjustXScale();
            }
        }
        
        /// <summary>
        /// scale Y axis
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yAutoScailingBooleanParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.Lin;
            if (yAutoScailingBooleanParam.Value == true)
            {
                //Y range auto scale
                IDoubleParameter YRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter YScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter YRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                // Without trace data auto scaling stops here, after forcing the linear coordinate
                // but before touching the range or the parameters.
                if (m_GDTrace == null)
                    return;
                double max, min;
                int YRefPosition = YRefPositionEnumParam.Value;
                max = YRefValueDoubleParam.Value + YScaleDivDoubleParam.Value * YRefPosition;
                min = YRefValueDoubleParam.Value - YScaleDivDoubleParam.Value * (10 - YRefPosition);
                // GraphScale.CalcYMaxMin receives the trace and the seeded bounds by reference,
                // and the range it leaves in max and min is applied to the graph.
                GraphScale.CalcYMaxMin(m_GDTrace, ref max, ref min, 2);
                m_GDVsCarrierGraph.SetUpYRange(min, max);
                YRefValueDoubleParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivDoubleParam.AfterValueChanged -= m_YScale_ChangedHandler;
                // Writes the new range back as ten divisions, placing the reference value
                // YRefPosition divisions below max; the handlers are detached so these writes do
                // not trigger YScale_Changed.
                YScaleDivDoubleParam.Value = (max - min) / 10.0;
                YRefValueDoubleParam.Value = max - YScaleDivDoubleParam.Value * YRefPosition;
                YRefValueDoubleParam.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivDoubleParam.AfterValueChanged += m_YScale_ChangedHandler;
                
                UpdateYrefAnnot();
                m_GDVsCarrierGraph.Refresh(RefreshType.DrawOnly);
                m_GDVsCarrierGraph.Refresh(RefreshType.AnnotationOnly);
            }
            else
            {
                // Manual Y scaling puts the axis on the right and applies the stored reference
                // value, per-division value and position.
                m_GDVsCarrierGraph.CScale.YStyle = YAxisType.Right;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored X reference value, per-division value and position through
        /// GraphScale.AdjustXScale, converting the enum's integer value to XRefPosition.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter XRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
            IDoubleParameter XScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
            IEnumParameter XRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
            GraphScale.AdjustXScale(m_GDVsCarrierGraph, XRefValueDoubleParam.Value, XScaleDivDoubleParam.Value, (XRefPosition)XRefPositionEnumParam.Value);
            m_GDVsCarrierGraph.Refresh(RefreshType.DrawOnly);
            m_GDVsCarrierGraph.Refresh(RefreshType.AnnotationOnly);
        }

        /// <summary>
        /// Resets the coordinate type and scale factor before applying the stored Y settings, so
        /// the nanosecond values are drawn on a linear axis with no extra scaling.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter YRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            IDoubleParameter YScaleDivDoubleParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
            IEnumParameter YRefPositionEnumParam = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
            m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.Lin;
            m_GDVsCarrierGraph.CScale.YScaleFactor = 1;
            GraphScale.AdjustYScale(m_GDVsCarrierGraph, YRefValueDoubleParam.Value, YScaleDivDoubleParam.Value, (YRefPosition)YRefPositionEnumParam.Value);
            UpdateYrefAnnot();
            m_GDVsCarrierGraph.Refresh(RefreshType.DrawOnly);
            m_GDVsCarrierGraph.Refresh(RefreshType.AnnotationOnly);
          
        }

        /// <summary>
        /// update Y Ref annotation
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValueDoubleParam = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            m_GDVsCarrierGraph.YRef.Unit = "ns";
            m_GDVsCarrierGraph.YRef.Value = YRefValueDoubleParam.Value;
        }
        #endregion

        #region DirtyMarker
        /// <summary>
        /// Calback on DirtyMarker_ValueChanged
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The flag is read again inside the posted delegate, so the visibility follows the
            // flag's value at the time the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IBooleanParameter DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_GDVsCarrierGraph.DirtyMarker.Visible = DirtyMarker.Value;
                m_GDVsCarrierGraph.Invalidate(); 
            }));        
        }
        #endregion

        #region graticule

        /// <summary>
        /// The callback when graticule changed
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Copies the "Evm Graticule On" value read in InitializeParameters onto the graph
            // whenever that parameter reports a change.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                m_GDVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;     	    
            }));
        }

        #endregion
        #region "properties"

        /// <summary>
        /// Exposes the graph instance created in InitializeComponent.
        /// </summary>
        public Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph GDVsCarrierGraph
        {
            get
            {
                return m_GDVsCarrierGraph;
            }
        }

        #endregion
    }
}
