/*
 * Builds a four-pane reverse-link code-domain view. Its panes are an I/Q-phase code-domain bar
 * graph top left, symbol power versus chip top right, the I/Q symbol polar graph bottom left and
 * I/Q error metrics bottom right. Each pane is built on the shared data dictionary and has its
 * parameters initialized before it is placed. The constructor then gives the inner graphs fixed
 * names. DrawResults redraws the four panes in a fixed order, and ReleaseResources frees the
 * buffers of the two symbol graphs. The IGraphContainer list exposes only the symbol power graph.
 */
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// RL Quad View results control source file
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RLQuadViewIQCombineOff : QuadResultsView, IGraphContainer
    {
        private IqErrorMetrics m_IqErrorMetrics;
        private RLSymbolPowerInChipGraph m_RLSymbolPowerInChipGraph;
        private RLIqSymbolPolarVectorGraph m_IqSymbolPolarVectorGraph;
        private RLCDPBarGraphIQPh m_CodeDomainBarGraphIqPhase;
        private IDataDictionary _data;

        /// <summary>
        /// Creates the quad view and is designed to be used on the view tab
        /// </summary>
        public RLQuadViewIQCombineOff(IDataDictionary data)
        {
            _data = data;
            // The panes must exist before their inner graphs are renamed below.
            AssignResultControls();
            //Meas manager name has been replaced by display name.
            //This name is referenced by RL_export and others, so should set here.
            m_RLSymbolPowerInChipGraph.SymbPowerGraph.Name = RLNameStringMarker.GraphSymbolPower;
            m_IqSymbolPolarVectorGraph.IqPolarGraph.Name = NameStringMarker.GraphIqPolar;
            m_CodeDomainBarGraphIqPhase.CdpOvsfGraphIPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;
            // Both phase graphs get the same name.
            m_CodeDomainBarGraphIqPhase.CdpOvsfGraphQPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;

            // This doesn't need to be a localized string.  It is only
            // used to give some diagnostic information.
            Name = "Code Domain";
        }

        private void AssignResultControls()
        {
            //=========================
            //  Initialize objects
            //=========================
            // error results
            m_IqErrorMetrics = new IqErrorMetrics(_data);
            // Each pane's parameters are initialized right after it is constructed, so the pane is
            // ready before it is placed in the layout.
            m_IqErrorMetrics.InitializeParameters();

            // graph results
            m_RLSymbolPowerInChipGraph = new RLSymbolPowerInChipGraph(_data);
            m_RLSymbolPowerInChipGraph.InitializeParameters(
                RLNameStringDisplay.SymbolPower1,
                true,
                RadioDevice.BS,
                9,
                10);

            m_IqSymbolPolarVectorGraph = new RLIqSymbolPolarVectorGraph(_data);
            // Reads its trace, code and interval parameters from the same dictionary as the other
            // panes.
            m_IqSymbolPolarVectorGraph.InitializeParameters();

            m_CodeDomainBarGraphIqPhase = new RLCDPBarGraphIQPh(_data);
            m_CodeDomainBarGraphIqPhase.InitializeParameters(NameStringDisplay.CodeDomainPower3);

            //=========================
            //  Control Layout
            //=========================
            LeftTopResult = m_CodeDomainBarGraphIqPhase;
            // The code-domain pane is placed top left, symbol power top right, the polar graph
            // bottom left and error metrics bottom right.
            RightTopResult = m_RLSymbolPowerInChipGraph;
            LeftBottomResult = m_IqSymbolPolarVectorGraph;
            RightBottomResult = m_IqErrorMetrics;

            //  1st
            CurrentWindow = m_CodeDomainBarGraphIqPhase;
            // The order numbers run 1 to 4 across the panes, and the code-domain graph, selected
            // first as CurrentWindow, gets the last number.
            m_IqErrorMetrics.NextWindowOrder = 1;
            m_RLSymbolPowerInChipGraph.NextWindowOrder = 2;
            m_IqSymbolPolarVectorGraph.NextWindowOrder = 3;
            m_CodeDomainBarGraphIqPhase.NextWindowOrder = 4;
        }

        public void DrawResults()
        {
            //Call DrawResults only for default view in order
            m_IqErrorMetrics.DrawResults();
            m_CodeDomainBarGraphIqPhase.DrawResults();
            // The polar graph returns without drawing when its trace has fewer than two values or
            // yields no symbols, so panes can show results from different passes.
            m_IqSymbolPolarVectorGraph.DrawResults();
            m_RLSymbolPowerInChipGraph.DrawResults();
        }

        #region IGraphContainer Members

        public System.Collections.ArrayList Graphs
        {
            get
            {
                // A new list is built on every read, so callers can change it without affecting
                // the view.
                System.Collections.ArrayList returnGraph = new System.Collections.ArrayList();
                returnGraph.Add(m_RLSymbolPowerInChipGraph.DefaultGraph);
                return returnGraph;
            }
        }
        /// <summary>
        /// Exposes the I/Q-phase code-domain pane so callers can reach its two phase graphs.
        /// </summary>
        public RLCDPBarGraphIQPh CdpGraphIqPhase
        {
            get
            {
                return m_CodeDomainBarGraphIqPhase;
            }
        }
        #endregion

        public IqErrorMetrics IqErrorMetrics
        {
            get
            {
                return m_IqErrorMetrics;
            }
        }

        public RLSymbolPowerInChipGraph RLSymbolPowerInChipGraph
        {
            get
            {
                return m_RLSymbolPowerInChipGraph;
            }
        }

        public RLIqSymbolPolarVectorGraph RLIqSymbolPolarVectorGraph
        {
            get
            {
                return m_IqSymbolPolarVectorGraph;
            }
        }

        public void ReleaseResources()
        {
            // Only the two symbol graphs release buffers; the metrics and code-domain panes are
            // left as they are.
            this.m_RLSymbolPowerInChipGraph.ReleaseResources();
            this.m_IqSymbolPolarVectorGraph.ReleaseResources();
        }
    }
}
