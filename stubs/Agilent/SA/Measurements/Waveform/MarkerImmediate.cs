// Stand-in for the engine's immediate marker actions of the waveform measurement.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform {
    public static class MarkerImmediate {
        /// <summary>Peak search: turns the marker (1-based) on and moves it to the highest point of the RF envelope.</summary>
        public static void DoMarkerMax(IDataDictionary data, int marker) {
            Search(data, marker, (v, best) => v > best, false);
        }

        /// <summary>Next peak: the highest point below the marker's present level.</summary>
        public static void DoMarkerNext(IDataDictionary data, int marker) {
            Search(data, marker, (v, best) => v > best, true);
        }

        /// <summary>Minimum search: the lowest point of the RF envelope.</summary>
        public static void DoMarkerMin(IDataDictionary data, int marker) {
            Search(data, marker, (v, best) => v < best, false);
        }

        private static void Search(IDataDictionary data, int marker, System.Func<float, float, bool> better, bool belowMarker) {
            float[] env = ((NativeSingleListParameter)data["WAV_RfEnvelopeTrace"]).Value;
            if (env.Length == 0 || marker < 1)
                return;
            double interval = ((ITimeParameter)data["WAV_SampleInterval"]).Value;
            IParameter<double> x = (IParameter<double>)((IParameterArray)data[ParameterNames.WAV_MarkerXValue])[marker - 1];
            // A delta marker's time is from its reference marker's place.
            double abs = ((IParameter<double>)((IParameterArray)data["WAV_MarkerXValueAbs"])[marker - 1]).Value;
            double from = abs - x.Value;
            int at = (int)System.Math.Max(0, System.Math.Min(env.Length - 1, System.Math.Round(abs / interval)));
            float limit = env[at];
            int best = -1;
            for (int k = 0; k < env.Length; k++) {
                if (belowMarker && env[k] >= limit)
                    continue;
                if (best < 0 || better(env[k], env[best]))
                    best = k;
            }
            if (best < 0)
                return;
            ((IParameter<bool>)((IParameterArray)data[ParameterNames.WAV_MarkerState])[marker - 1]).Value = true;
            x.Value = best * interval - from;
        }
    }
}
