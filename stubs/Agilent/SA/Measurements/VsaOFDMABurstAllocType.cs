// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMABurstAllocType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMABurstAllocType { Upper, Lower }
}
