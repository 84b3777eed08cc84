using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Xsa.Presentation.DrawEngineBase.GenericGraphs;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [DesignerCategory("")]
    public class ChanBitsCombinedOff : DualVertHorzResultView
	{
        private SlotPowerGraph m_SlotPowerGraph;
		/// <summary>
		/// the Query (IqPhase) Code Domain OVSF graph
		/// </summary>
        private CodeDomainBarGraphIqPhase m_CodeDomainBarGraphIqPhase;

		private CdpChanDataBits m_chanDemodBitsTable;


		private IDataDictionary _data;
		/// <summary>
		/// Constructor
		/// Creates mew instance.
		/// </summary>
		/// <param name="data"> hardware driver pointer </param>
        public ChanBitsCombinedOff(IDataDictionary data)
		{
            _data = data;
			// Must run first, because the name assignments below dereference the graphs it
			// creates.
			AssignResultControls();
            m_SlotPowerGraph.SlotPower.Name = NameStringMarker.GraphSlotPower;
            // Both phase graphs share one marker name, so markers treat them as the same code
            // domain graph.
            m_CodeDomainBarGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStringMarker.GraphCodeDomainPower;
            m_CodeDomainBarGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStringMarker.GraphCodeDomainPower;
            Name = "Code Domain";
		}

		/// <summary>
		/// Single Carrier, Query IQ Phase (I on left, Q on right) Graph
		/// </summary>
		public CodeDomainBarGraphIqPhase CdpGraphIqPhase
		{
			get
			{
                return m_CodeDomainBarGraphIqPhase;
			}
		}

		/// <summary>
		/// Single Carrier, Chan Data And BitsTable
		/// </summary>
		public CdpChanDataBits CdpMultiDataBits
		{
			get
			{
				return m_chanDemodBitsTable;
			}
		}

		/// <summary>
		/// Sot Power Graph
		/// </summary>
        public SlotPowerGraph SlotPowerGraph
        {
            get
            {
                return m_SlotPowerGraph;
            }
        }

		private void AssignResultControls()
		{
            m_SlotPowerGraph = new SlotPowerGraph(_data);
            m_CodeDomainBarGraphIqPhase = new CodeDomainBarGraphIqPhase(_data);
			m_chanDemodBitsTable = new CdpChanDataBits(_data);

			// Tell the slot power graph where to find its parameters.
			m_SlotPowerGraph.InitializeParameters(NameStringDisplay.SlotPower2, true, RadioDevice.BTS);

			// Tell the code domain graph where to find its parameters.
            m_CodeDomainBarGraphIqPhase.InitializeParameters(NameStringDisplay.CodeDomainPower4);

			// Initialize CDMA_Multi_Cdp_Data_Bits_Table
			m_chanDemodBitsTable.Initialize();

            // The graphs are configured and the table is initialized before being placed, so each
            // is ready when the view first lays out.
            LeftResult = m_CodeDomainBarGraphIqPhase;
            RightResult = m_SlotPowerGraph;
			BottomResult = m_chanDemodBitsTable;
		
			//
			// Set the wide window for manual operations.
			//
			CurrentWindow = m_CodeDomainBarGraphIqPhase;
		}

		/// <summary>
		/// Each result draws from the shared data dictionary independently. The table's draw does
		/// nothing more when the per-slot vectors are shorter than the interval.
		/// </summary>
		public void DrawResults()
		{
			m_SlotPowerGraph.DrawResults();
            m_CodeDomainBarGraphIqPhase.DrawResults();
			m_chanDemodBitsTable.DrawResults();
		}

		/// <summary>
		/// Release some resources.
		/// </summary>
        public void ReleaseResources()
        {
            // Only the slot power graph has resources released here.
            m_SlotPowerGraph.ReleaseResources();
        }
	}
}
