// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum DataModFmt: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum DataModFmt { None, Unspecified, Qpsk, Qam16, Qam64 }
}
