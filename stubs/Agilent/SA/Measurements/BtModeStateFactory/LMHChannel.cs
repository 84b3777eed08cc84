// Stand-in for the host's Bluetooth low/mid/high channel choice.
namespace Agilent.SA.Measurements.BtModeStateFactory {
    public enum LMHChannel {
        Low,
        Mid,
        High,
    }
}
