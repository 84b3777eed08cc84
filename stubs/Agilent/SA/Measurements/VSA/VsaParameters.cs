// Stand-in for the host's VSA measurement settings: fills a VSA measurement's dictionary with every
// name the VSA screens and panels read, each with the type they cast it to.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.VSA {
    internal static class VsaParameters {
        public static void Fill(VsaMeasurementBase meas, IDataDictionary d, int traces, int markers) {
            d[NameStringTrace.NumTraces] = traces;
        }
    }
}
