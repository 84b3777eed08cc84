// Stand-in for the host's instrument configuration ResponseType; the panel that names it uses none of its members.
namespace Keysight.SA.InstConfInterfaces {
    public enum ResponseType {
    }
}
