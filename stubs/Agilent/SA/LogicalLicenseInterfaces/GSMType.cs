// Stand-in for the host's GSM licence kinds (the checks always answer not licensed).
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum GSMType {
        Basic,
        Premium,
        GSM,
        GSM_ML,
    }
}
