// Stand-in for the host's save/recall type of a parameter: SaveRecallType flags, given as flags or as their number.
namespace Agilent.SA.Serialize {
    public struct SaveRecallTypeValue {
        private readonly SaveRecallType _flags;

        private SaveRecallTypeValue(SaveRecallType flags) { _flags = flags; }

        public static implicit operator SaveRecallType(SaveRecallTypeValue v) { return v._flags; }
        public static implicit operator SaveRecallTypeValue(SaveRecallType flags) { return new SaveRecallTypeValue(flags); }
        /// <summary>A setting saved with the state has no flag of its own.</summary>
        public static implicit operator SaveRecallTypeValue(Keysight.SA.Data.ConfigurationItemSaveType type) { return new SaveRecallTypeValue(SaveRecallType.None); }
        /// <summary>An ignored parameter is kept out of save and recall.</summary>
        public static implicit operator SaveRecallTypeValue(Keysight.SA.Data.ParameterSaveRecallType type) { return new SaveRecallTypeValue(SaveRecallType.NotIncludedInSaveRecall); }
        public static implicit operator SaveRecallTypeValue(int flags) { return new SaveRecallTypeValue((SaveRecallType)flags); }

        public override string ToString() { return _flags.ToString(); }
    }
}
