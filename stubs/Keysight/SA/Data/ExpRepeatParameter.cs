// Stand-in for the host's average mode parameter: exponential (running) or repeat (restart each count) averaging.
namespace Keysight.SA.Data {
    public class ExpRepeatParameter : EnumParameter {
        public enum ExpRepeat {
            Exponential,
            Repeat,
            Exp = Exponential,
            Averaging = Exponential,
            Single = Repeat,
        }

        public ExpRepeatParameter(string name, ExpRepeat value) : base(name, typeof(ExpRepeat), value) {
        }
    }
}
