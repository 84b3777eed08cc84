/*
 * Holds constant display names for the polar, magnitude error, phase error, EVM, code domain power
 * and captured RF envelope graphs; instances carry no state.
 */
namespace Agilent.SA.Measurements.TdEvm
{
    public class NameStringErrorGraph
    {
        public const string      PolarGraph        = "Polar";
        public const string      MagErrorGraph     = "Mag Error";
        public const string      PhaseErrorGraph   = "Phase Error";
        public const string      EvmGraph          = "EVM";
        public const string      CdpGraph          = "Code Domain Power Graph";
        public const string      CapRfGraph        = "Captured RF Envelope Graph";
        public NameStringErrorGraph()
        {
        }
    }
}
