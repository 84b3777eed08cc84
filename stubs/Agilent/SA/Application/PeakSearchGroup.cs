// Stand-in for the host's peak search group: peak, next peak left/right, minimum, peak-to-peak and the search criteria, run on the selected marker's trace.
using System;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class PeakSearchGroup {
        private readonly MarkerGroup _markers;
        private readonly GPSA.GpsaEngine _engine;

        public PeakSearchGroup(IDataDictionary data, MarkerGroup markers, GPSA.GpsaEngine engine) {
            _markers = markers;
            _engine = engine;
            Excursion = DictionaryRegistration.Add(data, new RelativeAmplitudeParameter("PeakExcursion", 6, 0, 100));
            ExcursionOn = DictionaryRegistration.Add(data, new BooleanParameter("PeakExcursionOn", true));
            Threshold = DictionaryRegistration.Add(data, new AmplitudeParameter("PeakThreshold", -90, -200, 100));
            ThresholdOn = DictionaryRegistration.Add(data, new BooleanParameter("PeakThresholdOn", true));
            ThreshLineState = DictionaryRegistration.Add(data, new BooleanParameter("PeakThresholdLine", false));
            PeakSearchCriteria = DictionaryRegistration.Add(data, new EnumParameter<PeakCriteriaType>("PeakSearchCriteria", PeakCriteriaType.HighestPeak));
        }

        public IRelativeAmplitudeParameter Excursion { get; private set; }
        public IBooleanParameter ExcursionOn { get; private set; }
        public IAmplitudeParameter Threshold { get; private set; }
        public IBooleanParameter ThresholdOn { get; private set; }
        public IBooleanParameter ThreshLineState { get; private set; }
        public EnumParameter<PeakCriteriaType> PeakSearchCriteria { get; private set; }

        /// <summary>The Peak Search hard key: the selected marker goes to the highest peak.</summary>
        public void PeakSearchKeypress() {
            DoPeakAll(_markers.SelectMarker.Value);
        }

        public void DoPeakAll(int marker) {
            MoveTo(marker, _engine.FindPeak(TraceOf(marker), double.NegativeInfinity, double.PositiveInfinity, Criteria()));
        }

        public void DoNextPeak(int marker) {
            double y = _engine.YAt(TraceOf(marker), X(marker));
            MoveTo(marker, _engine.FindNextPeak(TraceOf(marker), X(marker), y, 0, Criteria()));
        }

        public void DoNextLeft(int marker) {
            MoveTo(marker, _engine.FindNextPeak(TraceOf(marker), X(marker), double.PositiveInfinity, -1, Criteria()));
        }

        public void DoNextRight(int marker) {
            MoveTo(marker, _engine.FindNextPeak(TraceOf(marker), X(marker), double.PositiveInfinity, 1, Criteria()));
        }

        public void DoMinSearch(int marker) {
            MoveTo(marker, _engine.FindMinimum(TraceOf(marker)));
        }

        // Peak-to-peak: the marker goes to the highest peak, its delta to the lowest point.
        public void DoPkToPk(int marker) {
            DoPeakAll(marker);
            DoMarkerDelta(marker);
            MoveTo(marker, _engine.FindMinimum(TraceOf(marker)));
        }

        public void DoMarkerDelta(int marker) {
            _markers.MakeDelta(marker);
        }

        private PeakCriteria Criteria() {
            return new PeakCriteria {
                Excursion = ExcursionOn.Value ? Excursion.Value : 0,
                Threshold = ThresholdOn.Value ? Threshold.Value : double.NegativeInfinity
            };
        }

        private int TraceOf(int marker) { return _markers.MarkerTrace[marker - 1].Value; }

        private double X(int marker) { return _markers.AbsoluteX(marker); }

        private void MoveTo(int marker, double? x) {
            _markers.AffirmOn(marker);
            if (x.HasValue) _markers.SetAbsoluteX(marker, x.Value);
        }
    }
}
