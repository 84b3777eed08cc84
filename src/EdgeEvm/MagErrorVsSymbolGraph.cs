/*
 * Hosts one IQ-error-vs-symbol graph and passes its setup, data binding and cleanup to an
 * IqErrorGraphHandler set up for "Mag Error" in PercentRms units. The constructor builds the graph
 * in InitializeComponent, wraps it in the handler, then makes it the base control's default graph.
 * Callers then run InitializeParameters to bind data and traces, and later ReleaseResources to
 * free the graph's traces and the handler.
 */
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.EdgeEvm
{
    [DesignerCategory("")]
    public class MagErrorVsSymbolGraph : Agilent.SA.Application.Controls.ResultControl
    {
        #region Local Variables

        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created once in the constructor and never replaced, so every public method here
        /// delegates to the same handler.
        /// </summary>
        private IqErrorGraphHandler m_iqErrorGraphHandler; 
        #endregion

        #region Constructor
        // --------------------------------------------------------------
        public MagErrorVsSymbolGraph()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the graph field passed here is only
            // assigned there.
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Mag Error", YUnitType.PercentRms);
            
            base.DefaultGraph = m_iqErrorVsSymbolGraph;
        }
        // --------------------------------------------------------------
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);			
            // 
            // m_iqErrorVsSymbolGraph
            // 
            this.m_iqErrorVsSymbolGraph.AllowDrop = true;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Manualy;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Manualy;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.GTC_SIMPLE;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
            ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarDrawLine;
            this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))); ;
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.PointsVertical;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.GTC_LIMIT;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointDraw10by10;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DiamondShape;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.SymbolStateCircle;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.SymbolStateCircle;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolColored;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.GTC_SIMPLE;
            this.m_iqErrorVsSymbolGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
            ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GTC_DASHED_LINE;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
            this.m_iqErrorVsSymbolGraph.GridXTicks = 10;
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GTC_DASHED_LINE;
            this.m_iqErrorVsSymbolGraph.GridYTicks = 10;
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrCtr;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LinearAxis;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.GTC_Y_AXIS;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearAxis;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.GTC_AUTO_Y_MIN_MAX;
            this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.TabIndex = 1;
            this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsSymbolGraph.Title = "";
            this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsSymbolGraph.YCenter = null;
            // 
            // MagErrorVsSymbolGraph
            // 
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "MagErrorVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        } 
        #endregion

        #region Public Properties

        public Agilent.SA.Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get { return m_iqErrorVsSymbolGraph; }
        }

        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return m_iqErrorGraphHandler; }
        }

        /// <summary>
        /// This function initializes the parameters required by the graph
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceIndex"></param>
        /// <param name="maxHoldTraceIndex"></param>
        /// <param name="minHoldTraceIndex"></param>
        public void InitializeParameters(IDataDictionary data, int traceIndex, int maxHoldTraceIndex, int minHoldTraceIndex)
        {
            // Adds the base class's EventConnectionManager and the fixed window name
            // "MagErrorWindow" to the caller's data and trace indices.
            m_iqErrorGraphHandler.InitializeParameters(data,EventConnectionManager, traceIndex, maxHoldTraceIndex, minHoldTraceIndex, "MagErrorWindow");
        }
        #endregion

        #region Public Methods
        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Frees the graph's own trace resources first, then whatever the handler holds.
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources();

            m_iqErrorGraphHandler.ReleaseResources();        
        }
        #endregion
    }
}
