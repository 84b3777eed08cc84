/*
 * Hosts one ChpShoulderGraph inside a ResultControl. InitializeComponent creates the graph, docks
 * it to fill the control and sets its display defaults. The constructor then registers it as the
 * default graph, and a read-only property exposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.Common;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Core.ChannelPower;
using Xsa.Presentation.BaseColor;

namespace Agilent.SA.Measurements.ChannelPower
{
	[DesignerCategory("")]
	public class ChpShoulderGraphControl : Agilent.SA.Application.Controls.ResultControl
	{
		private Agilent.SA.Graph.ChannelPower.ChpShoulderGraph m_chpShoulderGraph;

		private System.ComponentModel.Container components = null;

		public ChpShoulderGraphControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This must come after InitializeComponent, because m_chpShoulderGraph stays null
			// until that call creates it.
			this.DefaultGraph = this.m_chpShoulderGraph;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.m_chpShoulderGraph = new Agilent.SA.Graph.ChannelPower.ChpShoulderGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(672, 336);
			// 
			// m_chpShoulderGraph
			// 
			this.m_chpShoulderGraph.AllowDrop = true;
			this.m_chpShoulderGraph.AnnIsLinesTopAuto = true;
			this.m_chpShoulderGraph.AnnotationOn = true;
			this.m_chpShoulderGraph.AnnXColor = System.Drawing.Color.White;
			this.m_chpShoulderGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
			this.m_chpShoulderGraph.AnnXTitle = "";
			this.m_chpShoulderGraph.AnnXVisible = false;
			this.m_chpShoulderGraph.AnnXYIsForeColor = true;
			this.m_chpShoulderGraph.AnnYColor = System.Drawing.Color.White;
			this.m_chpShoulderGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
			this.m_chpShoulderGraph.AnnYTitle = "";
			this.m_chpShoulderGraph.AnnYVisible = false;
			this.m_chpShoulderGraph.Attenuation = 0;
			this.m_chpShoulderGraph.BackColor = System.Drawing.Color.Black;
			this.m_chpShoulderGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.SolidLine;
			this.m_chpShoulderGraph.DataAsStrings = new string[] {
																	 ""};
			this.m_chpShoulderGraph.DataCount = 6;
			this.m_chpShoulderGraph.DataXUnit = "";
			this.m_chpShoulderGraph.DataYUnit = "";
			this.m_chpShoulderGraph.DebugMask = 0;
			this.m_chpShoulderGraph.DebugName = "";
			this.m_chpShoulderGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_chpShoulderGraph.DrawAltColor = System.Drawing.Color.Yellow;
			this.m_chpShoulderGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Solid;
			this.m_chpShoulderGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
			this.m_chpShoulderGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
			this.m_chpShoulderGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
			this.m_chpShoulderGraph.DrawLineWidth = 0F;
			this.m_chpShoulderGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pixels;
			this.m_chpShoulderGraph.DrawShapeSize = 180;
			this.m_chpShoulderGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
			this.m_chpShoulderGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_chpShoulderGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
			this.m_chpShoulderGraph.DrawSymPilotSize = 15F;
			this.m_chpShoulderGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
			this.m_chpShoulderGraph.DrawSymStateSize = 15F;
			this.m_chpShoulderGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
			this.m_chpShoulderGraph.GraticuleOn = true;
			this.m_chpShoulderGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_chpShoulderGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_chpShoulderGraph.GridBorderLineWidth = 2F;
			this.m_chpShoulderGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.SolidLine;
			this.m_chpShoulderGraph.GridColor = System.Drawing.Color.Gray;
			this.m_chpShoulderGraph.GridLineWidth = 1F;
			this.m_chpShoulderGraph.GridText = new string[] {
																""};
			this.m_chpShoulderGraph.GridVisible = true;
			this.m_chpShoulderGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Lines;
			this.m_chpShoulderGraph.GridXMaxDecades = 10;
			this.m_chpShoulderGraph.GridXTicks = ((System.Int16)(10));
			this.m_chpShoulderGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Lines;
			this.m_chpShoulderGraph.GridYTicks = ((System.Int16)(10));
			this.m_chpShoulderGraph.IsChanged = false;
			this.m_chpShoulderGraph.IsCustomerMarker = false;
			this.m_chpShoulderGraph.IsKeyTranslateEnable = false;
			this.m_chpShoulderGraph.IsRefreshOnChanged = true;
			this.m_chpShoulderGraph.Location = new System.Drawing.Point(0, 0);
			this.m_chpShoulderGraph.MkrColor = System.Drawing.Color.Red;
			this.m_chpShoulderGraph.MkrIsOnDataPoint = true;
			this.m_chpShoulderGraph.MkrsCount = 0;
			this.m_chpShoulderGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
			this.m_chpShoulderGraph.MkrsIsAnnotVisible = true;
			this.m_chpShoulderGraph.MkrsIsCustom = true;
			this.m_chpShoulderGraph.MkrsIsKeyEnable = true;
			this.m_chpShoulderGraph.MkrsIsMouseEnable = true;
			this.m_chpShoulderGraph.MkrsLineWidth = 0F;
			this.m_chpShoulderGraph.MkrVisible = false;
			this.m_chpShoulderGraph.Name = "m_chpShoulderGraph";
			this.m_chpShoulderGraph.NumHDisplayLines = 2;
			this.m_chpShoulderGraph.NumPoints = 0;
			this.m_chpShoulderGraph.Rbw = 0;
			this.m_chpShoulderGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
			this.m_chpShoulderGraph.SclXDataMax = 10000000;
			this.m_chpShoulderGraph.SclXDataMin = 1000000;
			this.m_chpShoulderGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
			this.m_chpShoulderGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
			this.m_chpShoulderGraph.SclYMax = 0;
			this.m_chpShoulderGraph.SclYMin = -120;
			this.m_chpShoulderGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
			this.m_chpShoulderGraph.SelectedMarker = 1;
			this.m_chpShoulderGraph.SelectedTrace = 1;
			this.m_chpShoulderGraph.Size = new System.Drawing.Size(672, 336);
			this.m_chpShoulderGraph.StartFreq = 0;
			this.m_chpShoulderGraph.StopFreq = 0;
			this.m_chpShoulderGraph.TabIndex = 1;
			this.m_chpShoulderGraph.Title = "";
			this.m_chpShoulderGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_chpShoulderGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_chpShoulderGraph.Vbw = 0;
			this.m_chpShoulderGraph.XScale = Agilent.SA.Graph.ScaleType.Linear;
			this.m_chpShoulderGraph.YScale = Agilent.SA.Graph.ScaleType.Auto;
			// 
			// ChpShoulderGraphControl
			// 
			this.Controls.Add(this.m_chpShoulderGraph);
			this.Name = "ChpShoulderGraphControl";
			this.Size = new System.Drawing.Size(672, 336);
			this.Controls.SetChildIndex(this.m_chpShoulderGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public Agilent.SA.Graph.ChannelPower.ChpShoulderGraph ChpShoulderGraph
		{
			get
			{
				// Returns the same instance that was assigned to DefaultGraph, so changes made
				// through it affect the displayed graph.
				return this.m_chpShoulderGraph;
			}
		}
	}
}
