// Stand-in for the host's MarkerMode enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum MarkerMode {
        Off,
        Fixed,
        Reference,
        Normal,
        Delta,
        OFF,
        REFERENCE,
        DELTA,
        DeltaMarker,
        NoiseMarker
    }
}
