// Stand-in for the host's presentation service: which user interface the instrument shows.
namespace Agilent.SA.InstInterfaces {
    public interface IPresentation {
        UiType CurrentPresentation { get; }
    }
}
