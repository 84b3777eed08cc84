// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum DownlinkStcMatrix: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum DownlinkStcMatrix { None, MatrixA, MatrixB }
}
