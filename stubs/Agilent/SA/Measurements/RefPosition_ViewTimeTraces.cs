// Stand-in for the host's reference position of the time traces' X axis: left, center or right.
namespace Agilent.SA.Measurements {
    public enum RefPosition_ViewTimeTraces {
        RefLevelPosLeft,
        RefLevelPosCenter,
        RefLevelPosRight
    }
}
