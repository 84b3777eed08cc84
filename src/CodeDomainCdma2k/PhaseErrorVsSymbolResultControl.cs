/*
 * A Windows Forms result control that hosts one IqErrorVsSymbolGraph, docked to fill it, and hands
 * that graph to an IqErrorGraphHandler set up for "Phase Error" in degrees. The constructor builds
 * the graph in InitializeComponent first and only then creates the handler, because the handler
 * receives the graph reference. InitializeParameters passes data, event connections and the trace
 * index on to the handler. ReleaseResources frees the graph's traces and then the handler's
 * resources.
 */
using System ;
using System.Windows.Forms;
using System.Drawing ;
using Agilent.SA.Application.Controls ;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces ;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Summary description for PhaseErrorVsSymbolResultControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PhaseErrorVsSymbolResultControl : ResultControl
    {
        #region local variables
        private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
        private System.ComponentModel.IContainer components;
        private IqErrorGraphHandler m_iqErrorGraphHandler;

        #endregion 
        #region constructors

        public PhaseErrorVsSymbolResultControl()
        {
            // required constructor
            InitializeComponent();


            // The graph field is still null until InitializeComponent has run, so creating the
            // handler any earlier would give it no graph.
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Phase Error", YUnitType.Degrees);
            DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        #endregion

        #region Dispose

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        private void InitializeComponent()
        {
            // 
            // m_iqErrorVsSymbolGraph
            // 
            this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            // 
            // PhaseErrorVsSymbolGraph
            //
            this.SuspendLayout();
            this._border.Name = "_border" ;
            this._border.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.AllowDrop = true ;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.RealDisplay;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.RealDisplay;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NoBorder;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
                                                                  ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.Lines;
            this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.SymbolVsMag;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.Clip;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.DataSymbolLine;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.Rectangle;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.CIRCLE;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.CIRCLE;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.Custom;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NoBorder;
            this.m_iqErrorVsSymbolGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
                                                                ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Auto;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
            this.m_iqErrorVsSymbolGraph.GridXTicks = ((System.Int16)(10));
            this.m_iqErrorVsSymbolGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Auto;
            this.m_iqErrorVsSymbolGraph.GridYTicks = ((System.Int16)(10));
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.FlagMarker;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.LogX;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.OneLine;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.LinY;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.SameAsWindow;
            this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.TabIndex = 1;
            this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsSymbolGraph.Title = "";
            this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsSymbolGraph.YCenter = null;
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "PhaseErrorVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }


        #region properties
        public IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get { return m_iqErrorVsSymbolGraph; }
        }

        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return m_iqErrorGraphHandler; }
        }
        #endregion

        /// <summary>
        /// Adds the fixed PhaseErrorInSymbol display name to the caller's arguments before
        /// forwarding them to the handler.
        /// </summary>
        public void InitializeParameters( IDataDictionary data, EventConnectionManager eventConnectionMgr, int traceIndex )
        {
            m_iqErrorGraphHandler.InitializeParameters(data, eventConnectionMgr, traceIndex, DisplayNameStrings.PhaseErrorInSymbol);
        }

        /// <summary>
        /// Empty, so calling it has no effect.
        /// </summary>
        public void PrepareResources()
        {
            
        }
        public void ReleaseResources()
        {
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
            m_iqErrorGraphHandler.ReleaseResources();
        }
    }
}
