using System;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Payload for an XDeltaChanged event; the value is fixed at construction because the field is
    /// readonly, so handlers can't alter it for later subscribers.
    /// </summary>
    public class XDeltaChangedEventArgs : EventArgs
    {
        /// <summary>
        /// the x delta of the limit change graph
        /// </summary>
        public readonly double XDelta;

        /// <summary>
        /// Construct EventArgs for XDeltaChanged event
        /// </summary>
        /// <param name="x">the x delta of the limit change graph</param>
        public XDeltaChangedEventArgs(double x)
        {
            XDelta = x;
        }
    }

    /// <summary>
    /// Captions are const, so callers compile the text into their own code; changing one requires
    /// rebuilding those callers.
    /// </summary>
    public class NameStringErrorGraph
    {
        #region error graph name strings
        public const string MagErrorGraph = "Mag Error";
        public const string PhaseErrorGraph = "Phase Error";
        public const string EvmGraph = "EVM";
        public const string PolarGraph = "I/Q Measured Polar Graph";
        public const string ChipPowerGraph = "Chip Power Graph";
        public const string CdpGraph = "Code Domain Power Graph";
        public const string IQWaveformGraph = "I/Q Waveform Graph";
        public const string EvmSlotGraph = "EVM Slot";

        #endregion error graph name strings
    }
}
