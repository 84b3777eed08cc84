// Stand-in for the host framework's Agilent.SA.InstInterfaces.IMarkerYParameter (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public interface IMarkerYParameter {
    }
}
