/*
 * Shows EVM per subcarrier as one line trace on a graph, with the results and the scale settings
 * read from the parent measurement's data dictionary. The constructor builds and styles the graph.
 * InitializeParameters must then fetch the view-specific parameters before ControlActivate
 * subscribes to their change events and applies the current scale and marker state once. The scale
 * and marker handlers queue their graph work through SafeBeginInvoke. DrawResults loads the latest
 * per-carrier EVM list, numbers its points from minus half the subcarrier count, and shows or
 * hides the trace by the measured-symbol count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Measurements.Common;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class EVMVsCarrGraphResults : ResultControl
    {
        private IContainer components;
        private IMeasurement m_ParentMeas;
        private object m_lock = new object();

        /// <summary>
        /// Created in InitializeComponent, used as DefaultGraph, and exposed through
        /// ErrorVsCarrGraph.
        /// </summary>
        private WlanIqSymbolBarGraph m_CurrentGraph;

        private IDataDictionary m_data;
        /// <summary>
        /// Gates both trace loading and trace visibility: below one, nothing new is drawn and the
        /// trace is switched off.
        /// </summary>
        private IIntParameter m_measuredSymbols;
        private int[] m_DataBurstV;
        private IIntParameter m_TotalSubCarrierNum;
        private IEnumParameter m_radioStd;
        private IIntParameter m_measOffset;

        private IDoubleParameter m_xRef;
        private IDoubleParameter m_xScaleDiv;
        private IEnumParameter m_xRefPos;
        private IBooleanParameter m_xAutoScale;

        private IDoubleParameter m_yRefLog;
        private IDoubleParameter m_yScaleDivLog;
        private IEnumParameter m_yRefPosLog;
        private IBooleanParameter m_yAutoScaleLog;

        private IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// Each handler is created once in the constructor, so the same delegate instance is
        /// connected on every activation.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;

        public EVMVsCarrGraphResults(IMeasurement parent) : base()
        {
            InitializeComponent();
            m_ParentMeas = parent;

            //Get measurement paramters
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            this.m_CurrentGraph.XAxisTitle.Text = "Sub Carrier";
            this.m_CurrentGraph.XAxisTitle.Width = 90;

            m_CurrentGraph.NumOfTraces = 1;

            // Unlike the scale parameters, this name carries no view suffix, so it can be fetched
            // here, before any view name is known.
            m_measuredSymbols = m_data.SafeGet<IIntParameter>(NameStrings.MeasInterval);
            m_XScale_ChangedHandler = new EventHandler(this.XScaleChanged);
            m_YScale_ChangedHandler = new EventHandler(this.YScaleChanged);
            m_dirtyMarkerHandler = new EventHandler(this.DirtyMarkerValueChanged);

            m_CurrentGraph.Title = "EVM vs. Sub Carrier";
            DefaultGraph = m_CurrentGraph;

            // One entry per trace, matching NumOfTraces = 1: a plain line with no symbols.
            GraphDrawType[] graphTypeArray = new GraphDrawType[1];
            graphTypeArray[0] = GraphDrawType.drawLine;
            m_CurrentGraph.CDraw.SetGraphType(graphTypeArray);
            m_CurrentGraph.CDraw.ShapeSize = 80;
            m_CurrentGraph.CDraw.SetSymTypes(new SymbolDrawType[] { SymbolDrawType.none });
            m_CurrentGraph.CDraw.SymColor = (Xsa.Presentation.BaseColor.Color)Color.Yellow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            m_DataBurstV = new int[0];
            m_CurrentGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Must run before ControlActivate, DrawResults or any handler, since they all dereference
        /// these fields. m_TotalSubCarrierNum also sets where the subcarrier numbering starts.
        /// </summary>
        public void InitializeParameters(string viewName)
        {
            m_measOffset = m_data.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_TotalSubCarrierNum = m_data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);

            // Each scale name is the base name plus viewName, so every view keeps its own
            // reference, divisions and reference position.
            m_xRef = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleRef + viewName);
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleDiv + viewName);
            m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStrings.XScaleRefPos + viewName);
            m_xAutoScale = m_data.SafeGet<IBooleanParameter>(NameStrings.XScaleAuto + viewName);

            m_yRefLog = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleRef + viewName);
            m_yScaleDivLog = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleDiv + viewName);
            m_yRefPosLog = m_data.SafeGet<IEnumParameter>(NameStrings.YScaleRefPos + viewName);
            m_yAutoScaleLog = m_data.SafeGet<IBooleanParameter>(NameStrings.YScaleAuto + viewName);

            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Handlers are connected first and then invoked once directly, so the graph shows the
        /// current marker and scale values at once.
        /// </summary>
        public void ControlActivate()
        {
            //Connect the scale changed event
            EventConnectionManager.Add(m_xRef, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xScaleDiv, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xRefPos, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yScaleDivLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefPosLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_dirtyMarker, m_dirtyMarkerHandler);

            DirtyMarkerValueChanged(this, EventArgs.Empty);
            YScaleChanged(this, EventArgs.Empty);
            XScaleChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Remove is given only the parameter, not the handler that Add connected.
            EventConnectionManager.Remove(m_xRef);
            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xRefPos);
            EventConnectionManager.Remove(m_yRefLog);
            EventConnectionManager.Remove(m_yScaleDivLog);
            EventConnectionManager.Remove(m_yRefPosLog);
            EventConnectionManager.Remove(m_dirtyMarker);
        }

        public void XScaleChanged(object sender, EventArgs e)
        {
            // The lambda runs later on the control's thread and reads the parameter values at that
            // point, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                Utilities.AdjustXScale(
                    m_CurrentGraph,
                    m_xRef.Value,
                    m_xScaleDiv.Value,
                    (XRefPositionIQ)m_xRefPos.Value,
                    true);

                m_CurrentGraph.Refresh(RefreshType.Update);
            });
        }

        public void YScaleChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                Utilities.AdjustYScale(
                    m_CurrentGraph,
                    m_yRefLog.Value,
                    m_yScaleDivLog.Value,
                    (YRefPosition)m_yRefPosLog.Value);

                // The reference annotation is refreshed before the redraw so the new value appears
                // in the same update.
                this.UpdateYrefAnnot();
                m_CurrentGraph.Refresh(RefreshType.Update);
            });
        }

        private void OnTraceUpdated()
        {
            // On a missing or empty list, or a symbol count below one, this returns without
            // touching the graph, so the previous trace data stays.
            SAListParameter<float> EVMVsCarrResult = m_data.SafeGet<SAListParameter<float>>(NameStrings.EvmCarrierV);
            
            if (EVMVsCarrResult == null)
                return;

            if (EVMVsCarrResult.Value.Length < 1)
            {
                return;
            }

            if (m_measuredSymbols.Value < 1)
            {
                return;
            }

            // Centres the numbering on zero. With 64 subcarriers the start is -32 and, with a step
            // of 1, points run from -32 to 31. With an odd count such as 53, integer division
            // gives -26.
            int iStartSc = -(m_TotalSubCarrierNum.Value / 2);

            m_CurrentGraph.setArray(EVMVsCarrResult, iStartSc);
            // Start index, a step of one subcarrier, then the values with their length given as
            // both count arguments.
            m_CurrentGraph.Traces[0].Update(iStartSc,1,EVMVsCarrResult.Value,
                EVMVsCarrResult.Value.Length, EVMVsCarrResult.Value.Length);
        }

        private void UpdateYrefAnnot() 
        {
            // The unit is always dBm, whatever the Y reference parameter holds.
            m_CurrentGraph.YRef.UnitType = YUnitType.dbm;
            m_CurrentGraph.YRef.Value = m_yRefLog.Value;
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Reads the parameter afresh from the dictionary when the queued work runs,
                // instead of using the m_dirtyMarker field.
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_CurrentGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Passing false repaints only the graph itself, not its child controls.
                m_CurrentGraph.Invalidate(false);
            });
        }

        public void DrawResults()
        {
            this.OnTraceUpdated();
            // The trace is hidden while the symbol count is below one, and shown again otherwise.
            if (m_measuredSymbols.Value < 1)
            {
                m_CurrentGraph.Traces[0].On = false;
            }
            else
            {
                m_CurrentGraph.Traces[0].On = true;
            }
            // Runs after both the data load and the visibility change, so one draw shows the two
            // together.
            m_CurrentGraph.Refresh(RefreshType.DrawData);
        }

        /// <summary>
        /// Returns the graph typed as its IqErrorVsSymbolGraph base.
        /// </summary>
        public IqErrorVsSymbolGraph ErrorVsCarrGraph
        {
            get { return m_CurrentGraph; }
        }

        /// <summary>
        /// The Y limits set here, -120 to 0, hold only until the first YScaleChanged applies the
        /// parameter values.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CurrentGraph = new WlanIqSymbolBarGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_CurrentGraph
            // 
            this.m_CurrentGraph.AllowDrop = true;
            this.m_CurrentGraph.AnnIsLinesTopAuto = true;
            this.m_CurrentGraph.AnnotationOn = true;
            this.m_CurrentGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)Color.White;
            this.m_CurrentGraph.AnnXNumberType = NumberType.frequency;
            this.m_CurrentGraph.AnnXTitle = "";
            this.m_CurrentGraph.AnnXVisible = false;
            this.m_CurrentGraph.AnnXYIsForeColor = true;
            this.m_CurrentGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)Color.White;
            this.m_CurrentGraph.AnnYNumberType = NumberType.frequency;
            this.m_CurrentGraph.AnnYTitle = "";
            this.m_CurrentGraph.AnnYVisible = false;
            this.m_CurrentGraph.BackColor = (Xsa.Presentation.BaseColor.Color)Color.Black;
            this.m_CurrentGraph.BorderStyle = BorderType.none;
            this.m_CurrentGraph.DataAsStrings = new string[] {
        ""};
            this.m_CurrentGraph.DataCount = 6;
            this.m_CurrentGraph.DataXUnit = "";
            this.m_CurrentGraph.DataYUnit = "";
            this.m_CurrentGraph.DebugMask = 0;
            this.m_CurrentGraph.DebugName = "";
            this.m_CurrentGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_CurrentGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CurrentGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)Color.Red;
            this.m_CurrentGraph.DrawBarType = BarDrawType.percentage;
            this.m_CurrentGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_CurrentGraph.DrawGraphType = GraphDrawType.drawLine_Points;
            this.m_CurrentGraph.DrawLimit = DrawLimitType.none;
            this.m_CurrentGraph.DrawLineWidth = 0F;
            this.m_CurrentGraph.DrawPointType = PointDrawType.circle;
            this.m_CurrentGraph.DrawShapeSize = 180;
            this.m_CurrentGraph.DrawShapeType = ShapeDrawType.circle;
            this.m_CurrentGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)Color.Lime;
            this.m_CurrentGraph.DrawSymPilotShape = StateType.no_symbol;
            this.m_CurrentGraph.DrawSymPilotSize = 15F;
            this.m_CurrentGraph.DrawSymStateShape = StateType.no_symbol;
            this.m_CurrentGraph.DrawSymStateSize = 15F;
            this.m_CurrentGraph.DrawSymType = SymbolDrawType.none;
            this.m_CurrentGraph.GraticuleOn = true;
            this.m_CurrentGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)Color.Black;
            this.m_CurrentGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)Color.Gray;
            this.m_CurrentGraph.GridBorderLineWidth = 2F;
            this.m_CurrentGraph.GridBorderStyle = BorderType.none;
            this.m_CurrentGraph.GridColor = (Xsa.Presentation.BaseColor.Color)Color.Gray;
            this.m_CurrentGraph.GridLineWidth = 1F;
            this.m_CurrentGraph.GridText = new string[] {
        ""};
            this.m_CurrentGraph.GridVisible = true;
            this.m_CurrentGraph.GridXLineType = GridDrawType.percentageDisplay;
            this.m_CurrentGraph.GridXMaxDecades = 10D;
            this.m_CurrentGraph.GridXTicks = ((short)(10));
            this.m_CurrentGraph.GridYLineType = GridDrawType.percentageDisplay;
            this.m_CurrentGraph.GridYTicks = ((short)(10));
            this.m_CurrentGraph.IsChanged = false;
            this.m_CurrentGraph.IsCustomerMarker = false;
            this.m_CurrentGraph.IsKeyTranslateEnable = false;
            this.m_CurrentGraph.IsRefreshOnChanged = true;
            this.m_CurrentGraph.Location = new System.Drawing.Point(0, 0);
            this.m_CurrentGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)Color.Red;
            this.m_CurrentGraph.MkrIsOnDataPoint = true;
            this.m_CurrentGraph.MkrsCount = 0;
            this.m_CurrentGraph.MkrShape = MkrShapeType.diamond;
            this.m_CurrentGraph.MkrsIsAnnotVisible = true;
            this.m_CurrentGraph.MkrsIsCustom = true;
            this.m_CurrentGraph.MkrsIsKeyEnable = true;
            this.m_CurrentGraph.MkrsIsMouseEnable = true;
            this.m_CurrentGraph.MkrsLineWidth = 0F;
            this.m_CurrentGraph.MkrVisible = false;
            this.m_CurrentGraph.Name = "m_CurrentGraph";
            this.m_CurrentGraph.NumHDisplayLines = 2;
            this.m_CurrentGraph.SclXCoordinate = XCoordType.normal;
            this.m_CurrentGraph.SclXDataMax = 10000000D;
            this.m_CurrentGraph.SclXDataMin = 1000000D;
            this.m_CurrentGraph.SclXStyle = XAxisType.linear;
            this.m_CurrentGraph.SclYCoordinate = YCoordType.normal;
            this.m_CurrentGraph.SclYMax = 0D;
            this.m_CurrentGraph.SclYMin = -120D;
            this.m_CurrentGraph.SclYStyle = YAxisType.linear;
            this.m_CurrentGraph.SelectedMarker = 1;
            this.m_CurrentGraph.SelectedTrace = 1;
            this.m_CurrentGraph.Size = new System.Drawing.Size(376, 256);
            this.m_CurrentGraph.TabIndex = 1;
            this.m_CurrentGraph.Text = "iqErrorVsSymbolGraph";
            this.m_CurrentGraph.Title = "";
            this.m_CurrentGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_CurrentGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_CurrentGraph.YCenter = null;
            // 
            // SubcarrierEvmControl
            // 
            this.Controls.Add(m_CurrentGraph);
            this.Name = "SubcarrierEvmControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_CurrentGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
    }
}
