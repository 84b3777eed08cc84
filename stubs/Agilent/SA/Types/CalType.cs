// Stand-in for the noise figure engine's CalType enum: which calibration the measurement applies.
namespace Agilent.SA.Types {
    public enum CalType {
        Internal,
        User,
        Manual,
        External,
    }
}
