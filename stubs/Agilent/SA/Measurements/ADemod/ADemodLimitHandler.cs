// Stand-in for the engine's analog demod limit handler: the measurement's limit lines (six, all off until the
// limits menu sets them).
using System.Collections.Generic;

namespace Agilent.SA.Measurements.ADemod {
    public class ADemodLimitHandler {
        private readonly List<ADemodLimit> _limits = new List<ADemodLimit>();

        public ADemodLimitHandler(int count) {
            for (int i = 0; i < count; i++)
                _limits.Add(new ADemodLimit());
        }

        public int NumLimits { get { return _limits.Count; } }

        public ADemodLimit this[int index] { get { return _limits[index]; } }
    }
}
