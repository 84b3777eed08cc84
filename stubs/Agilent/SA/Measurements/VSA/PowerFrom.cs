// Stand-in for the engine's VSA power calculation choice: the power from the modulation or from the full signal.
namespace Agilent.SA.Measurements.VSA {
    public enum PowerFrom {
        Modulation,
        FullSignal,
    }
}
