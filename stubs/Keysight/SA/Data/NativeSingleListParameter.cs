// Stand-in for the host's native single-precision list parameter: a measurement result held as an array of floats (a trace).
namespace Keysight.SA.Data {
    public class NativeSingleListParameter : Parameter<float[]> {
        public NativeSingleListParameter(string name) : base(name, new float[0]) {
        }

        protected override float[] Coerce(float[] value) { return value ?? new float[0]; }
    }
}
