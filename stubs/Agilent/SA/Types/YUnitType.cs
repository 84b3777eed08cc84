// Stand-in for the host's YUnitType: the unit of a graph's Y axis.
namespace Agilent.SA.Types {
    public enum YUnitType {
        dBm, dBmV, dBmA, W, V, A, dBuV, dBuA, dBpW, dBuVm, dBuAm, dBpT, dBG, dB, dBc, DBc_Hz, Dbm, Log, PowerAbs, percent, Percent, Watt, Volt,
    }
}
