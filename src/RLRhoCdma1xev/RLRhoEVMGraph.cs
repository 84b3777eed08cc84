/*
 * An EVM time-domain graph that can overlay two white vertical lines of width 2, one at a start
 * value and one at a stop value. Callers move the lines through the write-only SlotStartChip and
 * SlotStopChip properties and show or hide both at once with LineVisible. The lines are painted
 * after the base class draws the data, so they sit on top of the trace.
 */
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph.DrawEngine;
using System.Drawing;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLRhoEVMGraph : EvmTimeDomainGraph
    {
        #region private variables
        private VertDisplayLine m_slotStartLine;
        private VertDisplayLine m_slotStopLine;

        IDataDictionary _data;

        #endregion

        public RLRhoEVMGraph(IDataDictionary data)
        {
            _data = data;
            m_slotStartLine = new VertDisplayLine();
            m_slotStopLine = new VertDisplayLine();

            m_slotStartLine.LineColor = Color.White;
            m_slotStartLine.LineWidth = 2;

            m_slotStopLine.LineColor = Color.White;
            m_slotStopLine.LineWidth = 2;
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            // Base drawing must come first; drawing the lines before it would let the trace paint
            // over them.
            base.OnDrawAfterData(e);

            bool outside = true;
            // Each line is checked on its own, but LineVisible always sets both flags together, so
            // both lines or neither are drawn.
            if(m_slotStartLine.Visible)
            {
                m_slotStartLine.Draw(this.Coordinate, e.Graphics, outside, -1);
            }

            if (m_slotStopLine.Visible)
            {
                m_slotStopLine.Draw(this.Coordinate, e.Graphics, outside, -1);
            }
        }

        /// <summary>
        /// Write-only, so callers cannot read back the current visibility from this graph.
        /// </summary>
        public bool LineVisible
        {
            set
            {
                m_slotStartLine.Visible = value;
                m_slotStopLine.Visible = value;
            }
        }

        public double SlotStartChip
        {
            set
            {
                // The value is passed to the line unchanged, with no clamping to the graph's x
                // range.
                m_slotStartLine.Value = value;
            }
        }

        public double SlotStopChip
        {
            set
            {
                m_slotStopLine.Value = value;
            }
        }
    }
}
