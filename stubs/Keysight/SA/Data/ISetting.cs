// Stand-in for the host's ISetting: a setting known by its key (each parameter is one).
namespace Keysight.SA.Data {
    public interface ISetting {
        string Key { get; set; }
    }
}
