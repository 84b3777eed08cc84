// Stand-in for the host's IBranchInfo: a key that opens a panel when pressed.
namespace Agilent.SA.Application {
    public interface IBranchInfo {
        SoftPanelActivationInfo BranchContext { get; set; }
    }
}
