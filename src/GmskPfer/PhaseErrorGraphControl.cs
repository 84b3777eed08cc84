/*
 * Shows phase error per bit in one graph that fills the control. The constructor builds the graph
 * through the designer setup, names it from the given name, and hands it to an IqErrorGraphHandler
 * with degrees as its Y unit. Callers wire data through InitializeParameters, and ReleaseResources
 * frees the graph's traces before the handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.GmskPfer
{
	[DesignerCategory("")]
	public class PhaseErrorGraphControl : ResultControl
	{
		private System.ComponentModel.IContainer components;
		private IqErrorGraphHandler m_iqErrorGraphHandler;
		private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

		public PhaseErrorGraphControl(string graphName)
		{
			// Must run first, because it creates m_iqErrorVsSymbolGraph, which the following lines
			// rename and pass to the handler.
			InitializeComponent();
			// Replaces the "PhaseErrorGraph" name that InitializeComponent assigns.
			this.Name = graphName;
			m_iqErrorVsSymbolGraph.Name = graphName + " Graph";
			m_iqErrorVsSymbolGraph.XAxisTitle.Text = "bit";
			m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph,
				graphName, YUnitType.Degrees);
			DefaultGraph = m_iqErrorVsSymbolGraph;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_iqErrorVsSymbolGraph = new IqErrorVsSymbolGraph();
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
			this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
			this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
			this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
			this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
			this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
			this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
			this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
			this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
			this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
			this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
																		 ""};
			this.m_iqErrorVsSymbolGraph.DataCount = 6;
			this.m_iqErrorVsSymbolGraph.DataXUnit = "";
			this.m_iqErrorVsSymbolGraph.DataYUnit = "";
			this.m_iqErrorVsSymbolGraph.DebugMask = 0;
			this.m_iqErrorVsSymbolGraph.DebugName = "";
			this.m_iqErrorVsSymbolGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Red;
			this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
			this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
			this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Linear;
			this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Limit;
			this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
			this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
			this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
			this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Shape;
			this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Shape;
			this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
			this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Shape;
			this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
			this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
			this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
			this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
			this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
			this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
			this.m_iqErrorVsSymbolGraph.GridText = new string[] {
																	""};
			this.m_iqErrorVsSymbolGraph.GridVisible = true;
			this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
			this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
			this.m_iqErrorVsSymbolGraph.GridXTicks = 10;
			this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
			this.m_iqErrorVsSymbolGraph.GridYTicks = 10;
			this.m_iqErrorVsSymbolGraph.IsChanged = false;
			this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
			this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
			this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
			this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
			this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
			this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
			this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
			this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Arrow;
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
			this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
			this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
			this.m_iqErrorVsSymbolGraph.SclYMax = 0.0;
			this.m_iqErrorVsSymbolGraph.SclYMin = -120;
			this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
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
			this.Name = "PhaseErrorGraph";
			this.Size = new System.Drawing.Size(440, 280);
			this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public IqErrorVsSymbolGraph Graph
		{
			get { return m_iqErrorVsSymbolGraph; }
		}

		public IqErrorGraphHandler GraphHandler
		{
			get { return m_iqErrorGraphHandler; }
		}

		public void InitializeParameters(IDataDictionary data, int traceIndex, string dataObjKeySuffix)
		{
			// Adds the inherited EventConnectionManager to the caller's arguments.
			m_iqErrorGraphHandler.InitializeParameters(data, EventConnectionManager, 
				traceIndex, dataObjKeySuffix);
		}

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
