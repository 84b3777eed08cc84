// Stand-in for the host's cdma2000 rho polar graph drawing: vectors and constellation points, vectors
// only, or points only (with the other names the code gives them).
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum VecConstlnEnum {
        VecAndConst,
        Vec,
        Constl,
        Both = VecAndConst,
        Vector = Vec,
        Constellation = Constl,
    }
}
