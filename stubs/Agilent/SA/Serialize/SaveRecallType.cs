// Stand-in for the host's SaveRecallType flags: what kind of preset, recall or log-on a state went through.
using System;

namespace Agilent.SA.Serialize {
    [Flags]
    public enum SaveRecallType {
        None = 0,
        MeasPreset = 1,
        ModePreset = 2,
        ModeRecallFinish = 4,
        LogOnFinished = 8,
        NotIncludedInSaveRecall = 16,
    }
}
