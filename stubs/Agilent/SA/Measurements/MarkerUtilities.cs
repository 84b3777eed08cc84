// Stand-in for the host's marker utilities: the marker readout's y text.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class MarkerUtilities {
        /// <summary>The y value with its unit; a delta (relative) marker shows dB.</summary>
        public static string ConstructMarkerYReadoutString(IAmplitudeParameter markerY, bool relative) {
            if (markerY == null) return string.Empty;
            return relative ? markerY.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB" : markerY.FormattedValue;
        }
    }
}
