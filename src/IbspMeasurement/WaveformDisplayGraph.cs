/*
 * Waveform graph that overlays three two-pixel vertical lines on its plot: a pink guard-start
 * line, a yellow-green sync-start line and a pink FFT-stop line. Callers place each line by
 * setting its time property, and they show or hide all three together through LineVisible. The
 * lines are drawn in the OnDrawBeforeData hook after the base drawing, on every repaint.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.IbspMeasurement;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.ComponentModel;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    [DesignerCategory("")]
    public class WaveformDisplayGraph : IQWaveformOrgGraph
    {
        private VertDisplayLine m_GuardStartLine;
        private VertDisplayLine m_syncStartLine;
        private VertDisplayLine m_fftStopLine;
        private System.ComponentModel.IContainer components = null;

        public WaveformDisplayGraph() : base()
        {
            InitializeComponent();

            m_GuardStartLine = new VertDisplayLine();
            m_syncStartLine = new VertDisplayLine();
            m_fftStopLine = new VertDisplayLine();
            m_GuardStartLine.LineColor = System.Drawing.Color.Pink;
            m_GuardStartLine.LineWidth = 2;
            m_syncStartLine.LineColor = System.Drawing.Color.GreenYellow;
            m_syncStartLine.LineWidth = 2;
            m_fftStopLine.LineColor = System.Drawing.Color.Pink;
            m_fftStopLine.LineWidth = 2;

        }

        /// <summary>
        /// Draws each line only while it is visible. It uses the graph's current coordinate
        /// mapping, so a line's Value is converted to a screen position at draw time and follows
        /// any axis change.
        /// </summary>
        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeData(e);

            if (m_GuardStartLine.Visible)
            {
                m_GuardStartLine.Draw(this.Coordinate, e.Graphics, true, -1);
            }

            if (m_syncStartLine.Visible)
            {
                m_syncStartLine.Draw(this.Coordinate, e.Graphics, true, -1);
            }

            if (m_fftStopLine.Visible)
            {
                m_fftStopLine.Draw(this.Coordinate, e.Graphics, true, -1);
            }
        }

        /// <summary>
        /// Write-only switch that shows or hides all three lines at once. This class offers no way
        /// to toggle a single line.
        /// </summary>
        public bool LineVisible
        {
            set
            {
                m_GuardStartLine.Visible = value;
                m_syncStartLine.Visible = value;
                m_fftStopLine.Visible = value;
            }
        }

        /// <summary>
        /// Write-only: sets the value at which the guard-start line is drawn on the next repaint.
        /// </summary>
        public double GuardStartTime
        {
            set
            {
                m_GuardStartLine.Value = value;
            }
        }

        /// <summary>
        /// Write-only: sets the value at which the sync-start line is drawn on the next repaint.
        /// </summary>
        public double SyncStartTime
        {
            set
            {
                m_syncStartLine.Value = value;
            }
        }

        /// <summary>
        /// Write-only: sets the value at which the FFT-stop line is drawn on the next repaint.
        /// </summary>
        public double FftStopTime
        {
            set
            {
                m_fftStopLine.Value = value;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, before the base
            // graph releases its own resources.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
