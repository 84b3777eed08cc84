// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum BurstAllocType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum BurstAllocType { Upper, Lower }
}
