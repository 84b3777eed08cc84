// Stand-in for the host's FDD LTE-Advanced licence features (what a licence check asks for).
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum FddLteAdvType {
        FddLteAdv, FddLteAdvSup, FddLteM2M, Library, Lte10, Measure, eMTCLibrary,
    }
}
