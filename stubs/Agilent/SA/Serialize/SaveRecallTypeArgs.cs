// Stand-in for the host's SaveRecallTypeArgs: the event data of a preset or recall, its SaveRecallType.
using System;

namespace Agilent.SA.Serialize {
    public class SaveRecallTypeArgs : EventArgs {
        public SaveRecallTypeArgs(SaveRecallType type) {
            Type = type;
        }

        public SaveRecallType Type { get; private set; }
    }
}
