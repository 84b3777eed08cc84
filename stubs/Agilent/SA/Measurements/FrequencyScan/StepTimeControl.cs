// Stand-in for the host's StepTimeControl choices of the FrequencyScan measurement: whether a range's step and time settings are given as step size and dwell time or as scan points and scan time.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum StepTimeControl {
        StepSizeDwellTime,
        ScanTimePoints,
        Dwell,
        DynamicRange,
        EachStepTime,
        Global,
        None,
        StepTimeControl_AutoStep,
        Stepcount,
        Time,
    }
}
