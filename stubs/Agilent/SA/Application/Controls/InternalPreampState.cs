// Stand-in for the host's internal preamp choice of the preamp panel's buttons: off, low band, full range.
namespace Agilent.SA.Application.Controls {
    public enum InternalPreampState {
        Off,
        Low,
        Full
    }
}
