// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum UplinkBurstType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum UplinkBurstType { Ctc, Amc, Cqich, Ack, StcMatrixA, StcMatrixB, DataFec }
}
