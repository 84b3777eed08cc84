/*
 * Holds eight graph name strings as public constants so that code comparing or showing graph names
 * uses one fixed spelling.
 */
namespace Agilent.SA.Measurements.QpskEvm
{
    public class NameStringErrorGraph
    {
        /// <summary>
        /// Const values are copied into referencing assemblies at compile time, so changing one
        /// also needs those assemblies rebuilt.
        /// </summary>
        public const string MagErrorGraph = "Mag Error";
        public const string PhaseErrorGraph = "Phase Error";
        public const string EvmGraph = "EVM";
        public const string PolarGraph = "I/Q Measured Polar Graph";
        public const string CdpGraph = "Code Domain Power Graph";
        public const string PeakCdeGraph = "Peak CDE Graph";
        public const string EvmSlotGraph = "EVM Slot";
        public const string FreqErrorGraph = "Freq Error Graph";
    }
}
