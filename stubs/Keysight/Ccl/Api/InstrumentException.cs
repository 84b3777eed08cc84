// Stand-in for the host's instrument exception: an error the instrument reports for a command.
using System;

namespace Keysight.Ccl.Api {
    public class InstrumentException : Exception {
        public InstrumentException(string message) : base(message) {
        }
    }
}
