// Stand-in for the host's SAListParameterArray<T>: result arrays by index (one per trace), each an SAListParameter<T>.
namespace Keysight.SA.Data {
    public class SAListParameterArray<T> : ParameterArray<SAListParameter<T>> {
        public SAListParameterArray(string name, int count) : base(name, count, n => new SAListParameter<T>(n)) {
        }
    }
}
