// Stand-in for the host's help number on a soft key: a key's help topic, given as a signed or an unsigned number.
namespace Agilent.SA.Application {
    public struct HelpContextId {
        private readonly int _value;
        private HelpContextId(int value) { _value = value; }

        public static implicit operator HelpContextId(int value) { return new HelpContextId(value); }
        public static implicit operator HelpContextId(uint value) { return new HelpContextId(unchecked((int)value)); }
        public static implicit operator HelpContextId(HelpTopicEnum value) { return new HelpContextId((int)value); }
        public static implicit operator int(HelpContextId id) { return id._value; }

        public override string ToString() { return _value.ToString(); }
    }
}
