// Stand-in for the host's 1xEV-DO forward link I/Q branch choice.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum IQBranch {
        I,
        Q,
        Branch_I = I,
    }
}
