// Stand-in for the host's ActiveContextEventArgs: told to a panel when it becomes current; IsPrevious when it is returned to.
using System;

namespace Agilent.SA.Application {
    public class ActiveContextEventArgs : EventArgs {
        public ActiveContextEventArgs(bool isPrevious) {
            IsPrevious = isPrevious;
        }

        public bool IsPrevious { get; private set; }
    }
}
