// Stand-in for the host's EnumParameter<T>: an EnumParameter typed by its enum.
using System.Collections;

namespace Keysight.SA.Data {
    public class EnumParameter<T> : EnumParameter, IEnumParameter<T> where T : struct {
        public EnumParameter(string name, T value) : base(name, typeof(T), value) {
        }

        // A panel's own parameter, named by its enum, at the enum's first value.
        public EnumParameter() : this(typeof(T).Name, default(T)) {
        }

        // The callers pass both values of the flag for the same kind of local, writable parameter,
        // so it changes nothing here.
        public EnumParameter(bool flag) : this(flag, null) {
        }

        // members: the enum members it keeps infos for (Members); null takes every member.
        public EnumParameter(bool flag, IEnumerable members) : this() {
            Members = new EnumMemberInfoHashtable(typeof(T), members);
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

        T IParameter<T>.DefaultValue {
            get { return DefaultValue == null ? default(T) : (T)DefaultValue; }
            set { DefaultValue = value; }
        }

        T IEnumParameter<T>.DefaultValue {
            get { return ((IParameter<T>)this).DefaultValue; }
            set { DefaultValue = value; }
        }
    }
}
