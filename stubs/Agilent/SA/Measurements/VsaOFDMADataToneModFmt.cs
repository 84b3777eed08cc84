// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMADataToneModFmt: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMADataToneModFmt { Unspecified, Qpsk, Qam16, Qam64 }
}
