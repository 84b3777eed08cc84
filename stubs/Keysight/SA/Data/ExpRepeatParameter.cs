// Stand-in for the host's exponential/repeat average mode parameter.
namespace Keysight.SA.Data {
    public class ExpRepeatParameter : EnumParameter {
        public enum ExpRepeat {
            Exp,
            Repeat
        }

        public ExpRepeatParameter(string name, ExpRepeat value) : base(name, typeof(ExpRepeat), value) {
        }
    }
}
