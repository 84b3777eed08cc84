// Stand-in for the host's 1xEV-DO reverse link rho I/Q polar drawing choice.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum Enum_RhoCdma1xev_Disp_IQPolarVecConstln {
        VecConstln,
        Vector,
        Constellation,
    }
}
