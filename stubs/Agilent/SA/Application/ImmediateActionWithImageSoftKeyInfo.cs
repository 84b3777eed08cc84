// Stand-in for the host's immediate-action key with an image: kept image, same press as an immediate action.
namespace Agilent.SA.Application {
    public class ImmediateActionWithImageSoftKeyInfo : ImmediateActionSoftKeyInfo, IImmediateActionWithImageSoftKeyInfo {
    }
}
