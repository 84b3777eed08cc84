// Stand-in for the host's IAutoOneOfNSoftKeyInfo: a one-of-N branch key that also shows an Auto state.
namespace Agilent.SA.Application {
    public interface IAutoOneOfNSoftKeyInfo : IOneOfNBranchSoftKeyInfo {
        bool Auto { get; set; }
        Keysight.SA.Data.IBooleanParameter SelectedBooleanParameter { get; set; }
    }
}
