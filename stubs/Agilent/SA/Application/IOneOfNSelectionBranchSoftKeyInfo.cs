// Stand-in for the host's IOneOfNSelectionBranchSoftKeyInfo: a one-of-N choice that also opens a panel.
namespace Agilent.SA.Application {
    public interface IOneOfNSelectionBranchSoftKeyInfo : IBranchSoftKeyInfo, IOneOfNSelectionInfo {
        Agilent.SA.AppCommon.SoftKey CreateSoftKey();
    }
}
