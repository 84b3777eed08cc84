/*
 * Shows one trace of phase error per subcarrier on a DigitalVideoIqErrorVsSymbolGraph, with every
 * value and setting read by name from the parent measurement's data dictionary. The constructor
 * builds and styles the graph and connects the graticule parameter. ControlActivate and
 * ControlInactivate attach and detach the dirty-marker handler and the X/Y scale handlers.
 * DrawResults loads the trace, sizes it from the segment count and mode, and then rescales both
 * axes. Scale events are queued onto the control and either auto-fit an axis or apply the user's
 * reference value, scale per division and reference position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// This class defines Phase Error Vs Spectrum graph.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PhasevsFreqControl : ResultControl
    {
        /// <summary>
        /// Used only to reach the measurement's DataDictionary in the constructor.
        /// </summary>
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Every parameter this control reads or writes is looked up here by its string key on each
        /// use.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Its EventConnectionManager takes the graticule handler in InitializeParameters.
        /// </summary>
        private ISDBTEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Latest phase trace; it is null until DrawResults finds "PhasevsCarrier", and it is
        /// cleared again by ControlInactivate and ReleaseResources, so ScaleY's auto-fit does
        /// nothing while it is null.
        /// </summary>
        private SAListParameter<float> m_PhaseTrace;
        /// <summary>
        /// Number of points drawn, computed in DrawResults as segment count times subcarriers per
        /// mode plus one.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// X value of the first point; OnTraceUpdated sets it to 0, and ScaleX builds its range
        /// from it.
        /// </summary>
        private int m_traceStart;
        /// <summary>
        /// The handler delegates are made once so that each -= removes the exact instance that +=
        /// added.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        /// <summary>
        /// Either 0 or 1; it keeps the scale handlers from being attached twice or detached when
        /// they were never attached.
        /// </summary>
        private int m_eventCount;
        private EventHandler m_dirtyMarkerHandler;

        protected Keysight.SA.Data.IBooleanParameter m_GraticuleOn;

        private DigitalVideoIqErrorVsSymbolGraph m_PhaseVsCarrierGraph;
        /// <summary>
        /// These three arrays of two entries each are handed to CDraw on every DrawResults call.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[2] {GraphDrawType.Spline, GraphDrawType.Spline};
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2] {SymbolDrawType.Filled_Circle, SymbolDrawType.Filled_Circle};
        private float[] m_LineWidth = new float[2] {1.0f, 1.5f};
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"> The parent measurement. </param>
        /// <param name="display"> The parent display. </param>
        public PhasevsFreqControl(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // This must run first, because it creates m_PhaseVsCarrierGraph, which the rest of the
            // constructor configures.
            InitializeComponent();
            this.m_ParentMeas = parent;
            this.m_ParentDisplay = display;
            // m_data has to be set before InitializeParameters below reads from it.
            this.m_data = this.m_ParentMeas.DataDictionary;
            
            // Setup Graph
            this.m_PhaseVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            this.m_PhaseVsCarrierGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PhaseVsCarrierGraph.XAxisTitle.Width = 120;
            // Gives a starting Y window of 0 to 5 until ScaleY or AdjustYScale replaces it after
            // the first DrawResults.
            this.m_PhaseVsCarrierGraph.YMin = 0.0f;
            this.m_PhaseVsCarrierGraph.YRange = 5.0f;
            // This overrides the 18 traces set in InitializeComponent; only Traces[0] is used by
            // this class.
            this.m_PhaseVsCarrierGraph.NumOfTraces = 1;
            this.m_PhaseVsCarrierGraph.YRef = new YDisplay("Y Ref", 120, 0, 0, 30);
            // This replaces the empty title that InitializeComponent gives the graph.
            this.m_PhaseVsCarrierGraph.Title = "Phase";
            // Sets a fixed three-decimal format on each Y division annotation.
            for (int i = 0; i < this.m_PhaseVsCarrierGraph.Graticule.YDivision; i++)
            {
                this.m_PhaseVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = @"F3";
            }

            // These are created before InitializeParameters and before any activation, so
            // ControlActivate can attach them.
            this.m_XScale_ChangedHandler = new System.EventHandler(this.XScale_Changed);
            this.m_YScale_ChangedHandler = new System.EventHandler(this.YScale_Changed);
            this.m_XAutoScale_ChangedHandler = new System.EventHandler(this.XAutoScale_Changed);
            this.m_YAutoScale_ChangedHandler = new System.EventHandler(this.YAutoScale_Changed);
            this.m_dirtyMarkerHandler = new System.EventHandler(this.dirtyMarker_ValueChanged);

            // This depends on m_data and m_ParentDisplay, which are assigned above.
            InitializeParameters();

            // The MER label, value and unit boxes are placed and shown here, and DrawResults fills
            // them with the peak-to-peak phase reading.
            this.m_PhaseVsCarrierGraph.MerLabel.Location = new System.Drawing.Point(361, 20);
            this.m_PhaseVsCarrierGraph.MerValue.Location = new System.Drawing.Point(403, 18);
            this.m_PhaseVsCarrierGraph.MerUnit.Location = new System.Drawing.Point(456, 22);

            this.m_PhaseVsCarrierGraph.MerLabel.Visible = true;
            this.m_PhaseVsCarrierGraph.MerValue.Visible = true;
            this.m_PhaseVsCarrierGraph.MerUnit.Visible = true;

            this.DefaultGraph = this.m_PhaseVsCarrierGraph;
        }

        /// <summary>
        /// This method initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_PhaseVsCarrierGraph = new Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // m_PhaseVsCarrierGraph
            // 
            this.m_PhaseVsCarrierGraph.AllowDrop = true;
            this.m_PhaseVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsCarrierGraph.AnnotationOn = true;
            this.m_PhaseVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PhaseVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_PhaseVsCarrierGraph.AnnXTitle = "";
            this.m_PhaseVsCarrierGraph.AnnXVisible = false;
            this.m_PhaseVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PhaseVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_PhaseVsCarrierGraph.AnnYTitle = "";
            this.m_PhaseVsCarrierGraph.AnnYVisible = false;
            this.m_PhaseVsCarrierGraph.BackColor = System.Drawing.Color.Black;
            this.m_PhaseVsCarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_PhaseVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_PhaseVsCarrierGraph.DataCount = 18;
            this.m_PhaseVsCarrierGraph.DataXUnit = "";
            this.m_PhaseVsCarrierGraph.DataYUnit = "";
            this.m_PhaseVsCarrierGraph.DebugMask = 0;
            this.m_PhaseVsCarrierGraph.DebugName = "";
            this.m_PhaseVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PhaseVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PhaseVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PhaseVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal_Bar;
            this.m_PhaseVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_PhaseVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Spline;
            this.m_PhaseVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Pass_Fail_Along_Y;
            this.m_PhaseVsCarrierGraph.DrawLineWidth = 0F;
            this.m_PhaseVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Point_off;
            this.m_PhaseVsCarrierGraph.DrawShapeSize = ((short)(180));
            this.m_PhaseVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Normal;
            this.m_PhaseVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PhaseVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.OFF;
            this.m_PhaseVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.OFF;
            this.m_PhaseVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Filled_Circle;
            this.m_PhaseVsCarrierGraph.GraticuleOn = true;
            this.m_PhaseVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PhaseVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PhaseVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_PhaseVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_PhaseVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PhaseVsCarrierGraph.GridLineWidth = 1F;
            this.m_PhaseVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_PhaseVsCarrierGraph.GridVisible = true;
            this.m_PhaseVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
            this.m_PhaseVsCarrierGraph.GridXMaxDecades = 10;
            this.m_PhaseVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_PhaseVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
            this.m_PhaseVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_PhaseVsCarrierGraph.IsChanged = false;
            this.m_PhaseVsCarrierGraph.IsCustomerMarker = false;
            this.m_PhaseVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PhaseVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PhaseVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsCarrierGraph.MkrsCount = 0;
            this.m_PhaseVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
            this.m_PhaseVsCarrierGraph.MkrsIsCustom = true;
            this.m_PhaseVsCarrierGraph.MkrVisible = false;
            this.m_PhaseVsCarrierGraph.Name = "m_PhaseVsCarrierGraph";
            this.m_PhaseVsCarrierGraph.NumHDisplayLines = 2;
            this.m_PhaseVsCarrierGraph.NumOfTraces = 18;
            this.m_PhaseVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclXDataMax = 1E+07D;
            this.m_PhaseVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_PhaseVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Auto;
            this.m_PhaseVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclYMax = 0D;
            this.m_PhaseVsCarrierGraph.SclYMin = -120D;
            this.m_PhaseVsCarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Auto;
            this.m_PhaseVsCarrierGraph.SelectedMarker = 1;
            this.m_PhaseVsCarrierGraph.SelectedTrace = 1;
            this.m_PhaseVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PhaseVsCarrierGraph.TabIndex = 3;
            this.m_PhaseVsCarrierGraph.Title = "";
            this.m_PhaseVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_PhaseVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_PhaseVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Degree;
            this.m_PhaseVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // PhasevsFreqControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_PhaseVsCarrierGraph);
            this.Name = "PhasevsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up
        /// </summary>
        /// <param name="disposing"> True if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is non-null.
            if (disposing && this.components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Connect to the local data parameters
        /// </summary>
        private void InitializeParameters()
        {
            // The graticule flag is shared with the other EVM views under the key "Evm Graticule
            // On".
            this.m_GraticuleOn = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Evm Graticule On");
            // This is registered through the display's connection manager, not in ControlActivate,
            // so this class never removes it and it stays connected while the control is inactive.
            this.m_ParentDisplay.EventConnectionManager.Add(this.m_GraticuleOn, new System.EventHandler(this.OnGraticuleUpdated));
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the trace reference also turns ScaleY's auto-fit into a no-op until
            // DrawResults loads a new trace.
            m_PhaseTrace = null;
            m_PhaseVsCarrierGraph.Traces.ReleaseResources();
        }


        public void ControlActivate()
        {
            // The DirtyMarker handler is added on every call, outside the m_eventCount guard, so
            // ControlActivate and ControlInactivate are expected to alternate.
            Keysight.SA.Data.IBooleanParameter enableDirtyMarker = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            enableDirtyMarker.AfterValueChanged += this.m_dirtyMarkerHandler;
            // This call syncs the marker's visibility with the parameter's current value right
            // away instead of waiting for the next change.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Scale handlers are attached only when none are attached yet, which matches the
            // decrement in ControlInactivate.
            if (this.m_eventCount == 0)
            {
                ++this.m_eventCount;
                Keysight.SA.Data.IDoubleParameter xRefValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValuePhaseVsSubcarr");
                Keysight.SA.Data.IDoubleParameter xScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                Keysight.SA.Data.IEnumParameter xRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionPhaseVsSubcarr");
                Keysight.SA.Data.IBooleanParameter autoScalingX = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                // Reference value, scale per division and reference position share one handler,
                // while the auto flag has a separate one.
                xRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                xRefPos.AfterValueChanged += this.m_XScale_ChangedHandler;
                autoScalingX.AfterValueChanged += this.m_XAutoScale_ChangedHandler;

                Keysight.SA.Data.IDoubleParameter yValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                Keysight.SA.Data.IDoubleParameter yScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                Keysight.SA.Data.IEnumParameter yRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                Keysight.SA.Data.IBooleanParameter autoScalingY = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                yValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
                yRefPos.AfterValueChanged += this.m_YScale_ChangedHandler;
                autoScalingY.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
        }

        public void ControlInactivate()
        {
            Keysight.SA.Data.IBooleanParameter enableDirtyMarker = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            enableDirtyMarker.AfterValueChanged -= this.m_dirtyMarkerHandler;
            // Without a trace, ScaleY's auto path returns early until the next DrawResults.
            this.m_PhaseTrace = null;

            // Handlers are detached only when ControlActivate attached them, so an extra call does
            // nothing here.
            if (this.m_eventCount != 0)
            {
                --this.m_eventCount;
                Keysight.SA.Data.IDoubleParameter xRefValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValuePhaseVsSubcarr");
                Keysight.SA.Data.IDoubleParameter xScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                Keysight.SA.Data.IEnumParameter xRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionPhaseVsSubcarr");
                Keysight.SA.Data.IBooleanParameter autoScalingX = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                xRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xRefPos.AfterValueChanged -= this.m_XScale_ChangedHandler;
                autoScalingX.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;

                Keysight.SA.Data.IDoubleParameter yValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                Keysight.SA.Data.IDoubleParameter yScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                Keysight.SA.Data.IEnumParameter yRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                Keysight.SA.Data.IBooleanParameter autoScalingY = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                yValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yRefPos.AfterValueChanged -= this.m_YScale_ChangedHandler;
                autoScalingY.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Draw measurement results
        /// </summary>
        public void DrawResults()
        {
            // If the key is missing, m_PhaseTrace keeps its previous value, which may be null.
            if (m_data.Contains("PhasevsCarrier"))
            {
                m_PhaseTrace = m_data.SafeGet<SAListParameter<float>>("PhasevsCarrier");
            }
            int segNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Segment Num").Value;
            int numSubcarrier;
            // The enum value is boxed to object and then unboxed to int so the mode can be
            // switched on numerically.
            switch ((int)(object)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Mode").Value)
            {
                // For example, mode 1 with one segment gives 1 × 108 + 1 = 109 points.
                case 1: numSubcarrier = 108; break;
                case 2: numSubcarrier = 216; break;
                // Mode 3 and any value not listed both use 432 subcarriers.
                case 3:
                default:
                    numSubcarrier = 432;
                    break;
            }
            // For example, two segments in mode 2 give 2 × 216 + 1 = 433 points.
            int traceLength = (segNum * numSubcarrier) + 1;
            m_traceLength = traceLength;

            // This must come after m_traceLength is set, because OnTraceUpdated checks the trace
            // against it.
            OnTraceUpdated();

            this.m_PhaseVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // The peak-to-peak value is shown with two decimals in the boxes placed by the
            // constructor.
            this.m_PhaseVsCarrierGraph.MerValue.Text = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("PkToPkPhaseVsFreq").Value.ToString("F2");
            this.m_PhaseVsCarrierGraph.MerUnit.Text = "deg";

            // SegCount and NumValidPoints below both use the same length that was pushed into the
            // trace.
            this.m_PhaseVsCarrierGraph.CData[0].SegCount = m_traceLength;
            this.m_PhaseVsCarrierGraph.CDraw.SetGraphType(this.m_GraphDrawType);
            this.m_PhaseVsCarrierGraph.CDraw.ShapeSize = 30;
            this.m_PhaseVsCarrierGraph.CDraw.SetSymTypes(this.m_SymbolDrawType);
            this.m_PhaseVsCarrierGraph.CDraw.LineWidth = this.m_LineWidth;
            this.m_PhaseVsCarrierGraph.CScale.IsAvgCalc = true;
            this.m_PhaseVsCarrierGraph.CDraw.AvgColor = (Xsa.Presentation.BaseColor.Color)this.m_PhaseVsCarrierGraph.Themes.NormalAnnotColor;
            this.m_PhaseVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            this.m_PhaseVsCarrierGraph.CData.PointsPerSymbol = 1;
            this.m_PhaseVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // The count of valid points is set only when a trace exists, but trace 0 is switched
            // on either way.
            if (m_PhaseTrace != null)
            {
                this.m_PhaseVsCarrierGraph.Traces[0].NumValidPoints = this.m_traceLength;
            }
            this.m_PhaseVsCarrierGraph.Traces[0].On = true;

            // X is scaled before Y, both using m_traceStart and m_traceLength from this pass.
            this.ScaleX();
            this.ScaleY();
        }

        /// <summary>
        /// This method will update the trace data and the display data
        /// </summary>
        private void OnTraceUpdated()
        {
            this.m_traceStart = 0;
            // The array must hold at least m_traceLength values; if it is shorter or missing, the
            // graph keeps whatever data it had before.
            if ((this.m_PhaseTrace != null) && (this.m_PhaseTrace.Value.Length >= this.m_traceLength))
            {
                // Passes a start of 0 and a step of 1.0 along with the values, which matches
                // ScaleX's range of 0 to m_traceLength − 1.
                this.m_PhaseVsCarrierGraph.Traces[0].Update((double)this.m_traceStart, 1.0, this.m_PhaseTrace.Value, this.m_traceLength, this.m_traceLength);
            }
        }

        public void XScale_Changed(Object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameter autoScalingX = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
            // A manual X change whose sender text contains "subcarr" switches auto-scaling off, so
            // the typed value is kept rather than refit.
            if (sender.ToString().Contains("subcarr") && autoScalingX.Value)
            {
                // The auto handler is detached around the write so turning auto off does not also
                // queue XAutoScale_Changed.
                autoScalingX.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                autoScalingX.Value = false;
                autoScalingX.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
            }
            // AdjustXScale is queued on the control, so the graph is changed from the control's
            // own invocation.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { this.AdjustXScale(); }));
        }

        public void XAutoScale_Changed(Object sender, EventArgs e)
        {
            // ScaleX either refits the axis or, if auto is now off, applies the stored manual
            // values.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { this.ScaleX(); }));
        }

        public void YScale_Changed(Object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameter autoScalingY = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            // Same as the X case, but it tests the sender text for a space and switches off Y
            // auto-scaling.
            if (sender.ToString().Contains(" ") && autoScalingY.Value)
            {
                autoScalingY.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
                autoScalingY.Value = false;
                autoScalingY.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { this.AdjustYScale(); }));
        }

        public void YAutoScale_Changed(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { this.ScaleY(); }));
        }

        public delegate void AdjustScale();


        /// <summary>
        /// Scale (auto) the X axis
        /// </summary>
        private void ScaleX()
        {
            // The auto flag is read again here, so the same method serves both the auto and the
            // manual cases.
            Keysight.SA.Data.IBooleanParameter autoScalingX = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
            if (autoScalingX.Value)
            {
                // With 433 points: xMin 0 and xMax 432.
                int xMin = this.m_traceStart;
                int xMax = xMin + this.m_traceLength - 1;
                this.m_PhaseVsCarrierGraph.SetUpXRange(xMin, xMax);
                this.m_PhaseVsCarrierGraph.XLeftText.Value = xMin;
                this.m_PhaseVsCarrierGraph.XRightText.Value = xMax;

                Keysight.SA.Data.IDoubleParameter xValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValuePhaseVsSubcarr");
                Keysight.SA.Data.IDoubleParameter xScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                Keysight.SA.Data.IEnumParameter xRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionPhaseVsSubcarr");
                // Reference position index counted in divisions from the left edge.
                int xRefIdx = (int)xRefPos.Value;
                // Both handlers are detached while this method writes the fitted values, otherwise
                // XScale_Changed would fire and could turn auto off; the reference position is
                // only read, so its handler stays.
                xValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                // Ten divisions across: for 0–432 this gives 43.2 per division, and with index 2
                // the reference becomes 86.4.
                xScaleDiv.Value = ((double)xMax - (double)xMin) / 10.0;
                xValue.Value = xMin + xScaleDiv.Value * xRefIdx;
                xValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;

                // The data and the grid are refreshed separately, in the same order as in the
                // other scale routines.
                this.m_PhaseVsCarrierGraph.Refresh(RefreshType.DataAndGraphOnly);
                this.m_PhaseVsCarrierGraph.Refresh(RefreshType.GridOnly);
            }
            else
            {
                // With auto off, the manual parameters decide the axis.
                this.AdjustXScale();
            }
        }

        /// <summary>
        /// Scale (auto) the Y axis
        /// </summary>
        private void ScaleY()
        {
            Keysight.SA.Data.IBooleanParameter autoScalingY = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            // Y is always forced to linear, whether auto or manual scaling is in effect.
            this.m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            if (autoScalingY.Value)
            {
                Keysight.SA.Data.IDoubleParameter yValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                Keysight.SA.Data.IDoubleParameter yScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                Keysight.SA.Data.IEnumParameter yRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLinPhaseVsSubcarr");

                // In auto mode with no trace, the axis and parameters are left untouched.
                if (m_PhaseTrace == null)
                {
                    return;
                }

                double yMax;
                double yMin;
                int yRefIdx = (int)yRefPos.Value;

                // Rebuilds the current window from the stored values, with the index counted in
                // divisions down from the top: reference 0, 0.5 per division and index 0 give yMax
                // 0 and yMin −5.
                yMax = yValue.Value + yScaleDiv.Value * (yRefIdx);
                yMin = yValue.Value - yScaleDiv.Value * (10 - yRefIdx);

                // The helper updates yMax and yMin in place from the trace data before they are
                // written back.
                GraphScale.CalcYMaxMin(m_PhaseTrace, ref yMax, ref yMin, 3);

                // Detached so writing the fitted values does not fire YScale_Changed and switch
                // auto off.
                yValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                // Example: yMax 2 and yMin −2 give 0.4 per division, and index 5 puts the
                // reference at 2 − 0.4 × 5 = 0.
                yScaleDiv.Value = (yMax - yMin) / 10.0;
                yValue.Value = yMax - yScaleDiv.Value * yRefIdx;
                yValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;

                // The range is set from yMin and yMax directly, while the parameters hold the
                // equivalent reference and scale.
                this.m_PhaseVsCarrierGraph.SetUpYRange(yMin, yMax);
                this.UpdateYrefAnnot();
                this.m_PhaseVsCarrierGraph.Refresh(RefreshType.DataAndGraphOnly);
                this.m_PhaseVsCarrierGraph.Refresh(RefreshType.GridOnly);
                return;
            }

            // The Y style is set to Auto before the manual values are applied.
            this.m_PhaseVsCarrierGraph.CScale.YStyle = YAxisType.Auto;
            this.AdjustYScale();
        }

        /// <summary>
        /// Adjust the X scale
        /// </summary>
        private void AdjustXScale()
        {
            Keysight.SA.Data.IDoubleParameter xValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValuePhaseVsSubcarr");
            Keysight.SA.Data.IDoubleParameter xScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivPhaseVsSubcarr");
            Keysight.SA.Data.IEnumParameter xRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionPhaseVsSubcarr");

            // The enum's value is cast to XRefPosition, so both enums must keep the same
            // numbering.
            GraphScale.AdjustXScale(m_PhaseVsCarrierGraph, xValue.Value, xScaleDiv.Value, (XRefPosition)xRefPos.Value);

            this.m_PhaseVsCarrierGraph.Refresh(RefreshType.DataAndGraphOnly);
            this.m_PhaseVsCarrierGraph.Refresh(RefreshType.GridOnly);
        }

        /// <summary>
        /// Adjust the Y scale
        /// </summary>
        private void AdjustYScale()
        {
            Keysight.SA.Data.IDoubleParameter yValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            Keysight.SA.Data.IDoubleParameter yScaleDiv = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
            Keysight.SA.Data.IEnumParameter yRefPos = this.m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
            // Linear is set again here because YScale_Changed reaches this method without going
            // through ScaleY.
            this.m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            // The cast to YRefPosition relies on both enums keeping the same numbering.
            GraphScale.AdjustYScale(m_PhaseVsCarrierGraph, yValue.Value, yScaleDiv.Value, (YRefPosition)yRefPos.Value);
            this.UpdateYrefAnnot();
            this.m_PhaseVsCarrierGraph.Refresh(RefreshType.DataAndGraphOnly);
            this.m_PhaseVsCarrierGraph.Refresh(RefreshType.GridOnly);
        }

        private void UpdateYrefAnnot()
        {
            Keysight.SA.Data.IDoubleParameter yValue = this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            // The Y reference readout always shows the current reference value in degrees.
            this.m_PhaseVsCarrierGraph.YRef.UnitType = YUnitType.Degree;
            this.m_PhaseVsCarrierGraph.YRef.Value = yValue.Value;
        }


        /// <summary> Triggered when DirtyMarker changed. </summary>
        /// <param name="sender"> Parameter <see cref="Keysight.SA.Data.IBooleanParameter"/> sender of event.</param>
        /// <param name="e"> <see cref="System.EventArgs"/> No parameter in this message.</param>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(() =>
                {
                    // The value is read again inside the queued call instead of from the sender,
                    // so the direct call from ControlActivate, with this as sender, works too.
                    Keysight.SA.Data.IBooleanParameter Pvalue = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                    this.m_PhaseVsCarrierGraph.DirtyMarker.Visible = Pvalue.Value;
                    // Invalidate(false) repaints the graph without invalidating its child
                    // controls.
                    this.m_PhaseVsCarrierGraph.Invalidate(false);
                }));
        }

        /// <summary> Triger when Graticule is changed. </summary>
        /// <param name="sender"> IBooleanParameter once changed. </param>
        /// <param name="e"> EventArgs </param>
        public void OnGraticuleUpdated(object sender, System.EventArgs e)
        {
            // The parameter's value is read when the queued call runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(() => { this.m_PhaseVsCarrierGraph.GraticuleOn = this.m_GraticuleOn.Value; }));
        }

        /// <summary>
        /// This property returns Phase Vs Carrier graph.
        /// </summary>
        public Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph PhaseVsCarrierGraph
        {
            get
            {
                return this.m_PhaseVsCarrierGraph;
            }
        }
    }
}
