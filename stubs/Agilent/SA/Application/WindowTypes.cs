// Stand-in for the host's soft panel window type a panel opens in.
namespace Agilent.SA.Application {
    public enum WindowTypes {
        Standard,
    }
}
