// Stand-in for the host's EnumMemberInfoHashtable: the EnumMemberInfo of each member of an enum, keyed by member.
using System;
using System.Collections;

namespace Keysight.SA.Data {
    public class EnumMemberInfoHashtable : DictionaryBase {
        public EnumMemberInfoHashtable(Type enumType, IEnumerable members) {
            EnumType = enumType;
            if (enumType == null) return;
            int order = 0;
            foreach (object m in members ?? Enum.GetValues(enumType)) this[m] = new EnumMemberInfo(m) { Order = ++order };
        }

        /// <summary>An empty table: its members are added one by one.</summary>
        public EnumMemberInfoHashtable() : this(null, null) {
        }

        /// <summary>Adds a member's info under its member.</summary>
        public void Add(EnumMemberInfo info) {
            this[info.Member] = info;
            if (EnumType == null && info.Member != null) EnumType = info.Member.GetType();
        }

        public Type EnumType { get; private set; }

        /// <summary>The info of a member, null when the member is not there.</summary>
        public EnumMemberInfo this[object member] {
            get { return Dictionary[member] as EnumMemberInfo; }
            set { Dictionary[member] = value; }
        }

        public ICollection Keys { get { return Dictionary.Keys; } }
        public void Add(object member, object info) { Dictionary.Add(member, info); }
        public void Remove(object member) { Dictionary.Remove(member); }
        public bool Contains(object member) { return Dictionary.Contains(member); }
        public bool ContainsKey(object member) { return Dictionary.Contains(member); }

        /// <summary>The members' infos in the order of their values.</summary>
        public EnumMemberInfo[] GetEnumMemberInfo() {
            ArrayList keys = new ArrayList(Keys);
            keys.Sort();
            EnumMemberInfo[] infos = new EnumMemberInfo[keys.Count];
            for (int i = 0; i < infos.Length; i++) infos[i] = this[keys[i]];
            return infos;
        }
    }
}
