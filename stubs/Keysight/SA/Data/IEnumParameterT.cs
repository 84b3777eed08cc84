// Stand-in for the host's IEnumParameter<T>: an enum parameter typed by its enum.
namespace Keysight.SA.Data {
    public interface IEnumParameter<T> : IEnumParameter, IParameter<T> {
        // The member set, typed by its enum (hides the untyped value of both bases).
        new T Value { get; set; }
        new T DefaultValue { get; set; }
    }
}
