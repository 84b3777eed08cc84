// Stand-in for the host's remote command name of an enum member: the mixed-case name a command takes.
using System;

namespace Agilent.SA.InstInterfaces {
    [AttributeUsage(AttributeTargets.Field)]
    public class ScpiNameAttribute : Attribute {
        public ScpiNameAttribute(string mixedName) {
            MixedName = mixedName;
        }

        public string MixedName { get; private set; }
    }
}
