// Stand-in for the host framework's Agilent.SA.InstInterfaces.AverageType (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class AverageType {
    }
}
