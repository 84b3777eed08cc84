// Stand-in for the host framework's Keysight.SA.Data.IDoubleParameterArray (not part of this product's source).
namespace Keysight.SA.Data {
    public interface IDoubleParameterArray {
    }
}
