// Stand-in for the host's switchable parameter: a number shown as one of several kinds (the active index) with
// the unit text it is given.
namespace Keysight.SA.Data {
    public class SwitchableParameter : DoubleParameter, ISwitchableParameter {
        public SwitchableParameter(string name) : base(name, double.NaN, double.MinValue, double.MaxValue) {
        }

        public IParameter ActiveParameter { get { return this; } }

        public int ActiveParameterIndex { get; set; }
    }
}
