// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMADownlinkZoneStcMatrix: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMADownlinkZoneStcMatrix { None, MatrixA, MatrixB, MatrixC }
}
