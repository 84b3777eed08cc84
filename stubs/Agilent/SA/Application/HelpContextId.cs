// Stand-in for the host's help number on a soft key: a key's help topic, given as a signed or an unsigned number.
namespace Agilent.SA.Application {
    /// <summary>
    /// Wraps one int help number, which int, uint and HelpTopicEnum values convert into implicitly,
    /// and which converts back out to int implicitly. A uint above int.MaxValue wraps to a negative
    /// value through the unchecked cast, so 4294967295 gives -1. Each IConvertible method passes
    /// the call on to the stored int, so System.Convert works on a boxed value.
    /// </summary>
    public struct HelpContextId : System.IConvertible {
        private readonly int _value;
        private HelpContextId(int value) { _value = value; }

        public static implicit operator HelpContextId(int value) { return new HelpContextId(value); }
        public static implicit operator HelpContextId(uint value) { return new HelpContextId(unchecked((int)value)); }
        public static implicit operator HelpContextId(HelpTopicEnum value) { return new HelpContextId((int)value); }
        public static implicit operator int(HelpContextId id) { return id._value; }

        public override string ToString() { return _value.ToString(); }

        // A help number boxed as an object converts as its number (System.Convert.ToInt32(helpContext)).
        System.TypeCode System.IConvertible.GetTypeCode() { return System.TypeCode.Int32; }
        bool System.IConvertible.ToBoolean(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToBoolean(provider); }
        char System.IConvertible.ToChar(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToChar(provider); }
        sbyte System.IConvertible.ToSByte(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToSByte(provider); }
        byte System.IConvertible.ToByte(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToByte(provider); }
        short System.IConvertible.ToInt16(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToInt16(provider); }
        ushort System.IConvertible.ToUInt16(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToUInt16(provider); }
        int System.IConvertible.ToInt32(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToInt32(provider); }
        uint System.IConvertible.ToUInt32(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToUInt32(provider); }
        long System.IConvertible.ToInt64(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToInt64(provider); }
        ulong System.IConvertible.ToUInt64(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToUInt64(provider); }
        float System.IConvertible.ToSingle(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToSingle(provider); }
        double System.IConvertible.ToDouble(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToDouble(provider); }
        decimal System.IConvertible.ToDecimal(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToDecimal(provider); }
        System.DateTime System.IConvertible.ToDateTime(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToDateTime(provider); }
        string System.IConvertible.ToString(System.IFormatProvider provider) { return ((System.IConvertible)_value).ToString(provider); }
        object System.IConvertible.ToType(System.Type type, System.IFormatProvider provider) { return ((System.IConvertible)_value).ToType(type, provider); }
    }
}
