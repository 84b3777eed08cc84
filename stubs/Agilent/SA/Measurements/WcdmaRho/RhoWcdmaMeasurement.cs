// Stand-in for the host's W-CDMA rho measurement: the front end settings and markers of the demodulation
// measurements, and the flag that tells the view new results have come in.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho {
    public class RhoWcdmaMeasurement : CdmaDemodMeasurement, Agilent.SA.Measurements.QpskEvm.IEvmMeasurement {
        private volatile bool _updated;

        public RhoWcdmaMeasurement() : base("RhoWcdma") {
            RememberPresets();
            _updated = true;
        }

        /// <summary>The result trace a marker (1-based) sits on: the list its marker trace names.</summary>
        protected virtual double[] MarkerTraceValues(int marker) {
            return new double[0];
        }

        /// <summary>Moves the marker (1-based) to the point of its trace that the search finds, and reads its value there.</summary>
        private void Search(int marker, MarkerPeakSearchType type) {
            IDataDictionary d = DataDictionary;
            double[] trace = MarkerTraceValues(marker);
            if (trace.Length == 0 || marker < 1 || marker > MarkerCount)
                return;
            IDoubleParameter x = (IDoubleParameter)((IParameterArray)d["MarkerXValue"])[marker - 1];
            int at = MarkerDepInfos.MarkerPeakSearch.FindPeakIndex(trace, type, (int)System.Math.Round(x.Value));
            x.Value = at;
            ((IDoubleParameter)((IParameterArray)d["MarkerYValue"])[marker - 1]).Value = trace[at];
        }

        public void MarkerMax(int marker) { Search(marker, MarkerPeakSearchType.Peak); }
        public void MarkerMin(int marker) { Search(marker, MarkerPeakSearchType.MinimumSearch); }
        public void MarkerNextLower(int marker) { Search(marker, MarkerPeakSearchType.NextLower); }
        public void MarkerNextHigher(int marker) { Search(marker, MarkerPeakSearchType.NextHigher); }
        public void MarkerNextLeft(int marker) { Search(marker, MarkerPeakSearchType.NextPeakLeft); }
        public void MarkerNextRight(int marker) { Search(marker, MarkerPeakSearchType.NextPeakRight); }
        public void MarkerPkToPk(int marker) { Search(marker, MarkerPeakSearchType.PeakToPeak); }

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            if (!_updated)
                return false;
            _updated = false;
            return true;
        }
    }
}
