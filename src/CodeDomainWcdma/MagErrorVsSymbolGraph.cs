/*
 * Wraps one IqErrorVsSymbolGraph as a result control that plots magnitude error per symbol. The
 * constructor builds the graph in InitializeComponent and hands it to an IqErrorGraphHandler
 * labelled "Mag Error" with a percent error vector magnitude y unit. It then makes that graph the
 * default graph. InitializeParameters later connects the handler to the measurement's data
 * dictionary and event connections. ReleaseResources frees the graph's trace resources and then
 * the handler's.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.ComponentModel;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Summary description for MagErrorVsSymbolGraph.
	/// </summary>
	[DesignerCategory("")]
	public class MagErrorVsSymbolGraph : ResultControl
	{

		private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
		private System.ComponentModel.IContainer components;
		private IqErrorGraphHandler m_iqErrorGraphHandler;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MagErrorVsSymbolGraph()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, which is what creates m_iqErrorVsSymbolGraph;
			// before that call the field is null.
			m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Mag Error", YUnitType.ERROR_VECTOR_MAGNITUDE_PERCENT);
			DefaultGraph = m_iqErrorVsSymbolGraph;
		}

		/// <summary>
		/// Cleanup any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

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
            this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.DEFAULT;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.DEFAULT;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NORMAL;
            this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.TRACE;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.UPPER;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NORMAL;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NORMAL;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.SQUARE;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.SQUARE;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NORMAL;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = ((double)(10));
            this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = ((short)(0));
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NORMAL;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = ((double)(10000000));
            this.m_iqErrorVsSymbolGraph.SclXDataMin = ((double)(1000000));
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.ABSOLUTE;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_iqErrorVsSymbolGraph.SclYMax = ((double)(0));
            this.m_iqErrorVsSymbolGraph.SclYMin = ((double)(-120));
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.ABSOLUTE;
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

		/// <summary>
		/// Returns the graph displaying IQ error numbers versus time for the measurement.
		/// </summary>
		/// <Value type="Graph">The graph to display.</Value>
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
		/// Initialize paramteters: data dictionary, graphics event connections, trace index and name of result.
		/// </summary>
		/// <param name="data">Data dictionary of the measurement.</param>
		/// <param name="traceIndex"></param>
		public void InitializeParameters(IDataDictionary data, int traceIndex)
		{
			// Passes the base class EventConnectionManager and the magnitude error display name
			// along with the caller's data and trace index. The constructor always sets the
			// handler, so this can be called any time after construction.
			m_iqErrorGraphHandler.InitializeParameters(data, EventConnectionManager, traceIndex, DisplayNameStrings.MagErrorInSymbol);		
		}


		/// <summary>
		/// Prepare resources for drawing if graphics changed since last drawing.
		/// </summary>
		public void PrepareResources()
		{
		}


		/// <summary>
		/// Request from measurement to tell instrument to release graphics resources
		/// </summary>
		public void ReleaseResources()
		{
			m_iqErrorVsSymbolGraph.Traces.ReleaseResources();		// Tell graph to release resources
			m_iqErrorGraphHandler.ReleaseResources();
		}

	}
}
