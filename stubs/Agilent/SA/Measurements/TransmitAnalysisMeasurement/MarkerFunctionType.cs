// Stand-in for the host's transmit analysis marker functions: off, noise (normal), band power and band density, under the names
// the marker menu writes and the ones the spectrum's marker readout reads (occupied, channel and channel power density).
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum MarkerFunctionType {
        Off,
        Normal,
        BandPower,
        BandDensity,
        Occupied = Normal,
        Channel = BandPower,
        ChannelPowerDensity = BandDensity,
    }
}
