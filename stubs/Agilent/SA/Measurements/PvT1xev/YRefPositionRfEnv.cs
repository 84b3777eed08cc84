// Stand-in for the host's 1xEV-DO power vs time y reference positions of the RF envelope graph.
namespace Agilent.SA.Measurements.PvT1xev {
    public enum YRefPositionRfEnv {
        Top,
        Center,
        Bottom,
    }
}
