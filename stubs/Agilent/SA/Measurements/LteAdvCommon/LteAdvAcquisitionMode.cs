// Stand-in for the LTE-Advanced measurements' acquisition mode enum: the choices the code names.
namespace Agilent.SA.Measurements.LteAdvCommon {
    public enum LteAdvAcquisitionMode {
        Synchronous,
        Sequenced,
    }
}
