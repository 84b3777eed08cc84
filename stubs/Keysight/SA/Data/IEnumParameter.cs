// Stand-in for the host's IEnumParameter: a setting that takes one member of an enum, each member with its own enabled state.
using System;

namespace Keysight.SA.Data {
    public interface IEnumParameter : IParameter {
        // The member set: compared with (==) and cast to the enum's members as the host's value allows.
        new dynamic Value { get; set; }
        Type EnumType { get; }
        object DefaultValue { get; set; }
        // The value before the last change.
        object PreviousValue { get; }
        EnumMemberInfoHashtable Members { get; set; }
        EnumMemberInfo GetEnumMemberInfo(object member);
    }
}
