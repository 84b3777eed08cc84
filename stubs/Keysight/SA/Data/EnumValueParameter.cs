// Stand-in for the host's enum setting whose value (an EnumValue) compares with the enum's members and with their numbers.
using System;

namespace Keysight.SA.Data {
    public class EnumValueParameter : EnumParameter, IEnumParameter {
        public EnumValueParameter(string name, Enum value) : base(name, value.GetType(), value) {
        }

        public new dynamic Value {
            get { return new EnumValue((Enum)base.Value); }
            set { base.Value = value is EnumValue ? ((EnumValue)value).Member : value; }
        }
    }
}
