// Stand-in for the engine's iDEN sub-channels of a wideband carrier: lower outer, lower inner, upper inner, upper outer.
namespace Agilent.SA.Measurements.Model.VSA {
    public enum IdenSubchan {
        LO,
        LI,
        RI,
        RO,
    }
}
