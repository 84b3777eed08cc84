// Stand-in for the host's ORFS marker data: the markers' states, kinds and positions read from the marker parameters of the measurement's
// dictionary; a peak search moves a marker to the highest point of the trace it is on.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs {
    public class OrfsMarkerDataHandler : MarkerDataHandlerBase {
        private readonly Func<int, double[]> _traceOfMarker;
        private readonly Func<int, TimeFrequencyUnit> _unitOfMarker;

        /// <param name="traceOfMarker">The points of the trace a marker (0-based) is on.</param>
        /// <param name="xOfPoint">The x of each point of the trace a marker is on.</param>
        public OrfsMarkerDataHandler(IDataDictionary data, Func<int, double[]> traceOfMarker, Func<int, Func<int, double>> xOfPoint, Func<int, TimeFrequencyUnit> unitOfMarker)
            : base(12, data) {
            _traceOfMarker = traceOfMarker;
            _xAxis = xOfPoint;
            _unitOfMarker = unitOfMarker;
        }

        private readonly Func<int, Func<int, double>> _xAxis;

        public TimeFrequencyUnit GetUnit(int index) { return _unitOfMarker(index); }

        public double GetMarkerScpiX(int index) { return GetMarkerAbsXPosition(index); }

        public double GetMarkerScpiY(int index) {
            double[] trace = _traceOfMarker(index);
            if (trace.Length == 0) return 0;
            Func<int, double> x = _xAxis(index);
            int best = 0;
            for (int i = 1; i < trace.Length; i++)
                if (Math.Abs(x(i) - GetMarkerAbsXPosition(index)) < Math.Abs(x(best) - GetMarkerAbsXPosition(index))) best = i;
            return trace[best];
        }


        public void MarkerAllOff() {
            for (int i = 0; i < MarkerCount; i++) MarkerStateDataArray[i].Value = false;
        }

        /// <summary>Moves the marker (0-based, as the other marker members take it) to the highest point of its trace.</summary>
        public void SearchMaxPeak(int index) {
            double[] trace = _traceOfMarker(index);
            if (trace.Length == 0) return;
            int best = 0;
            for (int i = 1; i < trace.Length; i++) if (trace[i] > trace[best]) best = i;
            SetMarkerAbsXPosition(index, _xAxis(index)(best));
        }
    }
}
