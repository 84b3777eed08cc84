// Stand-in for the host graph's unit conversion that a designer hands a graph: the Y unit conversion.
namespace Agilent.SA.Graph {
    public class UnitConversion : YUnitConversion {
        /// <summary>The input impedance (ohms) the designer gives (kept).</summary>
        public double InputZ { get; set; }
    }
}
