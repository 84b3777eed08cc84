/*
 * Draws a narrow vertical meter showing the latest noise figure as a filled bar, with an optional
 * line and pair of triangles marking the minimum or maximum of the trace. StripChartMeterGraph
 * sets both axes to 0–100 and owns one StripChartBar. UpdateBarResult sets the bar height from the
 * first trace value and scans the whole trace for the indicator. OnDrawBeforeData then has the bar
 * paint itself through the graph's coordinate map. UpdateThemes passes the chosen colour theme to
 * both the graph and the bar.
 */
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using System.Drawing.Drawing2D;

namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>
	/// Summary description for StripChartMeterGraph.
	/// </summary>
	[System.ComponentModel.DesignerCategory( "" )]
	public class StripChartMeterGraph : Agilent.SA.Graph.DisplayBase
	{
		/// <summary>
		/// Bar width in X-axis data units; Draw converts it to pixels with XTransform.
		/// </summary>
		private float m_BarWidth = 0;
		private StripChartBar m_Bar;

		public StripChartMeterGraph()
		{
			InitializeComponent();

			// overrides the default range
			this.SetUpXRange(0, 100);
			// The bar width and the trace values are both mapped through these 0–100 ranges.
			this.SetUpYRange(0, 100);

			// This must run before any draw or update, because those calls dereference m_Bar.
			InitializeBar();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.IsChanged = false;
			this.Name = "StripChartMeterGraph";
			this.YRef.Visible = false;
			this.XLeftText.Visible = false;
			this.XRightText.Visible = false;

			GraticuleOn = false;
			Graticule.ShowAnnot = false;
			Graticule.XMarginLeft = 1;
			Graticule.XMarginRight = 0;
			Graticule.YMarginBottom = 0;
			Graticule.YMarginTop = 50;

			this.Size = new System.Drawing.Size(70, 400);

			this.ResumeLayout(false);
		}

		private void InitializeBar()
		{
			m_BarWidth = 60;
			// The Min indicator marks the smallest value in each trace passed to UpdateBarResult.
			m_Bar = new StripChartBar(BarIndicatorTypeEnum.Min, m_BarWidth);
		}

		/// <summary>
		/// Draws the bars that indicate noise figure.
		/// </summary>
		/// <param name="e">Draw Event</param>
		protected override void OnDrawBeforeData(DrawTraceEventArgs e)
		{
			base.OnDrawBeforeData(e);
			m_Bar.Draw(e.Graphics, Coordinate);
		}

		/// <summary>
		/// Updates the meter with the most recent noise figure measurement
		/// </summary>
		/// <param name="trace">Latest noise figure measurement in a double array</param>
		public void UpdateBarResult(double[] trace)
		{
			// Only trace[0] sets the bar height, while the indicator scans every element; an empty
			// array throws here.
			m_Bar.CurrentPower = trace[0];
			m_Bar.UpdateIndicator(trace);
		}

		public void UpdateThemes(Agilent.SA.Graph.ColorThemes.Type themes)
		{
			Themes.CurrentValue = themes;
			m_Bar.UpdateThemes(themes);
		}
	}

	[System.ComponentModel.DesignerCategory( "" )]
	public class StripChartBar
	{
		/// <summary>
		/// Leg length, in pixels, of each indicator triangle.
		/// </summary>
		private const int INDICATOR_WIDTH = 10;
		private System.Drawing.Color m_HorizontalLineColor;
		private System.Drawing.Color m_VerticalLineColor;
		private System.Drawing.Color m_IndicatorColor;
		private System.Drawing.Color m_BarColor;
		private double m_CurrentPower;
		private float m_Width;
		private bool m_ShowIndicator;
		private BarIndicatorTypeEnum m_IndicatorType;
		private double m_IndicatorPosition;

		public BarIndicatorTypeEnum IndicatorType
		{
			get { return m_IndicatorType; }
			set { m_IndicatorType = value; }
		}

		/// <summary>
		/// Colours are read by index: horizontal line, vertical lines, indicator, bar; at least
		/// four entries are required.
		/// </summary>
		public StripChartBar(System.Drawing.Color[] colors, BarIndicatorTypeEnum indicatorType, float width)
		{
			this.m_HorizontalLineColor = colors[0];
			this.m_VerticalLineColor = colors[1];
			this.m_IndicatorColor = colors[2];
			this.m_BarColor = colors[3];
			this.m_IndicatorType = indicatorType;
			// Setting IndicatorType later does not change this flag.
			this.m_ShowIndicator = m_IndicatorType != BarIndicatorTypeEnum.Off;
			this.m_Width = width;
		}

		public StripChartBar(BarIndicatorTypeEnum indicatorType, float width)
		{
			m_Width = width;
			m_IndicatorType = indicatorType;
			this.m_ShowIndicator = m_IndicatorType != BarIndicatorTypeEnum.Off;

			m_HorizontalLineColor = System.Drawing.Color.Black;
			m_VerticalLineColor = System.Drawing.Color.Gray;
			m_IndicatorColor = System.Drawing.Color.Yellow;
			m_BarColor = System.Drawing.Color.Yellow;
		}

		public double CurrentPower
		{
			get { return m_CurrentPower; }
			set { m_CurrentPower = value; }
		}

		public void UpdateIndicator(double[] trace)
		{
			// The search starts from the opposite extreme, so the first finite value always
			// replaces it. For example, Min over {3.2, 1.5, 2.0} ends at 1.5.
			m_IndicatorPosition = m_IndicatorType == BarIndicatorTypeEnum.Max ? double.MinValue : double.MaxValue;
			for (int i = 0; i < trace.Length; i++)
			{
				// A negative infinity stops the scan and keeps the extreme found so far. For
				// example, Min over {2, -∞, 1} yields 2; if the first element is -∞, the starting
				// extreme stays.
				if (double.IsNegativeInfinity(trace[i]))
					return;

				if (m_IndicatorPosition > trace[i] && m_IndicatorType == BarIndicatorTypeEnum.Min ||
						 m_IndicatorPosition < trace[i] && m_IndicatorType == BarIndicatorTypeEnum.Max)
					m_IndicatorPosition = trace[i];
			}
		}

		public void Draw(System.Drawing.Graphics graphics, CoordMap map)
		{
			int barWidth = map.XTransform(m_Width);
			int horzDelta = (map.HorzIntRange.RangeEnd - map.HorzIntRange.RangeBegin);
			// Centres the bar horizontally; with a 69-pixel plot width and a 41-pixel bar, the bar
			// starts at 14.
			int barXStart = (horzDelta - barWidth) / 2;
			int barYBottom = map.YTransform(map.VertDoubleRange.RangeEnd);
			int barYTop = map.YTransform(map.VertDoubleRange.RangeBegin);

			// The bar is filled from the pixel row of the current value down to the end of the
			// vertical pixel range.
			float barPower = map.YTransform(m_CurrentPower);
			float barHeight = map.VertIntRange.RangeEnd - barPower;

			using (System.Drawing.Brush brush3 = new System.Drawing.SolidBrush(m_BarColor))
			{
				graphics.FillRectangle(brush3, barXStart, barPower, barWidth, barHeight);
			}

			// The side lines span the full vertical data range regardless of the current value,
			// outlining the bar's track.
			using (System.Drawing.Pen pen3 = new System.Drawing.Pen(m_VerticalLineColor))
			{
				graphics.DrawLine(pen3, barXStart, barYTop, barXStart, barYBottom);
				graphics.DrawLine(pen3, barXStart + barWidth, barYTop, barXStart + barWidth, barYBottom);
			}

			if (m_ShowIndicator)
			{

				int indicatorPower = map.YTransform(m_IndicatorPosition);
				using (System.Drawing.Pen pen2 = new System.Drawing.Pen(m_HorizontalLineColor))
				{
					// Two adjacent lines give a 2-pixel-thick indicator line across the bar.
					graphics.DrawLine(pen2, barXStart, indicatorPower, barXStart + barWidth, indicatorPower);
					graphics.DrawLine(pen2, barXStart, indicatorPower + 1, barXStart + barWidth, indicatorPower + 1);
				}

				DrawIndicators(graphics, barXStart, indicatorPower, barWidth);
			}
		}

		/// <summary>
		/// Draws two right triangles hanging below the indicator line, one pointing out from each
		/// side of the bar. With barXStart 14 and indicatorPower 100, the left triangle is
		/// (14,100), (4,100), (4,110).
		/// </summary>
		private void DrawIndicators(System.Drawing.Graphics graphics,
			int barXStart, int indicatorPower, int barWidth)
		{
			using (System.Drawing.Pen pen1 = new System.Drawing.Pen(m_IndicatorColor))
			{
				System.Drawing.Point Apoint = new System.Drawing.Point(barXStart, indicatorPower);
				System.Drawing.Point Bpoint = new System.Drawing.Point();
				Bpoint.X = Apoint.X - INDICATOR_WIDTH;
				Bpoint.Y = Apoint.Y;
				System.Drawing.Point Cpoint = new System.Drawing.Point();
				Cpoint.X = Bpoint.X;
				Cpoint.Y = Bpoint.Y + INDICATOR_WIDTH;

				graphics.DrawPolygon(pen1, new System.Drawing.Point[] { Apoint, Bpoint, Cpoint });

				Apoint.X = barXStart + barWidth;
				Apoint.Y = indicatorPower;
				Bpoint.X = Apoint.X + INDICATOR_WIDTH;
				Bpoint.Y = Apoint.Y;
				Cpoint.X = Bpoint.X;
				Cpoint.Y = Bpoint.Y + INDICATOR_WIDTH;

				graphics.DrawPolygon(pen1, new System.Drawing.Point[] { Apoint, Bpoint, Cpoint });
			}
		}

		/// <summary>
		/// Any other theme value leaves the current colours unchanged.
		/// </summary>
		public void UpdateThemes(Agilent.SA.Graph.ColorThemes.Type themes)
		{
			switch (themes)
			{
				case Agilent.SA.Graph.ColorThemes.Type.Default:
					m_HorizontalLineColor = System.Drawing.Color.Black;
					m_VerticalLineColor = System.Drawing.Color.Gray;
					m_IndicatorColor = System.Drawing.Color.Yellow;
					m_BarColor = System.Drawing.Color.Yellow;
					break;

				case Agilent.SA.Graph.ColorThemes.Type.Dark:
					m_HorizontalLineColor = System.Drawing.Color.White;
					m_VerticalLineColor = System.Drawing.Color.Gray;
					m_IndicatorColor = System.Drawing.Color.White;
					m_BarColor = System.Drawing.Color.White;
					break;
				
				case Agilent.SA.Graph.ColorThemes.Type.FactoryPrint:
					m_HorizontalLineColor = System.Drawing.Color.Black;
					m_VerticalLineColor = System.Drawing.Color.Gray;
					m_IndicatorColor = System.Drawing.Color.Black;
					m_BarColor = System.Drawing.Color.Yellow;
					break;

				case Agilent.SA.Graph.ColorThemes.Type.Presentation:
					m_HorizontalLineColor = System.Drawing.Color.Black;
					m_VerticalLineColor = System.Drawing.Color.Gray;
					m_IndicatorColor = System.Drawing.Color.Black;
					m_BarColor = System.Drawing.Color.Gray;
					break;
			}
		}	
	}
}
