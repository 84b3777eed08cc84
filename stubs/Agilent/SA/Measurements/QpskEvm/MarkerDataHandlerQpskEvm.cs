// Stand-in for the host's QPSK EVM marker data handler: markers on the error traces (one sample a
// chip) and on the I/Q polar trace, whose I and Q are read at the marker's chip.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.QpskEvm {
    public class MarkerDataHandlerQpskEvm : MarkerDataHandlerTimeDomain {
        public MarkerDataHandlerQpskEvm(int markerCount, IDataDictionary data) : base(markerCount, data) { }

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
    }
}
