// Stand-in for the host's VSA PhNoiseOptHwParmType enum: the phase noise optimization choices.
namespace Agilent.SA.Measurements.VSA {
    public enum PhNoiseOptHwParmType {
        CloseIn,
        FastTuning,
        WideOffset,
    }
}
