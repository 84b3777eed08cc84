/*
 * Hosts a phase-error-versus-symbol graph inside a result control and hands it to an
 * IqErrorGraphHandler that labels it "Phase Error" with degree-span Y units. The constructor must
 * build the graph first, because the handler receives that graph instance. InitializeParameters
 * forwards the data dictionary, the base control's event connection manager and a trace index to
 * the handler. ReleaseResources frees the graph's traces and then the handler's resources.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Summary description for PhaseErrorVsSymbolGraph.
    /// </summary>
    [DesignerCategory("")]
    public class PhaseErrorVsSymbolGraph : Agilent.SA.Application.Controls.ResultControl
    {
        #region Private Fields

        // The control.
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        /// <summary>
        /// Designer container; InitializeComponent never assigns it, so it stays null unless set
        /// elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Created once in the constructor and never reassigned.
        /// </summary>
        private IqErrorGraphHandler m_iqErrorGraphHandler;

        #region Constructors
        public PhaseErrorVsSymbolGraph()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, since the graph field is still null before that
            // call.
            m_iqErrorGraphHandler = new IqErrorGraphHandler(
                this, m_iqErrorVsSymbolGraph, "Phase Error", YUnitType.DegreeSpan);

            // Hands the same graph to the base ResultControl as its default graph.
            DefaultGraph = m_iqErrorVsSymbolGraph;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Guards against the null container left by InitializeComponent.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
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
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // m_iqErrorVsSymbolGraph
            // 
            this.m_iqErrorVsSymbolGraph.AllowDrop = true;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Engineering;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Engineering;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.FixedBar;
            this.m_iqErrorVsSymbolGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Stem;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LineTrace;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = ((float)(0));
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointTriangle;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.HealthBarRGB;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.OneByOne;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.OneByOne;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.ConstellationSymbol;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1;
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
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Shape;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = ((float)(0));
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000D;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000D;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Const;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_iqErrorVsSymbolGraph.SclYMax = ((double)(0));
            this.m_iqErrorVsSymbolGraph.SclYMin = ((double)(-120));
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Const;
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
            // PhaseErrorVsSymbolGraph
            // 
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "PhaseErrorVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Accessors

        public Agilent.SA.Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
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

        #endregion

        #region Methods

        public void InitializeParameters(IDataDictionary data, int traceIndex)
        {
            // Uses the base control's EventConnectionManager and the phase-error display name for
            // the handler's setup.
            m_iqErrorGraphHandler.InitializeParameters(
                data, EventConnectionManager, traceIndex, DisplayNameStrings.PhaseErrorInSymbol);
        }

        /// <summary>
        /// PrepareResources.
        /// </summary>
        public void PrepareResources()
        {
        }
        
        /// <summary>
        /// ReleaseResources.
        /// </summary>
        public void ReleaseResources()
        {
            // Graph traces are released before the handler's own resources.
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources();

            m_iqErrorGraphHandler.ReleaseResources();
        }
        #endregion
    }
}
