// Stand-in for the host's IImmediateActionWithImageSoftKeyInfo: an immediate-action key drawn with an image.
namespace Agilent.SA.Application {
    public interface IImmediateActionWithImageSoftKeyInfo : IImmediateActionSoftKeyInfo {
    }
}
