// Stand-in for the host framework's Keysight.SA.Data.IParameter (not part of this product's source).
namespace Keysight.SA.Data {
    public interface IParameter {
    }
}
