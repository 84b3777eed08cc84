// Stand-in for the measurement engine's WiMAX OFDMA map enum VsaOFDMADownlinkZoneStcType: the members the code names.
namespace Agilent.SA.Measurements {
    public enum VsaOFDMADownlinkZoneStcType { None, Ostbc, Cltd, Mimo, Beamforming, Stc2X1, Stc3X1, Stc4X1 }
}
