// Stand-in for the host's TDD LTE-Advanced licence features (what a licence check asks for).
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum TddLteAdvType {
        TddLteAdv, TddLteAdvSup, Lte10,
    }
}
