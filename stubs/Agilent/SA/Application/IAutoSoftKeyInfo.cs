// Stand-in for the host's IAutoSoftKeyInfo: an immediate-action key that also shows an Auto state.
namespace Agilent.SA.Application {
    public interface IAutoSoftKeyInfo : IImmediateActionSoftKeyInfo {
        bool Auto { get; set; }
        Keysight.SA.Data.IBooleanParameter SelectedBooleanParameter { get; set; }
    }
}
