// Stand-in for the host's save/recall side of the state manager: a preset of the given kind.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Serialize {
    public interface ISaveRecall {
        void Preset(PresetType type);
    }
}
