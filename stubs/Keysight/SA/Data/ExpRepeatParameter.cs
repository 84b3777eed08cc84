// Stand-in for the host's ExpRepeatParameter: an enum parameter of the average mode (aliases are the other spellings the panels use).
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public class ExpRepeatParameter : EnumParameter, IExpRepeatParameter {
        public enum ExpRepeat {
            Exponential, Repeat,
            Exp = Exponential, EXP = Exponential, EXPONENTIAL = Exponential, Expon = Exponential, Averaging = Exponential,
            REPEAT = Repeat, Repet = Repeat, Single = Repeat, Rep = Repeat, REP = Repeat,
            AVG_EXP = Exponential, AVG_RPT = Repeat, RPT = Repeat, ExpRepeatAverage = Exponential, ExpRepeatRepeat = Repeat,
            RepeatAverage = Repeat, Repeated = Repeat,
            exp = Exponential,
            exponential = Exponential,
            repeat = Repeat,
            Expo = Exponential,
        }

        public ExpRepeatParameter(string name, ExpRepeat value) : base(name, typeof(ExpRepeat), value) {
        }
    }
}
