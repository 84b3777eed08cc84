/*
 * Hosts a single spot-frequency graph inside a result control. The graph is first set up by
 * InitializeComponent, then adjusted in the constructor to plot frequency change on a Hz/div
 * scale. The same instance becomes the default graph and is returned by GraphControl.
 */
using System.Drawing;
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.SpotFrequencyGraph;

namespace Agilent.SA.Measurements.SpotFrequency
{
	/// <summary>
	/// Summary description for SignalTrackResultControl.
	/// </summary>
	[DesignerCategory("")]
	public class SignalTrackResultControl : ResultControl
	{
		SpotFrequencyGraph m_signalTrackGraph;
		private System.ComponentModel.Container components;

		public SignalTrackResultControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// for the reviews
			m_signalTrackGraph.Graticule.XMarginLeft += 15;
			m_signalTrackGraph.Graticule.ShowYScaleType = false;
			m_signalTrackGraph.Graticule.CustomPDivUnit = " Hz/div";
			m_signalTrackGraph.GraphTitle = "Delta Freq";
			// Runs after InitializeComponent, so the graph already exists when it is registered as
			// the default graph.
			DefaultGraph = m_signalTrackGraph;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Dispose runs even when disposing is false, so the base control can still
			// release its own resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_signalTrackGraph = new Agilent.SA.Graph.SpotFrequencyGraph.SpotFrequencyGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			// 
			// m_signalTrackGraph
			// 
			this.m_signalTrackGraph.AllowDrop = true;
			this.m_signalTrackGraph.AnnIsLinesTopAuto = true;
			this.m_signalTrackGraph.AnnotationOn = true;
			this.m_signalTrackGraph.AnnXColor = System.Drawing.Color.White;
			this.m_signalTrackGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
			this.m_signalTrackGraph.AnnXTitle = "";
			this.m_signalTrackGraph.AnnXVisible = false;
			this.m_signalTrackGraph.AnnXYIsForeColor = true;
			this.m_signalTrackGraph.AnnYColor = System.Drawing.Color.White;
			this.m_signalTrackGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
			this.m_signalTrackGraph.AnnYTitle = "";
			this.m_signalTrackGraph.AnnYVisible = false;
			this.m_signalTrackGraph.BackColor = System.Drawing.Color.Black;
			this.m_signalTrackGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
			this.m_signalTrackGraph.DataAsStrings = new string[] {
        ""};
			this.m_signalTrackGraph.DataCount = ((short)(6));
			this.m_signalTrackGraph.DataXUnit = "";
			this.m_signalTrackGraph.DataYUnit = "";
			this.m_signalTrackGraph.DebugMask = 0;
			this.m_signalTrackGraph.DebugName = "";
			this.m_signalTrackGraph.DirtyMarkerFont = null;
			this.m_signalTrackGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_signalTrackGraph.DrawAltColor = System.Drawing.Color.Red;
			this.m_signalTrackGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(0));
			this.m_signalTrackGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_signalTrackGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(2));
			this.m_signalTrackGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0));
			this.m_signalTrackGraph.DrawLineWidth = 0F;
			this.m_signalTrackGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(0));
			this.m_signalTrackGraph.DrawShapeSize = ((short)(180));
			this.m_signalTrackGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(0));
			this.m_signalTrackGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_signalTrackGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
			this.m_signalTrackGraph.DrawSymPilotSize = 15F;
			this.m_signalTrackGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
			this.m_signalTrackGraph.DrawSymStateSize = 15F;
			this.m_signalTrackGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(0));
			this.m_signalTrackGraph.GraticuleOn = true;
			this.m_signalTrackGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_signalTrackGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_signalTrackGraph.GridBorderLineWidth = 2F;
			this.m_signalTrackGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
			this.m_signalTrackGraph.GridColor = System.Drawing.Color.Gray;
			this.m_signalTrackGraph.GridLineWidth = 1F;
			this.m_signalTrackGraph.GridText = new string[] {
        ""};
			this.m_signalTrackGraph.GridVisible = true;
			this.m_signalTrackGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
			this.m_signalTrackGraph.GridXMaxDecades = 10;
			this.m_signalTrackGraph.GridXTicks = ((short)(10));
			this.m_signalTrackGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
			this.m_signalTrackGraph.GridYTicks = ((short)(10));
			this.m_signalTrackGraph.IsChanged = false;
			this.m_signalTrackGraph.IsCustomerMarker = false;
			this.m_signalTrackGraph.IsKeyTranslateEnable = false;
			this.m_signalTrackGraph.IsRefreshOnChanged = true;
			this.m_signalTrackGraph.Location = new System.Drawing.Point(0, 0);
			this.m_signalTrackGraph.MkrColor = System.Drawing.Color.Red;
			this.m_signalTrackGraph.MkrIsOnDataPoint = true;
			this.m_signalTrackGraph.MkrsCount = ((short)(0));
			this.m_signalTrackGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(0));
			this.m_signalTrackGraph.MkrsIsAnnotVisible = true;
			this.m_signalTrackGraph.MkrsIsCustom = true;
			this.m_signalTrackGraph.MkrsIsKeyEnable = true;
			this.m_signalTrackGraph.MkrsIsMouseEnable = true;
			this.m_signalTrackGraph.MkrsLineWidth = 0F;
			this.m_signalTrackGraph.MkrVisible = false;
			this.m_signalTrackGraph.Name = "m_signalTrackGraph";
			this.m_signalTrackGraph.NumHDisplayLines = 2;
			this.m_signalTrackGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(0));
			this.m_signalTrackGraph.SclXDataMax = 10000000F;
			this.m_signalTrackGraph.SclXDataMin = 1000000F;
			this.m_signalTrackGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(0));
			this.m_signalTrackGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(0));
			this.m_signalTrackGraph.SclYMax = 0F;
			this.m_signalTrackGraph.SclYMin = -120F;
			this.m_signalTrackGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(0));
			this.m_signalTrackGraph.SelectedMarker = ((short)(1));
			this.m_signalTrackGraph.SelectedTrace = ((short)(1));
			this.m_signalTrackGraph.TabIndex = 1;
			this.m_signalTrackGraph.Text = "";
			this.m_signalTrackGraph.Title = "";
			this.m_signalTrackGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.m_signalTrackGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
			// 
			// SignalTrackResultControl
			// 
			this.Controls.Add(this.m_signalTrackGraph);
			this.Name = "SignalTrackResultControl";
			this.Controls.SetChildIndex(this.m_signalTrackGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public Agilent.SA.Graph.DisplayBase GraphControl
		{
			get{ return m_signalTrackGraph;}
		}

		#endregion
	}
}
