// Stand-in for the host's EnumParameter<T>: an EnumParameter typed by its enum.
namespace Keysight.SA.Data {
    public class EnumParameter<T> : EnumParameter, IEnumParameter<T> where T : struct {
        public EnumParameter(string name, T value) : base(name, typeof(T), value) {
        }

        public new T Value {
            get { return (T)base.Value; }
            set { base.Value = value; }
        }

        T IParameter<T>.Value {
            get { return Value; }
            set { Value = value; }
        }

        public new T PreviousValue {
            get { return base.PreviousValue == null ? default(T) : (T)base.PreviousValue; }
        }

        T IParameter<T>.PreviousValue {
            get { return PreviousValue; }
        }
    }
}
