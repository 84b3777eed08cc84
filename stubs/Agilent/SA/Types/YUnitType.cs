// Stand-in for the host's Y axis unit of a graph: the amplitude unit its values and readouts are shown in.
namespace Agilent.SA.Types {
    public enum YUnitType {
        dBm,
        dBmV,
        dBuV,
        dBuA,
        V,
        W,
        A,
        dB,
        dBmA,
        dBpW,
        dBuVm,
        dBuAm,
        dBpT,
        dBG,
        dBc,
        DBc_Hz,
        Dbm,
        Log,
        PowerAbs,
        percent,
        Percent,
        Watt,
        Volt,
        Hz,
    }
}
