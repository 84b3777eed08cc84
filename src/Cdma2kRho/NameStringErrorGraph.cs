/*
 * Holds string constants for error graph names; the first three match the titles IQErrorView
 * passes to InitializeTimeDomainGraph.
 */
namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Summary description for NameStringErrorGraph.
    /// </summary>
    public class NameStringErrorGraph
    {
        public const string MagErrorGraph = "Mag Error";
        public const string PhaseErrorGraph = "Phase Error";
        public const string EvmGraph = "EVM";
        public const string PolarGraph = "I/Q Measured Polar Graph";

        public NameStringErrorGraph()
        {
        }
    }
}
