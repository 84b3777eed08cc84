/*
 * Builds a two-pane results view with a metrics panel on the left and an I/Q polar graph control
 * on the right, both created from the data dictionary given to the constructor. The constructor
 * creates these child controls before it names the view and the graph, because the graph's name is
 * set through the polar control. DrawResults pushes new results into both panes and then refreshes
 * the graph. Graphs exposes the one polar graph to graph-container callers. Dispose and
 * ReleaseResources act only on the children this view created.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using System.Windows.Forms;
using System.Collections;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Summary description for PolarView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevPolarView : DualVerticalResultsView, IGraphContainer
    {
        /// <summary>
        /// Created in AssignResultControls, owned by this view and disposed in Dispose.
        /// </summary>
        RhoCdma1xevPolarResultControl m_RhoCdma1xevPolarResultControl = null;
        RhoCdma1xevResultMetrics1 m_RhoCdma1xevResultMetrics1 = null;
        
        IDataDictionary _data;

        
        public RhoCdma1xevPolarView(IDataDictionary data)
        {
            _data = data;
            // Must run before the following lines, because m_RhoCdma1xevPolarResultControl is null
            // until AssignResultControls creates it, and the DefaultGraph.Name assignment would
            // fail on null.
            AssignResultControls();
            // Forcing the view name since its from DisplayName property of the MO

            this.Name = "QPSK EVM I/Q Polar View";
            this.m_RhoCdma1xevPolarResultControl.DefaultGraph.Name = "GraphIqMeasuredPolar";
        }
        
        /// <summary>
        /// Disposes component and children. 
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Children are disposed only on the disposing path, and each field is set to null so a
            // repeated call skips it.
            if ( disposing )
            {
                // Dispose of children here.
                if (m_RhoCdma1xevPolarResultControl != null)
                {
                    m_RhoCdma1xevPolarResultControl.Dispose();
                    m_RhoCdma1xevPolarResultControl = null;
                }
                if (m_RhoCdma1xevResultMetrics1 != null)
                {
                    m_RhoCdma1xevResultMetrics1.Dispose();
                    m_RhoCdma1xevResultMetrics1 = null;
                }
            }
            base.Dispose( disposing );
        }
        
        private void AssignResultControls()
        {
            m_RhoCdma1xevPolarResultControl = new RhoCdma1xevPolarResultControl(_data);
            this.m_RhoCdma1xevPolarResultControl.Name = MarkerTrace.IqMeasuredPolar.ToString();

            this.m_RhoCdma1xevResultMetrics1 = new RhoCdma1xevResultMetrics1(_data);           
            // load rescontrols in leftresult and right result
            this.LeftResult = m_RhoCdma1xevResultMetrics1;
            this.RightResult = m_RhoCdma1xevPolarResultControl;

            // The polar graph, not the metrics panel, becomes the current window.
            this.CurrentWindow = m_RhoCdma1xevPolarResultControl;
        }

        public void DrawResults()
        {

            // Metrics are updated first, then the polar graph receives its results and is
            // refreshed.
            m_RhoCdma1xevResultMetrics1.OnResultsUpdated();
            m_RhoCdma1xevPolarResultControl.OnResultsUpdated();
            m_RhoCdma1xevPolarResultControl.OnRefresh();
        }

        public System.Collections.ArrayList Graphs
        {
            get
            {
                System.Collections.ArrayList grArr = new System.Collections.ArrayList();
                // The graph name is set again on every read, so the returned graph carries this
                // name at that moment.
                this.m_RhoCdma1xevPolarResultControl.DefaultGraph.Name = "GraphIqMeasuredPolar";
                // A new list is built on each read and holds exactly one graph.
                grArr.Add(m_RhoCdma1xevPolarResultControl.DefaultGraph);
                return grArr;
            }
        }


        public RhoCdma1xevPolarResultControl PolarGraphControl
        {
            get
            {
                return m_RhoCdma1xevPolarResultControl;
            }
        }
        
        /// <summary>
        /// Only the polar control's resources are released here; the metrics panel is left
        /// untouched.
        /// </summary>
        public void ReleaseResources()
        {
            m_RhoCdma1xevPolarResultControl.ReleaseResources();
        }
       
    }

}
