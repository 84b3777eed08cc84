/*
 * Builds a four-pane results view for a code domain measurement, in which the code domain graph
 * holds two OVSF graphs. The constructor stores the shared data dictionary and then calls
 * AssignResultControls. That method creates each graph against the dictionary, initializes it,
 * places it in a quadrant, and sets the starting window and the window order. Only after that does
 * the constructor name the underlying draw-engine graphs. DrawResults, Graphs and ReleaseResources
 * act on the stored graph fields, so they rely on the constructor having completed.
 */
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
    public class QuadViewIQCombineOff : QuadResultsView, IGraphContainer
    {
        // Result controls
        private ChipPowerGraph m_ChipPowerGraph;
        private SlotPowerGraph m_SlotPowerGraph;
        private IqSymbolPolarVectorGraph m_IqSymbolPolarVectorGraph;
        private CodeDomainBarGraphIqPhase m_CodeDomainBarGraphIqPhase;
        /// <summary>
        /// The same instance is handed to all four graphs created in AssignResultControls.
        /// </summary>
        private IDataDictionary _data;

        /// <summary>
        /// Initializes a new instance, and add all the 4 results of chip power, slot power,
        /// IQ diagram, code domain.
        /// </summary>
        public QuadViewIQCombineOff(IDataDictionary data)
        {
            _data = data;
            // This call must come before the naming lines below, because they dereference graph
            // fields that stay null until it runs; each cast there throws InvalidCastException if
            // the graph object is not a GTCDrawEngineAdapter.
            AssignResultControls();
            
            ((GTCDrawEngineAdapter)m_ChipPowerGraph.ChipPower).Name = NameStringMarker.GraphChipPower;
            ((GTCDrawEngineAdapter)m_SlotPowerGraph.SlotPower).Name = NameStringMarker.GraphSlotPower;
            ((GTCDrawEngineAdapter)m_IqSymbolPolarVectorGraph.IqPolarGraph).Name = NameStringMarker.GraphIqPolar;
            ((GTCDrawEngineAdapter)m_CodeDomainBarGraphIqPhase.CdpOvsfGraphIPhase).Name = NameStringMarker.GraphCodeDomainPower;
            ((GTCDrawEngineAdapter)m_CodeDomainBarGraphIqPhase.CdpOvsfGraphQPhase).Name = NameStringMarker.GraphCodeDomainPower;

            // The view name is fixed and does not depend on the data dictionary.
            this.Name = "Code Domain";
        }

        /// <summary>
        /// Assigns result controls to the argument controls.
        /// </summary>
        private void AssignResultControls()
        {
            // Chip and slot power both use the three-argument initializer with a display name,
            // true and the Bts device.
            m_ChipPowerGraph = new ChipPowerGraph(_data);
            m_ChipPowerGraph.InitializeParameters(NameStringDisplay.ChipPower, true, RadioDevice.Bts);
            m_SlotPowerGraph = new SlotPowerGraph(_data);
            m_SlotPowerGraph.InitializeParameters(NameStringDisplay.SlotPower1, true, RadioDevice.Bts);
            m_IqSymbolPolarVectorGraph = new IqSymbolPolarVectorGraph(_data);
            m_IqSymbolPolarVectorGraph.InitializeParameters();
            // Both OVSF graphs of this control get the same name marker in the constructor.
            m_CodeDomainBarGraphIqPhase = new CodeDomainBarGraphIqPhase(_data);
            m_CodeDomainBarGraphIqPhase.InitializeParameters(NameStringDisplay.CodeDomainPower3);

            // Quadrant layout is code domain at top left, slot power at top right, polar vector at
            // bottom left and chip power at bottom right.
            LeftTopResult = m_CodeDomainBarGraphIqPhase;
            RightTopResult = m_SlotPowerGraph;
            LeftBottomResult = m_IqSymbolPolarVectorGraph;
            RightBottomResult = m_ChipPowerGraph;

            // The code domain graph starts as the selected window.
            this.CurrentWindow = m_CodeDomainBarGraphIqPhase;

            // The window order runs 1 to 4 as chip power, slot power, polar vector, then code
            // domain, which differs from both the quadrant layout and the starting window.
            m_ChipPowerGraph.NextWindowOrder = 1;
            m_SlotPowerGraph.NextWindowOrder = 2;
            m_IqSymbolPolarVectorGraph.NextWindowOrder = 3;
            m_CodeDomainBarGraphIqPhase.NextWindowOrder = 4;
        }

        /// <summary>
        /// Draws all of the results in this view.
        /// </summary>
        public void DrawResults()
        {
            // Draws the graphs in the same order as the window numbering.
            m_ChipPowerGraph.DrawResults();
            m_SlotPowerGraph.DrawResults();
            m_IqSymbolPolarVectorGraph.DrawResults();
            m_CodeDomainBarGraphIqPhase.DrawResults();
        }

        #region IGraphContainer Members

        /// <summary>Returns the graphs kept in the results.</summary>
        /// <value>The graphs kept in the results.</value>
        public ArrayList Graphs
        {
            get
            {
                // Builds a new list on each read, holding one entry: the slot power graph's
                // default graph; the other three graphs are not listed.
                ArrayList list = new ArrayList();
                list.Add(m_SlotPowerGraph.DefaultGraph);
                return list;
            }
        }

        #endregion

        /// <summary>
        /// Get the CodeDomainBarGraphIqPhase
        /// </summary>
        public CodeDomainBarGraphIqPhase CdpGraphIqPhase
        {
            // Returns the instance built in AssignResultControls, which the constructor always
            // runs.
            get { return m_CodeDomainBarGraphIqPhase; }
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
        public  void ReleaseResources()
        {
           // Releases chip power, slot power and polar vector; no release call is made on the code
           // domain graph here.
           m_ChipPowerGraph.ReleaseResources();
           m_SlotPowerGraph.ReleaseResources(); 
           m_IqSymbolPolarVectorGraph.ReleaseResources();
        }

    }
}
