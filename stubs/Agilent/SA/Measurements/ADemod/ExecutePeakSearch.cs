// Stand-in for the engine's analog demod marker searches: they move a marker along the trace it sits on
// (highest or lowest point, next lower peak, peak-to-peak with a delta marker).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using MarkerMode = Agilent.SA.Types.MarkerMode;

namespace Agilent.SA.Measurements.ADemod {
    public class ExecutePeakSearch {
        private readonly IDataDictionary _data;

        public ExecutePeakSearch(IDataDictionary data) {
            _data = data;
        }

        /// <summary>Puts marker number (1-based) on its trace's highest (max) or lowest point; an Off marker turns Normal.</summary>
        public void ExecuteMaxMinSearchFixed(int number, bool max, bool fixedMarker) {
            double[] x; float[] y;
            if (!Trace(number, out x, out y)) return;
            int best = 0;
            for (int i = 1; i < y.Length; i++)
                if (max ? y[i] > y[best] : y[i] < y[best]) best = i;
            Place(number, x[best]);
        }

        /// <summary>Moves the marker to the highest local peak no higher than the point it is on, apart from the peak it is
        /// on (a dip between them); of equal peaks, the nearest.</summary>
        public void ExecuteNextPeakSearch(int number) {
            double[] x; float[] y;
            if (!Trace(number, out x, out y)) return;
            int at = Index(number, x);
            int best = -1;
            for (int i = 1; i < y.Length - 1; i++) {
                if (y[i] < y[i - 1] || y[i] < y[i + 1] || y[i] > y[at] || !Dip(y, at, i)) continue;
                if (best < 0 || y[i] > y[best] || (y[i] == y[best] && System.Math.Abs(i - at) < System.Math.Abs(best - at))) best = i;
            }
            if (best >= 0) Place(number, x[best]);
        }

        /// <summary>Whether the trace falls below point i somewhere between points a and i.</summary>
        private static bool Dip(float[] y, int a, int i) {
            for (int k = System.Math.Min(a, i) + 1; k < System.Math.Max(a, i); k++)
                if (y[k] < y[i]) return true;
            return false;
        }

        /// <summary>The marker's reference marker goes to the lowest point and the marker to the highest, as a delta to it.</summary>
        public void ExecutePeakToPeakSearch(int number) {
            int reference = ((IIntParameterArray)_data["MarkerRef"])[number - 1].Value;
            ((IDataObject)((IEnumParameterArray)_data["MarkerTraceNum"])[reference - 1]).Value =
                ((IDataObject)((IEnumParameterArray)_data["MarkerTraceNum"])[number - 1]).Value;
            ExecuteMaxMinSearchFixed(reference, false, false);
            ExecuteMaxMinSearchFixed(number, true, false);
            ((IDataObject)((IEnumParameterArray)_data["MarkerMode"])[number - 1]).Value = MarkerMode.Delta;
        }

        private bool Trace(int number, out double[] x, out float[] y) {
            object setting = ((IDataObject)((IEnumParameterArray)_data["MarkerTraceNum"])[number - 1]).Value;
            x = ((SAListParameter<double>)_data[ADemodResults.XName(ADemodResults.TraceOf(setting))]).Value;
            y = ((SAListParameter<float>)_data[ADemodResults.YName(setting)]).Value;
            return x.Length > 0 && x.Length == y.Length;
        }

        private int Index(int number, double[] x) {
            double at = ((IDoubleParameterArray)_data["MarkerXAbs"])[number - 1].Value;
            int best = 0;
            for (int i = 1; i < x.Length; i++)
                if (System.Math.Abs(x[i] - at) < System.Math.Abs(x[best] - at)) best = i;
            return best;
        }

        /// <summary>Puts the marker at x; a delta marker's X is written from its reference's.</summary>
        private void Place(int number, double x) {
            IDataObject mode = ((IEnumParameterArray)_data["MarkerMode"])[number - 1];
            if ((MarkerMode)mode.Value == MarkerMode.Off) mode.Value = MarkerMode.Normal;
            int reference = ((IIntParameterArray)_data["MarkerRef"])[number - 1].Value;
            if ((MarkerMode)mode.Value == MarkerMode.Delta && reference != number)
                x -= ((IDoubleParameterArray)_data["MarkerXAbs"])[reference - 1].Value;
            ((IDataObject)((ITimeFreqParameterArray)_data["MarkerX"])[number - 1]).Value = x;
        }
    }
}
