// Stand-in for the host's state manager: a preset is handed to whoever joined PresetRequested (the host joins its measurement's preset).
using System;

namespace Agilent.SA.InstInterfaces {
    public class StateManager : IStateManager, Agilent.SA.Serialize.ISaveRecall {
        public event Action<PresetType> PresetRequested;

        public void Preset(PresetType type) {
            PresetRequested?.Invoke(type);
        }
    }
}
