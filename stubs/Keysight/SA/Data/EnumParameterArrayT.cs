// Stand-in for the host's EnumParameterArray<T>: enum settings of the enum T by index; starts empty until Size is set.
namespace Keysight.SA.Data {
    public class EnumParameterArray<T> : EnumParameterArray, IEnumParameterArray<T> where T : struct {
        public EnumParameterArray(EnumMemberInfoHashtable members, bool enabled) : this(null, 0, default(T)) {
        }

        public EnumParameterArray(string name, int count, T value) : base(name, count, n => new EnumParameter<T>(n, value)) {
        }

        /// <summary>An array not in any dictionary, each element starting at value; empty until Size is set.</summary>
        public static EnumParameterArray<T> EasyCreateEnumParameterArray(T value, bool enabled) {
            return new EnumParameterArray<T>(null, 0, value) { Enabled = enabled };
        }

        IEnumParameter<T> IEnumParameterArray<T>.this[int index] { get { return (EnumParameter<T>)this[index]; } }
    }
}
