// Stand-in for the host's IParameter<T>: a parameter whose value has the type T.
namespace Keysight.SA.Data {
    public interface IParameter<T> : IParameter {
        new T Value { get; set; }
        T PreviousValue { get; }
        /// <summary>The value a preset restores.</summary>
        T DefaultValue { get; set; }
    }
}
