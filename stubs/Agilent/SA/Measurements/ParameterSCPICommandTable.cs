// Stand-in for the host's command table of a measurement's parameter view: command to the parameter or command it sets.
using System.Collections;

namespace Agilent.SA.Measurements {
    public class ParameterSCPICommandTable {
        /// <summary>Command to the parameter or command it sets, in the order the parameter view lists them.</summary>
        public SortedList ScpiCommandTable { get; set; } = new SortedList();
    }
}
