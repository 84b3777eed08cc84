// Stand-in for the host's list command of a summary (SAM) command table: a list read by a query and written by a
// command, not held in a parameter; RefParamArray holds the parameters that each element follows, if any.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class NonDataObjectScpiCommand {
        public NonDataObjectScpiCommand(string name, IParameter elementType, Delegate queryDelegate, object[] queryArgs, Delegate commandDelegate, object[] commandArgs) {
            Name = name;
            ElementType = elementType;
            QueryDelegate = queryDelegate;
            QueryArgs = queryArgs;
            CommandDelegate = commandDelegate;
            CommandArgs = commandArgs;
        }

        public string Name { get; private set; }
        public IParameter ElementType { get; private set; }
        public Delegate QueryDelegate { get; private set; }
        public object[] QueryArgs { get; private set; }
        public Delegate CommandDelegate { get; private set; }
        public object CommandArgs { get; private set; }
        public IParameterArray RefParamArray { get; set; }
    }
}
