// Stand-in for the host's 1xEV-DO reverse link rho polar graph drawing: lines and dots, lines only or dots only.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum VecConstlnEnum {
        LinePlusDots,
        Line,
        Dots,
    }
}
