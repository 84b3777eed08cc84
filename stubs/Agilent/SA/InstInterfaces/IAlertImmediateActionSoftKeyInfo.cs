// Stand-in for the host framework's Agilent.SA.InstInterfaces.IAlertImmediateActionSoftKeyInfo (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public interface IAlertImmediateActionSoftKeyInfo {
    }
}
