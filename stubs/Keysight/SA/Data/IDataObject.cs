// Stand-in for the host framework's Keysight.SA.Data.IDataObject (not part of this product's source).
namespace Keysight.SA.Data {
    public interface IDataObject {
    }
}
