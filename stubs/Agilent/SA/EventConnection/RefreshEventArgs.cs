// Stand-in for the host's refresh event: which results (trace or scalar) a window redraws.
using System;

namespace Agilent.SA.EventConnection {
    public class RefreshEventArgs : EventArgs {
        public RefreshEventArgs(string refreshType) { RefreshType = refreshType; }

        public string RefreshType { get; private set; }
    }
}
