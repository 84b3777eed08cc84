// Stand-in for the host's VSA MarkerBandCalc enum: the marker band calculation choices.
namespace Agilent.SA.Measurements.VSA {
    public enum MarkerBandCalc {
        RMS,
        Mean,
    }
}
