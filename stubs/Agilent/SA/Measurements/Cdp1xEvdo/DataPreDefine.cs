// Stand-in for the host's 1xEV-DO reverse link predefined data channel modulation of the subtype 2 and 3 traffic.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum DataPreDefine {
        OFF,
        B4,
        Q4Q2,
        Q2,
        E4E2,
        MAC,
    }
}
