// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum DownlinkZoneType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum DownlinkZoneType { Conventional, ConventionalMatrixA, StcMatrixA, StcMatrixB, Full, Partial }
}
