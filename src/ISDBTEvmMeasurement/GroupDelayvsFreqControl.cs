/*
 * Shows group delay per subcarrier for the ISDB-T EVM measurement as one trace on a graph, with a
 * peak-to-peak readout in nanoseconds. The constructor configures the graph and subscribes to the
 * graticule parameter. ControlActivate and ControlInactivate attach and detach handlers on the
 * dirty-marker and X/Y scale parameters in the data dictionary. DrawResults reads the trace, mode
 * and segment count, loads the trace, then runs ScaleX and ScaleY. Scale handlers queue their
 * graph work on the UI thread through SafeBeginInvoke, and auto-scaling writes its computed
 * reference and per-division values back into the parameters while its own handlers are detached.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Agilent.CommonUtilities.SignalProc;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Diagnostics;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.TraceDisplay;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ISDBTEvmMeasurement.Properties;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [SuppressMessage("Microsoft.Naming", "CA1600:DesignerCategoryAttributesFlagged", Justification = "Not directly used in the UI")]
    [DesignerCategory("")]
    public class GroupDelayvsFreqControl : ResultControl
    {
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private ISDBTEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Group delay values read from "GDvsCarrier". It is null until DrawResults finds that key
        /// and again after ControlInactivate or ReleaseResources. OnTraceUpdated and auto Y scaling
        /// do nothing while it is null.
        /// </summary>
        private SAListParameter<float> m_GDTrace;
        /// <summary>
        /// Number of subcarriers plotted: segment count times the per-segment count for the mode.
        /// For example, 13 segments in Mode1 give 13 * 108 = 1404.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// Reset to 0 on every trace update, so the plotted X range always starts at subcarrier 0.
        /// </summary>
        private int m_traceStart;
        /// <summary>
        /// Delegate instances kept so the same handlers can be attached, detached, and briefly
        /// removed while auto-scaling writes parameter values.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler, m_YScale_ChangedHandler, m_XAutoScale_ChangedHandler, m_YAutoScale_ChangedHandler;
        /// <summary>
        /// Guards the scale-parameter subscriptions: 0 means not attached and 1 means attached.
        /// Repeated ControlActivate calls therefore add each scale handler only once, and
        /// ControlInactivate removes them only if they were added.
        /// </summary>
        private int m_eventCount = 0;
        private EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;
        private System.ComponentModel.IContainer components;
        private Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrierGraph;
        /// <summary>
        /// Per-trace draw settings passed to CDraw in DrawResults. Entry 0 is a plain line of width
        /// 1, and entry 1 is a line with dot symbols and width 1.5.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.LINE, GraphDrawType.LINE };
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.NONE, SymbolDrawType.DOT };
        private float[] m_LineWidth = new float[] { 1F, 1.5F };

        public GroupDelayvsFreqControl(Agilent.SA.Application.IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Must run first because it creates m_GDVsCarrierGraph, which every following line
            // configures.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            this.m_GDVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            this.m_GDVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold);
            this.m_GDVsCarrierGraph.XAxisTitle.Width = 120;
            // Overrides the designer's Y scale and its 18 traces. The axis shows 0 to 5 until
            // ScaleY or AdjustYScale runs.
            this.m_GDVsCarrierGraph.YMin = 0;
            this.m_GDVsCarrierGraph.YRange = 5;
            this.m_GDVsCarrierGraph.NumOfTraces = 1;
            this.m_GDVsCarrierGraph.YRef = new YDisplay("Y Ref", 120, 0, 0, 30);
            this.m_GDVsCarrierGraph.Title = "Group Delay";

            // Y side annotations are shown with no decimal places.
            for (int i = 0; i < this.m_GDVsCarrierGraph.Graticule.YDivision; i++)
            {
                this.m_GDVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F0";
            }

            // initialize the event handlers
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // Depends on m_data and m_ParentDisplay, which are assigned above.
            InitializeParameters();

            // The MER label, value and unit fields are repositioned and reused to show the
            // peak-to-peak group delay filled in by DrawResults.
            this.m_GDVsCarrierGraph.MerLabel.Location = new System.Drawing.Point(361, 20);
            this.m_GDVsCarrierGraph.MerValue.Location = new System.Drawing.Point(403, 18);
            this.m_GDVsCarrierGraph.MerUnit.Location = new System.Drawing.Point(456, 22);

            this.m_GDVsCarrierGraph.MerLabel.Visible = true;
            this.m_GDVsCarrierGraph.MerValue.Visible = true;
            this.m_GDVsCarrierGraph.MerUnit.Visible = true;

            DefaultGraph = m_GDVsCarrierGraph;
        }

        #region Component Designer generated code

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
            this.m_GDVsCarrierGraph.AnnXColor = Color.White;
            this.m_GDVsCarrierGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.AUTO));
            this.m_GDVsCarrierGraph.AnnXTitle = "";
            this.m_GDVsCarrierGraph.AnnXVisible = false;
            this.m_GDVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_GDVsCarrierGraph.AnnYColor = Color.White;
            this.m_GDVsCarrierGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.AUTO));
            this.m_GDVsCarrierGraph.AnnYTitle = "";
            this.m_GDVsCarrierGraph.AnnYVisible = false;
            this.m_GDVsCarrierGraph.BackColor = Color.Black;
            this.m_GDVsCarrierGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.ON));
            this.m_GDVsCarrierGraph.DataAsStrings = new string[] { "" };
            this.m_GDVsCarrierGraph.DataCount = 18;
            this.m_GDVsCarrierGraph.DataXUnit = "";
            this.m_GDVsCarrierGraph.DataYUnit = "";
            this.m_GDVsCarrierGraph.DebugMask = 0;
            this.m_GDVsCarrierGraph.DebugName = "";
            this.m_GDVsCarrierGraph.DirtyMarkerFont = new Font("Arial", 30F);
            this.m_GDVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GDVsCarrierGraph.DrawAltColor = Color.Red;
            this.m_GDVsCarrierGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.UNDERLINE));
            this.m_GDVsCarrierGraph.DrawColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_GDVsCarrierGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE));
            this.m_GDVsCarrierGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE));
            this.m_GDVsCarrierGraph.DrawLineWidth = 0;
            this.m_GDVsCarrierGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.SQUARE));
            this.m_GDVsCarrierGraph.DrawShapeSize = 180;
            this.m_GDVsCarrierGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.POINT));
            this.m_GDVsCarrierGraph.DrawSymColor = Color.Lime;
            this.m_GDVsCarrierGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.LINE));
            this.m_GDVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.LINE));
            this.m_GDVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.SQUARE));
            this.m_GDVsCarrierGraph.GraticuleOn = true;
            this.m_GDVsCarrierGraph.GridBackColor = Color.Black;
            this.m_GDVsCarrierGraph.GridBorderColor = Color.Gray;
            this.m_GDVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_GDVsCarrierGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.ON));
            this.m_GDVsCarrierGraph.GridColor = Color.Gray;
            this.m_GDVsCarrierGraph.GridLineWidth = 1F;
            this.m_GDVsCarrierGraph.GridText = new string[] { "" };
            this.m_GDVsCarrierGraph.GridVisible = true;
            this.m_GDVsCarrierGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.DOTTED));
            this.m_GDVsCarrierGraph.GridXMaxDecades = 10;
            this.m_GDVsCarrierGraph.GridXTicks = 10;
            this.m_GDVsCarrierGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.DOTTED));
            this.m_GDVsCarrierGraph.GridYTicks = 10;
            this.m_GDVsCarrierGraph.IsChanged = false;
            this.m_GDVsCarrierGraph.IsCustomerMarker = false;
            this.m_GDVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_GDVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_GDVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_GDVsCarrierGraph.MkrColor = Color.Red;
            this.m_GDVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_GDVsCarrierGraph.MkrsCount = 0;
            this.m_GDVsCarrierGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.TRIANGLE));
            this.m_GDVsCarrierGraph.MkrsIsCustom = true;
            this.m_GDVsCarrierGraph.MkrVisible = false;
            this.m_GDVsCarrierGraph.Name = "m_GDVsCarrierGraph";
            this.m_GDVsCarrierGraph.NumHDisplayLines = 2;
            this.m_GDVsCarrierGraph.NumOfTraces = 18;
            this.m_GDVsCarrierGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR));
            this.m_GDVsCarrierGraph.SclXDataMax = 10000000;
            this.m_GDVsCarrierGraph.SclXDataMin = 1000000;
            this.m_GDVsCarrierGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.LIN));
            this.m_GDVsCarrierGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR));
            this.m_GDVsCarrierGraph.SclYMax = 0;
            this.m_GDVsCarrierGraph.SclYMin = -120;
            this.m_GDVsCarrierGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.LIN));
            this.m_GDVsCarrierGraph.SelectedMarker = 1;
            this.m_GDVsCarrierGraph.SelectedTrace = 1;
            this.m_GDVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_GDVsCarrierGraph.TabIndex = 3;
            this.m_GDVsCarrierGraph.Title = "";
            this.m_GDVsCarrierGraph.TitleFont = new Font("Arial", 11F, FontStyle.Bold);
            this.m_GDVsCarrierGraph.ValueFont = new Font("Arial", 11F);
            this.m_GDVsCarrierGraph.YCenter = null;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            UnitConversion unitConversion1 = new UnitConversion();
            unitConversion1.CurrentUnit = YUnitType.NS;
            this.m_GDVsCarrierGraph.YUnitConversion = unitConversion1;
            this.Controls.Add(this.m_GDVsCarrierGraph);
            this.Name = "GroupDelayvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The graph is in Controls, so the base Control.Dispose releases it along with the other
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// obtains reference to instrument parameters and any settings that are persisted over preset
        /// </summary>
        private void InitializeParameters()
        {
            //get the EVM graticule parameter
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            // The subscription is registered through the parent display's connection manager, not
            // directly, and ControlInactivate leaves it in place.
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        /// <summary>
        /// Drops the trace reference and releases the graph's trace buffers. A later DrawResults
        /// has to read the trace from the data dictionary again.
        /// </summary>
        public void ReleaseResources()
        {
            m_GDTrace = null;
            m_GDVsCarrierGraph.Traces.ReleaseResources();
        }

        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Runs the handler once so the marker visibility matches the current value immediately
            // instead of waiting for the next change.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Adds the eight scale subscriptions only if none are attached. X and Y each have a
            // reference value, a scale per division and a reference position wired to the scale
            // handler, plus an auto-scaling flag wired to the auto-scale handler.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                IDoubleParameter limXRefPosDefault = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter limXScaleDivDefault = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter limXScaleRefDefault = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter limXAutoScaleDefault = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                limXRefPosDefault.AfterValueChanged += m_XScale_ChangedHandler;
                limXScaleDivDefault.AfterValueChanged += m_XScale_ChangedHandler;
                limXScaleRefDefault.AfterValueChanged += m_XScale_ChangedHandler;
                limXAutoScaleDefault.AfterValueChanged += m_XAutoScale_ChangedHandler;

                IDoubleParameter limYRefPosDefault = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter limYScaleDivDefault = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter limYScaleRefDefault = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter limYAutoScaleDefault = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                limYRefPosDefault.AfterValueChanged += m_YScale_ChangedHandler;
                limYScaleDivDefault.AfterValueChanged += m_YScale_ChangedHandler;
                limYScaleRefDefault.AfterValueChanged += m_YScale_ChangedHandler;
                limYAutoScaleDefault.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The dirty-marker handler is removed unconditionally, matching the unconditional add
            // in ControlActivate.
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            // Clearing the trace means a later DrawResults plots nothing new unless "GDvsCarrier"
            // is present again.
            m_GDTrace = null;

            // Removes the same eight handlers ControlActivate added, and returns the counter to 0
            // so the next activation subscribes again.
            if (m_eventCount != 0)
            {
                m_eventCount--;
                IDoubleParameter limXRefPosDefault = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter limXScaleDivDefault = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter limXScaleRefDefault = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter limXAutoScaleDefault = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                limXRefPosDefault.AfterValueChanged -= m_XScale_ChangedHandler;
                limXScaleDivDefault.AfterValueChanged -= m_XScale_ChangedHandler;
                limXScaleRefDefault.AfterValueChanged -= m_XScale_ChangedHandler;
                limXAutoScaleDefault.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter limYRefPosDefault = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter limYScaleDivDefault = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter limYScaleRefDefault = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter limYAutoScaleDefault = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                limYRefPosDefault.AfterValueChanged -= m_YScale_ChangedHandler;
                limYScaleDivDefault.AfterValueChanged -= m_YScale_ChangedHandler;
                limYScaleRefDefault.AfterValueChanged -= m_YScale_ChangedHandler;
                limYAutoScaleDefault.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        public void DrawResults()
        {
            // If the key is absent, m_GDTrace keeps its previous value, which is null after
            // ControlInactivate.
            if (m_data.Contains("GDvsCarrier"))
            {
                m_GDTrace = m_data.SafeGet<SAListParameter<float>>("GDvsCarrier");
            }
            int SegNum = m_data.SafeGet<IIntParameter>("Segment Num").Value;
            int symbolInASeg;

            // Maps the mode to subcarriers per segment. Any value other than Mode1 or Mode2 is
            // treated as mode 3 (432).
            switch ((IsdbtEvmMode)m_data.SafeGet<IEnumParameter>("Mode").Value)
            {
                case IsdbtEvmMode.Mode1:
                    symbolInASeg = 108;
                    break;
                case IsdbtEvmMode.Mode2:
                    symbolInASeg = 216;
                    break;
                // mode 3
                default:
                    symbolInASeg = 432;
                    break;
            }
            // The +1 and -1 cancel, so m_traceLength equals SegNum * symbolInASeg. For example,
            // Mode2 with 13 segments gives 2809, then 2808.
            int subNum = SegNum * symbolInASeg + 1;
            m_traceLength = subNum - 1;

            // Must follow the m_traceLength assignment because the update copies exactly that many
            // points.
            OnTraceUpdated();

            // Pk-Pk group delay
            m_GDVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // The peak-to-peak value is read from its own parameter, not computed from the trace,
            // and is shown with two decimals.
            double pkpkGD = m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value;
            m_GDVsCarrierGraph.MerValue.Text = pkpkGD.ToString("F2");
            m_GDVsCarrierGraph.MerUnit.Text = " ns";

            // Scale
            m_GDVsCarrierGraph.CData[0].SegCount = m_traceLength;
            // Applies the two-entry draw, symbol and line-width arrays declared as fields.
            m_GDVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_GDVsCarrierGraph.CDraw.ShapeSize = 30;
            m_GDVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);            
            m_GDVsCarrierGraph.CDraw.LineWidth = m_LineWidth;

            // Average
            m_GDVsCarrierGraph.CScale.IsAvgCalc = true;
            m_GDVsCarrierGraph.CDraw.AvgColor = m_GDVsCarrierGraph.Themes.NormalAnnotColor;
            m_GDVsCarrierGraph.CDraw.AvgLineWidth = 1.5F;

            // Sets one plotted point per subcarrier on both axes.
            m_GDVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_GDVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // Trace
            if (m_GDTrace != null)
            {
                // The valid-point count is set only when trace data exists, but trace 0 is
                // switched on either way.
                m_GDVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }
            m_GDVsCarrierGraph.Traces[0].On = true;

            // Scaling runs last so auto-scaling sees the new m_traceLength and trace data.
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Copies the first m_traceLength values into trace 0. If the data is shorter than
        /// expected, for example after a mode change before new results arrive, the update is
        /// skipped and the graph keeps its previous contents.
        /// </summary>
        private void OnTraceUpdated()
        {
            m_traceStart = 0;

            if (m_GDTrace != null && m_GDTrace.Value.Length >= m_traceLength)
            {
                m_GDVsCarrierGraph.Traces[0].Update(m_traceStart, 1, m_GDTrace.Value, m_traceLength, m_traceLength);
            }
        }

        /// <summary>
        /// When the sender's text contains "subcarr" and X auto-scaling is on, auto-scaling is
        /// switched off. The auto-scale handler is detached during that write so it does not
        /// rescale. The manual parameters are then applied on the UI thread.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter autoScaleDefault = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            if (sender.ToString().Contains("subcarr") && autoScaleDefault.Value == true)
            {
                autoScaleDefault.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                autoScaleDefault.Value = false;
                autoScaleDefault.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, delegate { AdjustXScale(); });
        }

        /// <summary>
        /// Rescales X on the UI thread, either to the full trace range or to the manual settings,
        /// depending on the flag.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { ScaleX(); });
        }

        /// <summary>
        /// Same as XScale_Changed for the Y axis, but the sender test looks for "ns".
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter autoScaleDefault = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            if (sender.ToString().Contains("ns") && autoScaleDefault.Value == true)
            {
                autoScaleDefault.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                autoScaleDefault.Value = false;
                autoScaleDefault.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, delegate { AdjustYScale(); });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { ScaleY(); });
        }

        /// <summary>
        /// In auto mode the X axis spans subcarriers 0 to m_traceLength-1, and the results are
        /// written back to the parameters. With 1404 points the maximum is 1403, the scale per
        /// division is 140.3, and the reference is 0 + 140.3 * position.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter autoScaleDefault = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            if (autoScaleDefault.Value)
            {
                int minSubcar = m_traceStart;
                int maxSubcar = minSubcar + m_traceLength - 1;

                m_GDVsCarrierGraph.SetUpXRange(minSubcar, maxSubcar);
                m_GDVsCarrierGraph.XLeftText.Value = minSubcar;
                m_GDVsCarrierGraph.XRightText.Value = maxSubcar;
                IDoubleParameter xRefDefault = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter xScaleDivDefault = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter xDivRef = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                int yRangeDivNum = (int)xDivRef.Value;
                // The scale handler is detached while writing. Otherwise the write would fire
                // XScale_Changed, which can turn auto-scaling off.
                xRefDefault.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivDefault.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivDefault.Value = ((double)maxSubcar - minSubcar) / 10;
                xRefDefault.Value = minSubcar + xScaleDivDefault.Value * yRangeDivNum;
                xRefDefault.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivDefault.AfterValueChanged += m_XScale_ChangedHandler;

                m_GDVsCarrierGraph.Refresh(RefreshType.ALL);
                m_GDVsCarrierGraph.Refresh(RefreshType.FOREGROUND);
                return;
            }

            // Manual mode applies the stored reference, per-division and position values.
            AdjustXScale();
        }

        private void ScaleY()
        {
            IBooleanParameter autoScaleDefault = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

            // The Y coordinate is forced to linear in both branches, before the auto/manual
            // choice.
            m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.LINEAR;
            if (autoScaleDefault.Value)
            {

                IDoubleParameter yRefDefault = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter yScaleDivDefault = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter yDivRef = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

                // With no trace, auto-scaling returns without changing the axis or the parameters.
                if (m_GDTrace == null)
                {
                    return;
                }

                double maxValue, minValue;
                int yRangeDivNum = (int)yDivRef.Value;
                // Seeds the two bounds from the current reference, scale per division and
                // position. CalcYMaxMin then adjusts both bounds in place from the trace data.
                minValue = yRefDefault.Value + yScaleDivDefault.Value * yRangeDivNum;
                maxValue = yRefDefault.Value - yScaleDivDefault.Value * (10 - yRangeDivNum);

                GraphScale.CalcYMaxMin(m_GDTrace, ref minValue, ref maxValue, 2);

                m_GDVsCarrierGraph.SetUpYRange(maxValue, minValue);

                yRefDefault.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivDefault.AfterValueChanged -= m_YScale_ChangedHandler;
                // Writes the result back to the parameters. If CalcYMaxMin leaves minValue at 10
                // and maxValue at 0, the scale per division becomes 1, and with position 0 the
                // reference becomes 10. The scale handlers are detached so these writes do not
                // disable auto-scaling.
                yScaleDivDefault.Value = (minValue - maxValue) / 10;
                yRefDefault.Value = minValue - yScaleDivDefault.Value * yRangeDivNum;
                yRefDefault.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivDefault.AfterValueChanged += m_YScale_ChangedHandler;
                UpdateYrefAnnot();
                m_GDVsCarrierGraph.Refresh(RefreshType.ALL);
                m_GDVsCarrierGraph.Refresh(RefreshType.FOREGROUND);
                return;
            }

            // Manual mode sets a linear Y style, then applies the stored parameters.
            m_GDVsCarrierGraph.CScale.YStyle = YAxisType.LIN;
            AdjustYScale();
        }

        /// <summary>
        /// Applies the X parameters to the graph, casting the stored position value to
        /// XRefPosition.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter xRefDefault = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
            IDoubleParameter xScaleDivDefault = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
            IEnumParameter xDivRef = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");

            GraphScale.AdjustXScale(m_GDVsCarrierGraph,
                xRefDefault.Value,
                xScaleDivDefault.Value,
                (XRefPosition)xDivRef.Value);

            m_GDVsCarrierGraph.Refresh(RefreshType.ALL);
            m_GDVsCarrierGraph.Refresh(RefreshType.FOREGROUND);            
        }

        /// <summary>
        /// Applies the Y parameters to the graph, then refreshes the reference annotation so it
        /// shows the same reference value.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yRefDefault = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            IDoubleParameter yScaleDivDefault = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
            IEnumParameter yDivRef = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

            m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.LINEAR;
            GraphScale.AdjustYScale(m_GDVsCarrierGraph,
                yRefDefault.Value,
                yScaleDivDefault.Value,
                (YRefPosition)yDivRef.Value);

            UpdateYrefAnnot();
            m_GDVsCarrierGraph.Refresh(RefreshType.ALL);
            m_GDVsCarrierGraph.Refresh(RefreshType.FOREGROUND);
        }

        /// <summary>
        /// Shows the Y reference parameter with an "ns" unit in the Y Ref display created in the
        /// constructor.
        /// </summary>
        void UpdateYrefAnnot()
        {
            IDoubleParameter yRefDefault = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            m_GDVsCarrierGraph.YRef.Unit = "ns";
            m_GDVsCarrierGraph.YRef.Value = yRefDefault.Value;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The value is read when the queued delegate runs, not when the event fires, so the
            // latest state is shown. Invalidate(false) repaints the graph without its child
            // controls.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_GDVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_GDVsCarrierGraph.Invalidate(false);
                
            });
        }

        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Copies the "Evm Graticule On" value to the graph on the UI thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_GDVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }

        /// <summary>
        /// Exposes the graph instance created in InitializeComponent.
        /// </summary>
        public Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph GDVsCarrierGraph
        {
            get { return m_GDVsCarrierGraph; }
        }

        // define the delegate type
        public delegate void AdjustScale();        
    }
}
