// Stand-in for the host's EnumParameter: holds one member of its enum (ints and names are taken as members).
using System;

namespace Keysight.SA.Data {
    public class EnumParameter : Parameter<object>, IEnumParameter {
        private EnumMemberInfoHashtable _members;

        public EnumParameter(string name, Type enumType, object value) : base(name, ToMember(enumType, value)) {
            EnumType = enumType;
            DefaultValue = Value;
            // A setting held as a plain number (an FFT size, ...) has that number as its one choice.
            _members = new EnumMemberInfoHashtable(enumType, enumType != null && !enumType.IsEnum ? new[] { Value } : null);
        }

        /// <summary>A parameter of the enum, holding its first member.</summary>
        /// <summary>A parameter of the enum's choices at its first; the flag is kept for the host's form.</summary>
        public EnumParameter(Type enumType, bool flag) : this(enumType) {
        }

        public EnumParameter(Type enumType) : this(enumType.Name, enumType, Enum.GetValues(enumType).GetValue(0)) {
        }

        // The member set, typed as IEnumParameter's (compared with and cast to the enum's members).
        public new dynamic Value {
            get { return base.Value; }
            set { base.Value = value; }
        }

        public Type EnumType { get; private set; }
        public object DefaultValue { get; set; }

        public EnumMemberInfoHashtable Members {
            get { return _members; }
            set { _members = value; }
        }

        public EnumMemberInfo GetEnumMemberInfo(object member) {
            return _members == null ? null : _members[ToMember(EnumType, member)];
        }

        public override string FormattedValue {
            get {
                EnumMemberInfo info = GetEnumMemberInfo(Value);
                return info != null ? info.DisplayName : Convert.ToString(Value);
            }
        }

        protected override object Coerce(object value) { return ToMember(EnumType, value); }

        protected override object FromObject(object value) { return ToMember(EnumType, value); }

        private static object ToMember(Type enumType, object value) {
            if (enumType == null || value == null || value.GetType() == enumType) return value;
            if (!enumType.IsEnum) return Convert.ChangeType(value, enumType);
            if (value is string) return Enum.Parse(enumType, (string)value, true);
            return Enum.ToObject(enumType, value);
        }
    }
}
