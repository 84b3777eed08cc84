/*
 * Stores a list of x/y points and draws them as a blue polyline, marking each point with a small
 * green dot. Update fills RawData, and Draw maps the first NumValidPoints of them through the
 * coordinate map into a reused pixel buffer before painting. A single valid point is drawn as a
 * horizontal line across the whole plot width, with one dot on it. Nothing is drawn until Update
 * has supplied at least one valid point and the trace is On.
 */
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class CorrectionTrace : BasicTrace
    {
        private PointF[] m_drawnTrace;

        public CorrectionTrace(DisplayBase parent)
            : base(Color.FromArgb(0,95,255), Color.FromArgb(0, 95, 255),  parent, -1)
        {
            m_drawnTrace = new PointF[0];
        }

        public void Update(double[] xPos, double[] yPos, int numPoints)
        {
            // Every entry of xPos is treated as valid, so yPos must be at least as long as xPos.
            Update(xPos, yPos, numPoints, xPos.Length);
        }

        public override void Update(double[] xPos, double[] yPos, int numPoints, int numValidPoints)
        {
            // RawData is reallocated only when the point count changes. Every slot is then zeroed,
            // so slots past the valid count read as (0,0) rather than as stale data.
            if (this.RawData.Length != numPoints)
            {
                this.RawData.ReSize(numPoints);
                for (int i = 0; i < numPoints; i++)
                {
                    this.RawData.Update(i, 0, 0);
                }
            }

            // Only the first numValidPoints entries are copied, so numValidPoints must not exceed
            // numPoints or either input array's length.
            for (int i = 0; i < numValidPoints; i++)
            {
                this.RawData.Update(i, xPos[i], yPos[i]);
            }
            this.NumValidPoints = numValidPoints;
        }

        private void DrawDot(Graphics g, PointF pt)
        {
            Brush b;

            int dim = 5;


            // The shape is 7 pixels wide and 7 tall, and an offset of 3 centres its middle column
            // on the point. For example, pt (100,50) gives xoff 97, so the dot spans x 97..103 and
            // y 47..53.
            int xoff = (int)pt.X - (dim+1)/2; 
            int yoff = (int)pt.Y - (dim+1)/2; 

            Point[] v = new Point[5];
            v[0].X = 0;
            v[0].Y = 2;

            v[1].X = 1;
            v[1].Y = 1;
            v[2].X = 2;
            v[2].Y = 0;
            v[3].X = 5;
            v[3].Y = 1;
            v[4].X = 6;
            v[4].Y = 2;

            // add offsets

            for (int i = 0; i < v.Length; i++)
            {
                v[i].X += xoff;
                v[i].Y += yoff;
            }
            // The brush is created for each dot and disposed after the five column fills.
            b = new SolidBrush(Color.FromArgb(0, 255, 0));
            g.FillRectangle(b, v[0].X, v[0].Y, 1, 3);
            g.FillRectangle(b, v[1].X, v[1].Y, 1, 5);
            g.FillRectangle(b, v[2].X, v[2].Y, 3, 7);
            g.FillRectangle(b, v[3].X, v[3].Y, 1, 5);
            g.FillRectangle(b, v[4].X, v[4].Y, 1, 3);
            b.Dispose();

        }


        public override void Draw(CoordMap m, Graphics g)
        {
            if (!On || NumValidPoints < 1)
                return;

            // The pixel buffer is reused between draws and resized only when RawData changes
            // length.
            if (m_drawnTrace.Length != RawData.Length)
            {
                m_drawnTrace = new PointF[RawData.Length];
            }

            for (int i = 0; i < NumValidPoints; i++)
            {
                m_drawnTrace[i] = (PointF)m.TransformStr(RawData[i]);
            }
			
            Pen p = new Pen(CurrentColor);

			// One point cannot form a segment, so its Y is spread across the horizontal pixel
			// range instead.
			if (NumValidPoints == 1)
			{
				//draw horizontal line if there is only one point
				// and draw a dot in middle
				Point left  = new System.Drawing.Point(m.HorzIntRange.RangeBegin, (int)m_drawnTrace[0].Y);
				Point right = new System.Drawing.Point(m.HorzIntRange.RangeEnd,   (int)m_drawnTrace[0].Y);
				g.DrawLine(p, left, right);
				DrawDot(g,m_drawnTrace[0]);
			}
			else
			{
				// Each segment redraws both of its end dots, so interior points are painted twice
				// with the same result.
				for (int i = 0; i < NumValidPoints - 1; i++)
				{
					g.DrawLine(p, m_drawnTrace[i], m_drawnTrace[i + 1]);
					DrawDot(g, m_drawnTrace[i]);
					DrawDot(g, m_drawnTrace[i + 1]);
				}
			}
			p.Dispose();
        }
    }
}
