// Stand-in for the engine's immediate marker actions of the complex spectrum: peak, next peak (highest, right,
// left), minimum and peak-to-peak searches over the spectrum trace, and marker to center frequency or reference level.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ComplexSpectrum {
    public static class MarkerImmediate {
        public enum NextPeakType {
            Max,
            Right,
            Left,
        }

        /// <summary>Peak search: turns the marker (1-based) on and moves it to the highest point of the spectrum.</summary>
        public static void DoMarkerMax(IDataDictionary data, int marker) {
            MoveTo(data, marker, Find(data, marker, (v, best) => v > best, k => true));
        }

        /// <summary>Next peak: the highest point below the marker's level, anywhere, to its right or to its left.</summary>
        public static void DoMarkerNext(IDataDictionary data, int marker, NextPeakType type) {
            float[] trace = Trace(data);
            int at = Index(data, marker);
            if (at < 0) return;
            float limit = trace[at];
            MoveTo(data, marker, Find(data, marker, (v, best) => v > best, k =>
                type == NextPeakType.Right ? k > at : type == NextPeakType.Left ? k < at : trace[k] < limit));
        }

        /// <summary>Minimum search: the lowest point of the spectrum.</summary>
        public static void DoMarkerMin(IDataDictionary data, int marker) {
            MoveTo(data, marker, Find(data, marker, (v, best) => v < best, k => true));
        }

        /// <summary>Peak to peak: the marker's reference goes to the highest point, the marker (as a delta marker) to the lowest.</summary>
        public static void DoMarkerPkToPk(IDataDictionary data, int marker) {
            int reference = ((IIntParameterArray)data["SPEC_RelativeTo"])[marker - 1].Value;
            ((IParameterArray)data["SPEC_MarkerMode"])[marker - 1].Value = eMarkerMode.Delta;
            DoMarkerMax(data, reference);
            DoMarkerMin(data, marker);
        }

        /// <summary>Sets the center frequency to the marker's frequency.</summary>
        public static void DoCenterFreqToMarker(IDataDictionary data, int marker) {
            if (Index(data, marker) < 0) return;
            ((IFrequencyParameter)data["Center Frequency"]).Value = Abs(data, marker);
        }

        /// <summary>Sets the reference level to the marker's level.</summary>
        public static void DoRefLevelToMarker(IDataDictionary data, int marker) {
            int at = Index(data, marker);
            if (at < 0) return;
            ((IParameter<double>)data["YRefValue"]).Value = Trace(data)[at];
        }

        private static float[] Trace(IDataDictionary data) {
            return ((NativeSingleListParameter)data["SPEC_SpectrumTrace"]).Value;
        }

        private static IParameter<double> X(IDataDictionary data, int marker) {
            return (IParameter<double>)((IParameterArray)data["SPEC_MarkerXValue"])[marker - 1];
        }

        /// <summary>The trace point under the marker, or -1 when there is no trace or no such marker.</summary>
        private static int Index(IDataDictionary data, int marker) {
            float[] trace = Trace(data);
            if (trace.Length == 0 || marker < 1) return -1;
            double start = ((IParameter<double>)data["SPEC_StartFreq"]).Value;
            double step = ((IParameter<double>)data["SPEC_Used_DeltaFreq"]).Value;
            double k = step > 0 ? System.Math.Round((Abs(data, marker) - start) / step) : 0;
            return (int)System.Math.Max(0, System.Math.Min(trace.Length - 1, k));
        }

        // The frequency of the marker's place (a delta marker's X is from its reference's).
        private static double Abs(IDataDictionary data, int marker) {
            return ((IParameter<double>)((IParameterArray)data["SPEC_MarkerXValueAbs"])[marker - 1]).Value;
        }

        private static int Find(IDataDictionary data, int marker, System.Func<float, float, bool> better, System.Func<int, bool> allowed) {
            float[] trace = Trace(data);
            if (marker < 1) return -1;
            int best = -1;
            for (int k = 0; k < trace.Length; k++)
                if (allowed(k) && (best < 0 || better(trace[k], trace[best])))
                    best = k;
            return best;
        }

        private static void MoveTo(IDataDictionary data, int marker, int index) {
            if (index < 0) return;
            double start = ((IParameter<double>)data["SPEC_StartFreq"]).Value;
            double step = ((IParameter<double>)data["SPEC_Used_DeltaFreq"]).Value;
            ((IParameter<bool>)((IParameterArray)data["SPEC_MarkerState"])[marker - 1]).Value = true;
            X(data, marker).Value = start + index * step - (Abs(data, marker) - X(data, marker).Value);
        }
    }
}
