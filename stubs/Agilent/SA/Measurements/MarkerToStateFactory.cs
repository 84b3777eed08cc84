// Stand-in for the host's Marker To actions of the EMI measurements: a marker's frequency and level
// go into the signal list, a marker's frequency becomes the meters' frequency, or the marker moves to it.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class MarkerToStateFactory {
        private readonly IDataDictionary _data;
        private readonly MarkerDataHandler _markers;
        private readonly SignalListDataHandler _signals;
        private readonly string _metersFreq;

        /// <param name="metersFreq">The name of the meters' frequency in the dictionary.</param>
        public MarkerToStateFactory(IDataDictionary data, MarkerDataHandler markers, SignalListDataHandler signals, string metersFreq) {
            _data = data;
            _markers = markers;
            _signals = signals;
            _metersFreq = metersFreq;
        }

        private bool IsOn(int marker) {
            return marker >= 1 && marker <= _markers.MarkerCount && _markers.GetMarkerState(marker - 1);
        }

        /// <summary>Adds the marker's (from 1) frequency and level to the signal list; an off marker adds nothing.</summary>
        public void AddMarkerToList(int marker) {
            if (IsOn(marker))
                _signals.AddSignal(_markers.GetMarkerAbsXPosition(marker - 1), _markers.GetMarkerAbsYPosition(marker - 1));
        }

        public void MarkerToList(int marker) {
            AddMarkerToList(marker);
        }

        /// <summary>The meters measure at the marker's frequency.</summary>
        public void AddMarkerToMeters(int marker) {
            if (IsOn(marker))
                _data.SafeGet<IFrequencyParameter>(_metersFreq).Value = _markers.GetMarkerAbsXPosition(marker - 1);
        }

        /// <summary>The marker moves to the meters' frequency.</summary>
        public void AddMetersToMarker(int marker) {
            if (IsOn(marker))
                _data.SafeGet<IDoubleParameterArray>("MarkerXValue")[marker - 1].Value = _data.SafeGet<IFrequencyParameter>(_metersFreq).Value;
        }
    }
}
