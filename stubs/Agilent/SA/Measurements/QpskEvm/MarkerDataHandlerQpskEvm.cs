// Stand-in for the host's QPSK EVM marker data handler: markers on the error traces (one sample a
// chip) and on the I/Q polar trace, whose I and Q are read at the marker's chip.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.QpskEvm {
    public class MarkerDataHandlerQpskEvm : MarkerDataHandlerTimeDomain {
        public MarkerDataHandlerQpskEvm(int markerCount, IDataDictionary data) : base(markerCount, data) {
            Latest.Remove(data);
            Latest.Add(data, this);
            IIntParameterArray references = data.SafeGet<IIntParameterArray>("ReferenceTo");
            _types = new MarkerDepInfos.MarkerType[markerCount];
            for (int i = 0; i < markerCount; i++) {
                int m = i;
                SetMarkerReference(m, references[m].Value);
                references[m].AfterValueChanged += (s, e) => SetMarkerReference(m, references[m].Value);
                _types[m] = GetMarkerType(m);
                MarkerTypeDataArray[m].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
        }

        // A measurement built on another's makes its own handler after its base's: the last one made moves the markers.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IDataDictionary, MarkerDataHandlerQpskEvm> Latest =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IDataDictionary, MarkerDataHandlerQpskEvm>();

        private readonly MarkerDepInfos.MarkerType[] _types;

        // A marker turned Delta leaves its reference on its trace where it stood, turned on.
        private void OnTypeChanged(int marker) {
            MarkerDataHandlerQpskEvm latest;
            if (!Latest.TryGetValue(m_data, out latest) || latest != this) return;
            MarkerDepInfos.MarkerType was = _types[marker];
            _types[marker] = GetMarkerType(marker);
            int reference = GetMarkerReference(marker) - 1;
            if (_types[marker] != MarkerDepInfos.MarkerType.Delta || was == MarkerDepInfos.MarkerType.Delta || reference == marker || reference < 0 || reference >= MarkerCount)
                return;
            MarkerTraceDataArray[reference].Value = MarkerTraceDataArray[marker].Value;
            MarkerTypeDataArray[reference].Value = MarkerDepInfos.MarkerType.Normal;
            MarkerStateDataArray[reference].Value = true;
            SetMarkerAbsXPosition(reference, GetMarkerAbsXPosition(marker));
            DeltaPlaced(marker);
        }

        /// <summary>A marker just turned Delta stands on its reference.</summary>
        protected virtual void DeltaPlaced(int marker) { }

        /// <summary>The I and Q values of the polar trace, one pair a chip.</summary>
        public double[] PolarI { get; set; } = new double[0];
        public double[] PolarQ { get; set; } = new double[0];

        public int GetSelectedMarker() { return m_data.SafeGet<IIntParameter>("SelectedMarker").Value; }

        public double GetMarkerXIndex(int index) {
            return XStep == 0 ? 0 : Math.Round((GetMarkerAbsXPosition(index) - XStart) / XStep);
        }

        public double GetMarkerChipIndex(int index) { return GetMarkerXIndex(index); }

        private double At(double[] values, int index) {
            if (values.Length == 0) return 0;
            int i = (int)Math.Max(0, Math.Min(values.Length - 1, GetMarkerXIndex(index)));
            return values[i];
        }

        public double GetMarkerComplexReal(int index) { return At(PolarI, index); }
        public double GetMarkerComplexImag(int index) { return At(PolarQ, index); }

        /// <summary>The polar points' magnitudes, one a chip, that a peak search on the polar trace goes by.</summary>
        public double[] PolarMagnitudes() {
            double[] m = new double[Math.Min(PolarI.Length, PolarQ.Length)];
            for (int k = 0; k < m.Length; k++) m[k] = Math.Sqrt(PolarI[k] * PolarI[k] + PolarQ[k] * PolarQ[k]);
            return m;
        }
    }
}
