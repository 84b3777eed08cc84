// Stand-in for the host's VSA marker mode enum, as the VSA soft panels (namespace Agilent.SA.UI.VSA.Common) name it; same values as Agilent.SA.Measurements.VSA.MarkerMode.
namespace Agilent.SA.UI.VSA.Common {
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
