// Stand-in for the host's ISwitchableParameterArray: switchable parameters by index (marker Y container, ...).
namespace Keysight.SA.Data {
    public interface ISwitchableParameterArray {
        int Size { get; }
        ISwitchableParameter this[int index] { get; }
    }
}
