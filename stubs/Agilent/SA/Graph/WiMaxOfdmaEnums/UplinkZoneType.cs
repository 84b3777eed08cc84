// Stand-in for the host's WiMAX OFDMA zone and burst map graph enum UplinkZoneType: the members the code names.
namespace Agilent.SA.Graph.WiMaxOfdmaEnums {
    public enum UplinkZoneType { Full, AafrPusc, Optional, Partial }
}
