// Stand-in for the host's unit conversion a graph is given at design time: a Y unit conversion set to a unit.
namespace Agilent.SA.Graph {
    public class UnitConversion : YUnitConversion {
    }
}
