// Stand-in for the host's ACP filter bandwidth: where the Gaussian resolution filter's bandwidth is taken (3 dB or 6 dB down).
namespace Agilent.SA.Measurements.Acpr {
    public enum FilterBW {
        ThreeDB,
        SixDB,
        Minus3dB = ThreeDB,
        Minus6dB = SixDB,
        Gaussian3db = ThreeDB,
        Gaussian6db = SixDB,
    }
}
