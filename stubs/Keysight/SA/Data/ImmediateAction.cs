// Stand-in for the host's ImmediateAction: a named action of the measurement that a key runs through its callback.
using System;

namespace Keysight.SA.Data {
    public class ImmediateAction {
        public ImmediateAction(string name, Delegate callback) {
            Name = name;
            CallbackDelegate = callback;
        }

        public string Name { get; private set; }
        public Delegate CallbackDelegate { get; private set; }
        public bool Enabled { get; set; } = true;
        public string DisabledErrorMessage { get; set; }
    }
}
