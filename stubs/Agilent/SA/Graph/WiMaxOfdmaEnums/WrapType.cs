// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum WrapType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum WrapType { None, WrapOff, WrapOn, Full }
}
