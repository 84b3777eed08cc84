// Stand-in for the host's ISetting: a setting (a parameter or a parameter array) known by its key.
namespace Keysight.SA.Data {
    public interface ISetting {
        string Key { get; }
    }
}
