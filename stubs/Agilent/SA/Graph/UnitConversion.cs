// Stand-in for the host's unit conversion object a graph's designer hands it: a Y unit conversion.
namespace Agilent.SA.Graph {
    public class UnitConversion : YUnitConversion {
    }
}
