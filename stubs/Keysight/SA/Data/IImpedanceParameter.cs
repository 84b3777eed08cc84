// Stand-in for the host's IImpedanceParameter: the input impedance (ohms) used to convert amplitude units.
namespace Keysight.SA.Data {
    public interface IImpedanceParameter : IDoubleParameter {
    }
}
