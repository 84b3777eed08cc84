/*
 * Builds a three-pane code domain view like the combined-off layout, but with a single
 * RLCDPBarGraphIQCombined bar graph on the left, the symbol power graph on the right and the
 * channel bits table at the bottom. All three controls share one data dictionary; the constructor
 * creates and initializes them before naming the graphs. DrawResults redraws the table first, then
 * the bar graph, then the symbol power graph.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLChanBitsCombinedOn : DualVertHorzResultView
    {
        // Variables
        private RLSymbolPowerInChipGraph m_RLSymbolPowerInChipGraph = null;
        private RLCDPBarGraphIQCombined m_RLCDPBarGraphIQCombined = null;
        private RLCdpChanDataBits m_chanDemodBitsTable = null;

        private IDataDictionary _data = null;

        // Constructors
        public RLChanBitsCombinedOn(IDataDictionary data)
        {
            // _data is stored first because AssignResultControls passes it to every control it
            // creates, and the names below need those controls to exist.
            _data = data;

            // Assign the controls
            AssignResultControls();

            // Connect the result controls to global names
            m_RLSymbolPowerInChipGraph.SymbPowerGraph.Name = RLNameStringMarker.GraphSymbolPower;
            // This graph takes its name from NameStringMarker, whereas the combined-off layout
            // names its bar graphs from RLNameStringDisplay.
            m_RLCDPBarGraphIQCombined.CodeDomainOvsfGraph.Name = NameStringMarker.GraphCodeDomainPower;

            // Connect the windows and view
            this.Name = "Code Domain";
        }

        private void AssignResultControls()
        {
            // local members
            m_RLSymbolPowerInChipGraph = new RLSymbolPowerInChipGraph(_data);
            m_RLCDPBarGraphIQCombined = new RLCDPBarGraphIQCombined(_data);
            m_chanDemodBitsTable = new RLCdpChanDataBits(_data);

            //resources
            m_RLSymbolPowerInChipGraph.InitializeParameters(RLNameStringDisplay.SymbolPower2, true, RadioDevice.BTS, 9, 10);
            m_RLCDPBarGraphIQCombined.InitializeParameters(NameStringDisplay.CodeDomainPower4);
            // The table fetches its parameters here, before any DrawResults call reads them.
            m_chanDemodBitsTable.Initialize();

            //assignments
            this.LeftResult = m_RLCDPBarGraphIQCombined;
            this.RightResult = m_RLSymbolPowerInChipGraph;
            this.BottomResult = m_chanDemodBitsTable;
            this.CurrentWindow = m_RLCDPBarGraphIQCombined;
        }

        // properties
        public RLCDPBarGraphIQCombined RLCDPBarGraphIQCombined
        {
            get { return m_RLCDPBarGraphIQCombined; }
        }

        /// <summary>
        /// Exposes the bits table under the name CdpMultiDataBits.
        /// </summary>
        public RLCdpChanDataBits CdpMultiDataBits
        {
            get { return m_chanDemodBitsTable; }
        }

        public RLSymbolPowerInChipGraph RLSymbolPowerInChipGraph
        {
            get { return m_RLSymbolPowerInChipGraph; }
        }

        public void DrawResults()
        {
            m_chanDemodBitsTable.DrawResults();
            m_RLCDPBarGraphIQCombined.DrawResults();
            m_RLSymbolPowerInChipGraph.DrawResults();
        }

        public void ReleaseResources()
        {
            // Release is passed on to the symbol power graph; the bar graph and the bits table are
            // not released here.
            m_RLSymbolPowerInChipGraph.ReleaseResources();
        }
    }
}
