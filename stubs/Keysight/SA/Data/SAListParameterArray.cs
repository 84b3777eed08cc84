// Stand-in for the host's SAListParameterArray<T>: result lists by index (one per trace or result table).
namespace Keysight.SA.Data {
    public class SAListParameterArray<T> : ParameterArray<SAListParameter<T>> {
        public SAListParameterArray(string name, int count) : base(name, count, n => new SAListParameter<T>(n)) {
        }
    }
}
