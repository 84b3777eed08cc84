// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum DownlinkStcType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum DownlinkStcType { None, Ostbc, Cltd, Mimo, Beamforming }
}
