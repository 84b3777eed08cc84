// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum DownlinkBurstType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum DownlinkBurstType { Idle, Ctc, Amc, DataFec }
}
