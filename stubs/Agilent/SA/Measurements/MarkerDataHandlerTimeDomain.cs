// Stand-in for the host's time domain marker data handler: markers on result traces sampled in
// time (the first sample at XStart, each next XStep later); a marker's y is the value of its
// trace ("MarkerTraceEnum", 1-based) at the sample nearest its x, written to "MarkerYValue"; a delta marker's time
// and level are from its reference marker's.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandlerTimeDomain : MarkerDataHandlerBase {
        /// <summary>The result traces the markers can sit on, trace 1 first.</summary>
        protected SAListParameter[] m_resultTraceArray = new SAListParameter[0];

        public MarkerDataHandlerTimeDomain(int markerCount, IDataDictionary data) : base(markerCount, data) {
            XStep = 1;
            // Each marker's reference is the next marker (the last one's the first).
            for (int i = 0; i < markerCount; i++)
                SetMarkerReference(i, (i + 1) % markerCount + 1);
            _types = new MarkerDepInfos.MarkerType[markerCount];
        }

        /// <summary>From now on a marker made a delta marker puts its reference on where it stands and reads its time and
        /// level from it.</summary>
        public void FollowDeltaMarkers() {
            IEnumParameterArray types = MarkerTypeDataArray;
            _follow = true;
            for (int i = 0; types != null && i < MarkerCount; i++) {
                int m = i;
                _types[i] = GetMarkerType(i);
                types[i].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
        }

        private readonly MarkerDepInfos.MarkerType[] _types;
        private bool _follow;

        private int DeltaReference(int index) {
            int r = GetMarkerReference(index) - 1;
            return _follow && GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta && r != index && r >= 0 && r < MarkerCount ? r : -1;
        }

        private void OnTypeChanged(int m) {
            MarkerDepInfos.MarkerType was = _types[m], now = GetMarkerType(m);
            _types[m] = now;
            int r = GetMarkerReference(m) - 1;
            if (r == m || r < 0 || r >= MarkerCount) return;
            IDoubleParameterArray xs = MarkerXDataArray;
            if (now == MarkerDepInfos.MarkerType.Delta && was != MarkerDepInfos.MarkerType.Delta) {
                xs[r].Value = xs[m].Value;
                MarkerStateDataArray[r].Value = true;
                xs[m].Value = 0;
            } else if (was == MarkerDepInfos.MarkerType.Delta && now != MarkerDepInfos.MarkerType.Delta)
                xs[m].Value = xs[m].Value + xs[r].Value;
        }

        /// <summary>A delta marker stands at its reference's time plus its own.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            int r = DeltaReference(index);
            return base.GetMarkerAbsXPosition(index) + (r < 0 ? 0 : base.GetMarkerAbsXPosition(r));
        }

        public double XStart { get; set; }
        public double XStep { get; set; }

        public SAListParameter[] ResultTraces {
            get { return m_resultTraceArray; }
            set { m_resultTraceArray = value ?? new SAListParameter[0]; }
        }

        public IEnumParameterArray MarkerTraceDataArray { get { return m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum"); } }

        /// <summary>The x of sample xIndex of the marker's trace.</summary>
        public double MarkerAbsXFromXIndex(int markerIndex, int xIndex) {
            return XStart + xIndex * XStep;
        }

        public override double GetMarkerAbsYPosition(int index) {
            int trace = Convert.ToInt32(MarkerTraceDataArray[index].Value) - 1;
            if (trace < 0 || trace >= m_resultTraceArray.Length || m_resultTraceArray[trace].Length == 0 || XStep == 0)
                return base.GetMarkerAbsYPosition(index);
            var values = m_resultTraceArray[trace].Value;
            Func<double, int> point = x => Math.Max(0, Math.Min(values.Length - 1, (int)Math.Round((x - XStart) / XStep)));
            int i = point(GetMarkerAbsXPosition(index)), r = DeltaReference(index);
            // A delta marker's level is read from its reference's.
            MarkerYDataArray[index].Value = values[i] - (r < 0 ? 0 : values[point(GetMarkerAbsXPosition(r))]);
            return values[i];
        }
    }
}
