// Stand-in for the host's IOneOfNFanoutSoftKeyInfo: a one-of-N choice that also opens (fans out to) a panel and shows its readback.
namespace Agilent.SA.Application {
    public interface IOneOfNFanoutSoftKeyInfo : IOneOfNBranchSoftKeyInfo {
    }
}
