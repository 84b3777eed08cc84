// Stand-in for the host's fan-out key: a one-of-N branch key (see OneOfNBranchSoftKeyInfo).
namespace Agilent.SA.Application {
    public class OneOfNFanoutSoftKeyInfo : OneOfNBranchSoftKeyInfo, IOneOfNFanoutSoftKeyInfo {
    }
}
