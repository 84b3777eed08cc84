// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMADownlinkBurstType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMADownlinkBurstType { Idle, Ctc, Amc }
}
