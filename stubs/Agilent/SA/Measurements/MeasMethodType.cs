// Stand-in for the host's MeasMethodType: the measurement methods.
namespace Agilent.SA.Measurements {
    public enum MeasMethodType {
        Normal,
        Fast,
    }
}
