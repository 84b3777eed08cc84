/*
 * Extends the waveform graph with a slot overlay: two vertical lines at the slot start and stop
 * times and a filled bar between them. The overlay is drawn before the trace data, so the waveform
 * is painted over it. Each time setter moves one line and one bar edge together, and LineVisible
 * shows or hides all three at once. Values stay in data units, and the bar maps them to pixels
 * through the graph's coordinate map.
 */
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using Agilent.SA.Graph;
using System.ComponentModel;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Measurements.TdEvm
{
    /// <summary>
    /// class that inherits from the main waveform graph, places start/stop lines on top
    /// </summary>
    [DesignerCategory("")]
    public class EvmWaveformGraph : IQWaveformOrgGraph
    {
        VertDisplayLine m_slotStartLine;
        VertDisplayLine m_slotStopLine;
        DrawBar m_bar;

        public EvmWaveformGraph()
            : base()
        {
            // Creates the components container that Dispose releases.
            InitializeComponent();

            m_slotStartLine = new VertDisplayLine();
            m_slotStopLine = new VertDisplayLine();
            m_bar = new DrawBar();

            //start - stop lines...
            m_slotStartLine.LineColor = Color.CornflowerBlue;
            m_slotStartLine.LineWidth = 1.0f;

            m_slotStopLine.LineColor = Color.CornflowerBlue;
            m_slotStopLine.LineWidth = 1.0f;

            // Overrides the bar's default green.
            m_bar.BarColor = Color.Blue;
        }

        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            // The base background is drawn first so that the overlays are not painted over by it.
            base.OnDrawBeforeData(e);

            if (m_slotStartLine.Visible)
                m_slotStartLine.Draw(this.Coordinate, e.Graphics, true);

            if (m_slotStopLine.Visible)
                m_slotStopLine.Draw(this.Coordinate, e.Graphics, true);

            // The bar shifts its left edge one pixel right and draws only if it is still left of
            // the right edge; for example, 100 and 101 pixels give 101 < 101, which is false, so
            // nothing is drawn.
            if (m_bar.Visible)
                m_bar.Draw(this.Coordinate, e.Graphics);
        }

        /// <summary>
        /// Write-only; there is no getter to read the state back.
        /// </summary>
        public bool LineVisible
        {
            set
            {
                m_slotStartLine.Visible = value;
                m_slotStopLine.Visible = value;
                m_bar.Visible = value;
            }
        }

        /// <summary>
        /// Nothing enforces start &lt; stop; if stop is not after start, the bar is skipped while
        /// both lines are still drawn.
        /// </summary>
        public double SlotStartTime
        {
            set
            {
                m_slotStartLine.Value = value;
                m_bar.LeftValue = value;
            }
        }

        public double SlotStopTime
        {
            set
            {
                m_slotStopLine.Value = value;
                m_bar.RightValue = value;
            }
        }

        #region VS Designer Stuff
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion


    }
}
