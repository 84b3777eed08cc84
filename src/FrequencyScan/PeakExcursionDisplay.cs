using System.Drawing;

using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Draws a lime threshold line at TopY, a vertical arrow from TopY to BottomwY, and, when
    /// annotation is on, a label beside the arrow. Nothing is drawn unless Visible is set.
    /// </summary>
    public class PeakExcursionDisplay
    {
        private HorizDisplayLine m_line;
        private Arrow m_arrow;
        private TextDisplay m_label;
        private bool m_visible;
        private FreqScanGraph m_parent;

        private double m_topY;
        private double m_bottomY;
        
        private Font m_font;            // for annotation

        public PeakExcursionDisplay(FreqScanGraph parentDisplay)
        {
            m_parent = parentDisplay;
            m_line = new HorizDisplayLine();
            m_line.Label.Visible = false;
            m_line.LineColor = Color.FromArgb(255, Color.Lime);
            m_line.Visible = true;
        
            m_arrow = new Arrow();
            m_arrow.On = true;

            m_label = new TextDisplay("", "");
            m_label.UseExternalFormat = true;
            m_label.Visible = true;
            m_font = new Font("Arial", 8);
        }

        // Visible - flag that specifies whether or not to draw
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        // return the derived Label from DispayLine - allows user to control display parameters for the label
        public TextDisplay Label
        {
            get { return m_label; }
        }
        // TopY - the upper Y
        public double TopY
        {
            get { return m_topY; }
            set { m_topY = value; }
        }
        // BottomY - lower Y coordinate
        public double BottomwY
        {
            get { return m_bottomY; }
            set { m_bottomY = value; }
        }

        // draws the entire PeakExcursionsDisplay
        public void Draw(Graphics g)
        {
            if (!m_visible)
                return;

            // The arrow sits 10 px inside the left edge of the graticule.
            int x = m_parent.Graticule.DrawArea.X+10;   // 10 pixels to the right of the Left side of the Graticule
            int upperyPixel = m_parent.Coordinate.YTransform(m_topY);
            int loweryPixel = m_parent.Coordinate.YTransform(m_bottomY);

            m_line.Value = m_topY;      // value on the topY
            // The color is set again on every draw, overriding any other setting. The label brush
            // copies it.
            m_line.LineColor = Color.FromArgb(255, Color.Lime);
            // The threshold line is drawn at the TopY data value, in the parent's coordinates.
            m_line.Draw(m_parent.Coordinate, g, true, -1);

            m_arrow.SymColor = Color.FromArgb(255, Color.Lime); //annotation color
            m_arrow.DrawSymbol(g, x, upperyPixel, loweryPixel);

            if (m_parent.AnnotationOn)
            {
                m_label.X = x + 1;
                // Centers the label between the arrow ends. With ends at 100 and 200 and a font
                // height of 14, Y = 150 - 7 = 143.
                m_label.Y = (upperyPixel + loweryPixel) / 2 - m_font.Height / 2;
                using (Brush brush = new SolidBrush(m_line.LineColor))
                {
                    m_label.DrawString(g, m_font, brush, true);
                }
            }
        }
    }
}
