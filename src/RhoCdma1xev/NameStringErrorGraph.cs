/*
 * Holds the display names of the Rho CDMA 1xEV result graphs as constants. The chip power and I/Q
 * waveform controls pass their entries when they build their time-domain graphs.
 */
namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Defines strings used to name the Graphs on the display
    /// </summary>
    public class NameStringErrorGraph
    {
        public const string MagErrorGraph = "Mag Error";
        public const string PhaseErrorGraph = "Phase Error";

        public const string EvmGraph = "EVM";
        public const string PolarGraph = "I/Q Measured Polar Graph";
        public const string ChipPowerGraph = "Chip Power Graph";
        public const string CdpGraph = "Code Domain Power Graph";
        public const string IQWaveformGraph = "I/Q Waveform Graph";
        public const string EvmSlotGraph = "EVM Slot";
    }

}
