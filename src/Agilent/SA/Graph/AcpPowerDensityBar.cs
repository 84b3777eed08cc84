/*
 * Draws one power value as a translucent bar under a horizontal two-headed arrow, and places its
 * value label, mapping data X and Y to pixels through a CoordMap. The Value, LimitValue and
 * LimitEnable setters and ChangeColorTheme all call ValidateValueAndLimit, which picks pass or
 * fail colors for the bar, the value text and the arrow pen under m_lock. Draw reads those colors
 * under the same lock. Palette setters take effect only when one of those calls runs validation
 * again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Agilent.SA.Graph;

namespace Agilent.SA.Graph
{
	/// <summary>
	/// Represents a bar.
	/// </summary>
	public class AcpPowerDensityBar
	{
		#region Private Fields
		/// <summary>
		/// With the limit enabled but never set, a finite value can't exceed this, so the bar stays
		/// in pass colors.
		/// </summary>
		private double m_limit = double.MaxValue;
		private bool m_barVisible = true;
		private bool m_arrowVisible = true;
		private Pen m_linePen;
		private bool m_visible = true;
		private Pen m_arrowPen;
		private Pen m_limitPen;
		/// <summary>
		/// Distance of the arrow below the top of the plot, as a percent of plot height.
		/// </summary>
		private int m_arrowMarginPercent;
		private double m_value;
		private double m_x;
		private double m_refBw;
		private bool m_limitEnable;
		private TextDisplay m_valueText;
		private Font m_valueFont;
		private Color m_valuePassColor;
		private Color m_valueFailColor;
		private Color m_barPassColor;
		private Color m_barFailColor;
		private Color m_limitPenColor;
		private Color m_barColor;
		private Color m_valueColor;

		/// <summary>
		/// Shared by Draw and ValidateValueAndLimit so a redraw never sees a half-switched color
		/// set.
		/// </summary>
		private object m_lock = new object();
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the AcpPowerDensityBar class.
		/// </summary>
		public AcpPowerDensityBar()
		{
			m_valuePassColor = Color.White;
			m_valueFailColor = Color.Red;
			m_barPassColor = Color.FromArgb(128, Color.Blue);
			m_barFailColor = Color.FromArgb(128, Color.Red);
			m_limitPenColor = Color.FromArgb(200, Color.Red);
			// Start in pass colors, which is what validation picks while the limit is disabled.
			m_barColor = m_barPassColor;
			m_valueColor = Color.White;

			m_linePen = new Pen(Color.White);

			m_arrowPen = new Pen(Color.White);
			// Both ends start as arrows; Draw flattens an end when the bandwidth runs past the
			// plot edge.
			m_arrowPen.StartCap = LineCap.ArrowAnchor;
			m_arrowPen.EndCap = LineCap.ArrowAnchor;
			
			m_limitPen = new Pen(m_limitPenColor,1.0f);
			m_limitPen.DashStyle = DashStyle.Solid;

			m_arrowMarginPercent = 30;

			m_valueText = new TextDisplay("","dBm");
			m_valueText.TextAlign = StringAlignment.Center;
			// N1 shows the value with one decimal place.
			m_valueText.FormatType = "N1";

			m_valueFont = new Font("Arial", 12, FontStyle.Regular);
		}
		#endregion

		#region Public Methods	/Constants

		/// <summary>
		/// Draw this instance with the specified swept graph.
		/// </summary>
		/// <param name="g">The graphics object to draw on.</param>
		/// <param name="map">The coordinate range.</param>
		/// <param name="count">Totals of AcpPowerDensityBar field.</param>
		/// <param name="index">The index of AcpPowerDensityBar instance.</param>
		public void Draw(Graphics g, CoordMap map, int count, int index)
		{
			if (m_visible == false)
				return;

			// A NaN or infinite value has no pixel position, so nothing is drawn.
			if (double.IsNaN(m_value) || double.IsInfinity(m_value))
				return;

			lock (m_lock)
			{
				Brush barBrush = PenBrushFontFactory.GetSolidBrush(m_barColor);
				Brush valueBrush = PenBrushFontFactory.GetSolidBrush(m_valueColor);

				// Coordinates and dimensions
				int barWidth = (map.XTransform(m_x + m_refBw / 2) - map.XTransform(m_x))*2;
				// The bar width is twice the pixel span from X to X plus half the reference
				// bandwidth. With X at pixel 200 and that edge at 240, the width is 80, and the
				// height runs from the value's pixel down to the bottom of the plot.
				int height = map.VertIntRange.RangeEnd - map.YTransform(m_value);
				// Centers the span on X; in the example above, the left end is 160.
				int leftEnd = map.XTransform(m_x) - barWidth / 2;
				int topEnd = map.YTransform(m_value);
			    int half = (int) Math.Ceiling(m_linePen.Width/2.0f);

				// Adjust dimensions
				if (m_x - m_refBw / 2 < map.HorzDoubleRange.RangeBegin)
				{
					// Clips the span at the plot's left edge. A left end of -20 with the range
					// starting at 0 gives a width of 60 from 0, and the start arrowhead is
					// flattened.
					barWidth += leftEnd - map.HorzIntRange.RangeBegin;
					leftEnd = map.HorzIntRange.RangeBegin;
					m_arrowPen.StartCap = LineCap.Flat;
				}
				else if (m_x + m_refBw / 2 > map.HorzDoubleRange.RangeEnd)
					m_arrowPen.EndCap = LineCap.Flat;
				else
				{
					// The pen is reused across draws, so both heads are restored when neither edge
					// is clipped.
					m_arrowPen.StartCap = LineCap.ArrowAnchor;
					m_arrowPen.EndCap = LineCap.ArrowAnchor;
				}

				// Draw bar
				if (m_barVisible)
					g.FillRectangle(barBrush, leftEnd + barWidth / 4, topEnd, (int)(barWidth * 0.5), height - 2);

				// Draw line
			    int offsetVertIntRange = (map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin)*m_arrowMarginPercent/100;
			    // The offset is plot height times the margin percent; a 400-pixel plot at 30 gives
			    // 120. The arrow spans the whole bandwidth, while the bar fills only its middle
			    // half.
			    if (m_arrowVisible)
					g.DrawLine(m_arrowPen, leftEnd, map.VertIntRange.RangeBegin + offsetVertIntRange, leftEnd + barWidth, map.VertIntRange.RangeBegin + offsetVertIntRange);

				// Draw value text
				m_valueText.X = leftEnd;
				// The label sits 5 pixels under the arrow, spans the bandwidth and is hidden at 50
				// pixels or narrower.
				m_valueText.Y = map.VertIntRange.RangeBegin + offsetVertIntRange + 5;
				m_valueText.Width = barWidth;
				m_valueText.Height = 50;
				m_valueText.Visible = barWidth <=50 ?false:true;
			}
		}

		/// <summary>
		/// Changes the color theme.
		/// </summary>
		/// <param name="theme">The specify theme.</param>
		public void ChangeColorTheme(ColorThemes theme)
		{
			// Only the pass and fail palettes change here; an unknown theme leaves them as they
			// are.
			switch (theme.CurrentValue)
			{
				case ColorThemes.Type.Dark:
					m_valuePassColor = Color.White;
					m_valueFailColor = Color.Red;
					m_barPassColor = Color.FromArgb(128, Color.Blue);
					m_barFailColor = Color.FromArgb(128, Color.Red);
					m_limitPenColor = Color.FromArgb(200, Color.Red);
					break;

				case ColorThemes.Type.Light:
					m_valuePassColor = Color.Black;
					m_valueFailColor = Color.White;
					m_barPassColor = Color.White;
					m_barFailColor = Color.Gray;
					m_limitPenColor = Color.White;
					break;

				case ColorThemes.Type.Indoors:
					m_valuePassColor = Color.White;
					m_valueFailColor = Color.Red;
					m_barPassColor = Color.Gray;
					m_barFailColor = Color.Black;
					m_limitPenColor = Color.Red;
					break;

				case ColorThemes.Type.Outdoors:
					m_valuePassColor = Color.White;
					m_valueFailColor = Color.White;
					m_barPassColor = Color.Gray;
					m_barFailColor = Color.Gray;
					m_limitPenColor = Color.White;
					break;

				default:
					break;
			}

			// Re-applies pass or fail so the live colors pick up the new palette.
			ValidateValueAndLimit();
		}
		#endregion

		#region Private Methods

		private void ValidateValueAndLimit()
		{
			lock (m_lock)
			{
				if (m_limitEnable)
				{
					// The test is strict, so a value equal to the limit (-30 against -30) passes.
					if (m_value > m_limit)
					{
						m_barColor = m_barFailColor;
						m_valueColor = m_valueFailColor;

						m_arrowPen.Color = m_valueFailColor;
						m_limitPen.Color = m_limitPenColor;
					}
					else
					{
						m_barColor = m_barPassColor;
						m_valueColor = m_valuePassColor;

						m_arrowPen.Color = m_valuePassColor;
						m_limitPen.Color = m_limitPenColor;
					}
				}
				else
				{
					m_barColor = m_barPassColor;
					m_valueColor = m_valuePassColor;

					m_arrowPen.Color = m_valuePassColor;
					m_limitPen.Color = m_limitPenColor;
				}
			}
		}

	    #endregion

		#region Public Properties

		public bool ArrowVisible
		{
			get { return m_arrowVisible; }
			set { m_arrowVisible = value; }
		}

		public int ArrowMarginPercent
		{
			get { return m_arrowMarginPercent; }
			set { m_arrowMarginPercent = value; }
		}

		/// <summary>
		/// Doesn't revalidate, so the new color shows only after the next value, limit or theme
		/// change.
		/// </summary>
		public Color BarFailColor
		{
			get { return m_barFailColor; }
			set { m_barFailColor = value; }
		}

		public Color BarPassColor
		{
			get { return m_barPassColor; }
			set { m_barPassColor = value; }
		}

		public bool BarVisible
		{
			get { return m_barVisible; }
			set { m_barVisible = value; }
		}

		public double LimitValue
		{
			get { return m_limit; }
			set
			{
				m_limit = value;
				// Re-checks pass or fail against the new limit.
				ValidateValueAndLimit();
			}
		}

		public bool LimitEnable
		{
			get { return m_limitEnable; }
			set
			{
				m_limitEnable = value;
				ValidateValueAndLimit();
			}
		}

		public Pen LinePen
		{
			get { return m_linePen; }
			set { m_linePen = value; }
		}

		/// <summary>
		/// Given in X units; Draw spreads half of it on each side of X.
		/// </summary>
		public double ReferenceBw
		{
			get { return m_refBw; }
			set { m_refBw = value; }
		}
		public double Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				ValidateValueAndLimit();
			}
		}
		public TextDisplay ValueText
		{
			get { return m_valueText; }
		}
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		public double X
		{
			get { return m_x; }
			set { m_x = value; }
		}
		/// <summary>
		/// Stored only; it reaches the limit pen when validation next runs.
		/// </summary>
		public Color LimitPenColor
		{
			get { return m_limitPenColor; }
			set { m_limitPenColor = value; }
		}
		#endregion
	}
}
