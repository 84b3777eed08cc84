// Stand-in for the host's ISwitchableParameterArray: switchable parameters by index (marker Y container, ...).
namespace Keysight.SA.Data {
    public interface ISwitchableParameterArray {
        ISwitchableParameter this[int index] { get; }
    }
}
