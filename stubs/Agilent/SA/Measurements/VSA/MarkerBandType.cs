// Stand-in for the host's VSA marker band function enum: off, band power or band density.
namespace Agilent.SA.Measurements.VSA {
    public enum MarkerBandType {
        Off,
        Power,
        Density,
        BandDensity,
        BandPower
    }
}
