// Stand-in for the host's 1xEV-DO power vs time result generator: whether the last capture held a burst.
namespace Agilent.SA.Measurements.PvT1xev {
    public class PvTResults {
        public bool LastBurstFound { get; set; }
    }
}
