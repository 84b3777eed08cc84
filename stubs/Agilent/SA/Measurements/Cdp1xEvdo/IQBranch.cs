// Stand-in for the host's 1xEV-DO forward link I/Q branch choice. Mono names the value of I and Branch_I (ToString) by the
// second name written.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum IQBranch {
        Branch_I,
        I = Branch_I,
        Q,
    }
}
