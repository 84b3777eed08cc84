// Stand-in for the host's W-CDMA licence kinds (the checks always answer not licensed).
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum WCDMAType {
        RhoWcdma,
        WCDMA_BTS,
        EET,
        EVM_MIN,
    }
}
