// Stand-in for the host's IOfdmaMapChanger: a WiMAX OFDMA measurement whose zone and burst map changes, and which can detect the map again.
using System;

namespace Agilent.SA.Measurements {
    public interface IOfdmaMapChanger {
        /// <summary>Raised when the zone and burst map has changed.</summary>
        event EventHandler OfdmaMapUpdated;

        /// <summary>Detects the map from the signal again.</summary>
        void FireAutoDetection();
    }
}
