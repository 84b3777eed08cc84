// Stand-in for the host's IStateManager: presets the instrument state.
namespace Agilent.SA.InstInterfaces {
    public interface IStateManager {
        void Preset(PresetType type);
    }
}
