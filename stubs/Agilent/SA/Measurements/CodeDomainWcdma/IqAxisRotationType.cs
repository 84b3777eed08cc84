// Stand-in for the host's W-CDMA code domain IqAxisRotationType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum IqAxisRotationType {
        Deg0,
        Minus135,
        Minus45,
        Minus90,
        Plus135,
        Plus180,
        Plus45,
        Plus90,
        Rot0Deg,
        Rot135Deg,
        Rot180Deg,
        Rot45Deg,
        Rot90Deg,
        RotMinus135Deg,
        RotMinus45Deg,
        RotMinus90Deg,
    }
}
