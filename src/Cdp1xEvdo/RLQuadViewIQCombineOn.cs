/*
 * Builds a four-pane code-domain results view in which four result controls share one data
 * dictionary. The constructor creates and initializes the controls, places them in the quadrants,
 * sets their window order and then names three of their graphs. DrawResults and ReleaseResources
 * forward to the child controls. Graphs hands out only the symbol power graph.
 */
using System;
using System.Collections;
using Agilent.SA.Vsa;
using Agilent.SA.Trace;
using Agilent.SA.Trace.Interop;
using Agilent.SA.Vsa.Dialogs.Interop;
using Agilent.SA.Display;
using Agilent.SA.Display.Interop;
using Agilent.SA.Application.Controls;
using Agilent.SA.Vsa.DataLibrary;
using Agilent.SA.Vsa.Display.Interop;
using Agilent.SA.Vsa.MemoryManagement.Interop;
using Math = System.Math;
using Agilent.SA.MemoryManagement;
using Agilent.SA.Dsp.Interop;
using Agilent.SA.MemoryManagement.Interop;
using Agilent.SA.Measurements.Cdp1xEvdo;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.EdMetric;
using Agilent.SA.EdMetric.IQ;
using Agilent.SA.Types;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// An empty designer category keeps the Windows Forms designer from opening this class as a
    /// design surface.
    /// </summary>
    [DesignerCategory("")]
    public class RLQuadViewIQCombineOn : QuadResultsView, IGraphContainer
    {
        private IqErrorMetrics m_IqErrorMetrics;
        private RLSymbolPowerInChipGraph m_RLSymbolPowerInChipGraph;
        private RLIqSymbolPolarVectorGraph m_IqSymbolPolarVectorGraph;
        private RLCDPBarGraphIQCombined m_RLCDPBarGraphIQCombined;
        /// <summary>
        /// Every result control is built from this same dictionary, so it must be set before
        /// AssignResultControls runs.
        /// </summary>
        private IDataDictionary _data;

        /// <summary>
        /// The order matters: the graph names can only be set once AssignResultControls has created
        /// the controls. Each cast throws InvalidCastException if the graph object is not a
        /// GTCDrawEngineAdapter.
        /// </summary>
        public RLQuadViewIQCombineOn(IDataDictionary data)
        {
            _data = data;
            AssignResultControls();
            ((GTCDrawEngineAdapter)m_RLSymbolPowerInChipGraph.SymbPowerGraph).Name = NameStringMarker.GraphSlotPower;
            ((GTCDrawEngineAdapter)m_IqSymbolPolarVectorGraph.IqPolarGraph).Name = NameStringMarker.GraphIqPolar;
            ((GTCDrawEngineAdapter)m_RLCDPBarGraphIQCombined.CodeDomainOvsfGraph).Name = NameStringMarker.GraphCodeDomainPower;

            this.Name = ("Code Domain");
        }

        /// <summary>
        /// Each control calls InitializeParameters right after it is constructed and before it is
        /// given a quadrant.
        /// </summary>
        private void AssignResultControls()
        {
            m_IqErrorMetrics = new IqErrorMetrics(_data);
            m_IqErrorMetrics.InitializeParameters();

            m_RLSymbolPowerInChipGraph = new RLSymbolPowerInChipGraph(_data);
            m_RLSymbolPowerInChipGraph.InitializeParameters(RLNameStringDisplay.SymbolPower1, true, RadioDevice.BTS, 9,10);

            m_IqSymbolPolarVectorGraph = new RLIqSymbolPolarVectorGraph(_data);
            m_IqSymbolPolarVectorGraph.InitializeParameters();

            m_RLCDPBarGraphIQCombined = new RLCDPBarGraphIQCombined(_data);
            m_RLCDPBarGraphIQCombined.InitializeParameters(NameStringDisplay.CodeDomainPower3);

            // Reading order is left top, right top, left bottom, right bottom, and the code-domain
            // power graph starts as the current window.
            LeftTopResult = m_RLCDPBarGraphIQCombined;      //Left To window <Code-domain power vs Ovsf graph>
            RightTopResult = m_RLSymbolPowerInChipGraph;    //Right To window <Symbol power graph>
            LeftBottomResult = m_IqSymbolPolarVectorGraph;
            RightBottomResult = m_IqErrorMetrics;
            CurrentWindow = m_RLCDPBarGraphIQCombined;

            // These numbers give the window order 1 to 4 in the same reading order as the
            // quadrants above.
            m_RLCDPBarGraphIQCombined.NextWindowOrder = 1;
            m_RLSymbolPowerInChipGraph.NextWindowOrder = 2;
            m_IqSymbolPolarVectorGraph.NextWindowOrder = 3;
            m_IqErrorMetrics.NextWindowOrder = 4;
        }

        /// <summary>
        /// Redraws all four quadrants, so each child draws from whatever the shared dictionary
        /// currently holds.
        /// </summary>
        public void DrawResults()
        {
            m_IqErrorMetrics.DrawResults();
            m_IqSymbolPolarVectorGraph.DrawResults();
            m_RLCDPBarGraphIQCombined.DrawResults();
            m_RLSymbolPowerInChipGraph.DrawResults();
        }

        /// <summary>
        /// Builds a new list on each get, and it holds one entry, the default graph of the symbol
        /// power control.
        /// </summary>
        public System.Collections.ArrayList Graphs
        {
            get
            {
                System.Collections.ArrayList graphs = new System.Collections.ArrayList();
                graphs.Add(m_RLSymbolPowerInChipGraph.DefaultGraph);
                return graphs;
            }
        }

        public RLCDPBarGraphIQCombined RLCDPBarGraphIQCombined
        {
            get { return m_RLCDPBarGraphIQCombined; }
        }

        public IqErrorMetrics IqErrorMetrics
        {
            get { return m_IqErrorMetrics; }
        }

        public RLSymbolPowerInChipGraph RLSymbolPowerInChipGraph
        {
            get { return m_RLSymbolPowerInChipGraph; }
        }

        public RLIqSymbolPolarVectorGraph IqSymbolPolarVectorGraph
        {
            get { return m_IqSymbolPolarVectorGraph; }
        }

        /// <summary>
        /// Calls ReleaseResources on the symbol power and polar vector graphs only; the code-domain
        /// graph and the error metrics are not called here.
        /// </summary>
        public void ReleaseResources()
        {
            m_RLSymbolPowerInChipGraph.ReleaseResources();
            m_IqSymbolPolarVectorGraph.ReleaseResources();
        }
    }
}
