// Stand-in for the host's W-CDMA licence kinds (the checks always answer not licensed).
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum WCDMAType {
        WCDMA_BTS,
        RhoWcdma,
        EET,
        EVM_MIN,
    }
}
