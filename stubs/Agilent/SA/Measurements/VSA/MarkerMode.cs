// Stand-in for the host's VSA marker mode enum, as the VSA screens (namespace Agilent.SA.Measurements.VSA.*) name it: off, a position (normal) marker, delta or fixed.
namespace Agilent.SA.Measurements.VSA {
    public enum MarkerMode {
        Off,
        Normal,
        Delta,
        Fixed,
        Position = Normal,
        On = Normal,
        NormalOrActive = Normal,
    }
}
