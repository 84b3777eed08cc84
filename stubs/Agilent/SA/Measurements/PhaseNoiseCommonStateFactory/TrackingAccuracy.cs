// Stand-in for the host's phase noise signal tracking accuracy: the choices of the Accuracy menu.
namespace Agilent.SA.Measurements.PhaseNoiseCommonStateFactory {
    public enum TrackingAccuracy {
        High,
        Medium,
        Low,
    }
}
