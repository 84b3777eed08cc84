// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMAUplinkBurstStcMode: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMAUplinkBurstStcMode { None, StcMatrixA, StcMatrixB }
}
