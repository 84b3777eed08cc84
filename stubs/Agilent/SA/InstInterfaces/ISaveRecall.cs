// Stand-in for the host's save/recall side of the state manager: a preset of the given kind.
namespace Agilent.SA.InstInterfaces {
    public interface ISaveRecall {
        void Preset(PresetType type);
    }
}
