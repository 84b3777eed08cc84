// Stand-in for the host's INumericParameter<T>: a number parameter of type T with its limits.
namespace Keysight.SA.Data {
    public interface INumericParameter<T> : INumericParameter {
        T MinValue { get; set; }
        T MaxValue { get; set; }
    }
}
