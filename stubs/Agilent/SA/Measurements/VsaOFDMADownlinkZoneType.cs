// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMADownlinkZoneType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMADownlinkZoneType { Conventional, ConventionalMatrixA, StcMatrixA, StcMatrixB, DL_PUSC1 }
}
