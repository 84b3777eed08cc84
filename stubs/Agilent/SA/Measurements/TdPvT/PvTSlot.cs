// Stand-in for the host's TD-SCDMA power vs time region names: the time slots and the pilot and guard periods of a subframe.
namespace Agilent.SA.Measurements.TdPvT {
    public enum PvTSlot {
        TS0,
        DwPTS,
        GP,
        UpPTS,
        TS1,
        TS2,
        TS3,
        TS4,
        TS5,
        TS6,
    }
}
