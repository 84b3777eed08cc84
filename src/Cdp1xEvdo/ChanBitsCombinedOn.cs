using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

using Agilent.SA.Graph.DrawEngine;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// View for combined I/Q. It shows a single code domain graph on the left, slot power on the
    /// right, and the bits table below.
    /// </summary>
    [DesignerCategory("")]
    public class ChanBitsCombinedOn : DualVertHorzResultView
	{
        private SlotPowerGraph m_SlotPowerGraph;
        private CodeDomainBarGraph m_CodeDomainBarGraph;
		private CdpChanDataBits m_chanDemodBitsTable;

		private IDataDictionary _data;

        /// <summary>
        /// Constructor
        /// Creates mew instance.
        /// </summary>
        /// <param name="data"> hardware driver pointer </param>
        public ChanBitsCombinedOn(IDataDictionary data)
		{
            _data = data;
            // Must run before the names are set, since it constructs the graphs those lines use.
            AssignResultControls();
            m_SlotPowerGraph.SlotPower.Name = NameStringMarker.GraphSlotPower;
            m_CodeDomainBarGraph.CodeDomainOvsfGraph.Name = NameStringMarker.GraphCodeDomainPower;
            Name = "Code Domain";
		}

        private void AssignResultControls()
        {
            m_SlotPowerGraph = new SlotPowerGraph(_data);
            m_CodeDomainBarGraph = new CodeDomainBarGraph(_data);
            m_chanDemodBitsTable = new CdpChanDataBits(_data);

            // Tell the slot power graph where to find its parameters.
            m_SlotPowerGraph.InitializeParameters(NameStringDisplay.SlotPower2, true, RadioDevice.BTS);

            // Tell the code domain graph where to find its parameters.
            m_CodeDomainBarGraph.InitializeParameters(NameStringDisplay.CodeDomainPower4);

            // Initialize CDMA_Multi_Cdp_Data_Bits_Table
            m_chanDemodBitsTable.Initialize();

            // Setup and table initialization happen before assignment, so the layout receives
            // fully prepared controls.
            LeftResult = m_CodeDomainBarGraph;
            RightResult = m_SlotPowerGraph;
            BottomResult = m_chanDemodBitsTable;

            //
            // Set the wide window for manual operations.
            //
            CurrentWindow = m_CodeDomainBarGraph;
        }

        /// <summary>
        /// CodeDomainBarGraph
        /// </summary>
        public CodeDomainBarGraph CodeDomainBarGraph
        {
            get
            {
                return m_CodeDomainBarGraph;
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

		/// <summary>
		/// The three results draw in turn. A short per-slot vector makes only the table's draw do
		/// nothing more.
		/// </summary>
		public void DrawResults()
		{
			m_SlotPowerGraph.DrawResults();
            m_CodeDomainBarGraph.DrawResults();
			m_chanDemodBitsTable.DrawResults();
		}

		/// <summary>
		/// Release some resources.
		/// </summary>
        public void ReleaseResources()
        {
            // Only the slot power graph releases resources. The other controls are left unchanged.
            m_SlotPowerGraph.ReleaseResources();
        }
	}
}
