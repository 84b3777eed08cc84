/*
 * Shows phase error against chip number as a single line graph in a result control. The
 * constructor builds the graph, titles its X axis "Chips", and wraps it in an IqErrorGraphHandler
 * that labels the data "Phase Error" in degrees; the graph is also set as the default graph.
 * InitializeParameters then binds that handler to the data dictionary, the event connection
 * manager and a trace name. ReleaseResources frees the graph traces and then the handler's
 * resources, while PrepareResources does nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class PhaseErrorVsChipGraphResults : ResultControl
    {
        /// <summary>
        /// The only graph here; the handler is given this same instance, so both act on one graph.
        /// </summary>
        private IqErrorVsSymbolGraph m_iqErrorVsChipsGraph;
        private IContainer components;
        /// <summary>
        /// Created in the constructor only after InitializeComponent, because it needs the graph
        /// already built.
        /// </summary>
        private IqErrorGraphHandler m_iqErrorGraphHandler;

        public PhaseErrorVsChipGraphResults()
        {
            // Must run first: it creates m_iqErrorVsChipsGraph, which the following lines
            // dereference.
            InitializeComponent();

            /* Set the x axis title and units (which will get reset anyway for certain modes) */
            m_iqErrorVsChipsGraph.XAxisTitle.Text = "Chips";

            // instantiate handler object
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, 
                m_iqErrorVsChipsGraph, 
                "Phase Error", 
                YUnitType.Degrees);

            //Default Graph Setting
            DefaultGraph = m_iqErrorVsChipsGraph;
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on explicit disposal, not when disposing is
            // false.
            if(disposing && components!=null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            this.m_iqErrorVsChipsGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // iqErrorVsChipsGraph
            // 
            this.m_iqErrorVsChipsGraph.AllowDrop = true;
            this.m_iqErrorVsChipsGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsChipsGraph.AnnotationOn = true;
            this.m_iqErrorVsChipsGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqErrorVsChipsGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_iqErrorVsChipsGraph.AnnXTitle = "";
            this.m_iqErrorVsChipsGraph.AnnXVisible = false;
            this.m_iqErrorVsChipsGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsChipsGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqErrorVsChipsGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_iqErrorVsChipsGraph.AnnYTitle = "";
            this.m_iqErrorVsChipsGraph.AnnYVisible = false;
            this.m_iqErrorVsChipsGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsChipsGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Insert;
            this.m_iqErrorVsChipsGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsChipsGraph.DataCount = 6;
            this.m_iqErrorVsChipsGraph.DataXUnit = "";
            this.m_iqErrorVsChipsGraph.DataYUnit = "";
            this.m_iqErrorVsChipsGraph.DebugMask = 0;
            this.m_iqErrorVsChipsGraph.DebugName = "";
            this.m_iqErrorVsChipsGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsChipsGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqErrorVsChipsGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_iqErrorVsChipsGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_iqErrorVsChipsGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_iqErrorVsChipsGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_iqErrorVsChipsGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsChipsGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Square;
            this.m_iqErrorVsChipsGraph.DrawShapeSize = 180;
            this.m_iqErrorVsChipsGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square10Solid;
            this.m_iqErrorVsChipsGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqErrorVsChipsGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Plus;
            this.m_iqErrorVsChipsGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsChipsGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Plus;
            this.m_iqErrorVsChipsGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsChipsGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Square10Scale;
            this.m_iqErrorVsChipsGraph.GraticuleOn = true;
            this.m_iqErrorVsChipsGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsChipsGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsChipsGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsChipsGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Insert;
            this.m_iqErrorVsChipsGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsChipsGraph.GridLineWidth = 1F;
            this.m_iqErrorVsChipsGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsChipsGraph.GridVisible = true;
            this.m_iqErrorVsChipsGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted;
            this.m_iqErrorVsChipsGraph.GridXMaxDecades = 10;
            this.m_iqErrorVsChipsGraph.GridXTicks = ((System.Int16)(10));
            this.m_iqErrorVsChipsGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted;
            this.m_iqErrorVsChipsGraph.GridYTicks = ((System.Int16)(10));
            this.m_iqErrorVsChipsGraph.IsChanged = false;
            this.m_iqErrorVsChipsGraph.IsCustomerMarker = false;
            this.m_iqErrorVsChipsGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsChipsGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsChipsGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsChipsGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqErrorVsChipsGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsChipsGraph.MkrsCount = 0;
            this.m_iqErrorVsChipsGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Default;
            this.m_iqErrorVsChipsGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsChipsGraph.MkrsIsCustom = true;
            this.m_iqErrorVsChipsGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsChipsGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsChipsGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsChipsGraph.MkrVisible = false;
            this.m_iqErrorVsChipsGraph.Name = "m_iqErrorVsChipsGraph";
            this.m_iqErrorVsChipsGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsChipsGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_iqErrorVsChipsGraph.SclXDataMax = 10000000;
            this.m_iqErrorVsChipsGraph.SclXDataMin = 1000000;
            this.m_iqErrorVsChipsGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_iqErrorVsChipsGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_iqErrorVsChipsGraph.SclYMax = 0;
            this.m_iqErrorVsChipsGraph.SclYMin = -120;
            this.m_iqErrorVsChipsGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_iqErrorVsChipsGraph.SelectedMarker = 1;
            this.m_iqErrorVsChipsGraph.SelectedTrace = 1;
            this.m_iqErrorVsChipsGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsChipsGraph.TabIndex = 1;
            this.m_iqErrorVsChipsGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsChipsGraph.Title = "";
            this.m_iqErrorVsChipsGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsChipsGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsChipsGraph.YCenter = null;
            // 
            // PhaseErrorVsChipsGraph
            // 
            this.Controls.Add(this.m_iqErrorVsChipsGraph);
            this.Name = "PhaseErrorVsChipsGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsChipsGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Peroperties
        /// <summary>
        /// Returns the Iq Error Vs Chips Graph object.
        /// </summary>
        public IqErrorVsSymbolGraph IqErrorVsChipsGraph { get { return m_iqErrorVsChipsGraph; } }

        /// <summary>
        /// Return the graph handler
        /// </summary>
        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return m_iqErrorGraphHandler; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the internal parameters.
        /// </summary>
        /// <param name="data">Shared memory manager</param>
        /// <param name="traceName">Trace Name</param>
        public void InitializeParameters(IDataDictionary data, string traceName)
        {
            // Initialize the graph handler
            m_iqErrorGraphHandler.InitializeParameters(
                data, 
                EventConnectionManager, 
                traceName,
                NameStrings.PhaseErrorInSymbol);
        }

        /// <summary>
        /// Prepares the memory block for results and bind it to result control.
        /// </summary>
        public void PrepareResources()
        {
        }
        /// <summary>
        /// Releases the result memory
        /// </summary>
        public void ReleaseResources()
        {
            // Frees trace memory before the handler's state; PrepareResources allocates nothing,
            // so nothing here is rebuilt automatically.
            m_iqErrorVsChipsGraph.Traces.ReleaseResources();

            // Free the internal resources in graph handler
            m_iqErrorGraphHandler.ReleaseResources();
        }
        #endregion

    }
}
