// Stand-in for the host framework's Agilent.SA.GpsaEngine.GpsaEngine (not part of this product's source).
namespace Agilent.SA.GpsaEngine {
    public class GpsaEngine {
    }
}
