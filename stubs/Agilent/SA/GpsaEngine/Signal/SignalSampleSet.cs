// Stand-in for the host's set of a signal's samples (named by the power vs time graphs, which take nothing from it).
namespace Agilent.SA.GpsaEngine.Signal {
    public class SignalSampleSet {
    }
}
