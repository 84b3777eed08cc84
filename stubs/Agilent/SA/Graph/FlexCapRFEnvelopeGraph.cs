// Stand-in for the host's flexible capture RF envelope graph: the power vs time envelope graph (envelope and hold
// traces against time, twelve markers with their readout, the acquisition texts); designer settings kept.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FlexCapRFEnvelopeGraph : PvTRFEnvelopeGraphTDSCDMA {
        /// <summary>The Y unit conversion the designer hands the graph.</summary>
        public new YUnitConversion YUnitConversion { get; set; } = new YUnitConversion();
    }
}
