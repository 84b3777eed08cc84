// Stand-in for the host's shared string resource kinds (named by an alias of the disturbance analyzer's result control; no member is read).
namespace Agilent.SA.Instrument.Shared.Strings {
    public enum ResourceType {
    }
}
