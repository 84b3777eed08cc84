// Stand-in for the host's event log: a published entry goes to the trace output.
using System.Diagnostics;

namespace Agilent.SA.SystemInternal {
    public class MessageLogger {
        private static readonly MessageLogger _instance = new MessageLogger();

        public static MessageLogger Instance {
            get { return _instance; }
        }

        public void Publish(string source, EventLogEntryType type, string message) {
            System.Diagnostics.Trace.WriteLine(type + " " + source + ": " + message);
        }

        public void Publish(string source, EventLogEntryType type, string[] messages) {
            Publish(source, type, string.Join(" ", messages));
        }
    }
}
