// Stand-in for the host's 1xEV-DO power vs time region views: the region view switch's choices.
namespace Agilent.SA.Measurements.PvT1xev {
    public enum RegionViewSelect {
        BurstRfEnvelope_Region_All,
    }
}
