// Stand-in for the host's W-CDMA code domain IqAxisRotationType choices: the I/Q axis rotation of the second
// transmit antenna; the panel's names (Rot...) are the same rotations as the container's.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum IqAxisRotationType {
        Deg0,
        Plus45,
        Plus90,
        Plus135,
        Plus180,
        Minus135,
        Minus90,
        Minus45,
        Rot0Deg = Deg0,
        Rot45Deg = Plus45,
        Rot90Deg = Plus90,
        Rot135Deg = Plus135,
        Rot180Deg = Plus180,
        RotMinus135Deg = Minus135,
        RotMinus90Deg = Minus90,
        RotMinus45Deg = Minus45,
    }
}
