// Stand-in for the host's power vs time result generator: the burst's RF envelope, hold traces, limit masks and region powers, computed from the measurement's settings.
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PvT {
    public class PvTResultsGen {
        private readonly PvTMeasurement _meas;

        public PvTResultsGen(PvTMeasurement meas) { _meas = meas; }

        public bool LastValidBurstFound { get; private set; }

        /// <summary>The SCPI index 7 results of a multi-slot measurement: per slot, its power.</summary>
        public double[] ScpiGsmIndex7Results { get; private set; } = new double[0];

        public void Compute() {
        }

        public double TraceValueAt(int trace, double x) { return 0; }
    }
}
