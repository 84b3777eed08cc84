/*
 * Shows a graph of phase error in degrees against symbol. The constructor builds one
 * IqErrorVsSymbolGraph in InitializeComponent, wraps it in an IqErrorGraphHandler labelled "Phase
 * Error" with degree units, and makes it the default graph. Callers pass the data dictionary and
 * trace indexes through InitializeParameters, which forwards them to the handler. ReleaseResources
 * frees the graph's traces and then the handler.
 */
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Measurements.EDGE;
namespace Agilent.SA.Measurements.EdgeEvm
{
	#region PhaseErrorVsSymbolGraph class
	[System.ComponentModel.DesignerCategory("")] // Prevents Add New Item to right click menu
	public class PhaseErrorVsSymbolGraph : Agilent.SA.Application.Controls.ResultControl
	{
		#region Member Variables

		/// <summary>
		/// The only graph in this control, created in InitializeComponent; it must exist before the
		/// handler is constructed, since the handler receives this instance.
		/// </summary>
		Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
     
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Built in the constructor only after InitializeComponent, so it never sees a null graph.
        /// </summary>
        IqErrorGraphHandler m_iqErrorGraphHandler;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>

        public PhaseErrorVsSymbolGraph()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Attach the controls to the internal handlers

            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Phase Error", YUnitType.PHASE_ERROR_DEG);

            // Set the default control (required)
            this.DefaultGraph = m_iqErrorVsSymbolGraph;

        }

        // <summary>
        // Clean up any resources being used.
        // </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();            
            }
            base.Dispose(disposing);
        }

        #endregion Constructor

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
            this.m_iqErrorVsSymbolGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = default(Agilent.SA.Graph.DrawEngine.NumberType);
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = new Xsa.Presentation.BaseColor.Color((System.Drawing.Color)(System.Drawing.Color.White));
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = default(Agilent.SA.Graph.DrawEngine.NumberType);
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = new Xsa.Presentation.BaseColor.Color((System.Drawing.Color)(System.Drawing.Color.Black));
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NONE;
            this.m_iqErrorVsSymbolGraph.DrawColor = new Xsa.Presentation.BaseColor.Color(System.Drawing.Color.FromArgb(((int)(byte)(255)), ((int)(byte)(255)), ((int)(byte)(0))));
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.TRACE_ONLY;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.SOLID;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NONE;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NONE;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.STATE;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = new Xsa.Presentation.BaseColor.Color((System.Drawing.Color)(System.Drawing.Color.Black));
            this.m_iqErrorVsSymbolGraph.GridBorderColor = new Xsa.Presentation.BaseColor.Color((System.Drawing.Color)(System.Drawing.Color.Gray));
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_iqErrorVsSymbolGraph.GridColor = new Xsa.Presentation.BaseColor.Color((System.Drawing.Color)(System.Drawing.Color.Gray));
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
            this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NONE;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.DATAAXIS;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.DATAAXIS;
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

		#region Properties

		/// <summary>
		/// Returns the same graph instance the handler was given, so outside changes affect what
		/// the handler draws on.
		/// </summary>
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
		#endregion // Properties
		 
		#region Methods

		/// <summary>
		/// Setup the graph with the data handler
		/// </summary>
		public void InitializeParameters(Agilent.SA.InstInterfaces.IDataDictionary data, int traceIndex,int maxHoldTraceIndex, int minHoldTraceIndex)
		{
			// Adds the base class's event connection manager and the fixed window name
			// "PhaseErrorWindow" to the caller's trace indexes.
			m_iqErrorGraphHandler.InitializeParameters(data, base.EventConnectionManager, traceIndex, maxHoldTraceIndex, minHoldTraceIndex, "PhaseErrorWindow");	
		}
		// Prepare for measurement opening
		public void PrepareResources()
		{

		}
		// Release resources onclosing
		public void ReleaseResources()
		{
			m_iqErrorVsSymbolGraph.Traces.ReleaseResources();

			m_iqErrorGraphHandler.ReleaseResources();
		}
		#endregion // Methods

	}
	#endregion // PhaseErrorVsSymbolGraph class
}
