// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMAWrapType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMAWrapType { WrapOff, WrapOn }
}
