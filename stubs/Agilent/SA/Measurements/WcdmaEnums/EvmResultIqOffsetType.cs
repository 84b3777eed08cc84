// Stand-in for the host's EVM result I/Q offset choice: the standard's EVM, or the EVM with the I/Q offset excluded.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum EvmResultIqOffsetType {
        Std,
        Exclude,
    }
}
