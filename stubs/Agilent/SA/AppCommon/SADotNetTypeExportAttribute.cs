// Stand-in for the host's type export attribute: marks a panel constructor the instrument
// configurator reflects on, with the help file it names; kept as given.
using System;

namespace Agilent.SA.AppCommon {
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class SADotNetTypeExportAttribute : Attribute {
        public string HelpFile { get; set; }
    }
}
