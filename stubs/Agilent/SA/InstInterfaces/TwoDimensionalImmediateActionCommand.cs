// Stand-in for the host's command of a summary (SAM) command table that runs an action for two numeric suffixes,
// active while both suffixes lie in their ranges.
using System;

namespace Agilent.SA.InstInterfaces {
    public class TwoDimensionalImmediateActionCommand {
        private readonly int _firstCount;
        private readonly int _secondCount;

        public TwoDimensionalImmediateActionCommand(string name, Action<int, int> callback, int firstCount, int secondCount) {
            Name = name;
            Callback = callback;
            _firstCount = firstCount;
            _secondCount = secondCount;
        }

        public string Name { get; private set; }
        public Action<int, int> Callback { get; private set; }
        public int FirstScpiIndex { get; set; }
        public int SecondScpiIndex { get; set; }
        public bool IsActive {
            get { return FirstScpiIndex >= 1 && FirstScpiIndex <= _firstCount && SecondScpiIndex >= 1 && SecondScpiIndex <= _secondCount; }
        }
    }
}
