// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMAZoneAMCType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMAZoneAMCType { Ampsk, Gmsk, Hsdpa }
}
