namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System.ComponentModel;
    using System.Collections;

    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Types;

    using Xsa.Presentation.DrawEngineBase;
    using IGraphContainer = Agilent.SA.Application.Controls.IGraphContainer;

    /// <summary>
    /// Defines the class for a quad grids.
    /// </summary>
    [DesignerCategory("")]
    public class QuadViewIQCombineOn : QuadResultsView, IGraphContainer
    {
        // Result controls
        private ChipPowerGraph m_ChipPowerGraph;
        private SlotPowerGraph m_SlotPowerGraph;
        private IqSymbolPolarVectorGraph m_IqSymbolPolarVectorGraph;
        private CodeDomainBarGraph m_CodeDomainBarGraph;
        private IDataDictionary _data;

		/// <summary>
		/// Initializes a new instance, and add all the 4 results of chip power, slot power,
		/// IQ diagram, code domain.
		/// </summary>
        public QuadViewIQCombineOn(IDataDictionary data)
        {
            // _data must be set first because every graph constructor in AssignResultControls
            // receives it.
            _data = data;
			// AssignResultControls must run before the naming casts below. They read the graphs it
			// creates, which are null until then.
			AssignResultControls();
            
            ((GTCDrawEngineAdapter)m_ChipPowerGraph.ChipPower).Name = NameStringMarker.GraphChipPower;
            ((GTCDrawEngineAdapter)m_SlotPowerGraph.SlotPower).Name = NameStringMarker.GraphSlotPower;
            ((GTCDrawEngineAdapter)m_IqSymbolPolarVectorGraph.IqPolarGraph).Name = NameStringMarker.GraphIqPolar;
            ((GTCDrawEngineAdapter)m_CodeDomainBarGraph.CodeDomainOvsfGraph).Name = NameStringMarker.GraphCodeDomainPower;

            // The name matches the split view's, so Name alone does not tell the two views apart.
            this.Name = "Code Domain";
        }

		/// <summary>
		/// Assigns result controls to the argument controls.
		/// </summary>
        private void AssignResultControls()
        {
			m_ChipPowerGraph = new ChipPowerGraph(_data);
			m_ChipPowerGraph.InitializeParameters(NameStringDisplay.ChipPower, true, RadioDevice.Bts);
            m_SlotPowerGraph = new SlotPowerGraph(_data);
			m_SlotPowerGraph.InitializeParameters(NameStringDisplay.SlotPower1, true, RadioDevice.Bts);
            m_IqSymbolPolarVectorGraph = new IqSymbolPolarVectorGraph(_data);
            m_IqSymbolPolarVectorGraph.InitializeParameters();
            m_CodeDomainBarGraph = new CodeDomainBarGraph(_data);
			m_CodeDomainBarGraph.InitializeParameters(NameStringDisplay.CodeDomainPower3);

            LeftTopResult = m_CodeDomainBarGraph;
            RightTopResult = m_SlotPowerGraph;
            LeftBottomResult = m_IqSymbolPolarVectorGraph;
            RightBottomResult = m_ChipPowerGraph;

			// The combined code domain graph is the current window when the view opens.
			this.CurrentWindow = m_CodeDomainBarGraph;

			// Window order here is code domain 1, slot power 2, IQ polar 3, chip power 4. This is
			// the reverse of the split view for chip power and code domain.
			m_CodeDomainBarGraph.NextWindowOrder = 1;
			m_SlotPowerGraph.NextWindowOrder = 2;
			m_IqSymbolPolarVectorGraph.NextWindowOrder = 3;
			m_ChipPowerGraph.NextWindowOrder = 4;
        }

		/// <summary>
		/// Draws all of the results in this view.
		/// </summary>
		public void DrawResults()
		{
			m_ChipPowerGraph.DrawResults();
			m_SlotPowerGraph.DrawResults();
			m_IqSymbolPolarVectorGraph.DrawResults();
			m_CodeDomainBarGraph.DrawResults();
		}

        #region IGraphContainer Members

        /// <summary>Returns the graphs kept in the results.</summary>
        /// <value>The graphs kept in the results.</value>
        public ArrayList Graphs
        {
            get
            {
                // A fresh list is returned on each read. It contains only the slot power graph's
                // default graph.
                ArrayList list = new ArrayList();
                list.Add(m_SlotPowerGraph.DefaultGraph);
                return list;
            }
        }

        #endregion

        /// <summary>
        /// Get the CodeDomainBarGraph
        /// </summary>
        public CodeDomainBarGraph CodeDomainBarGraph
        {
            get { return m_CodeDomainBarGraph; }
        }

        /// <summary>
        /// Get the ChipPowerGraph graph
        /// </summary>
        public ChipPowerGraph ChipPowerGraph
        {
            get { return m_ChipPowerGraph; }
        }

        /// <summary>
        /// Get the SlotPowerGraph graph
        /// </summary>
        public SlotPowerGraph SlotPowerGraph
        {
            get { return m_SlotPowerGraph; }
        }

		/// <summary>
        /// Get the IqSymbolPolarVectorGraph 
        /// </summary>
        public IqSymbolPolarVectorGraph IqSymbolPolarVectorGraph
        {
            get { return m_IqSymbolPolarVectorGraph; }
        }

        /// <summary>
        /// Release the Resources
        /// </summary>
        public void ReleaseResources()
        {
            // Release calls go to the chip power, slot power and IQ polar graphs, and the code
            // domain graph gets no call here.
            m_ChipPowerGraph.ReleaseResources();
            m_SlotPowerGraph.ReleaseResources();
            m_IqSymbolPolarVectorGraph.ReleaseResources();
        }
    }
}
