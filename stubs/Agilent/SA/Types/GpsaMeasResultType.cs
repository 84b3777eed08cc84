// Stand-in for the host's GpsaMeasResultType enum: the swept SA's result tables that Export Data, Meas Results saves.
namespace Agilent.SA.Types {
    public enum GpsaMeasResultType {
        PeakTable,
        MarkerTable,
        Spectrogram,
        Density,
    }
}
