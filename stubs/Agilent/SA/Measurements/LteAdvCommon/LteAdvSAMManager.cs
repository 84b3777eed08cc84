// Stand-in for the host's LTE-Advanced summary (SAM) manager of a measurement: the carrier whose parameter set it shows.
namespace Agilent.SA.Measurements.LteAdvCommon {
    public class LteAdvSAMManager : SAMManager {
        public LteAdvComponentCarrier CurrentSet { get; set; }
    }
}
