// Stand-in for the host's setting of an amplitude given in a unit: the value is turned into the parameter's
// own unit (the log units relative to dBm in 50 ohm) before it is set.
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public static class AmplitudeParameterExtensions {
        // dB above dBm of each log unit, 50 ohm.
        private static readonly Dictionary<AntennaAmplitudeUnit, double> Offsets = new Dictionary<AntennaAmplitudeUnit, double> {
            { AntennaAmplitudeUnit.DecibelMilliwatt, 0 }, { AntennaAmplitudeUnit.DecibelMillivolt, 46.99 },
            { AntennaAmplitudeUnit.DecibelMicrovolt, 106.99 }, { AntennaAmplitudeUnit.DecibelMilliampere, -16.99 },
            { AntennaAmplitudeUnit.DecibelMicroampere, 43.01 }, { AntennaAmplitudeUnit.DecibelPicowatt, 90 },
        };

        public static void SetValue(this IAmplitudeParameter parameter, AntennaAmplitudeUnit unit, double value) {
            double from, to;
            if (unit != parameter.InternalUnit && Offsets.TryGetValue(unit, out from) && Offsets.TryGetValue(parameter.InternalUnit, out to))
                value += to - from;
            parameter.Value = value;
        }
    }
}
