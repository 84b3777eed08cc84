// Stand-in for the host's ImpedanceParameter: holds an impedance in ohms within its limits.
namespace Keysight.SA.Data {
    public class ImpedanceParameter : NumericParameter<double>, IImpedanceParameter {
        public ImpedanceParameter(string name, double value, double min, double max) : base(name, value, min, max, "Ohm") {
        }
    }
}
