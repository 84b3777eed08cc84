// Stand-in for the host's 1xEV-DO reverse link I/Q branch choice.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLIQBranch {
        I,
        Q,
        Combined,
    }
}
