/*
 * Lays out a code domain view with I-phase and Q-phase bar graphs on the left, a symbol power
 * graph on the right and the channel bits table along the bottom, all built on one shared data
 * dictionary. The constructor creates and initializes the three controls and then names the
 * graphs. DrawResults redraws the table before the two graphs.
 */
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLChanBitsCombinedOff : DualVertHorzResultView
    {
        // Variables
        private RLSymbolPowerInChipGraph m_RLSymbolPowerInChipGraph = null;
        private RLCDPBarGraphIQPh m_RLCDPBarGraphIQPh = null;
        private RLCdpChanDataBits m_chanDemodBitsTable = null;

        private IDataDictionary _data = null;

        // Constructors
        public RLChanBitsCombinedOff(IDataDictionary data)
        {
            // _data is stored first because AssignResultControls passes it to every control it
            // creates, and the graph names below can only be set once those controls exist.
            _data = data;

            // Assign the controls
            AssignResultControls();

            // Connect the result controls to global names
            m_RLSymbolPowerInChipGraph.SymbPowerGraph.Name = RLNameStringMarker.GraphSymbolPower;
            // The I-phase and Q-phase graphs both receive the same global name.
            m_RLCDPBarGraphIQPh.CdpOvsfGraphIPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;
            m_RLCDPBarGraphIQPh.CdpOvsfGraphQPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;

            // Connect the windows and view
            this.Name = "Code Domain";
        }

        // properties
        public RLCDPBarGraphIQPh CdpGraphIqPhase
        {
            get { return m_RLCDPBarGraphIQPh; }
        }

        public RLCdpChanDataBits RLCdpChanDataBits
        {
            get { return m_chanDemodBitsTable; }
        }

        public RLSymbolPowerInChipGraph RLSymbolPowerInChipGraph
        {
            get { return m_RLSymbolPowerInChipGraph; }
        }

        private void AssignResultControls()
        {
            // local members
            m_RLSymbolPowerInChipGraph = new RLSymbolPowerInChipGraph(_data);
            m_RLCDPBarGraphIQPh = new RLCDPBarGraphIQPh(_data);
            m_chanDemodBitsTable = new RLCdpChanDataBits(_data);

            //resources
            m_RLSymbolPowerInChipGraph.InitializeParameters(RLNameStringDisplay.SymbolPower2, true, RadioDevice.BTS, 9, 10);
            m_RLCDPBarGraphIQPh.InitializeParameters(NameStringDisplay.CodeDomainPower4);
            // The table fetches its parameters here, before any DrawResults call reads them.
            m_chanDemodBitsTable.Initialize();

            //assignments
            this.LeftResult = m_RLCDPBarGraphIQPh;
            this.RightResult = m_RLSymbolPowerInChipGraph;
            this.BottomResult = m_chanDemodBitsTable;
            // The bar graph on the left starts as the current window.
            this.CurrentWindow = m_RLCDPBarGraphIQPh;
        }

        public void DrawResults()
        {
            m_chanDemodBitsTable.DrawResults();
            m_RLCDPBarGraphIQPh.DrawResults();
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
