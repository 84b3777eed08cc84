/*
 * Shows quadrature skew per subcarrier as a symbol graph inside a result control, taking scale
 * settings and trace data from the parent measurement's data dictionary. The constructor builds
 * the graph and fetches the parameters it needs. ControlActivate hooks scale, dirty-marker and
 * carrier IQ estimation parameters to handlers and applies their current values; ControlInactivate
 * unhooks them. Handlers send graph changes to the UI thread through SafeBeginInvoke. DrawResults
 * loads the latest float list, centers it on subcarrier zero and refreshes only the data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using xsa = Agilent.SA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using System.Drawing;
using Keysight.Ccl.Api.UI;
using Xsa.Presentation.BaseColor;
using TextDisplay = Agilent.SA.Graph.TextDisplay;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class QuadSkewVsCarrResult : ResultControl
    {
        #region Variables
        IContainer components = null;
        object m_lock = new object();
        IMeasurement m_ParentMeas;
        IqErrorVsSymbolGraph m_CurrentGraph;
        IDataDictionary m_data;
        IIntParameter m_TotalSubCarrierNum;
        IDoubleParameter m_xRef;
        IDoubleParameter m_xScaleDiv;
        IEnumParameter m_xRefPos;
        IBooleanParameter m_xAutoScale;
        IDoubleParameter m_yRefLog;
        IDoubleParameter m_yScaleDivLog;
        IEnumParameter m_yRefPosLog;
        IBooleanParameter m_yAutoScaleLog;
        IBooleanParameter m_dirtyMarker;
        IBooleanParameter m_carrIQEst;
        EventHandler m_XScale_ChangedHandler;
        EventHandler m_YScale_ChangedHandler;
        EventHandler m_dirtyMarkerHandler;
        #endregion


        /// <summary>
        /// Order matters here: InitializeComponent creates m_CurrentGraph, and m_data must be set
        /// before InitializeObjects reads parameters from it. UpdateYrefAnnot also needs m_yRefLog,
        /// so it has to run after InitializeObjects.
        /// </summary>
        public QuadSkewVsCarrResult(IMeasurement parent)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            m_ParentMeas = parent;
            // The cast throws InvalidCastException if the parent does not implement
            // IDataContainer.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            InitializeObjects();
            m_CurrentGraph.XAxisTitle.Text = "Subcarrier";
            m_CurrentGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_CurrentGraph.XAxisTitle.Width = 120;
            m_CurrentGraph.YMin = 0;
            m_CurrentGraph.YRange = 5;
            m_CurrentGraph.NumOfTraces = 1;
            // The YDisplay reference annotation set here is later given dB units and the Y
            // reference value in UpdateYrefAnnot.
            m_CurrentGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_CurrentGraph.Title = "IQ Quadrature Skew";
            // Each Y-side graticule annotation is formatted with two decimals.
            for (int i = 0; i < m_CurrentGraph.Graticule.YDivision; i++)
            {
                m_CurrentGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }
            UpdateYrefAnnot();

            DefaultGraph = m_CurrentGraph;

            // The handlers are created once, so ControlActivate always registers the same delegate
            // instances with EventConnectionManager.
            m_XScale_ChangedHandler = new EventHandler(XScaleChanged);
            m_YScale_ChangedHandler = new EventHandler(YScaleChanged);
            m_dirtyMarkerHandler = new EventHandler(DirtyMarkerValueChanged);

            //Draw Symbol Point instead of line
            m_CurrentGraph.CDraw.ShapeSize = 80;
            // Points are drawn as shapes instead of a connected line. Size 80 matches what
            // OnTraceUpdated uses when there is more than one subcarrier.
            m_CurrentGraph.CDraw.SetSymTypes(new SymbolDrawType[] { SymbolDrawType.Shape });
            m_CurrentGraph.CDraw.SymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Blue;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Frees trace resources separately from Dispose, which only disposes the components
        /// container.
        /// </summary>
        public void ReleaseResources()
        {
            m_CurrentGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            m_CurrentGraph = new Agilent.SA.Graph.WlanIqSymbolBarGraph();
            this.SuspendLayout();
            // _border
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(376, 256);
            // m_CurrentGraph
            this.m_CurrentGraph.AllowDrop = true;
            this.m_CurrentGraph.AnnIsLinesTopAuto = true;
            this.m_CurrentGraph.AnnotationOn = true;
            this.m_CurrentGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_CurrentGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Frequency));
            this.m_CurrentGraph.AnnXTitle = "";
            this.m_CurrentGraph.AnnXVisible = false;
            this.m_CurrentGraph.AnnXYIsForeColor = true;
            this.m_CurrentGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_CurrentGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Frequency));
            this.m_CurrentGraph.AnnYTitle = "";
            this.m_CurrentGraph.AnnYVisible = false;
            this.m_CurrentGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_CurrentGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_CurrentGraph.DataAsStrings = new string[] {
        ""};
            this.m_CurrentGraph.DataCount = 6;
            this.m_CurrentGraph.DataXUnit = "";
            this.m_CurrentGraph.DataYUnit = "";
            this.m_CurrentGraph.DebugMask = 0;
            this.m_CurrentGraph.DebugName = "";
            this.m_CurrentGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_CurrentGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CurrentGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_CurrentGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Bar));
            this.m_CurrentGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_CurrentGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar));
            this.m_CurrentGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.UpperLimit));
            this.m_CurrentGraph.DrawLineWidth = 0F;
            this.m_CurrentGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Circle));
            this.m_CurrentGraph.DrawShapeSize = 180;
            this.m_CurrentGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Star));
            this.m_CurrentGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_CurrentGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Square));
            this.m_CurrentGraph.DrawSymPilotSize = 15F;
            this.m_CurrentGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Square));
            this.m_CurrentGraph.DrawSymStateSize = 15F;
            this.m_CurrentGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.State));
            this.m_CurrentGraph.GraticuleOn = true;
            this.m_CurrentGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_CurrentGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_CurrentGraph.GridBorderLineWidth = 2F;
            this.m_CurrentGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_CurrentGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_CurrentGraph.GridLineWidth = 1F;
            this.m_CurrentGraph.GridText = new string[] {
        ""};
            this.m_CurrentGraph.GridVisible = true;
            this.m_CurrentGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.FineDot));
            this.m_CurrentGraph.GridXMaxDecades = 10D;
            this.m_CurrentGraph.GridXTicks = ((short)(10));
            this.m_CurrentGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.FineDot));
            this.m_CurrentGraph.GridYTicks = ((short)(10));
            this.m_CurrentGraph.IsChanged = false;
            this.m_CurrentGraph.IsCustomerMarker = false;
            this.m_CurrentGraph.IsKeyTranslateEnable = false;
            this.m_CurrentGraph.IsRefreshOnChanged = true;
            this.m_CurrentGraph.Location = new System.Drawing.Point(0, 0);
            this.m_CurrentGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_CurrentGraph.MkrIsOnDataPoint = true;
            this.m_CurrentGraph.MkrsCount = 0;
            this.m_CurrentGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Downward));
            this.m_CurrentGraph.MkrsIsAnnotVisible = true;
            this.m_CurrentGraph.MkrsIsCustom = true;
            this.m_CurrentGraph.MkrsIsKeyEnable = true;
            this.m_CurrentGraph.MkrsIsMouseEnable = true;
            this.m_CurrentGraph.MkrsLineWidth = 0F;
            this.m_CurrentGraph.MkrVisible = false;
            this.m_CurrentGraph.Name = "m_CurrentGraph";
            this.m_CurrentGraph.NumHDisplayLines = 2;
            this.m_CurrentGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_CurrentGraph.SclXDataMax = 10000000D;
            this.m_CurrentGraph.SclXDataMin = 1000000D;
            this.m_CurrentGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Both));
            this.m_CurrentGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Log));
            this.m_CurrentGraph.SclYMax = 0D;
            this.m_CurrentGraph.SclYMin = -120D;
            this.m_CurrentGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Both));
            this.m_CurrentGraph.SelectedMarker = 1;
            this.m_CurrentGraph.SelectedTrace = 1;
            this.m_CurrentGraph.Size = new System.Drawing.Size(376, 256);
            this.m_CurrentGraph.TabIndex = 1;
            this.m_CurrentGraph.Text = "iqErrorVsSymbolGraph";
            this.m_CurrentGraph.Title = "";
            this.m_CurrentGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_CurrentGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_CurrentGraph.YCenter = null;
            // QuadSkewVsCarrGraph
            this.Controls.Add(this.m_CurrentGraph);
            this.Name = "QuadSkewVsCarrGraph";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_CurrentGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Members
        /// <summary>
        /// Each parameter is looked up by name once and cached in a field. The handlers and
        /// DrawResults read these cached references.
        /// </summary>
        private void InitializeObjects()
        {
            m_TotalSubCarrierNum = m_data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);

            m_xRef = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleRefQuadSkew);
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleDivQuadSkew);
            m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosQuadSkew);
            m_xAutoScale = m_data.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoQuadSkew);
            m_yRefLog = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleRefQuadSkew);
            m_yScaleDivLog = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleDivQuadSkew);
            m_yRefPosLog = m_data.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosQuadSkew);
            m_yAutoScaleLog = m_data.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoQuadSkew);
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_carrIQEst = m_data.SafeGet<IBooleanParameter>(NameStrings.CarrIQEstimation);

        }

        #region Measurement Control
        /// <summary>
        /// The carrier IQ estimation flag shares the Y-scale handler, so toggling it rescales the Y
        /// axis. After subscribing, the three handlers are called directly so the display reflects
        /// the current settings without waiting for a change event.
        /// </summary>
        public void ControlActivate()
        {
            EventConnectionManager.Add(m_xRef, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xScaleDiv, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xRefPos, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yScaleDivLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefPosLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_dirtyMarker, m_dirtyMarkerHandler);
            EventConnectionManager.Add(m_carrIQEst, m_YScale_ChangedHandler);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
            YScaleChanged(this, EventArgs.Empty);
            XScaleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removal is keyed by parameter alone, matching each parameter added in ControlActivate.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_xRef);
            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xRefPos);
            EventConnectionManager.Remove(m_yRefLog);
            EventConnectionManager.Remove(m_yScaleDivLog);
            EventConnectionManager.Remove(m_yRefPosLog);
            EventConnectionManager.Remove(m_dirtyMarker);
            EventConnectionManager.Remove(m_carrIQEst);
        }

        public void XScaleChanged(object sender, EventArgs e)
        {
            // The lambda runs on the UI thread, so parameter values are read when it executes, not
            // when the event fires.
            this.SafeBeginInvoke(() =>
            {
                Utilities.AdjustXScale(m_CurrentGraph, m_xRef.Value, m_xScaleDiv.Value, (XRefPositionIQ)m_xRefPos.Value, true);
                m_CurrentGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.Full);
            });
        }

        public void YScaleChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The Y reference position enum value is cast to YRefPosition. After rescaling,
                // the annotation is updated before the full refresh so the new reference value is
                // drawn.
                Utilities.AdjustYScale(m_CurrentGraph, m_yRefLog.Value, m_yScaleDivLog.Value, (YRefPosition)m_yRefPosLog.Value);
                UpdateYrefAnnot();
                m_CurrentGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.Full);
            });
        }

        /// <summary>
        /// Returns without touching the trace if the data list is missing or empty, or if the
        /// subcarrier count is below 1. In those cases the previous trace data stays in place.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> tempData = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqQuarErrorV);

            if (tempData == null)
            {
                return;
            }

            if (tempData.Value.Length < 1)
            {
                return;
            }

            if (m_TotalSubCarrierNum.Value < 1)
            {
                return;
            }

            int subcarrierNum = m_TotalSubCarrierNum.Value;
            // Integer division centers the axis. For 64 subcarriers, xStart is -32, and with step
            // 1 the points fall on -32..31. For 53 subcarriers, xStart is -26, giving -26..26. For
            // one subcarrier, xStart is 0.
            int xStart = -(m_TotalSubCarrierNum.Value / 2);

            // A single point is drawn larger, at size 100, than the 80 used for multiple points.
            if(subcarrierNum == 1)
            {
                m_CurrentGraph.CDraw.ShapeSize = 100;
            }
            else
            {
                m_CurrentGraph.CDraw.ShapeSize = 80;
            }

            // The x start and step 1 place the values, and the data length is passed as both
            // counts.
            m_CurrentGraph.Traces[0].Update(xStart, 1, tempData.Value, tempData.Value.Length, tempData.Value.Length);

        }

        private void UpdateYrefAnnot()
        {
            m_CurrentGraph.YRef.UnitType = YUnitType.Db;
            m_CurrentGraph.YRef.Value = m_yRefLog.Value;
        }

        /// <summary>
        /// The DirtyMarker flag is fetched again from the dictionary instead of being read from
        /// m_dirtyMarker. Invalidate(false) repaints the graph without invalidating its child
        /// controls.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter bp = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_CurrentGraph.DirtyMarker.Visible = bp.Value;
                m_CurrentGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// The trace is hidden when the subcarrier count is below 1. A Data refresh redraws only
        /// the trace, leaving the axes as set by the scale handlers.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();
            if (m_TotalSubCarrierNum.Value < 1)
            {
                m_CurrentGraph.Traces[0].On = false;
            }
            else
            {
                m_CurrentGraph.Traces[0].On = true;
            }
            m_CurrentGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.Data);
        }

        #endregion

        #region Access to graph control
        /// <summary>
        /// Gives callers direct access to the graph created in InitializeComponent.
        /// </summary>
        public IqErrorVsSymbolGraph QuadSkewVsCarrGraph { get { return m_CurrentGraph; } }

        #endregion

        #endregion
    }
}
