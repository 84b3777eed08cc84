// Stand-in for the host's switchable parameter: one of several parameters, the active one chosen by an index.
namespace Keysight.SA.Data {
    public interface ISwitchableParameter {
        IParameter ActiveParameter { get; }
    }
}
