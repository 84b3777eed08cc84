// Stand-in for the host's marker peak search: moves a marker to the highest, lowest or next point of its trace.
namespace Agilent.SA.Measurements {
    public class PeakSearchHandlerBase {
    }
}
