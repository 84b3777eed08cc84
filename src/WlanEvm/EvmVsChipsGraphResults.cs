/*
 * Wraps one IqErrorVsSymbolGraph that plots EVM against chips and passes data handling to an
 * IqErrorGraphHandler. The constructor builds that handler with the "EVM" label and
 * percent-RMS-error units. InitializeParameters must be called with the data dictionary and a
 * trace name before data can reach the graph. ReleaseResources frees the graph's traces and then
 * the handler.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Configuration;
using Agilent.Vsa.DataLib;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Display.Interop;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Measurements.WlanEvm
{
	[System.ComponentModel.DesignerCategory("")]
	public class EvmVsChipsGraphResults : ResultControl
	{
		private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
		private System.ComponentModel.IContainer components = null;

		#region Control Initializations
		IqErrorGraphHandler m_iqErrorGraphHandler;
		public EvmVsChipsGraphResults() : base() 
		{
			InitializeComponent();

			// This must follow InitializeComponent, because the graph object is created there.
			m_iqErrorVsSymbolGraph.XAxisTitle.Text = "Chips";

			// The handler is given both this control and the graph, so the graph must already
			// exist.
			m_iqErrorGraphHandler =
				new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "EVM", YUnitType.PercentRmsError);

			DefaultGraph = m_iqErrorVsSymbolGraph;
		} // end of constructor.

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			// iqErrorVsSymbolGraph1
			//
			this.m_iqErrorVsSymbolGraph.AllowDrop = true;
			this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
			this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
			this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
			this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SgBest;
			this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
			this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
			this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
			this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
			this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SgBest;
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
			this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
			this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.RangeRight;
			this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
			this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Pass;
			this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
			this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel;
			this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
			this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Custom;
			this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
			this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
			this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
			this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
			this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.State;
			this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
			this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
			this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
			this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
			this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
			this.m_iqErrorVsSymbolGraph.GridText = new string[] {
																	""};
			this.m_iqErrorVsSymbolGraph.GridVisible = true;
			this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
			this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
			this.m_iqErrorVsSymbolGraph.GridXTicks = ((short) (10));
			this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
			this.m_iqErrorVsSymbolGraph.GridYTicks = ((short) (10));
			this.m_iqErrorVsSymbolGraph.IsChanged = false;
			this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
			this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
			this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
			this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
			this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
			this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
			this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
			this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Custom;
			this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
			this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
			this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
			this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
			this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
			this.m_iqErrorVsSymbolGraph.MkrVisible = false;
			this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
			this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
			this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
			this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
			this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
			this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Standard;
			this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Decibel;
			this.m_iqErrorVsSymbolGraph.SclYMax = 0;
			this.m_iqErrorVsSymbolGraph.SclYMin = -120;
			this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Standard;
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
			// EvmVsSymbolGraph
			//
			this.Controls.Add(this.m_iqErrorVsSymbolGraph);
			this.Name = "EvmVsSymbolGraph";
			this.Size = new System.Drawing.Size(440, 280);
			this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		} // end of InitializeComponent.
		#endregion			
		#endregion Control Initializations

		#region GraphHandler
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
		#endregion Graph Handler

		#region Trace Updates

		/// <summary>
		/// Forwards the base control's EventConnectionManager and the EvmInSymbol name together
		/// with the caller's trace name.
		/// </summary>
		public void InitializeParameters(IDataDictionary data, string traceName)
		{
			m_iqErrorGraphHandler.InitializeParameters(data, EventConnectionManager, traceName, 
				NameStrings.EvmInSymbol);
		}

		public void PrepareResources()
		{

		}

		public void ReleaseResources()
		{
			// Frees the graph's traces first, then the handler's own resources.
			m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
			m_iqErrorGraphHandler.ReleaseResources();
		}

		#endregion

	}

} // end of namespace Agilent.SA.Measurements.WlanEvm
