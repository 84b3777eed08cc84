// Stand-in for the host's engine signal (named by the power vs time graphs, which take nothing from it).
namespace Agilent.SA.GpsaEngine.Signal {
    public class Signal {
    }
}
