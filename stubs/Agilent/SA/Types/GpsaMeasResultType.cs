// Stand-in for the host's GpsaMeasResultType enum: the swept SA's result tables that Export Data, Meas Results saves.
namespace Agilent.SA.Types {
    public enum GpsaMeasResultType {
        // From 1, as the Meas Results menu's keys carry them (its first key, Peak Table, is 1).
        PeakTable = 1,
        MarkerTable,
        Spectrogram,
        Density,
    }
}
