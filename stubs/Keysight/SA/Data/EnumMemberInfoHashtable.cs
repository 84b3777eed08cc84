// Stand-in for the host's EnumMemberInfoHashtable: the EnumMemberInfo of each member of an enum, keyed by member.
using System;
using System.Collections;

namespace Keysight.SA.Data {
    public class EnumMemberInfoHashtable : Hashtable {
        public EnumMemberInfoHashtable(Type enumType, IEnumerable members) {
            EnumType = enumType;
            if (enumType == null) return;
            foreach (object m in members ?? Enum.GetValues(enumType)) this[m] = new EnumMemberInfo(m);
        }

        public Type EnumType { get; private set; }
    }
}
