// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMAUplinkZoneType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMAUplinkZoneType { Full, AafrPusc, Optional }
}
