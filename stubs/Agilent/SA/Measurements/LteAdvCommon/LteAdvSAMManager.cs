// Stand-in for the host's LTE-Advanced summary (SAM) manager of a measurement.
namespace Agilent.SA.Measurements.LteAdvCommon {
    public class LteAdvSAMManager : SAMManager {
    }
}
