// Stand-in for the engine's transmit power measurement methods: the burst is taken above the threshold
// level, over the measured burst width, or as one time slot (TD-SCDMA); the panels name them in several ways.
namespace Agilent.SA.Measurements.TxPower {
    public enum MeasMethod {
        AboveThreshold,
        BurstWidth,
        SINGLE_TIME_SLOT,
        Sweeptime,
        Normal = AboveThreshold,
        ABOVE_TESH = AboveThreshold,
        pa_ctrl_above_threshold = AboveThreshold,
        SpecifiedBurstWidth = BurstWidth,
        MEAS_BURST = BurstWidth,
        pa_ctrl_measured_burst_width = BurstWidth,
        pa_ctrl_single_time_slot = SINGLE_TIME_SLOT,
        AbsolutePowerThreshold = AboveThreshold,
        UserTimingDuration = BurstWidth,
    }
}
