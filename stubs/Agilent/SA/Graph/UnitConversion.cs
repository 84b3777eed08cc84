// Stand-in for the host's unit conversion object that a graph's designer code creates and hands to the graph.
namespace Agilent.SA.Graph {
    public class UnitConversion : YUnitConversion {
    }
}
