// Stand-in for the host's 1xEV-DO power vs time root views: the root view switch's choices.
namespace Agilent.SA.Measurements.PvT1xev {
    public enum RootViewSelect {
        Burst,
        RiseAndFall,
    }
}
