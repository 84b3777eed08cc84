// Stand-in for the host's cdma2000 rho view choice: the I/Q polar, I/Q error and power, timing and
// phase views.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum ViewSelect {
        Polar,
        IqError,
        TimingPhase,
        IqPolar = Polar,
        PowerTiming = TimingPhase,
    }
}
