// Stand-in for the host's digital video EVM helpers (imported by the CMMB screen).
namespace Agilent.SA.Measurements.DigitalVideoEvm {
    public static class DvbtcEVMHelpers {
    }
}
