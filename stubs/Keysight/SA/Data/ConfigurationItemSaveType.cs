// Stand-in for the host's configuration item save type: a setting that is saved and recalled with the instrument state.
namespace Keysight.SA.Data {
    public enum ConfigurationItemSaveType {
        State,
    }
}
