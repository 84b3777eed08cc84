namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>
	/// Strip chart graph for the noise figure measurement.
	/// </summary>
	[System.ComponentModel.DesignerCategory( "" )]
	internal class StripChartGraph : Agilent.SA.Graph.TimeDomainGraph
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public StripChartGraph()
		{
			SuspendLayout();

			// initialize
			InitializeComponent();
			YRef.Name = "Ref";

			XLeftText.Visible = false;
			XRightText.Visible = false;

			ResumeLayout(false);
		}

		/// <summary>
		/// Method for initializing the graph
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();

			DataAsStrings = new string[] { "0" };
			this.GridText = new string[] { "" };
			this.IsChanged = false;
			this.Name = "StripChartGraph";
			this.Size = new System.Drawing.Size(850, 500);
			this.YCenter = null;

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Draws "Cal required" indicator on strip chart if needed
		/// </summary>
		/// <param name="e">The draw event arguments.</param>
		protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
		{
			base.OnDrawAfterData(e);

			if (DirtyMarker.Visible)
			{
				// The font is created only on first use and then reused on later draws.
				if (DirtyMarkerFont == null)
				{
					DirtyMarkerFont = Agilent.SA.Graph.PenBrushFontFactory.GetFont("Arial", 30);
				}
				// The marker sits at 80% of the control width, so an 850-wide graph places it at x
				// = 680; it moves with resizing.
				DirtyMarker.X = (int)(this.Width * 0.8);
				// Offset 10 pixels below the graticule's Y origin.
				DirtyMarker.Y = this.Graticule.Yorig + 10;
				DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
			}
		}
	}
}
