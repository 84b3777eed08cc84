// Stand-in for the host's IOneOfNSelectionSoftKeyInfo: a choice key that writes its ButtonData to the parameter of its one-of-N list.
namespace Agilent.SA.Application {
    public interface IOneOfNSelectionSoftKeyInfo : IImmediateActionSoftKeyInfo, IOneOfNSelectionInfo {
    }
}
