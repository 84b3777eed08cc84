// Stand-in for the host's IOfdmaMapContainer: an application that holds an OFDMA zone and burst map (its import panel offers the map).
namespace Agilent.SA.Application {
    public interface IOfdmaMapContainer {
    }
}
