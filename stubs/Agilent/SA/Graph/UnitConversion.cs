// Stand-in for the host graph's y unit conversion: the unit a graph's y values are shown in.
namespace Agilent.SA.Graph {
    public class UnitConversion {
        public YUnitType CurrentUnit { get; set; }
    }
}
