// Stand-in for the host's 1xEV-DO rho polar graph drawing: vector and constellation, vector only or constellation only.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum VecConstlnEnum {
        Both,
        Vector,
        Constellation,
    }
}
