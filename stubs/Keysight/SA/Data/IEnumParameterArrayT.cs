// Stand-in for the host's IEnumParameterArray<T>: enum settings by index, typed by their enum.
namespace Keysight.SA.Data {
    public interface IEnumParameterArray<T> : IEnumParameterArray {
        new IEnumParameter<T> this[int index] { get; }
    }
}
