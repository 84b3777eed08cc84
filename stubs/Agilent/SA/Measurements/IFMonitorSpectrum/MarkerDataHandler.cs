// Stand-in for the host's IF monitor marker data handler: the measurements' marker data handler, with each
// marker's reference read from the Marker panel's Relative To (ReferenceTo), a marker number from 1, as the
// IF monitor's marker handler reads it.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public class MarkerDataHandler : Agilent.SA.Measurements.MarkerDataHandler {
        private readonly IDataDictionary _data;

        public MarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(data, traceValueAt) {
            _data = data;
        }

        /// <summary>The reference marker (from 1) of a marker (from 0).</summary>
        public new int GetMarkerReference(int marker) {
            return _data.SafeGet<IIntParameterArray>("ReferenceTo")[marker].Value;
        }
    }
}
