// Stand-in for the host's command of a summary (SAM) command table that runs an action for one numeric suffix and one argument.
using System;

namespace Agilent.SA.InstInterfaces {
    public class OneDimensionalImmediateScpiCommandWithOneArg<T> {
        public OneDimensionalImmediateScpiCommandWithOneArg(string name, Action<int, T> callback) {
            Name = name;
            CallbackDelegate = callback;
        }

        public string Name { get; private set; }
        public Action<int, T> CallbackDelegate { get; private set; }
    }
}
