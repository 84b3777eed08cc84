// Stand-in for the host's INumericParameter<T>: a number of type T kept within its limits.
namespace Keysight.SA.Data {
    public interface INumericParameter<T> : INumericParameter {
        new T MinValue { get; set; }
        new T MaxValue { get; set; }
    }
}
