// Stand-in for the host's ISoftPanelInfo: a soft-key menu, as one panel hands itself to the next.
namespace Agilent.SA.Application {
    public interface ISoftPanelInfo {
    }
}
