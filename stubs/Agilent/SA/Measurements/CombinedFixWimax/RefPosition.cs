// Stand-in for the host's reference position of the combined fixed WiMAX envelope's Y axis: top, center or bottom.
namespace Agilent.SA.Measurements.CombinedFixWimax {
    public enum RefPosition {
        RefLevelPosTop,
        RefLevelPosCenter,
        RefLevelPosBottom
    }
}
