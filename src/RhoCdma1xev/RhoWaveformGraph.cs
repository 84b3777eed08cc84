using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Represents the Rho EVM waveform graph.
    /// </summary>
    [DesignerCategory("")]
    public class RhoWaveformGraph : EvmTimeDomainGraph
    {

        // this two lines are used for showing the sliding measurement window. They determine the start and stop slots
        private VertDisplayLine m_slotStartLine;
        /// <summary>
        /// The start line is red and the stop line white, 2 pixels wide, so the two window edges
        /// can be told apart.
        /// </summary>
        private VertDisplayLine m_slotStopLine;

        private IDataDictionary _data;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public RhoWaveformGraph(IDataDictionary data)
        {
            _data = data;
            m_slotStartLine = new VertDisplayLine();
            m_slotStopLine = new VertDisplayLine();
            m_slotStartLine.LineColor = Color.Red;
            m_slotStartLine.LineWidth = 2;
            m_slotStopLine.LineColor = Color.White;
            m_slotStopLine.LineWidth = 2;
        }


        /// <summary>
        /// Draw with in the trace and annotation areas
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            // The base data is drawn first, so the lines are drawn on top of it.
            base.OnDrawAfterData(e);
            // Draw the slot start and stop lines
            if (m_slotStartLine.Visible)
            {
                // The line values are in X-axis units, the chip index, and are mapped through the
                // graph coordinates.
                m_slotStartLine.Draw(this.Coordinate, e.Graphics, true, -1);
            }
            if (m_slotStopLine.Visible)
            {
                m_slotStopLine.Draw(this.Coordinate, e.Graphics, true, -1);
            }
        }

        //-----------------------------Properties--------------------


        public bool LineVisible
        {
            // The property is write-only and sets both lines together.
            set
            {
                m_slotStartLine.Visible = value;
                m_slotStopLine.Visible = value;
            }
        }

        public double SlotStartChip
        {
            set { m_slotStartLine.Value = value; }
        }

        public double SlotStopChip
        {
            set { m_slotStopLine.Value = value; }
        }


    }

}
