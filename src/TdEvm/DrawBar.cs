using System.Drawing;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// Summary description for DrawBar.
	/// </summary>
	public class DrawBar
	{
		private double m_leftValue;
		private double m_rightValue;
		private bool m_visible;
		private Color m_color;
		private bool m_isDataTransformed;

		/// <summary>
		/// Constructor
		/// </summary>
		public DrawBar()
		{
			// A new bar starts hidden and zero-width, so it draws nothing until both edges are set
			// and it is made visible.
			m_color = Color.FromArgb(0, 255, 0);	// Green
			m_visible = false;
			m_leftValue = 0.0;
			m_rightValue = 0.0;
			m_isDataTransformed = false;
		}


		/// <summary>
		/// Bar color
		/// </summary>
		public Color BarColor
		{
			set { m_color = value; }
			get { return m_color; }
		}

		/// <summary>
		/// left position of the bar in data units
		/// </summary>
		public double LeftValue
		{
			set { m_leftValue = value; }
			get { return m_leftValue; }
		}

		/// <summary>
		/// right position of the bar in data units
		/// </summary>
		public double RightValue
		{
			set { m_rightValue = value; }
			get { return m_rightValue; }
		}

		/// <summary>
		/// Specify if this bar should be drawn or not
		/// </summary>
		public bool Visible
		{
			set { m_visible = value; }
			get { return m_visible; }
		}

		/// <summary>
		/// Determines of the data is already transformed to the horizontal axis in the graph.
		/// </summary>
		public bool IsDataTransformed
		{
			set { m_isDataTransformed = value; }
			get { return m_isDataTransformed; }
		}

		/// <summary>
		/// Uses the distribution map and 2D draw-area to draw its line
		/// </summary>
		public void Draw(CoordMap map, System.Drawing.Graphics g)
		{
			if(this.Visible)
			{
				// Bar extents in pixels
				float	leftValuePix = (float)LeftValue;
				// When IsDataTransformed is true, LeftValue and RightValue are taken as pixels
				// already.
				float	rightValuePix = (float)RightValue;

				// Map data values to pixels, if necessary
				if (!m_isDataTransformed)
				{
					// Otherwise the data values go through the graph's horizontal mapping.
					leftValuePix = map.XTransform(LeftValue);
					rightValuePix = map.XTransform(RightValue);
				}

				// Slide over
				++leftValuePix;

				// Don't draw unless we have at least 1 pixel
				if (leftValuePix < rightValuePix)
				{
					// Nothing is drawn when the shifted left edge is not left of the right edge;
					// for example, left 10 and right 11 become 11 and 11.
					SolidBrush brush = new SolidBrush(this.BarColor);
					// The bar fills the whole vertical plot range, so only its horizontal extent
					// depends on the slot times.
					g.FillRectangle(brush, leftValuePix, map.VertIntRange.RangeBegin, rightValuePix - leftValuePix, map.VertIntRange.RangeEnd - map.VertIntRange.RangeBegin);
					// The brush is released right after the fill, so nothing is held between
					// repaints.
					brush.Dispose();
				}

			}
		}
	}
}
