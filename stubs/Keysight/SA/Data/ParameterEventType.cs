// Stand-in for the host's parameter event kinds, by which an event connection is named.
namespace Keysight.SA.Data {
    public enum ParameterEventType {
        ValueChanged,
    }
}
