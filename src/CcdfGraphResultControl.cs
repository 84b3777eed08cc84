/*
 * Result control that hosts the designer-built CcdfGraph, sets its X range to 0–20 with vertical
 * clipping, and registers it as the control's default graph.
 */
using System.ComponentModel;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// CcdfGraphResultControl
    /// </summary>
    [DesignerCategory("")]
    public partial class CcdfGraphResultControl : ResultControl
    {
        /// <summary>
        /// Constructs a CcdfGraphResultControl
        /// </summary>
        public CcdfGraphResultControl()
        {
            // This creates m_ccdfGraph, so it must run before the graph is configured below.
            InitializeComponent();

            m_ccdfGraph.SetUpXRange(0, 20);
            m_ccdfGraph.Coordinate.VertClip = true;

            DefaultGraph = m_ccdfGraph;
        }

        /// <summary>
        /// CcdfGraph proper
        /// </summary>
        public CcdfGraph CcdfGraph
        {
            get
            {
                return m_ccdfGraph;
            }
        }
    }
}
