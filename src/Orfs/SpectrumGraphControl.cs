/*
 * Hosts a single docked SemGraph, built in InitializeComponent and registered with the base class
 * as the default graph.
 */
using System.ComponentModel;

using Agilent.SA.Spectrum;

namespace Agilent.SA.Measurements.Orfs
{
	[DesignerCategory("")]
	public class SpectrumGraphControl : Application.Controls.ResultControl
	{
        public SemGraph m_spectrumGraphWindow;
		private System.ComponentModel.Container components;
        
		public SpectrumGraphControl() 
		{
			InitializeComponent();
			// Must follow InitializeComponent, since the graph field is null until that method
			// creates it.
			DefaultGraph = m_spectrumGraphWindow;
		}
        
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.m_spectrumGraphWindow = new Agilent.SA.Spectrum.SemGraph();
            this.SuspendLayout();
            // 
            // m_spectrumGraphWindow
            // 
            this.m_spectrumGraphWindow.AllowDrop = true;
            this.m_spectrumGraphWindow.AnnIsLinesTopAuto = true;
            this.m_spectrumGraphWindow.AnnotationOn = true;
            this.m_spectrumGraphWindow.AnnXColor = global::System.Drawing.Color.White;
            this.m_spectrumGraphWindow.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_spectrumGraphWindow.AnnXTitle = "";
            this.m_spectrumGraphWindow.AnnXVisible = false;
            this.m_spectrumGraphWindow.AnnXYIsForeColor = true;
            this.m_spectrumGraphWindow.AnnYColor = global::System.Drawing.Color.White;
            this.m_spectrumGraphWindow.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_spectrumGraphWindow.AnnYTitle = "";
            this.m_spectrumGraphWindow.AnnYVisible = false;
            this.m_spectrumGraphWindow.BackColor = global::System.Drawing.Color.Black;
            this.m_spectrumGraphWindow.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_spectrumGraphWindow.DataAsStrings = new string[] {
        ""};
            this.m_spectrumGraphWindow.DataCount = 6;
            this.m_spectrumGraphWindow.DataXUnit = "";
            this.m_spectrumGraphWindow.DataYUnit = "";
            this.m_spectrumGraphWindow.DebugMask = 0;
            this.m_spectrumGraphWindow.DebugName = "";
            this.m_spectrumGraphWindow.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.m_spectrumGraphWindow.DrawAltColor = global::System.Drawing.Color.Yellow;
            this.m_spectrumGraphWindow.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarsNone;
            this.m_spectrumGraphWindow.DrawColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_spectrumGraphWindow.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphLineConnected;
            this.m_spectrumGraphWindow.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Always;
            this.m_spectrumGraphWindow.DrawLineWidth = 0F;
            this.m_spectrumGraphWindow.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Line;
            this.m_spectrumGraphWindow.DrawShapeSize = 180;
            this.m_spectrumGraphWindow.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeNone;
            this.m_spectrumGraphWindow.DrawSymColor = global::System.Drawing.Color.Lime;
            this.m_spectrumGraphWindow.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Star;
            this.m_spectrumGraphWindow.DrawSymPilotSize = 15F;
            this.m_spectrumGraphWindow.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Star;
            this.m_spectrumGraphWindow.DrawSymStateSize = 15F;
            this.m_spectrumGraphWindow.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymsNone;
            this.m_spectrumGraphWindow.GraticuleOn = true;
            this.m_spectrumGraphWindow.GridBackColor = global::System.Drawing.Color.Black;
            this.m_spectrumGraphWindow.GridBorderColor = global::System.Drawing.Color.Gray;
            this.m_spectrumGraphWindow.GridBorderLineWidth = 2F;
            this.m_spectrumGraphWindow.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_spectrumGraphWindow.GridColor = global::System.Drawing.Color.Gray;
            this.m_spectrumGraphWindow.GridLineWidth = 1F;
            this.m_spectrumGraphWindow.GridText = new string[] {
        ""};
            this.m_spectrumGraphWindow.GridVisible = true;
            this.m_spectrumGraphWindow.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_spectrumGraphWindow.GridXMaxDecades = 10D;
            this.m_spectrumGraphWindow.GridXTicks = ((short)(10));
            this.m_spectrumGraphWindow.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_spectrumGraphWindow.GridYTicks = ((short)(10));
            this.m_spectrumGraphWindow.IsChanged = false;
            this.m_spectrumGraphWindow.IsCustomerMarker = false;
            this.m_spectrumGraphWindow.IsRefreshOnChanged = true;
            this.m_spectrumGraphWindow.Location = new global::System.Drawing.Point(0, 0);
            this.m_spectrumGraphWindow.MkrColor = global::System.Drawing.Color.Red;
            this.m_spectrumGraphWindow.MkrIsOnDataPoint = true;
            this.m_spectrumGraphWindow.MkrsCount = 0;
            this.m_spectrumGraphWindow.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrVertical;
            this.m_spectrumGraphWindow.MkrsIsAnnotVisible = true;
            this.m_spectrumGraphWindow.MkrsIsCustom = true;
            this.m_spectrumGraphWindow.MkrsIsKeyEnable = true;
            this.m_spectrumGraphWindow.MkrsIsMouseEnable = true;
            this.m_spectrumGraphWindow.MkrsLineWidth = 0F;
            this.m_spectrumGraphWindow.MkrVisible = false;
            this.m_spectrumGraphWindow.Name = "m_SpectrumWindow";
            this.m_spectrumGraphWindow.NumHDisplayLines = 2;
            this.m_spectrumGraphWindow.NumPoints = 0;
            this.m_spectrumGraphWindow.Rbw = 0;
            this.m_spectrumGraphWindow.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_spectrumGraphWindow.SclXDataMax = 10000000;
            this.m_spectrumGraphWindow.SclXDataMin = 1000000;
            this.m_spectrumGraphWindow.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.GridLines;
            this.m_spectrumGraphWindow.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_spectrumGraphWindow.SclYMax = 0D;
            this.m_spectrumGraphWindow.SclYMin = -120D;
            this.m_spectrumGraphWindow.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.GridLines;
            this.m_spectrumGraphWindow.SelectedMarker = ((short)(1));
            this.m_spectrumGraphWindow.SelectedTrace = 1;
            this.m_spectrumGraphWindow.Size = new global::System.Drawing.Size(528, 400);
            this.m_spectrumGraphWindow.StartFreq = 0D;
            this.m_spectrumGraphWindow.StopFreq = 0D;
            this.m_spectrumGraphWindow.SweepTime = 0D;
            this.m_spectrumGraphWindow.TabIndex = 0;
            this.m_spectrumGraphWindow.Text = "spectralWindow1";
            this.m_spectrumGraphWindow.Title = "";
            this.m_spectrumGraphWindow.TitleFont = new global::System.Drawing.Font("Arial", 14F, global::System.Drawing.FontStyle.Bold);
            this.m_spectrumGraphWindow.ValueFont = new global::System.Drawing.Font("Arial", 14F, global::System.Drawing.FontStyle.Bold);
            this.m_spectrumGraphWindow.Vbw = 0;
            this.m_spectrumGraphWindow.XScale = Agilent.SA.Graph.ScaleType.Log10;
            this.m_spectrumGraphWindow.YScale = Agilent.SA.Graph.ScaleType.Linear;
            // 
            // SpectrumGraphControl
            // 
            this.Controls.Add(this.m_spectrumGraphWindow);
            this.Name = "SpectrumGraphControl";
            this.Size = new global::System.Drawing.Size(528, 488);
            this.ResumeLayout(false);

		}
	}
}
