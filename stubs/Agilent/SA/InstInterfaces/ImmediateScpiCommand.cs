// Stand-in for the host's immediate command of a summary (SAM) command table: a named action run with its arguments.
using System;

namespace Agilent.SA.InstInterfaces {
    public class ImmediateScpiCommand {
        public ImmediateScpiCommand(string name, Delegate callback, params object[] args) {
            Name = name;
            CallbackDelegate = callback;
            CallbackArgs = args;
        }

        public string Name { get; private set; }
        public Delegate CallbackDelegate { get; private set; }
        public object[] CallbackArgs { get; private set; }
    }
}
