// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum AmcType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum AmcType { Ampsk, Gmsk, Hsdpa }
}
