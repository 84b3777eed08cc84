// Stand-in for the host's marker data handler: the markers' state, type, reference and position,
// read from the marker parameters of a measurement's data dictionary ("MarkerState",
// "MarkerTypeEnum", "MarkerXValue", "MarkerYValue").
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandlerBase {
        protected readonly IDataDictionary m_data;
        private readonly int[] _references;

        public MarkerDataHandlerBase(int markerCount, IDataDictionary data) {
            MarkerCount = markerCount;
            m_data = data;
            _references = new int[markerCount];
            for (int i = 0; i < markerCount; i++) _references[i] = 1;
        }

        public int MarkerCount { get; private set; }

        /// <summary>Turns every marker off.</summary>
        public void MarkerAllOff() {
            IBooleanParameterArray state = MarkerStateDataArray;
            for (int i = 0; state != null && i < state.Size; i++)
                state[i].Value = false;
        }

        public IBooleanParameterArray MarkerStateDataArray { get { return m_data.SafeGet<IBooleanParameterArray>("MarkerState"); } }
        public IEnumParameterArray MarkerTypeDataArray { get { return m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum"); } }
        public IDoubleParameterArray MarkerXDataArray { get { return m_data.SafeGet<IDoubleParameterArray>("MarkerXValue"); } }
        public IAmplitudeParameterArray MarkerYDataArray { get { return m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue"); } }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < MarkerCount; i++)
                    if (MarkerStateDataArray[i].Value) return true;
                return false;
            }
        }

        /// <summary>The selected marker, from 1.</summary>
        public int GetSelectedMarker() {
            return m_data.SafeGet<IIntParameter>("SelectedMarker").Value;
        }

        public MarkerDepInfos.MarkerType GetMarkerType(int index) {
            return (MarkerDepInfos.MarkerType)MarkerTypeDataArray[index].Value;
        }

        /// <summary>The 1-based marker that marker index is relative to.</summary>
        public int GetMarkerReference(int index) {
            return _references[index];
        }

        public void SetMarkerReference(int index, int marker) {
            _references[index] = marker;
        }

        public virtual double GetMarkerAbsXPosition(int index) {
            return MarkerXDataArray[index].Value;
        }

        /// <summary>Moves marker index to x.</summary>
        public virtual void SetMarkerAbsXPosition(int index, double x) {
            MarkerXDataArray[index].Value = x;
        }

        public virtual double GetMarkerAbsYPosition(int index) {
            return MarkerYDataArray[index].Value;
        }

        /// <summary>Peak search: marker (from 1) to the highest point of its trace; a handler that holds no trace finds none.</summary>
        public virtual void MaxSearch(int marker) {
        }
    }
}
