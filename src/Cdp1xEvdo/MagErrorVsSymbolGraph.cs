/*
 * Magnitude-error-versus-symbol graph pane for the 1xEV-DO IQ error view. InitializeComponent
 * builds and styles the graph control. The constructor then wraps it in an IqErrorGraphHandler
 * labelled "Mag Error" with log-magnitude Y units, and the rest of the class passes setup, event
 * wiring, activation and resource release on to that handler.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [DesignerCategory("")]
    public class MagErrorVsSymbolGraph : ResultControl
    {
        private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
        private IqErrorGraphHandler m_iqErrorGraphHandler;
        private IDataDictionary _data;

        public MagErrorVsSymbolGraph(IDataDictionary data)
        {
            _data = data;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //Also Initialize handler
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Mag Error", 
                Agilent.SA.Types.YUnitType.LogMagnitude, _data);

            //add in member display list of result control
            this.DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        /// <summary>
        /// Sets the Y scale from -120 to 0 and the X data range from 1e6 to 1e7, and docks the
        /// graph to fill the pane. The last SetChildIndex call moves _border to index 0, the front
        /// of the z-order, so it draws over the graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // iqErrorVsSymbolGraph
            // 
            this.m_iqErrorVsSymbolGraph.AllowDrop = true;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ScientificNotation3;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ScientificNotation3;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.DotedLine;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Plain;
            this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))); ;
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Alarm;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Plus;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Pilot;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.DotedLine;
            this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Linear;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
            this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Linear;
            this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.LineLongArrow;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000D;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000D;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Custom;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0D;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120D;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Custom;
            this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.TabIndex = 1;
            this.m_iqErrorVsSymbolGraph.Title = "";
            this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsSymbolGraph.YCenter = null;
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "MagErrorVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        public IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get
            {
                return m_iqErrorVsSymbolGraph;
            }
        }

        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get
            {
                return m_iqErrorGraphHandler;
            }
        }


        /// <summary>
        /// The trace index chooses which header view slot this graph reports; the owning view
        /// passes IQErrorGraph1.
        /// </summary>
        public void InitializeParameters(int traceIndex)
        {
            m_iqErrorGraphHandler.InitializeParameters(traceIndex, RLNameStringDisplay.MagErrorInSymbol);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Runs after the base wiring, so the handler's events share the control's connection
            // manager; UnInitializeEvents disconnects them in the same order.
            m_iqErrorGraphHandler.DoConnectEvent(this.EventConnectionManager);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            m_iqErrorGraphHandler.DoDisconnectEvent(this.EventConnectionManager);
        }


        protected override void Activate()
        {
            base.Activate();
            m_iqErrorGraphHandler.Active();
        }
        protected override void InActivate()
        {
            base.InActivate();
        }
    
        /// <summary>
        /// to release all drawing resource
        /// </summary>
        public void ReleaseResources()
        {
            // Frees the graph's trace drawing resources before the handler's own.
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
            //Also in iqErrorGraphHandler
            m_iqErrorGraphHandler.ReleaseResources();
        }
    }
}
