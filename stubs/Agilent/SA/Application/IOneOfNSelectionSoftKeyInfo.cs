// Stand-in for the host framework's Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo (not part of this product's source).
namespace Agilent.SA.Application {
    public interface IOneOfNSelectionSoftKeyInfo {
    }
}
