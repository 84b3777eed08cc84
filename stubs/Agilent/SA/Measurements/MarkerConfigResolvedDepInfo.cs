// Stand-in for the engine's notice that a marker's settings were resolved (its position, value and readout are up to date).
using System;

namespace Agilent.SA.Measurements {
    public class MarkerConfigResolvedDepInfo {
        public event EventHandler MarkerConfigResolvedEvent;

        public void Resolved(object sender) {
            MarkerConfigResolvedEvent?.Invoke(sender, EventArgs.Empty);
        }
    }
}
