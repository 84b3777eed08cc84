// Stand-in for the host's EnumParameterArray<T>: enum settings of the enum T by index; starts empty until Size is set.
namespace Keysight.SA.Data {
    public class EnumParameterArray<T> : EnumParameterArray where T : struct {
        public EnumParameterArray(EnumMemberInfoHashtable members, bool enabled) : base(null, 0, typeof(T), default(T)) {
        }

        public EnumParameterArray(string name, int count, T value) : base(name, count, typeof(T), value) {
        }
    }
}
