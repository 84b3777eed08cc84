// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMAUplinkBurstType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMAUplinkBurstType { Amc, Cqich, Ack }
}
