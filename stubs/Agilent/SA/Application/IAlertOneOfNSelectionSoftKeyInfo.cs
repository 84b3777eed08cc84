// Stand-in for the host's IAlertOneOfNSelectionSoftKeyInfo: a one-of-N choice that the host confirms first (taken as confirmed here).
namespace Agilent.SA.Application {
    public interface IAlertOneOfNSelectionSoftKeyInfo : IOneOfNSelectionSoftKeyInfo, IAlertImmediateActionSoftKeyInfo {
    }
}
