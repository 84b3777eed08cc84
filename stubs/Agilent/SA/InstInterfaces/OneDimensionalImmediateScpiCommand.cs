// Stand-in for the host's command of a summary (SAM) command table that runs an action for one numeric suffix.
using System;

namespace Agilent.SA.InstInterfaces {
    public class OneDimensionalImmediateScpiCommand {
        public OneDimensionalImmediateScpiCommand(string name, Action<int> callback) {
            Name = name;
            CallbackDelegate = callback;
        }

        public string Name { get; private set; }
        public Action<int> CallbackDelegate { get; private set; }
    }
}
