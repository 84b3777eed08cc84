// Stand-in for the host framework's Agilent.SA.Application.ISoftKeyInfo (not part of this product's source).
namespace Agilent.SA.Application {
    public interface ISoftKeyInfo {
    }
}
