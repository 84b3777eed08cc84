// Stand-in for the host's value of an enum setting that its views read both ways: the member, which compares
// (==, !=) with the enum's members and with their numbers, and casts to the enum or to its number.
using System;

namespace Keysight.SA.Data {
    public sealed class EnumValue {
        public EnumValue(Enum member) { Member = member; }

        public Enum Member { get; private set; }

        public static bool operator ==(EnumValue a, Enum b) { return Equals(a.Member, b); }
        public static bool operator !=(EnumValue a, Enum b) { return !(a == b); }
        public static bool operator ==(EnumValue a, int b) { return Convert.ToInt32(a.Member) == b; }
        public static bool operator !=(EnumValue a, int b) { return !(a == b); }
        public static explicit operator Enum(EnumValue v) { return v.Member; }
        // Implicit, so that the value passes where a number is taken.
        public static implicit operator int(EnumValue v) { return Convert.ToInt32(v.Member); }

        public override bool Equals(object obj) {
            EnumValue other = obj as EnumValue;
            return Equals(Member, other != null ? other.Member : obj);
        }

        public override int GetHashCode() { return Member.GetHashCode(); }
        public override string ToString() { return Member.ToString(); }
    }
}
