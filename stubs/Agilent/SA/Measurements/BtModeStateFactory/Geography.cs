// Stand-in for the host's Bluetooth geography choice: the regions whose channel plans differ.
namespace Agilent.SA.Measurements.BtModeStateFactory {
    public enum Geography {
        Others,
        French,
        Japan,
        USA_CHINA,
        BR_EDR,
    }
}
