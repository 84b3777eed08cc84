// Stand-in for the host's ISDB-T segment map row: its segments (Segment entries) across SegNum cells, drawn as coloured cells.
using System.Collections;
using System.Drawing;

namespace Agilent.SA.Graph.ISDBTUtilities {
    public class Frame {
        public ArrayList Segs { get; } = new ArrayList();
        public int SegNum { get; set; }

        /// <summary>Draws each segment's cells in its colour (dark when not active, outlined when not selected).</summary>
        public void Draw(Graphics g, RectangleF area) {
            if (SegNum <= 0) return;
            float cell = area.Width / SegNum;
            foreach (Segment s in Segs) {
                Color c = ISDBTColorUtilities.SegmentColor(s.ColorIndex);
                if (!s.Active) c = Color.FromArgb(c.R / 3, c.G / 3, c.B / 3);
                RectangleF r = new RectangleF(area.X + s.Position * cell, area.Y, s.Num * cell, area.Height);
                if (s.Selected)
                    using (Brush b = new SolidBrush(c)) g.FillRectangle(b, r);
                using (Pen p = new Pen(Color.Black)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }
    }
}
