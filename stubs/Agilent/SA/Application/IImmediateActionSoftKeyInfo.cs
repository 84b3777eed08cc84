// Stand-in for the host framework's Agilent.SA.Application.IImmediateActionSoftKeyInfo (not part of this product's source).
namespace Agilent.SA.Application {
    public interface IImmediateActionSoftKeyInfo {
    }
}
