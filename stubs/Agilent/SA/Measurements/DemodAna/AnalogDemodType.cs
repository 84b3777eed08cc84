// Stand-in for the analog demodulation measurement's demodulation types.
namespace Agilent.SA.Measurements.DemodAna {
    public enum AnalogDemodType { AM, FM, PM }
}
