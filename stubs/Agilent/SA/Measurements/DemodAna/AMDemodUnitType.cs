// Stand-in for the analog demodulation measurement's AM result units (peak amplitude or percent).
namespace Agilent.SA.Measurements.DemodAna {
    public enum AMDemodUnitType { AmPeak, Percent }
}
