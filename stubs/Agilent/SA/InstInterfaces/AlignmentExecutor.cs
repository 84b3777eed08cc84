// Stand-in for the host's alignment executor: runs an alignment of the alignment service at once (no hardware, no progress display).
using System;

namespace Agilent.SA.InstInterfaces {
    public class AlignmentExecutor {
        public AlignmentExecutor(IAlignmentService service) {
        }

        /// <summary>Runs the alignment, not quiet: the user asked for it.</summary>
        public void Start(Action<bool> alignment) {
            alignment(false);
        }
    }
}
