// Stand-in for the host framework's Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo (not part of this product's source).
namespace Agilent.SA.Application {
    public interface IOneOfNSelectionBranchSoftKeyInfo {
    }
}
